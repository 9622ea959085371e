/*
 * Holds one payment-mode row with code, label and MR_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsParmodereglement
    {
        public string MR_CODEMODEREGLEMENT { get; set; }
        public string MR_LIBELLEMODEREGLEMENT { get; set; }
        public string MR_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
