/*
 * Carries a user account as strings, together with fields from its établissement, antenne, agent,
 * compte, service and profile, and the working day and exercice. This lets one object hold a
 * joined view, not a single row. It also has the clsObjetEnvoi and clsResultat wrappers.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsCompteutilisateur
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        /// <summary>
        /// The key keeps the CU_CODECOMPTEUTULISATEUR spelling of
        /// Galdator.BOJ.clsCompteutilisateur, while the acteur and agent DTOs use
        /// CU_CODECOMPTEUTILISATEUR.
        /// </summary>
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string TU_CODETYPEUTILISATEUR { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string CU_LOGIN { get; set; }
        public string CU_MOTDEPASSE { get; set; }
        public string CU_DATECREATION { get; set; }
        public string CU_DATECLOTURE { get; set; }
        public string PO_CODEPROFIL { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string ET_LIBELLEETABLISSEMENT { get; set; }
        public string AN_LIBELLEANTENNE { get; set; }
        public string AN_CONTACT { get; set; }
        public string AN_EMAIL { get; set; }
        public string AG_NOMAGENT { get; set; }
        public string AG_CONTACTAGENT { get; set; }
        public string AG_EMAILAGENT { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string CO_NUMEROCOMPTE { get; set; }
        public string SE_CODESERVICE { get; set; }
        public string SE_LIBELLE { get; set; }
        public string PO_LIBELLEPROFIL { get; set; }
        /// <summary>
        /// These working-day and exercice fields share their names with clsExercice, but are held
        /// as strings.
        /// </summary>
        public string JT_DATEJOURNEETRAVAIL { get; set; }
        public string EX_EXERCICE { get; set; }
        public string EX_DATEDEBUT { get; set; }
        public string EX_DATEFIN { get; set; }
        public string EX_DATEDEBUTPREMIEREXERCIE { get; set; }
    }
}
