/*
 * Carries an exercice as strings, including every date, together with the clsObjetEnvoi and
 * clsResultat wrappers, in place of the DateTime fields of Galdator.BOJ.clsExercice.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsExercice
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string EX_EXERCICE { get; set; }
        public string JT_DATEJOURNEETRAVAIL { get; set; }
        public string EX_DATEDEBUT { get; set; }
        public string EX_DATEFIN { get; set; }
        public string EX_DESCEXERCICE { get; set; }
        public string EX_DATEDEBUTBILAN { get; set; }
        public string EX_DATEFINBILAN { get; set; }
        public string EX_ETATEXERCICE { get; set; }
        public string EX_DOUBLEEXERCICE { get; set; }
        public string EX_DATESAISIE { get; set; }
    }
}
