/*
 * Carries an établissement as strings, with the clsObjetEnvoi and clsResultat wrappers. Its two
 * dates are strings rather than DateTime values.
 */
using Galdator.DTO.Common;

namespace Galdator.DTO
{
    public class clsEtablissement
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string ET_LIBELLEETABLISSEMENT { get; set; }
        public string ET_CONTACT { get; set; }
        public string ET_EMAIL { get; set; }
        public string ET_MOTDEPASSEEMAIL { get; set; }
        public string ET_ADRESSEGEOGRAPHIQUE { get; set; }
        public string ET_DATECREATION { get; set; }
        public string ET_DATESAISIE { get; set; }
    }
}
