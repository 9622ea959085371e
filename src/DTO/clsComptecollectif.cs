/*
 * Carries a compte collectif as strings, with the clsObjetEnvoi and clsResultat wrappers.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsComptecollectif
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string CL_LIBELLECOMPTECOLLECTIF { get; set; }
        public string CL_NUMEROCOMPTECOLLECTIF { get; set; }
    }
}
