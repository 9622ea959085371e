/*
 * Carries a principal document record as strings, joined with fields from its lot, site, localité,
 * lot type, îlot and acteur, so one object holds a joined view. It also has the clsObjetEnvoi and
 * clsResultat wrappers.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsDocumentouverturedossierclientprincipal
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string DP_CODEDOCUMMENTPRINCIPAL { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string LT_CODELOT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string DP_DATESAISIE { get; set; }
        /// <summary>
        /// The lot fields from here on use the same names as Galdator.BOJ.clsLot, but prices,
        /// position and area are all strings.
        /// </summary>
        public string LT_NUMEROLOT { get; set; }
        public string SI_CODESITE { get; set; }
        public string TL_CODETYPELOT { get; set; }
        public string IL_CODEILOT { get; set; }
        public string LO_CODELOCALITE { get; set; }
        public string LO_LIBELLELOCALITE { get; set; }
        public string SI_LIBELLESITE { get; set; }
        public string TL_LIBELLETYPELOT { get; set; }
        public string IL_NUMEROILOT { get; set; }
        /// <summary>
        /// These acteur fields reuse the names from clsActeur.
        /// </summary>
        public string AC_NUMEROACTEUR { get; set; }
        public string AC_NOMACTEUR { get; set; }
        public string AC_CONTACT { get; set; }
        public string AC_EMAIL { get; set; }
        public string LT_PRIXACHATLOT { get; set; }
        public string LT_PRIXVENTELOT { get; set; }
        public string LT_LONGITUDE { get; set; }
        public string LT_LATITUDE { get; set; }
        public string LT_SUPERFICIELOT { get; set; }
        public string LT_DATESAISIE { get; set; }
    }
}
