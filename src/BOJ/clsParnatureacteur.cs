/*
 * Holds one nature row for acteurs, with code, label and an NA_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsParnatureacteur
    {
        public string NA_CODENATURE { get; set; }
        public string NA_LIBELLENATURE { get; set; }
        public string NA_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
