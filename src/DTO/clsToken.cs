/*
 * Holds one TK_ row; CU_CODECOMPTEUTULISATEUR is spelled as the TOKEN column the actor queries use
 * to find an account's newest token by TK_DATESAISIE. TK_DUREETOKEN is a string.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsToken
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TK_CODETOKEN { get; set; }
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string TK_TOKEN { get; set; }
        public string TK_DATESAISIE { get; set; }
        public string TK_DATECLOTURE { get; set; }
        public string TK_DUREETOKEN { get; set; }
    }
}
