/*
 * Holds one TD_ row: the TD_CODETYEDOCUMENT code, its label and TD_ACTIF string, the code
 * clsPardocument also carries.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsPartypedocument
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TD_CODETYEDOCUMENT { get; set; }
        public string TD_LIBELLEDOCUMENT { get; set; }
        public string TD_ACTIF { get; set; }
    }
}
