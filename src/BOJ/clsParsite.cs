/*
 * Holds one site: its établissement and localité, position strings, label, active flag, entry and
 * closure dates, area, îlot range, total lot count, and the arrêté, affectation and TF strings.
 */
using System;

namespace Galdator.BOJ
{
    public class clsParsite
    {
        public string SI_CODESITE { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string LO_CODELOCALITE { get; set; }
        /// <summary>
        /// Longitude and latitude are strings here, while the area and range values below are
        /// doubles.
        /// </summary>
        public string SI_LONGITUDE { get; set; }
        public string SI_LATITUDE { get; set; }
        public string SI_LIBELLESITE { get; set; }
        public DateTime SI_DATESAISIE { get; set; }
        public string SI_ACTIF { get; set; }
        public DateTime SI_DATECLOTURE { get; set; }
        public double SI_SUPERFICIE { get; set; }
        /// <summary>
        /// SI_PLAGEILOTDEBUT and SI_PLAGEILOTFIN bound the îlot numbers of the site. clsIlot holds
        /// a similar pair for lots.
        /// </summary>
        public double SI_PLAGEILOTDEBUT { get; set; }
        public double SI_PLAGEILOTFIN { get; set; }
        public double SI_NOMBRETOTALLOT { get; set; }
        public string SI_NUMEROARRETE { get; set; }
        public string SI_AFFECTATION { get; set; }
        public string SI_NUMEROTF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
