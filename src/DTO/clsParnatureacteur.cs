/*
 * Holds one NA_ row: NA_CODENATURE, its label and NA_ACTIF as a string; clsPartypeacteur refers to
 * it through NA_CODENATURE.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParnatureacteur
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string NA_CODENATURE { get; set; }
        public string NA_LIBELLENATURE { get; set; }
        public string NA_ACTIF { get; set; }
    }
}
