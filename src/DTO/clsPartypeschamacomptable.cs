/*
 * Holds one TO_ row: its code, label, abbreviation and TO_ACTIF string; TO_CODETYPESCHEMACOMPTABLE
 * also appears in clsParschamacomptable and clsFacturationreglementdetail.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsPartypeschamacomptable
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TO_CODETYPESCHEMACOMPTABLE { get; set; }
        public string TO_LIBELLETYPEOPERATION { get; set; }
        public string TO_ABREVIATION { get; set; }
        public string TO_ACTIF { get; set; }
    }
}
