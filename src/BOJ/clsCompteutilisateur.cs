/*
 * Holds one user-account record: codes for the antenne, user type, agent and acteur, the login and
 * CU_MOTDEPASSE strings, creation and closure dates, and PO_CODEPROFIL.
 */
using System;

namespace Galdator.BOJ
{
    public class clsCompteutilisateur
    {
        /// <summary>
        /// This key is spelled CU_CODECOMPTEUTULISATEUR here and in clsToken, but clsActeur and
        /// clsAgent use CU_CODECOMPTEUTILISATEUR, so code that matches by name must use each
        /// spelling as written.
        /// </summary>
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string TU_CODETYPEUTILISATEUR { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string CU_LOGIN { get; set; }
        public string CU_MOTDEPASSE { get; set; }
        public DateTime CU_DATECREATION { get; set; }
        public DateTime CU_DATECLOTURE { get; set; }
        public string PO_CODEPROFIL { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
