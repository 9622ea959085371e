/*
 * Carries a compte as strings, with the clsObjetEnvoi and clsResultat wrappers.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsCompte
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string CO_LIBELLECOMPTE { get; set; }
        public string CO_NUMEROCOMPTE { get; set; }
    }
}
