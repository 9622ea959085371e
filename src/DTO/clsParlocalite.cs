/*
 * Holds one LO_ row: the locality code, the ET_CODEETABLISSEMENT it falls under and its label,
 * beside clsObjetEnvoi and clsResultat.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParlocalite
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string LO_CODELOCALITE { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string LO_LIBELLELOCALITE { get; set; }
    }
}
