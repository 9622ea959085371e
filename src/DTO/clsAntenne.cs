/*
 * Carries antenne data as strings, with the clsObjetEnvoi and clsResultat wrappers. Its two dates
 * are strings rather than the DateTime values of Galdator.BOJ.clsAntenne.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsAntenne
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string AN_LIBELLEANTENNE { get; set; }
        public string AN_CONTACT { get; set; }
        public string AN_EMAIL { get; set; }
        public string AN_MOTDEPASSEEMAIL { get; set; }
        public string AN_ADRESSEGEOGRAPHIQUE { get; set; }
        public string AN_DATECREATION { get; set; }
        public string AN_DATESAISIE { get; set; }
    }
}
