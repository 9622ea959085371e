/*
 * Holds one user-account type row with a code, a label and a TU_ACTIF string.
 */
namespace Galdator.BOJ
{
    public class clsPartypecompteutilisateur
    {
        public string TU_CODETYPEUTILISATEUR { get; set; }
        public string TU_LIBELLETYPEUTILISATEUR { get; set; }
        public string TU_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
