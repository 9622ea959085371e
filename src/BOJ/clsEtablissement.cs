/*
 * Holds one établissement with contact strings, ET_MOTDEPASSEEMAIL, an address and two DateTime
 * values. clsAntenne, clsComptecollectif, clsParlocalite and clsParsite refer to it through
 * ET_CODEETABLISSEMENT.
 */
using System;

namespace Galdator.BOJ
{
    public class clsEtablissement
    {
        public string ET_CODEETABLISSEMENT { get; set; }
        public string ET_LIBELLEETABLISSEMENT { get; set; }
        public string ET_CONTACT { get; set; }
        public string ET_EMAIL { get; set; }
        public string ET_MOTDEPASSEEMAIL { get; set; }
        public string ET_ADRESSEGEOGRAPHIQUE { get; set; }
        public DateTime ET_DATECREATION { get; set; }
        public DateTime ET_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
