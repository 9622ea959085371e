/*
 * Holds one document-type row, keyed by TD_CODETYEDOCUMENT, which is the same spelling
 * clsPardocument uses.
 */
namespace Galdator.BOJ
{
    public class clsPartypedocument
    {
        public string TD_CODETYEDOCUMENT { get; set; }
        public string TD_LIBELLEDOCUMENT { get; set; }
        public string TD_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
