/*
 * Holds one FO_ row with its NF_ code and label. Unlike most DTOs here it has no clsObjetEnvoi,
 * only clsResultat; FO_ACTIF and FO_NUMEROORDRE are strings.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParschamacomptablefamille
    {
        public clsResultat clsResultat { get; set; }
        public string NF_CODENATUREFAMILLESCHEMACOMPTABLE { get; set; }
        public string NF_LIBELLENATUREFAMILLESCHEMACOMPTABLE { get; set; }
        public string FO_CODEFAMILLESCHEMACOMPTABLE { get; set; }
        public string FO_LIBELLESCHEMACOMPTABLE { get; set; }
        public string FO_ACTIF { get; set; }
        public string FO_NUMEROORDRE { get; set; }
    }
}
