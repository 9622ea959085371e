/*
 * Holds one accounting-scheme type with a code, a label, an abbreviation and a TO_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsPartypeschamacomptable
    {
        public string TO_CODETYPESCHEMACOMPTABLE { get; set; }
        public string TO_LIBELLETYPEOPERATION { get; set; }
        public string TO_ABREVIATION { get; set; }
        public string TO_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
