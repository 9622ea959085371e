/*
 * Holds one facturation header linking an antenne, an agent, an acteur and a site, with a nature
 * code, a date, a reference and FA_STATUT.
 */
using System;

namespace Galdator.BOJ
{
    public class clsFacturation
    {
        public string FA_CODEFACTURATION { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string FA_LIBELLEFACTURATION { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string NF_CODENATUREFACTURATION { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string SI_CODESITE { get; set; }
        public DateTime FA_DATEFACTURATION { get; set; }
        public string FA_REFERENCEFACTURE { get; set; }
        /// <summary>
        /// FA_STATUT is free text here. Its allowed values are not constrained by this type.
        /// </summary>
        public string FA_STATUT { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
