/*
 * Holds one token for a user account, with entry and closure dates.
 */
using System;

namespace Galdator.BOJ
{
    public class clsToken
    {
        public string TK_CODETOKEN { get; set; }
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string TK_TOKEN { get; set; }
        public DateTime TK_DATESAISIE { get; set; }
        public DateTime TK_DATECLOTURE { get; set; }
        /// <summary>
        /// TK_DUREETOKEN is a string, so any duration arithmetic needs parsing first.
        /// </summary>
        public string TK_DUREETOKEN { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
