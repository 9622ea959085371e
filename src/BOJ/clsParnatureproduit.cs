/*
 * Holds one product-nature row with a code, a label and an NP_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsParnatureproduit
    {
        public string NP_CODENATUREPRODUIT { get; set; }
        public string NP_LIBELLENATUREPRODUIT { get; set; }
        public string NP_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
