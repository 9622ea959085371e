/*
 * Holds one ET_CODEWIZARE step entry for a site, with a document URL, the agent, a DateTime,
 * ED_AVIS text and an amount.
 */
using System;

namespace Galdator.BOJ
{
    public class clsEtapewizaredetail
    {
        public string SI_CODESITE { get; set; }
        public string ET_CODEWIZARE { get; set; }
        public string ED_URLDOCUMENT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public DateTime ED_DATESAISIE { get; set; }
        public string ED_AVIS { get; set; }
        /// <summary>
        /// This amount is a double here but a string in the DTO class of the same name.
        /// </summary>
        public double ED_MONTANT { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
