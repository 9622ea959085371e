/*
 * Carries a facturation stock line as strings, with the request and result wrappers. Unlike
 * Galdator.BOJ.clsFacturationdetailstock, it has no FA_CODEFACTURATION field.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsFacturationdetailstock
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string FS_CODEFACTURATIONDETAILSTOCK { get; set; }
        public string PR_CODEPRODUIT { get; set; }
        public string LT_CODELOT { get; set; }
        /// <summary>
        /// The quantities and unit prices are strings here, where the BOJ class holds them as int
        /// and double.
        /// </summary>
        public string FS_QUANTITEENTREE { get; set; }
        public string FS_QUANTITESORTIE { get; set; }
        public string FS_PRIXUNITAIREACHAT { get; set; }
        public string FS_PRIXUNITAIREAVENTE { get; set; }
        public string FS_STATUT { get; set; }
        public string FS_DATESAISIE { get; set; }
    }
}
