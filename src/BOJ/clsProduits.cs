/*
 * Holds one product of a TP_CODETYPEPRODUIT, entered by an agent, with entry and closure DateTime
 * values.
 */
using System;

namespace Galdator.BOJ
{
    public class clsProduits
    {
        public string PR_CODEPRODUIT { get; set; }
        public string TP_CODETYPEPRODUIT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string PR_LIBELLEPRODUIT { get; set; }
        public DateTime PR_DATESAISIE { get; set; }
        public DateTime PR_DATECLOTURE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
