/*
 * Holds one TA_ row keyed by TA_TYPEACTEUR under NA_CODENATURE, with its label, entry date and
 * TA_ACTIF string; the actor queries join PARTYPEACTEUR on TA_TYPEACTEUR.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsPartypeacteur
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string TA_TYPEACTEUR { get; set; }
        public string NA_CODENATURE { get; set; }
        public string TA_LIBELLETYPEACTEUR { get; set; }
        public string TA_DATESAISIE { get; set; }
        public string TA_ACTIF { get; set; }
    }
}
