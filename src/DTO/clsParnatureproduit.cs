/*
 * Holds one NP_ row: its code, label and NP_ACTIF string; clsPartypeproduit carries the same
 * NP_CODENATUREPRODUIT field.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParnatureproduit
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string NP_CODENATUREPRODUIT { get; set; }
        public string NP_LIBELLENATUREPRODUIT { get; set; }
        public string NP_ACTIF { get; set; }
    }
}
