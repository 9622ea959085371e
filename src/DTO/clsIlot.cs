/*
 * Holds one ilot row keyed by IL_CODEILOT under AN_CODEANTENNE and SI_CODESITE. The lot range
 * bounds IL_PLAGELOTDEBUT and IL_PLAGELOTFIN are strings, so any range check needs parsing by the
 * caller.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsIlot
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string IL_CODEILOT { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string SI_CODESITE { get; set; }
        public string IL_LIBELLEILOT { get; set; }
        public string IL_NUMEROILOT { get; set; }
        public string IL_PLAGELOTDEBUT { get; set; }
        public string IL_PLAGELOTFIN { get; set; }
        public string IL_DATESAISIE { get; set; }
    }
}
