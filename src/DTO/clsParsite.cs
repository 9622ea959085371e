/*
 * Holds one site row keyed by SI_CODESITE, with its establishment and locality codes, coordinates,
 * area, SI_PLAGEILOT range, total lot count, arrete and TF numbers and dates, every value a
 * string.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsParsite
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string SI_CODESITE { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string LO_CODELOCALITE { get; set; }
        public string SI_LONGITUDE { get; set; }
        public string SI_LATITUDE { get; set; }
        public string SI_LIBELLESITE { get; set; }
        public string SI_DATESAISIE { get; set; }
        public string SI_ACTIF { get; set; }
        public string SI_DATECLOTURE { get; set; }
        public string SI_SUPERFICIE { get; set; }
        public string SI_PLAGEILOTDEBUT { get; set; }
        public string SI_PLAGEILOTFIN { get; set; }
        public string SI_NOMBRETOTALLOT { get; set; }
        public string SI_NUMEROARRETE { get; set; }
        public string SI_AFFECTATION { get; set; }
        public string SI_NUMEROTF { get; set; }
        /// <summary>
        /// LO_LIBELLELOCALITE and the AC_ fields that follow use the locality and ACTEUR column
        /// names rather than the SI_ prefix.
        /// </summary>
        public string LO_LIBELLELOCALITE { get; set; }
        public string AC_NOMACTEUR { get; set; }
        public string AC_CONTACT { get; set; }
        public string AC_EMAIL { get; set; }
        public string AC_ADRESSEGEOGRAPHIQUEACTEUR { get; set; }
    }
}
