/*
 * Holds one product type under an NP_CODENATUREPRODUIT, with a label and a TP_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsPartypeproduit
    {
        public string TP_CODETYPEPRODUIT { get; set; }
        public string NP_CODENATUREPRODUIT { get; set; }
        public string TP_LIBELLETYPEPRODUIT { get; set; }
        public string TP_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
