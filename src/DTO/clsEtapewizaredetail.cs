/*
 * Carries a wizard step entry as strings, with the request and result wrappers.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsEtapewizaredetail
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string SI_CODESITE { get; set; }
        public string ET_CODEWIZARE { get; set; }
        public string ED_URLDOCUMENT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string ED_DATESAISIE { get; set; }
        public string ED_AVIS { get; set; }
        /// <summary>
        /// ED_MONTANT is a string here but a double in the BOJ class.
        /// </summary>
        public string ED_MONTANT { get; set; }
    }
}
