/*
 * Holds one stock line of a facturation, keyed by FS_CODEFACTURATIONDETAILSTOCK and linked to
 * FA_CODEFACTURATION, a product and a lot.
 */
using System;

namespace Galdator.BOJ
{
    public class clsFacturationdetailstock
    {
        public string AN_CODEANTENNE { get; set; }
        public string FS_CODEFACTURATIONDETAILSTOCK { get; set; }
        public string FA_CODEFACTURATION { get; set; }
        public string PR_CODEPRODUIT { get; set; }
        public string LT_CODELOT { get; set; }
        /// <summary>
        /// The int quantities default to 0 and the double unit prices default to 0.0, so an unset
        /// line reads as empty rather than failing.
        /// </summary>
        public int FS_QUANTITEENTREE { get; set; }
        public int FS_QUANTITESORTIE { get; set; }
        public double FS_PRIXUNITAIREACHAT { get; set; }
        public double FS_PRIXUNITAIREAVENTE { get; set; }
        public string FS_STATUT { get; set; }
        public DateTime FS_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
