/*
 * Holds one TL_ row: its code, label and TL_ACTIF string; clsLot points to it through
 * TL_CODETYPELOT.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsPartypelot
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TL_CODETYPELOT { get; set; }
        public string TL_LIBELLETYPELOT { get; set; }
        public string TL_ACTIF { get; set; }
    }
}
