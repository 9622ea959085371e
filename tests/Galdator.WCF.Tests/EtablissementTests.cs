using System.Collections.Generic;
using Galdator.DTO;
using Xunit;

namespace Galdator.WCF.Tests
{
    public class EtablissementTests : clsBaseDeTest
    {
        [Fact]
        public void SaisieListeEtCombo()
        {
            clsEtablissement vlEtablissement = new clsEtablissement { clsObjetEnvoi = Operation("0"), ET_LIBELLEETABLISSEMENT = "Galdator Abidjan", ET_CONTACT = "0102030405", ET_EMAIL = "a@b.ci", ET_MOTDEPASSEEMAIL = "x", ET_ADRESSEGEOGRAPHIQUE = "Cocody", ET_DATECREATION = "05/03/2024", ET_DATESAISIE = "06/03/2024" };
            Succes(Service.pvgMajEtablissement(new List<clsEtablissement> { vlEtablissement }).clsResultat);

            List<clsEtablissement> vlListe = Service.pvgListeEtablissement(Parametres());
            Assert.Single(vlListe);
            Assert.Equal("1", vlListe[0].ET_CODEETABLISSEMENT);
            Assert.Equal("Galdator Abidjan", vlListe[0].ET_LIBELLEETABLISSEMENT);
            Assert.Equal("05/03/2024", vlListe[0].ET_DATECREATION);
            Assert.Equal("Galdator Abidjan", Service.pvgListeEtablissementCombo(Parametres("1"))[0].ET_LIBELLEETABLISSEMENT);
        }
    }
}
