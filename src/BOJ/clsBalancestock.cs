/*
 * Holds one BS_ stock balance line for a PR_CODEPRODUIT and an AG_CODEAGENT. Its quantities are
 * ints, which default to 0 when not set.
 */
using System;

namespace Galdator.BOJ
{
    public class clsBalancestock
    {
        public string BS_CODEBALANCESTOCK { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string PR_CODEPRODUIT { get; set; }
        public int BS_QUANTITEENTREE { get; set; }
        public int BS_QUANTITESORTIE { get; set; }
        public DateTime BS_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
