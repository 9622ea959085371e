/*
 * Holds one profile code and label, with clsResultat but no clsObjetEnvoi.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsProfilutilisateur
    {
        public clsResultat clsResultat { get; set; }
        public string PO_CODEPROFIL { get; set; }
        public string PO_LIBELLEPROFIL { get; set; }
    }
}
