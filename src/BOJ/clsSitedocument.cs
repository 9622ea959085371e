/*
 * Holds one document attached to a site, with its status code, the agent, an entry date, a name
 * and an observation.
 */
using System;

namespace Galdator.BOJ
{
    public class clsSitedocument
    {
        public string SI_CODESITE { get; set; }
        public string DO_CODEDOCUMENT { get; set; }
        public string ST_CODESTATUTDOCUMENT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public DateTime SD_DATESAISIE { get; set; }
        public string SD_NOMDOCUMENT { get; set; }
        public string SD_OBSERVATION { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
