/*
 * Holds one document entry, typed by TD_CODETYEDOCUMENT, with a label and a DO_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsPardocument
    {
        public string DO_CODEDOCUMENT { get; set; }
        public string TD_CODETYEDOCUMENT { get; set; }
        public string DO_LIBELLEDOCUMENT { get; set; }
        public string DO_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
