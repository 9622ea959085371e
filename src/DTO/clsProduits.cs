/*
 * Holds one PR_ row keyed by PR_CODEPRODUIT under TP_CODETYPEPRODUIT, with the agent code, label,
 * entry and closing dates as strings; clsBalancestockWSBLL stores its rows against PR_CODEPRODUIT.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsProduits
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string PR_CODEPRODUIT { get; set; }
        public string TP_CODETYPEPRODUIT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string PR_LIBELLEPRODUIT { get; set; }
        public string PR_DATESAISIE { get; set; }
        public string PR_DATECLOTURE { get; set; }
    }
}
