/*
 * Carries acteur data as strings for the DTO layer, adding the number, type label, nature, profile
 * label and CU_TOKEN fields on top of what Galdator.BOJ.clsActeur has. Request parameters travel
 * in clsObjetEnvoi and the outcome in clsResultat.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsActeur
    {
        /// <summary>
        /// These two nested objects are null unless a caller sets them, so code that reads them
        /// must check first.
        /// </summary>
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string AC_NUMEROACTEUR { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string TA_TYPEACTEUR { get; set; }
        public string TA_LIBELLETYPEACTEUR { get; set; }
        public string AC_NOMACTEUR { get; set; }
        public string AC_CONTACT { get; set; }
        public string AC_EMAIL { get; set; }
        /// <summary>
        /// These dates are strings, not the DateTime values the BOJ class uses, so their format is
        /// fixed by whatever writes them.
        /// </summary>
        public string AC_DATESAISIE { get; set; }
        public string AC_DATECLOTURE { get; set; }
        public string AC_ADRESSEGEOGRAPHIQUEACTEUR { get; set; }
        public string CU_CODECOMPTEUTILISATEUR { get; set; }
        public string TU_CODETYPECOMPTEUTILISATEUR { get; set; }
        public string CU_LOGIN { get; set; }
        public string CU_PWD { get; set; }
        public string CU_TOKEN { get; set; }
        public string NA_CODENATURE { get; set; }
        public string NA_LIBELLENATURE { get; set; }
        public string PO_CODEPROFIL { get; set; }
        public string PO_LIBELLEPROFIL { get; set; }
    }
}
