/*
 * Carries a stock balance line as strings, with the request and result wrappers.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsBalancestock
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string BS_CODEBALANCESTOCK { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string PR_CODEPRODUIT { get; set; }
        /// <summary>
        /// These quantities are strings, so the values that Galdator.BOJ.clsBalancestock holds as
        /// int must be converted at the boundary.
        /// </summary>
        public string BS_QUANTITEENTREE { get; set; }
        public string BS_QUANTITESORTIE { get; set; }
        public string BS_DATESAISIE { get; set; }
    }
}
