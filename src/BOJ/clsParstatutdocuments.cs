/*
 * Holds one document-status row with its code and label.
 */
namespace Galdator.BOJ
{
    public class clsParstatutdocuments
    {
        public string ST_CODESTATUTDOCUMENT { get; set; }
        public string ST_LIBELLESTATUTDOCUMENT { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
