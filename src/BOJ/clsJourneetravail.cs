/*
 * Holds one working day per antenne and date, with JT_STATUT and the agent as strings.
 */
using System;

namespace Galdator.BOJ
{
    public class clsJourneetravail
    {
        public string AN_CODEANTENNE { get; set; }
        public DateTime JT_DATEJOURNEETRAVAIL { get; set; }
        public string JT_STATUT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
