/*
 * Holds one DO_ row: its code, label and DO_ACTIF string, plus TD_CODETYEDOCUMENT, spelled the
 * same as in clsPartypedocument.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsPardocument
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string DO_CODEDOCUMENT { get; set; }
        public string TD_CODETYEDOCUMENT { get; set; }
        public string DO_LIBELLEDOCUMENT { get; set; }
        public string DO_ACTIF { get; set; }
    }
}
