/*
 * Holds one exercice for an antenne and agent: the EX_EXERCICE code, a working-day date, a
 * start/end pair and a bilan start/end pair, and EX_ETATEXERCICE, EX_DOUBLEEXERCICE and
 * EX_DESCEXERCICE as strings.
 */
using System;

namespace Galdator.BOJ
{
    public class clsExercice
    {
        public string AN_CODEANTENNE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string EX_EXERCICE { get; set; }
        /// <summary>
        /// This field has the same name and type as the key date in clsJourneetravail.
        /// </summary>
        public DateTime JT_DATEJOURNEETRAVAIL { get; set; }
        public DateTime EX_DATEDEBUT { get; set; }
        public DateTime EX_DATEFIN { get; set; }
        public string EX_DESCEXERCICE { get; set; }
        public DateTime EX_DATEDEBUTBILAN { get; set; }
        public DateTime EX_DATEFINBILAN { get; set; }
        public string EX_ETATEXERCICE { get; set; }
        public string EX_DOUBLEEXERCICE { get; set; }
        public DateTime EX_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
