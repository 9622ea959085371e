/*
 * Carries a facturation header as strings, adding payment and total fields and the acteur's number
 * and name. It holds its stock lines and payment lines in two lists, along with the clsObjetEnvoi
 * and clsResultat wrappers.
 */
using System.Collections.Generic;
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsFacturation
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string FA_CODEFACTURATION { get; set; }
        public string NF_CODENATUREFACTURATION { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string FA_LIBELLEFACTURATION { get; set; }
        public string AG_CODEAGENT { get; set; }
        /// <summary>
        /// MONTANTVERSEMENT and the TOTAL fields are strings, so any sum over them needs parsing
        /// first.
        /// </summary>
        public string MONTANTVERSEMENT { get; set; }
        public string MR_CODEMODEREGLEMENT { get; set; }
        public string FA_DATEFACTURATION { get; set; }
        public string FA_STATUT { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string AC_NUMEROACTEUR { get; set; }
        public string AC_NOMACTEUR { get; set; }
        public string SI_CODESITE { get; set; }
        public string LT_CODELOT { get; set; }
        public string FA_REFERENCEFACTURE { get; set; }
        public string NUMEROFACTURE { get; set; }
        public string TOTALFACTURE { get; set; }
        public string TOTALVERSEMENT { get; set; }
        public string TOTALVERSER { get; set; }
        /// <summary>
        /// Both lists are null until assigned, so callers must set them or check them before adding
        /// lines or looping over them.
        /// </summary>
        public List<clsFacturationdetailstock> clsFacturationdetailstocks { get; set; }
        public List<clsFacturationreglementdetail> clsFacturationreglementdetails { get; set; }
    }
}
