/*
 * Holds one TP_ row: its code, the NP_CODENATUREPRODUIT it falls under, a label and TP_ACTIF;
 * clsProduits points to it through TP_CODETYPEPRODUIT.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsPartypeproduit
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TP_CODETYPEPRODUIT { get; set; }
        public string NP_CODENATUREPRODUIT { get; set; }
        public string TP_LIBELLETYPEPRODUIT { get; set; }
        public string TP_ACTIF { get; set; }
    }
}
