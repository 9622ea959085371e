/*
 * Holds one FR_ row keyed by FR_CODEFACTURATIONREGLEMENTDETAIL, with the FA_, MR_, AG_, AC_, TO_,
 * SI_, LT_ and CO_ codes it points to, beside clsObjetEnvoi and clsResultat. Every property is a
 * string, so dates and the FR_ANNULER flag reach consumers unparsed.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsFacturationreglementdetail
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string FR_CODEFACTURATIONREGLEMENTDETAIL { get; set; }
        public string FA_CODEFACTURATION { get; set; }
        public string MR_CODEMODEREGLEMENT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string TO_CODETYPESCHEMACOMPTABLE { get; set; }
        public string SI_CODESITE { get; set; }
        public string LT_CODELOT { get; set; }
        public string FR_NUMEROPIECE { get; set; }
        public string FR_NUMEROSEQUENCE { get; set; }
        public string FR_DATEPIECE { get; set; }
        public string FR_DATESAISIE { get; set; }
        public string FR_LIBELLEFACTURATIONREGLEMENTDETAIL { get; set; }
        public string FR_REFERENCEFACTURATIONREGLEMENTDETAIL { get; set; }
        /// <summary>
        /// Credit and debit are two separate string amounts, and nothing here checks that either is
        /// numeric.
        /// </summary>
        public string FR_MONTANTCREDIT { get; set; }
        public string FR_MONTANTDEBIT { get; set; }
        public string FR_ANNULER { get; set; }
        public string FR_REMETTANT { get; set; }
        public string CO_CODECOMPTE { get; set; }
    }
}
