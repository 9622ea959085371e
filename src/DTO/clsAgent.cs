/*
 * Carries agent data as strings for the DTO layer, with clsObjetEnvoi for request parameters and
 * clsResultat for the outcome. It adds AG_NUMEROAGENT, the profile and service labels and CU_TOKEN
 * on top of Galdator.BOJ.clsAgent.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsAgent
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string AG_NUMEROAGENT { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string AG_NOMAGENT { get; set; }
        public string AG_CONTACTAGENT { get; set; }
        public string AG_EMAILAGENT { get; set; }
        /// <summary>
        /// These dates are strings here, unlike the DateTime fields of the BOJ class.
        /// </summary>
        public string AG_DATESAISIE { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string AG_DATECLOTURE { get; set; }
        public string AG_ADRESSEGEOGRAPHIQUEAGENT { get; set; }
        public string NA_CODENATUREAGENT { get; set; }
        public string CU_CODECOMPTEUTILISATEUR { get; set; }
        public string TU_CODETYPECOMPTEUTILISATEUR { get; set; }
        public string CU_LOGIN { get; set; }
        public string CU_PWD { get; set; }
        public string PO_CODEPROFIL { get; set; }
        public string PO_LIBELLEPROFIL { get; set; }
        public string SE_CODESERVICE { get; set; }
        public string SE_LIBELLE { get; set; }
        public string CU_TOKEN { get; set; }
    }
}
