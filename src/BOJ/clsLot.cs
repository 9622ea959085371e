/*
 * Holds one lot: its type, its îlot, its acteur, its number and its purchase and sale prices, with
 * location and area fields, the entry date, the antenne and the site.
 */
using System;

namespace Galdator.BOJ
{
    public class clsLot
    {
        public string LT_CODELOT { get; set; }
        public string TL_CODETYPELOT { get; set; }
        public string IL_CODEILOT { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string LT_NUMEROLOT { get; set; }
        public double LT_PRIXACHATLOT { get; set; }
        public double LT_PRIXVENTELOT { get; set; }
        /// <summary>
        /// Longitude, latitude and area are strings, while the prices are doubles, so arithmetic on
        /// the position needs parsing first.
        /// </summary>
        public string LT_LONGITUDE { get; set; }
        public string LT_LATITUDE { get; set; }
        public string LT_SUPERFICIELOT { get; set; }
        public DateTime LT_DATESAISIE { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string SI_CODESITE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
