/*
 * Holds one MR_ row: its code, label and MR_ACTIF flag kept as a string, beside clsObjetEnvoi and
 * clsResultat.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParmodereglement
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string MR_CODEMODEREGLEMENT { get; set; }
        public string MR_LIBELLEMODEREGLEMENT { get; set; }
        public string MR_ACTIF { get; set; }
    }
}
