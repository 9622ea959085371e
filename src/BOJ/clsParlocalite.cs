/*
 * Holds one localité that belongs to an ET_CODEETABLISSEMENT, with its label.
 */
namespace Galdator.BOJ
{
    public class clsParlocalite
    {
        public string LO_CODELOCALITE { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string LO_LIBELLELOCALITE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
