/*
 * Checks how the establishment save and list answer bad requests: a missing envelope or operation
 * type, a missing required field, an unknown code, a date that does not exist and a filter that
 * matches nothing. Each case reads the clsResultat the service returns, through SL_CODEMESSAGE,
 * SL_MESSAGE or SL_RESULTAT. Several cases then list the table to show that a failed batch left no
 * row behind.
 */
using System.Collections.Generic;
using Galdator.DTO;
using Galdator.DTO.Common;
using Xunit;

namespace Galdator.WCF.Tests
{
    /// <summary>
    /// The error paths every save and list rests on, through the establishment operations.
    /// </summary>
    public class ErreursTests : clsBaseDeTest
    {
        /// <summary>
        /// Fills every field of the establishment except the operation type, code and label, so a
        /// case can blank exactly the one field it is about.
        /// </summary>
        private static clsEtablissement Etablissement(string vppTypeOperation, string vppCode, string vppLibelle)
        {
            return new clsEtablissement { clsObjetEnvoi = Operation(vppTypeOperation), ET_CODEETABLISSEMENT = vppCode, ET_LIBELLEETABLISSEMENT = vppLibelle, ET_CONTACT = "0102030405", ET_EMAIL = "a@b.ci", ET_MOTDEPASSEEMAIL = "x", ET_ADRESSEGEOGRAPHIQUE = "Cocody", ET_DATECREATION = "05/03/2024", ET_DATESAISIE = "05/03/2024" };
        }

        /// <summary>
        /// Lists with the default request. With nothing stored it still answers one element, whose
        /// clsResultat carries GNE0280.
        /// </summary>
        private List<clsEtablissement> Liste()
        {
            return Service.pvgListeEtablissement(Parametres());
        }

        [Fact]
        public void EnveloppeOuTypeOperationAbsents()
        {
            clsEtablissement vlSansEnveloppe = Etablissement("0", "", "A");
            // Nulling the envelope after building keeps every other field valid, so the missing
            // clsObjetEnvoi is the only error left to report.
            vlSansEnveloppe.clsObjetEnvoi = null;
            clsResultat vlResultat = Service.pvgMajEtablissement(new List<clsEtablissement> { vlSansEnveloppe }).clsResultat;
            Assert.Equal("GNE0001", vlResultat.SL_CODEMESSAGE);
            Assert.Equal("Saisie obligatoire !!! clsObjetEnvoi", vlResultat.SL_MESSAGE);

            vlResultat = Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("", "", "A") }).clsResultat;
            Assert.Equal("Saisie obligatoire !!! TYPEOPERATION", vlResultat.SL_MESSAGE);

            // The list request is checked the same way: a null TYPEOPERATION in its first element
            // yields the same message as a save.
            List<clsObjetEnvoiListe> vlRequete = Parametres();
            vlRequete[0].clsObjetEnvoi.TYPEOPERATION = null;
            Assert.Equal("Saisie obligatoire !!! TYPEOPERATION", Service.pvgListeEtablissement(vlRequete)[0].clsResultat.SL_MESSAGE);
        }

        [Fact]
        public void ChampObligatoireManquantNEcritRien()
        {
            // Type "1" with an empty code is refused on ET_CODEETABLISSEMENT, while type "0"
            // accepts an empty code further down.
            clsResultat vlResultat = Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("1", "", "A") }).clsResultat;
            Assert.Equal("GNE0001", vlResultat.SL_CODEMESSAGE);
            Assert.Equal("Saisie obligatoire !!! ET_CODEETABLISSEMENT", vlResultat.SL_MESSAGE);

            // The second item fails its check: the first one is not written either.
            vlResultat = Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("0", "", "A"), Etablissement("0", "", "") }).clsResultat;
            Assert.Equal("Saisie obligatoire !!! ET_LIBELLEETABLISSEMENT", vlResultat.SL_MESSAGE);
            // GNE0280 is the empty-list answer, so the valid first item of the batch left no row.
            Assert.Equal("GNE0280", Liste()[0].clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void CodeInexistantOuDateInvalideNEcritRien()
        {
            // One row labelled "A" is the baseline that the final count compares against.
            Succes(Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("0", "", "A") }).clsResultat);

            foreach (string vlType in new[] { "1", "2" })
            {
                // Code "99" was never created, so both the modification and the delete fail on it.
                clsResultat vlResultat = Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement(vlType, "99", "B") }).clsResultat;
                Assert.Equal("FALSE", vlResultat.SL_RESULTAT);
                Assert.Contains("n'existe pas", vlResultat.SL_MESSAGE);
            }

            // A later item fails: the first one is rolled back and the error is the answer.
            Assert.Equal("FALSE", Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("0", "", "C"), Etablissement("2", "99", "C") }).clsResultat.SL_RESULTAT);

            clsEtablissement vlDateInvalide = Etablissement("1", "1", "B");
            // The day does not exist in its month, so the modification of row 1 fails and label
            // "A" stays.
            vlDateInvalide.ET_DATESAISIE = "31/02/2024";
            Assert.Equal("FALSE", Service.pvgMajEtablissement(new List<clsEtablissement> { vlDateInvalide }).clsResultat.SL_RESULTAT);

            // A single row labelled "A" shows that neither the rolled-back "C" nor the bad-date
            // change was kept.
            List<clsEtablissement> vlListe = Liste();
            Assert.Single(vlListe);
            Assert.Equal("A", vlListe[0].ET_LIBELLEETABLISSEMENT);
        }

        [Fact]
        public void ListeVide()
        {
            Succes(Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("0", "", "A") }).clsResultat);
            // Code "99" matches no row, yet the answer is a one-element list that carries the
            // result rather than an empty list.
            clsResultat vlResultat = Service.pvgListeEtablissement(Parametres("99"))[0].clsResultat;
            Assert.Equal("GNE0280", vlResultat.SL_CODEMESSAGE);
            Assert.Equal("Aucun élément trouvé !!!", vlResultat.SL_MESSAGE);
        }
    }
}
