/*
 * Holds one SE_ code and label, with clsResultat but no clsObjetEnvoi.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsServices
    {
        public clsResultat clsResultat { get; set; }
        public string SE_CODESERVICE { get; set; }
        public string SE_LIBELLE { get; set; }
    }
}
