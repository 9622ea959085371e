/*
 * Holds one MO_ row keyed by MO_NUMEROSEQUENCE, tying a user account and its TU_ type to a
 * contact, a validation code and a CU_MOTDEPASSE value. MO_DATE, MO_HEURE and MO_DATEVALIDATION
 * are separate strings.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsMotdepasseoublier
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string MO_NUMEROSEQUENCE { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string CU_CODECOMPTEUTILISATEUR { get; set; }
        public string TU_CODETYPEUTILISATEUR { get; set; }
        public string MO_CONTACT { get; set; }
        public string MO_CODEVALIDATION { get; set; }
        public string CU_MOTDEPASSE { get; set; }
        public string MO_DATE { get; set; }
        public string MO_HEURE { get; set; }
        public string MO_DATEVALIDATION { get; set; }
    }
}
