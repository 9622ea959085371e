/*
 * Holds one accounting-scheme line that pairs a CO_CODECOMPTE with a TO_CODETYPESCHEMACOMPTABLE, a
 * TY_SENS and an order.
 */
namespace Galdator.BOJ
{
    public class clsParschamacomptable
    {
        public string TY_CODETYPEOPERATIONDETAIL { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string TO_CODETYPESCHEMACOMPTABLE { get; set; }
        public string TY_LIBELLEOPERATIONDETAIL { get; set; }
        public string TY_SENS { get; set; }
        /// <summary>
        /// TY_NUMEROORDRE is a string, so a text comparison puts "10" before "9".
        /// </summary>
        public string TY_NUMEROORDRE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
