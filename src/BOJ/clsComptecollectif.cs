/*
 * Holds one compte collectif, which points to its ET_CODEETABLISSEMENT, with a label and number as
 * strings.
 */
namespace Galdator.BOJ
{
    public class clsComptecollectif
    {
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string CL_LIBELLECOMPTECOLLECTIF { get; set; }
        public string CL_NUMEROCOMPTECOLLECTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
