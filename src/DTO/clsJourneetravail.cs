/*
 * Holds one JT_ row: an antenne code, the JT_DATEJOURNEETRAVAIL date string, its JT_STATUT string
 * and the agent code.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsJourneetravail
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string JT_DATEJOURNEETRAVAIL { get; set; }
        public string JT_STATUT { get; set; }
        public string AG_CODEAGENT { get; set; }
    }
}
