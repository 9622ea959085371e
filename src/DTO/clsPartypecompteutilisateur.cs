/*
 * Holds one TU_ row: its code, label and TU_ACTIF string; the same TU_CODETYPEUTILISATEUR appears
 * in clsMotdepasseoublier.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsPartypecompteutilisateur
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TU_CODETYPEUTILISATEUR { get; set; }
        public string TU_LIBELLETYPEUTILISATEUR { get; set; }
        public string TU_ACTIF { get; set; }
    }
}
