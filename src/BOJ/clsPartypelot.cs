/*
 * Holds one lot-type row with a code, a label and a TL_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsPartypelot
    {
        public string TL_CODETYPELOT { get; set; }
        public string TL_LIBELLETYPELOT { get; set; }
        public string TL_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
