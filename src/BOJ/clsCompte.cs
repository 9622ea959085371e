/*
 * Holds one compte, which points to its CL_CODECOMPTECOLLECTIF, with a label and number as
 * strings.
 */
namespace Galdator.BOJ
{
    public class clsCompte
    {
        public string CO_CODECOMPTE { get; set; }
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string CO_LIBELLECOMPTE { get; set; }
        public string CO_NUMEROCOMPTE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
