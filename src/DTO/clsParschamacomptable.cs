/*
 * Holds one TY_ line keyed by TY_CODETYPEOPERATIONDETAIL under TO_CODETYPESCHEMACOMPTABLE, with
 * CO_CODECOMPTE, CO_CODECOMPTECONTREPARTIE, TY_SENS and TY_NUMEROORDRE as strings. TOTALFACTURE,
 * TOTALVERSEMENT and TOTALVERSER carry no table prefix and sit beside FA_, NA_ and AC_ codes.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParschamacomptable
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TY_CODETYPEOPERATIONDETAIL { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string TO_CODETYPESCHEMACOMPTABLE { get; set; }
        public string TY_LIBELLEOPERATIONDETAIL { get; set; }
        public string TY_SENS { get; set; }
        public string TY_NUMEROORDRE { get; set; }
        public string CO_CODECOMPTECONTREPARTIE { get; set; }
        public string TOTALFACTURE { get; set; }
        public string TOTALVERSEMENT { get; set; }
        public string TOTALVERSER { get; set; }
        public string FA_CODEFACTURATION { get; set; }
        public string NA_CODENATURE { get; set; }
        public string AC_CODEACTEUR { get; set; }
    }
}
