/*
 * Tests the service's batch-write, list and combo calls for each reference table, and then the
 * file-upload calls. Each table test inserts two rows, reads them back, updates one row and
 * deletes the other. It then checks that a batch whose last item fails keeps none of its items,
 * and that an empty batch returns null. The upload tests do not pass arguments: they fill static
 * fields on clsDeclaration before calling the service, so those fields are shared state. Dispose
 * clears them after every test so no form carries into the next test. The expected codes 1 and 2
 * assume each table is empty when its test starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Galdator.DTO;
using Xunit;

namespace Galdator.WCF.Tests
{
    /// <summary>
    /// Document types, documents, statuses, localities, product natures and types, products,
    /// stock balance, site documents, wizard steps and files.
    /// </summary>
    public class DocumentsTests : clsBaseDeTest, IDisposable
    {
        /// <summary>The upload folder as the service names it; a relative folder under Linux.</summary>
        private const string DOSSIER_UPLOADS = "C:\\temp\\uploads";

        /// <summary>A posted file as Global.asax hands it over: a name, and SaveAs writes the given bytes.</summary>
        private class clsFichierPoste : HttpPostedFileBase
        {
            /// <summary>
            /// Returned unchanged by FileName, spaces included, so the tests can check how the
            /// service strips them from the stored link and the saved file name.
            /// </summary>
            private readonly string vapNom;
            /// <summary>
            /// Holds the content as UTF-8 bytes, so ContentLength counts bytes rather than
            /// characters; for the ASCII texts used here, such as "premier", both give 7.
            /// </summary>
            private readonly byte[] vapContenu;

            /// <summary>
            /// The content is given as text so each assertion can read the saved file back with
            /// File.ReadAllText and compare strings.
            /// </summary>
            public clsFichierPoste(string vppNom, string vppContenu)
            {
                vapNom = vppNom;
                vapContenu = System.Text.Encoding.UTF8.GetBytes(vppContenu);
            }

            /// <summary>
            /// The service gets the posted name only through this property; nothing here changes
            /// it.
            /// </summary>
            public override string FileName { get { return vapNom; } }
            /// <summary>
            /// Reports the byte count of the stored content, not the length of the string passed to
            /// the constructor.
            /// </summary>
            public override int ContentLength { get { return vapContenu.Length; } }
            /// <summary>
            /// File.WriteAllBytes replaces an existing file and throws when a directory holds the
            /// path. The "first file stays" checks therefore pass only if the service skips SaveAs
            /// for an existing file, and the failure check relies on the throw.
            /// </summary>
            public override void SaveAs(string vppChemin) { File.WriteAllBytes(vppChemin, vapContenu); }
        }

        /// <summary>The form fields stay static between tests: reset them as a request without a form does.</summary>
        public void Dispose()
        {
            // xUnit builds a new instance for each test and disposes it afterwards, so these nulls
            // run after every test. Without them, a later test such as
            // UploadFichier3_NomSansEspacesEtChampsAbsents would see the agent, date, opinion and
            // amount left by Fichiers.
            clsDeclaration.SI_CODESITE = null;
            clsDeclaration.ET_CODEWIZARE = null;
            clsDeclaration.AG_CODEAGENT = null;
            clsDeclaration.ED_DATESAISIE = null;
            clsDeclaration.ED_AVIS = null;
            clsDeclaration.ED_MONTANT = null;
            clsDeclaration.DOCUMENT_FICHIER = null;
        }

        /// <summary>
        /// Wraps the arguments in a new List&lt;T&gt;. With no arguments, Liste&lt;T&gt;() gives
        /// the empty batch used by the null checks; the type argument must then be written, because
        /// there is nothing to infer it from.
        /// </summary>
        private static List<T> Liste<T>(params T[] vppElements)
        {
            return new List<T>(vppElements);
        }

        [Fact]
        public void TypesDeDocument()
        {
            // Two items with Operation("0") and no code are inserts; the next assertion shows the
            // service numbers them 1 and 2 in batch order.
            Succes(Service.pvgMajTypeDocument(Liste(
                new clsPartypedocument { clsObjetEnvoi = Operation("0"), TD_LIBELLEDOCUMENT = "Plan", TD_ACTIF = "O" },
                new clsPartypedocument { clsObjetEnvoi = Operation("0"), TD_LIBELLEDOCUMENT = "Acte", TD_ACTIF = "N" })).clsResultat);
            List<clsPartypedocument> vlListe = Service.pvgListeTypeDocument(Parametres());
            // Each row is flattened to a "code|label|flag" string, so one Equal checks the values,
            // the row count and the order together.
            Assert.Equal(new[] { "1|Plan|O", "2|Acte|N" }, vlListe.Select(t => t.TD_CODETYEDOCUMENT + "|" + t.TD_LIBELLEDOCUMENT + "|" + t.TD_ACTIF));
            // The combo returns only code and label. The expected order follows the labels (Acte
            // before Plan), which for this data is the reverse of code order.
            Assert.Equal(new[] { "2|Acte", "1|Plan" }, Service.pvgListeTypeDocumentCombo(Parametres()).Select(t => t.TD_CODETYEDOCUMENT + "|" + t.TD_LIBELLEDOCUMENT));

            // Operation "1" with an existing code is an update; both the label and the active flag
            // change in one call.
            Succes(Service.pvgMajTypeDocument(Liste(new clsPartypedocument { clsObjetEnvoi = Operation("1"), TD_CODETYEDOCUMENT = "1", TD_LIBELLEDOCUMENT = "Plan cadastral", TD_ACTIF = "N" })).clsResultat);
            // A delete (Operation "2") carries nothing but the code.
            Succes(Service.pvgMajTypeDocument(Liste(new clsPartypedocument { clsObjetEnvoi = Operation("2"), TD_CODETYEDOCUMENT = "2" })).clsResultat);
            vlListe = Service.pvgListeTypeDocument(Parametres());
            // Assert.Single fails unless exactly one row is left and returns it; the rest of the
            // string reads the same row through vlListe[0].
            Assert.Equal("1|Plan cadastral|N", Assert.Single(vlListe).TD_CODETYEDOCUMENT + "|" + vlListe[0].TD_LIBELLEDOCUMENT + "|" + vlListe[0].TD_ACTIF);

            // A batch whose second item fails answers the error and keeps nothing; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajTypeDocument(Liste(
                new clsPartypedocument { clsObjetEnvoi = Operation("0"), TD_LIBELLEDOCUMENT = "Bornage", TD_ACTIF = "O" },
                new clsPartypedocument { clsObjetEnvoi = Operation("2"), TD_CODETYEDOCUMENT = "99" })).clsResultat.SL_RESULTAT);
            // Still one row, so the "Bornage" insert that came before the failing delete of code
            // 99 was not kept.
            Assert.Single(Service.pvgListeTypeDocument(Parametres()));
            // An empty batch gives null instead of an object with clsResultat, so a caller must
            // test for null before reading the result.
            Assert.Null(Service.pvgMajTypeDocument(Liste<clsPartypedocument>()));
        }

        [Fact]
        public void Documents()
        {
            // The TD_CODETYEDOCUMENT values name type codes; no type rows are created in this
            // test.
            Succes(Service.pvgMajDocument(Liste(
                new clsPardocument { clsObjetEnvoi = Operation("0"), TD_CODETYEDOCUMENT = "1", DO_LIBELLEDOCUMENT = "Titre foncier", DO_ACTIF = "O" },
                new clsPardocument { clsObjetEnvoi = Operation("0"), TD_CODETYEDOCUMENT = "2", DO_LIBELLEDOCUMENT = "Attestation", DO_ACTIF = "O" })).clsResultat);
            Assert.Equal(new[] { "1|1|Titre foncier|O", "2|2|Attestation|O" },
                Service.pvgListeDocument(Parametres()).Select(d => d.DO_CODEDOCUMENT + "|" + d.TD_CODETYEDOCUMENT + "|" + d.DO_LIBELLEDOCUMENT + "|" + d.DO_ACTIF));
            // As with the types, the combo order follows the labels (Attestation before Titre
            // foncier), here the reverse of code order.
            Assert.Equal(new[] { "2|Attestation", "1|Titre foncier" }, Service.pvgListeDocumentCombo(Parametres()).Select(d => d.DO_CODEDOCUMENT + "|" + d.DO_LIBELLEDOCUMENT));

            // The update moves document 2 from type 2 to type 1 and makes it inactive in the same
            // call.
            Succes(Service.pvgMajDocument(Liste(new clsPardocument { clsObjetEnvoi = Operation("1"), DO_CODEDOCUMENT = "2", TD_CODETYEDOCUMENT = "1", DO_LIBELLEDOCUMENT = "Attestation villageoise", DO_ACTIF = "N" })).clsResultat);
            // Deleting document 1 leaves document 2 under its old code, so the service does not
            // renumber the rows that remain.
            Succes(Service.pvgMajDocument(Liste(new clsPardocument { clsObjetEnvoi = Operation("2"), DO_CODEDOCUMENT = "1" })).clsResultat);
            Assert.Equal(new[] { "2|1|Attestation villageoise|N" },
                Service.pvgListeDocument(Parametres()).Select(d => d.DO_CODEDOCUMENT + "|" + d.TD_CODETYEDOCUMENT + "|" + d.DO_LIBELLEDOCUMENT + "|" + d.DO_ACTIF));

            // A batch whose second item fails answers the error and keeps nothing; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajDocument(Liste(
                new clsPardocument { clsObjetEnvoi = Operation("0"), TD_CODETYEDOCUMENT = "1", DO_LIBELLEDOCUMENT = "Plan", DO_ACTIF = "O" },
                new clsPardocument { clsObjetEnvoi = Operation("2"), DO_CODEDOCUMENT = "99" })).clsResultat.SL_RESULTAT);
            // Only the updated document remains: the "Plan" insert from the failed batch is gone.
            Assert.Single(Service.pvgListeDocument(Parametres()));
            Assert.Null(Service.pvgMajDocument(Liste<clsPardocument>()));
        }

        [Fact]
        public void StatutsDeDocument()
        {
            // Statuses have a label only, with no active flag, so each expected string has two
            // fields.
            Succes(Service.pvgMajStatutDocument(Liste(
                new clsParstatutdocuments { clsObjetEnvoi = Operation("0"), ST_LIBELLESTATUTDOCUMENT = "Reçu" },
                new clsParstatutdocuments { clsObjetEnvoi = Operation("0"), ST_LIBELLESTATUTDOCUMENT = "En attente" })).clsResultat);
            Assert.Equal(new[] { "1|Reçu", "2|En attente" }, Service.pvgListeStatutDocument(Parametres()).Select(s => s.ST_CODESTATUTDOCUMENT + "|" + s.ST_LIBELLESTATUTDOCUMENT));
            // "En attente" sorts before "Reçu", which puts code 2 first in the combo.
            Assert.Equal(new[] { "2|En attente", "1|Reçu" }, Service.pvgListeStatutDocumentCombo(Parametres()).Select(s => s.ST_CODESTATUTDOCUMENT + "|" + s.ST_LIBELLESTATUTDOCUMENT));

            // The update renames status 1; the delete of status 2 that follows needs only its
            // code.
            Succes(Service.pvgMajStatutDocument(Liste(new clsParstatutdocuments { clsObjetEnvoi = Operation("1"), ST_CODESTATUTDOCUMENT = "1", ST_LIBELLESTATUTDOCUMENT = "Validé" })).clsResultat);
            Succes(Service.pvgMajStatutDocument(Liste(new clsParstatutdocuments { clsObjetEnvoi = Operation("2"), ST_CODESTATUTDOCUMENT = "2" })).clsResultat);
            Assert.Equal(new[] { "1|Validé" }, Service.pvgListeStatutDocument(Parametres()).Select(s => s.ST_CODESTATUTDOCUMENT + "|" + s.ST_LIBELLESTATUTDOCUMENT));

            // A batch whose second item fails answers the error and keeps nothing; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajStatutDocument(Liste(
                new clsParstatutdocuments { clsObjetEnvoi = Operation("0"), ST_LIBELLESTATUTDOCUMENT = "Rejeté" },
                new clsParstatutdocuments { clsObjetEnvoi = Operation("2"), ST_CODESTATUTDOCUMENT = "99" })).clsResultat.SL_RESULTAT);
            // The batch that tried to delete status 99 also dropped its "Rejeté" insert.
            Assert.Single(Service.pvgListeStatutDocument(Parametres()));
            Assert.Null(Service.pvgMajStatutDocument(Liste<clsParstatutdocuments>()));
        }

        [Fact]
        public void Localites()
        {
            // Each locality carries an establishment code, which the list returns as its second
            // field.
            Succes(Service.pvgMajLocalite(Liste(
                new clsParlocalite { clsObjetEnvoi = Operation("0"), ET_CODEETABLISSEMENT = "1", LO_LIBELLELOCALITE = "Yopougon" },
                new clsParlocalite { clsObjetEnvoi = Operation("0"), ET_CODEETABLISSEMENT = "2", LO_LIBELLELOCALITE = "Bingerville" })).clsResultat);
            Assert.Equal(new[] { "1|1|Yopougon", "2|2|Bingerville" }, Service.pvgListeLocalite(Parametres()).Select(l => l.LO_CODELOCALITE + "|" + l.ET_CODEETABLISSEMENT + "|" + l.LO_LIBELLELOCALITE));
            // The second argument keeps only the row whose locality code and establishment code
            // are both 2, so this data cannot show which of the two fields the filter reads.
            Assert.Equal(new[] { "2|2|Bingerville" }, Service.pvgListeLocalite(Parametres("", "2")).Select(l => l.LO_CODELOCALITE + "|" + l.ET_CODEETABLISSEMENT + "|" + l.LO_LIBELLELOCALITE));
            // The combo leaves out the establishment and follows the labels: Bingerville before
            // Yopougon.
            Assert.Equal(new[] { "2|Bingerville", "1|Yopougon" }, Service.pvgListeLocaliteCombo(Parametres()).Select(l => l.LO_CODELOCALITE + "|" + l.LO_LIBELLELOCALITE));

            // The update moves locality 1 to establishment 2 and renames it; its code stays 1.
            Succes(Service.pvgMajLocalite(Liste(new clsParlocalite { clsObjetEnvoi = Operation("1"), LO_CODELOCALITE = "1", ET_CODEETABLISSEMENT = "2", LO_LIBELLELOCALITE = "Abobo" })).clsResultat);
            Succes(Service.pvgMajLocalite(Liste(new clsParlocalite { clsObjetEnvoi = Operation("2"), LO_CODELOCALITE = "2" })).clsResultat);
            // Locality 2 is gone and locality 1 shows both of its new values.
            Assert.Equal(new[] { "1|2|Abobo" }, Service.pvgListeLocalite(Parametres()).Select(l => l.LO_CODELOCALITE + "|" + l.ET_CODEETABLISSEMENT + "|" + l.LO_LIBELLELOCALITE));

            // A batch whose second item fails answers the error and keeps nothing; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajLocalite(Liste(
                new clsParlocalite { clsObjetEnvoi = Operation("0"), ET_CODEETABLISSEMENT = "1", LO_LIBELLELOCALITE = "Cocody" },
                new clsParlocalite { clsObjetEnvoi = Operation("2"), LO_CODELOCALITE = "99" })).clsResultat.SL_RESULTAT);
            // The "Cocody" insert did not survive the failed delete of locality 99.
            Assert.Single(Service.pvgListeLocalite(Parametres()));
            Assert.Null(Service.pvgMajLocalite(Liste<clsParlocalite>()));
        }

        [Fact]
        public void NaturesDeProduit()
        {
            // The second nature is inserted inactive ("N") to check that the flag is stored as
            // given.
            Succes(Service.pvgMajNatureProduit(Liste(
                new clsParnatureproduit { clsObjetEnvoi = Operation("0"), NP_LIBELLENATUREPRODUIT = "Terrain", NP_ACTIF = "O" },
                new clsParnatureproduit { clsObjetEnvoi = Operation("0"), NP_LIBELLENATUREPRODUIT = "Bâtiment", NP_ACTIF = "N" })).clsResultat);
            Assert.Equal(new[] { "1|Terrain|O", "2|Bâtiment|N" }, Service.pvgListeNatureProduit(Parametres()).Select(n => n.NP_CODENATUREPRODUIT + "|" + n.NP_LIBELLENATUREPRODUIT + "|" + n.NP_ACTIF));
            // "Bâtiment" sorts before "Terrain", so code 2 comes first.
            Assert.Equal(new[] { "2|Bâtiment", "1|Terrain" }, Service.pvgListeNatureProduitCombo(Parametres()).Select(n => n.NP_CODENATUREPRODUIT + "|" + n.NP_LIBELLENATUREPRODUIT));

            // The update renames nature 2 and makes it active; nature 1 is then deleted, so the
            // survivor keeps code 2.
            Succes(Service.pvgMajNatureProduit(Liste(new clsParnatureproduit { clsObjetEnvoi = Operation("1"), NP_CODENATUREPRODUIT = "2", NP_LIBELLENATUREPRODUIT = "Villa", NP_ACTIF = "O" })).clsResultat);
            Succes(Service.pvgMajNatureProduit(Liste(new clsParnatureproduit { clsObjetEnvoi = Operation("2"), NP_CODENATUREPRODUIT = "1" })).clsResultat);
            Assert.Equal(new[] { "2|Villa|O" }, Service.pvgListeNatureProduit(Parametres()).Select(n => n.NP_CODENATUREPRODUIT + "|" + n.NP_LIBELLENATUREPRODUIT + "|" + n.NP_ACTIF));

            // A batch whose second item fails answers the error and keeps nothing; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajNatureProduit(Liste(
                new clsParnatureproduit { clsObjetEnvoi = Operation("0"), NP_LIBELLENATUREPRODUIT = "Magasin", NP_ACTIF = "O" },
                new clsParnatureproduit { clsObjetEnvoi = Operation("2"), NP_CODENATUREPRODUIT = "99" })).clsResultat.SL_RESULTAT);
            // One nature left: the "Magasin" insert from the failed batch was not kept.
            Assert.Single(Service.pvgListeNatureProduit(Parametres()));
            Assert.Null(Service.pvgMajNatureProduit(Liste<clsParnatureproduit>()));
        }

        [Fact]
        public void TypesDeProduit()
        {
            // Each product type carries a nature code, returned as its second field.
            Succes(Service.pvgMajTypeProduit(Liste(
                new clsPartypeproduit { clsObjetEnvoi = Operation("0"), NP_CODENATUREPRODUIT = "1", TP_LIBELLETYPEPRODUIT = "Lot viabilisé", TP_ACTIF = "O" },
                new clsPartypeproduit { clsObjetEnvoi = Operation("0"), NP_CODENATUREPRODUIT = "2", TP_LIBELLETYPEPRODUIT = "Duplex", TP_ACTIF = "O" })).clsResultat);
            Assert.Equal(new[] { "1|1|Lot viabilisé|O", "2|2|Duplex|O" },
                Service.pvgListeTypeProduit(Parametres()).Select(t => t.TP_CODETYPEPRODUIT + "|" + t.NP_CODENATUREPRODUIT + "|" + t.TP_LIBELLETYPEPRODUIT + "|" + t.TP_ACTIF));
            // The combo follows the labels: Duplex before Lot viabilisé.
            Assert.Equal(new[] { "2|Duplex", "1|Lot viabilisé" }, Service.pvgListeTypeProduitCombo(Parametres()).Select(t => t.TP_CODETYPEPRODUIT + "|" + t.TP_LIBELLETYPEPRODUIT));

            // The update changes all three values of type 1: its nature, its label and its flag.
            Succes(Service.pvgMajTypeProduit(Liste(new clsPartypeproduit { clsObjetEnvoi = Operation("1"), TP_CODETYPEPRODUIT = "1", NP_CODENATUREPRODUIT = "2", TP_LIBELLETYPEPRODUIT = "Lot nu", TP_ACTIF = "N" })).clsResultat);
            Succes(Service.pvgMajTypeProduit(Liste(new clsPartypeproduit { clsObjetEnvoi = Operation("2"), TP_CODETYPEPRODUIT = "2" })).clsResultat);
            Assert.Equal(new[] { "1|2|Lot nu|N" },
                Service.pvgListeTypeProduit(Parametres()).Select(t => t.TP_CODETYPEPRODUIT + "|" + t.NP_CODENATUREPRODUIT + "|" + t.TP_LIBELLETYPEPRODUIT + "|" + t.TP_ACTIF));

            // A batch whose second item fails answers the error and keeps nothing; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajTypeProduit(Liste(
                new clsPartypeproduit { clsObjetEnvoi = Operation("0"), NP_CODENATUREPRODUIT = "1", TP_LIBELLETYPEPRODUIT = "Villa basse", TP_ACTIF = "O" },
                new clsPartypeproduit { clsObjetEnvoi = Operation("2"), TP_CODETYPEPRODUIT = "99" })).clsResultat.SL_RESULTAT);
            // The "Villa basse" insert was not kept after the delete of type 99 failed.
            Assert.Single(Service.pvgListeTypeProduit(Parametres()));
            Assert.Null(Service.pvgMajTypeProduit(Liste<clsPartypeproduit>()));
        }

        /// <summary>
        /// Builds a product with a fixed agent "1" and fixed entry and closing dates. Inserts pass
        /// an empty code, so only the operation, code, type and label vary between calls.
        /// </summary>
        private static clsProduits Produit(string vppOperation, string vppCode, string vppType, string vppLibelle)
        {
            return new clsProduits { clsObjetEnvoi = Operation(vppOperation), PR_CODEPRODUIT = vppCode, TP_CODETYPEPRODUIT = vppType, AG_CODEAGENT = "1", PR_LIBELLEPRODUIT = vppLibelle, PR_DATESAISIE = "05/03/2024", PR_DATECLOTURE = "31/12/2024" };
        }

        /// <summary>
        /// Joins the six fields in the order the expected strings in Produits use.
        /// </summary>
        private static string TexteProduit(clsProduits vppProduit)
        {
            return vppProduit.PR_CODEPRODUIT + "|" + vppProduit.TP_CODETYPEPRODUIT + "|" + vppProduit.AG_CODEAGENT + "|" + vppProduit.PR_LIBELLEPRODUIT + "|" + vppProduit.PR_DATESAISIE + "|" + vppProduit.PR_DATECLOTURE;
        }

        [Fact]
        public void Produits()
        {
            // Two inserts, of type 1 and type 2; the service gives them codes 1 and 2.
            Succes(Service.pvgMajProduit(Liste(Produit("0", "", "1", "Lot A12"), Produit("0", "", "2", "Duplex B3"))).clsResultat);
            Assert.Equal(new[] { "1|1|1|Lot A12|05/03/2024|31/12/2024", "2|2|1|Duplex B3|05/03/2024|31/12/2024" }, Service.pvgListeProduit(Parametres()).Select(TexteProduit));
            // The filtered row has product code 2 and type 2, so this data cannot show which field
            // the argument "2" matches.
            Assert.Equal(new[] { "2|2|1|Duplex B3|05/03/2024|31/12/2024" }, Service.pvgListeProduitSelonTypeProduit(Parametres("2")).Select(TexteProduit));
            // The combo follows the labels: "Duplex B3" before "Lot A12".
            Assert.Equal(new[] { "2|Duplex B3", "1|Lot A12" }, Service.pvgListeProduitCombo(Parametres()).Select(p => p.PR_CODEPRODUIT + "|" + p.PR_LIBELLEPRODUIT));

            // The update moves product 1 to type 2 and renames it; the closing date is then
            // changed on the object before it is sent.
            clsProduits vlModifie = Produit("1", "1", "2", "Lot A12 bis");
            vlModifie.PR_DATECLOTURE = "30/06/2025";
            Succes(Service.pvgMajProduit(Liste(vlModifie)).clsResultat);
            // This delete carries every field, while the one at the end of the test carries only
            // the code; both succeed.
            Succes(Service.pvgMajProduit(Liste(Produit("2", "2", "2", "Duplex B3"))).clsResultat);
            // The entry date is unchanged because the helper always sends the same one; only the
            // closing date shows the update.
            Assert.Equal(new[] { "1|2|1|Lot A12 bis|05/03/2024|30/06/2025" }, Service.pvgListeProduit(Parametres()).Select(TexteProduit));

            // A batch whose second item fails answers the error and keeps nothing; a delete needs only the code; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajProduit(Liste(Produit("0", "", "1", "Lot C7"), new clsProduits { clsObjetEnvoi = Operation("2"), PR_CODEPRODUIT = "99" })).clsResultat.SL_RESULTAT);
            // The "Lot C7" insert was not kept after the delete of code 99 failed.
            Assert.Single(Service.pvgListeProduit(Parametres()));
            Succes(Service.pvgMajProduit(Liste(new clsProduits { clsObjetEnvoi = Operation("2"), PR_CODEPRODUIT = "1" })).clsResultat);
            // With the table empty, the list still holds one element whose clsResultat carries
            // this message code, so index 0 exists. An empty list here would make [0] throw
            // instead.
            Assert.Equal("GNE0280", Service.pvgListeProduit(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            // An empty batch again gives null, not a result.
            Assert.Null(Service.pvgMajProduit(Liste<clsProduits>()));
        }

        /// <summary>
        /// Quantities are passed as strings so a test can send a value that is not a number; the
        /// agent and entry date are fixed.
        /// </summary>
        private static clsBalancestock Balance(string vppOperation, string vppCode, string vppProduit, string vppEntree, string vppSortie)
        {
            return new clsBalancestock { clsObjetEnvoi = Operation(vppOperation), BS_CODEBALANCESTOCK = vppCode, AG_CODEAGENT = "1", PR_CODEPRODUIT = vppProduit, BS_QUANTITEENTREE = vppEntree, BS_QUANTITESORTIE = vppSortie, BS_DATESAISIE = "05/03/2024" };
        }

        /// <summary>
        /// Joins code, agent, product, quantity in, quantity out and date, in that order.
        /// </summary>
        private static string TexteBalance(clsBalancestock vppBalance)
        {
            return vppBalance.BS_CODEBALANCESTOCK + "|" + vppBalance.AG_CODEAGENT + "|" + vppBalance.PR_CODEPRODUIT + "|" + vppBalance.BS_QUANTITEENTREE + "|" + vppBalance.BS_QUANTITESORTIE + "|" + vppBalance.BS_DATESAISIE;
        }

        [Fact]
        public void BalanceDeStock()
        {
            // The first entry has 100 in and 30 out, the second 12 in and 0 out. The list returns
            // both quantities exactly as sent, with no balance computed between them.
            Succes(Service.pvgMajBalanceStock(Liste(Balance("0", "", "1", "100", "30"), Balance("0", "", "2", "12", "0"))).clsResultat);
            Assert.Equal(new[] { "1|1|1|100|30|05/03/2024", "2|1|2|12|0|05/03/2024" }, Service.pvgListeBalanceStock(Parametres()).Select(TexteBalance));
            // The second argument returns only entry 2, which is also the only entry for product
            // 2; the data cannot tell which field is matched.
            Assert.Equal(new[] { "2|1|2|12|0|05/03/2024" }, Service.pvgListeBalanceStock(Parametres("", "2")).Select(TexteBalance));
            // The combo returns code and product in ascending code order.
            Assert.Equal(new[] { "1|1", "2|2" }, Service.pvgListeBalanceStockCombo(Parametres()).Select(b => b.BS_CODEBALANCESTOCK + "|" + b.PR_CODEPRODUIT));
            // Given as the first argument, "2" also narrows the combo to entry 2.
            Assert.Equal(new[] { "2|2" }, Service.pvgListeBalanceStockCombo(Parametres("2")).Select(b => b.BS_CODEBALANCESTOCK + "|" + b.PR_CODEPRODUIT));

            // The update replaces both quantities (100/30 becomes 150/45); the list in the next
            // assertion shows the stored values, not sums.
            Succes(Service.pvgMajBalanceStock(Liste(Balance("1", "1", "1", "150", "45"))).clsResultat);
            // Entry 2 is deleted with all its fields resent, leaving only entry 1.
            Succes(Service.pvgMajBalanceStock(Liste(Balance("2", "2", "2", "12", "0"))).clsResultat);
            Assert.Equal(new[] { "1|1|1|150|45|05/03/2024" }, Service.pvgListeBalanceStock(Parametres()).Select(TexteBalance));

            // A batch whose second quantity is not a number answers the error and keeps nothing; a delete needs only the code; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajBalanceStock(Liste(Balance("0", "", "2", "5", "0"), Balance("0", "", "2", "douze", "0"))).clsResultat.SL_RESULTAT);
            // The "douze" quantity makes the batch fail, and the valid entry before it in the same
            // batch is not kept either.
            Assert.Single(Service.pvgListeBalanceStock(Parametres()));
            // A delete carrying only the entry code empties the table.
            Succes(Service.pvgMajBalanceStock(Liste(new clsBalancestock { clsObjetEnvoi = Operation("2"), BS_CODEBALANCESTOCK = "1" })).clsResultat);
            // The empty table again comes back as one element carrying this message code.
            Assert.Equal("GNE0280", Service.pvgListeBalanceStock(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            Assert.Null(Service.pvgMajBalanceStock(Liste<clsBalancestock>()));
        }

        [Fact]
        public void DocumentsDeSite()
        {
            // Two documents are attached to site 1, each with its own document code, status, date,
            // file name and remark.
            Succes(Service.pvgMajSiteDocument(Liste(
                new clsSitedocument { clsObjetEnvoi = Operation("0"), SI_CODESITE = "1", DO_CODEDOCUMENT = "1", ST_CODESTATUTDOCUMENT = "1", AG_CODEAGENT = "1", SD_DATESAISIE = "05/03/2024", SD_NOMDOCUMENT = "titre.pdf", SD_OBSERVATION = "Original" },
                new clsSitedocument { clsObjetEnvoi = Operation("0"), SI_CODESITE = "1", DO_CODEDOCUMENT = "2", ST_CODESTATUTDOCUMENT = "2", AG_CODEAGENT = "1", SD_DATESAISIE = "06/03/2024", SD_NOMDOCUMENT = "attestation.pdf", SD_OBSERVATION = "Copie" })).clsResultat);
            // Flattens a site document into seven fields, in the order of the expected strings.
            Func<clsSitedocument, string> vlTexte = s => s.SI_CODESITE + "|" + s.DO_CODEDOCUMENT + "|" + s.ST_CODESTATUTDOCUMENT + "|" + s.AG_CODEAGENT + "|" + s.SD_DATESAISIE + "|" + s.SD_NOMDOCUMENT + "|" + s.SD_OBSERVATION;
            // Lists the documents of site 1; both come back in document-code order.
            Assert.Equal(new[] { "1|1|1|1|05/03/2024|titre.pdf|Original", "1|2|2|1|06/03/2024|attestation.pdf|Copie" }, Service.pvgListeSiteDocument(Parametres("1")).Select(vlTexte));
            // The combo returns the document code and the file name, ordered by name:
            // attestation.pdf before titre.pdf.
            Assert.Equal(new[] { "2|attestation.pdf", "1|titre.pdf" }, Service.pvgListeSiteDocumentCombo(Parametres("1")).Select(s => s.DO_CODEDOCUMENT + "|" + s.SD_NOMDOCUMENT));

            // The update sends site 1 and document 1, and changes the status, agent, date, file
            // name and remark of that row.
            Succes(Service.pvgMajSiteDocument(Liste(new clsSitedocument { clsObjetEnvoi = Operation("1"), SI_CODESITE = "1", DO_CODEDOCUMENT = "1", ST_CODESTATUTDOCUMENT = "3", AG_CODEAGENT = "2", SD_DATESAISIE = "10/04/2024", SD_NOMDOCUMENT = "titre-v2.pdf", SD_OBSERVATION = "Validé" })).clsResultat);
            // The delete resends every field of the second row.
            Succes(Service.pvgMajSiteDocument(Liste(new clsSitedocument { clsObjetEnvoi = Operation("2"), SI_CODESITE = "1", DO_CODEDOCUMENT = "2", ST_CODESTATUTDOCUMENT = "2", AG_CODEAGENT = "1", SD_DATESAISIE = "06/03/2024", SD_NOMDOCUMENT = "attestation.pdf", SD_OBSERVATION = "Copie" })).clsResultat);
            // With no arguments, the list covers all sites; only the updated row is left.
            Assert.Equal(new[] { "1|1|3|2|10/04/2024|titre-v2.pdf|Validé" }, Service.pvgListeSiteDocument(Parametres()).Select(vlTexte));

            // A batch whose second item fails answers the error and keeps nothing; a delete needs only the site; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajSiteDocument(Liste(
                new clsSitedocument { clsObjetEnvoi = Operation("0"), SI_CODESITE = "2", DO_CODEDOCUMENT = "1", ST_CODESTATUTDOCUMENT = "1", AG_CODEAGENT = "1", SD_DATESAISIE = "05/03/2024", SD_NOMDOCUMENT = "plan.pdf", SD_OBSERVATION = "Copie" },
                new clsSitedocument { clsObjetEnvoi = Operation("2"), SI_CODESITE = "99" })).clsResultat.SL_RESULTAT);
            // The site 2 insert was not kept after the delete for site 99 failed.
            Assert.Single(Service.pvgListeSiteDocument(Parametres()));
            // A delete carrying only site 1, with no document code, removes that site's remaining
            // row.
            Succes(Service.pvgMajSiteDocument(Liste(new clsSitedocument { clsObjetEnvoi = Operation("2"), SI_CODESITE = "1" })).clsResultat);
            // An empty result again comes back as a single element with this message code.
            Assert.Equal("GNE0280", Service.pvgListeSiteDocument(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            Assert.Null(Service.pvgMajSiteDocument(Liste<clsSitedocument>()));
        }

        /// <summary>
        /// Builds a step for site 1 with a fixed agent and date. The document is a bare file name,
        /// and the amount is text with a decimal comma.
        /// </summary>
        private static clsEtapewizaredetail Etape(string vppOperation, string vppEtape, string vppDocument, string vppAvis, string vppMontant)
        {
            return new clsEtapewizaredetail { clsObjetEnvoi = Operation(vppOperation), SI_CODESITE = "1", ET_CODEWIZARE = vppEtape, ED_URLDOCUMENT = vppDocument, AG_CODEAGENT = "1", ED_DATESAISIE = "05/03/2024", ED_AVIS = vppAvis, ED_MONTANT = vppMontant };
        }

        /// <summary>
        /// Joins site, step, document link, agent, date, opinion and amount in the order of the
        /// expected strings.
        /// </summary>
        private static string TexteEtape(clsEtapewizaredetail vppEtape)
        {
            return vppEtape.SI_CODESITE + "|" + vppEtape.ET_CODEWIZARE + "|" + vppEtape.ED_URLDOCUMENT + "|" + vppEtape.AG_CODEAGENT + "|" + vppEtape.ED_DATESAISIE + "|" + vppEtape.ED_AVIS + "|" + vppEtape.ED_MONTANT;
        }

        [Fact]
        public void EtapesWizard()
        {
            // The amounts "1500,5" and "250" are sent with a decimal comma.
            Succes(Service.pvgMajWizare(Liste(Etape("0", "1", "plan.pdf", "Favorable", "1500,5"), Etape("0", "2", "bornage.pdf", "Réservé", "250"))).clsResultat);
            // The service stores the link as a fixed address and folder followed by the name sent;
            // the amount reads back with its comma unchanged.
            Assert.Equal(new[] { "1|1|http://127.0.0.1:8080/FICHIERS/plan.pdf|1|05/03/2024|Favorable|1500,5", "1|2|http://127.0.0.1:8080/FICHIERS/bornage.pdf|1|05/03/2024|Réservé|250" },
                Service.pvgListeWizare(Parametres("1")).Select(TexteEtape));
            // The combo returns each step with its opinion, in step order.
            Assert.Equal(new[] { "1|Favorable", "2|Réservé" }, Service.pvgListeWizareCombo(Parametres("1")).Select(e => e.ET_CODEWIZARE + "|" + e.ED_AVIS));

            // The update gives step 1 a new file, opinion and amount; the link is rebuilt from the
            // new name.
            Succes(Service.pvgMajWizare(Liste(Etape("1", "1", "plan-v2.pdf", "Défavorable", "1750,25"))).clsResultat);
            // Step 2 is deleted with all its fields resent.
            Succes(Service.pvgMajWizare(Liste(Etape("2", "2", "bornage.pdf", "Réservé", "250"))).clsResultat);
            Assert.Equal(new[] { "1|1|http://127.0.0.1:8080/FICHIERS/plan-v2.pdf|1|05/03/2024|Défavorable|1750,25" }, Service.pvgListeWizare(Parametres()).Select(TexteEtape));

            // A batch whose second item fails answers the error and keeps nothing; a delete needs only the site; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajWizare(Liste(Etape("0", "3", "acte.pdf", "Favorable", "90"), new clsEtapewizaredetail { clsObjetEnvoi = Operation("2"), SI_CODESITE = "99" })).clsResultat.SL_RESULTAT);
            // The step 3 insert was not kept after the delete for site 99 failed.
            Assert.Single(Service.pvgListeWizare(Parametres()));
            // A delete carrying only the site removes the remaining step of site 1.
            Succes(Service.pvgMajWizare(Liste(new clsEtapewizaredetail { clsObjetEnvoi = Operation("2"), SI_CODESITE = "1" })).clsResultat);
            // An empty list again comes back as one element carrying this message code.
            Assert.Equal("GNE0280", Service.pvgListeWizare(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            // An empty batch gives null.
            Assert.Null(Service.pvgMajWizare(Liste<clsEtapewizaredetail>()));
        }

        [Fact]
        public void Fichiers()
        {
            // pvgUPloadFile3: the form as Global.asax fills it becomes a wizard step.
            clsDeclaration.SI_CODESITE = new[] { "4" };
            // Each form field is a one-element string array. pvgUPloadFile3 takes no arguments and
            // reads these statics, so all of them must be set before the call.
            clsDeclaration.ET_CODEWIZARE = new[] { "2" };
            clsDeclaration.AG_CODEAGENT = new[] { "1" };
            clsDeclaration.ED_DATESAISIE = new[] { "05/03/2024" };
            clsDeclaration.ED_AVIS = new[] { "Favorable" };
            clsDeclaration.ED_MONTANT = new[] { "1500,5" };
            // The posted name contains a space, and its content "premier" lets the later save
            // checks tell the first write from the second.
            clsDeclaration.DOCUMENT_FICHIER = new clsFichierPoste("g3 plan.pdf", "premier");
            // This creates the wizard step from the form; the file itself is saved by the
            // pvgUPloadFile1 and pvgUPloadFile2 calls below.
            Succes(Service.pvgUPloadFile3().clsResultat);
            // The stored link ends in g3plan.pdf: the space was dropped from the posted name, and
            // the other form fields were stored as sent.
            Assert.Equal(new[] { "4|2|http://127.0.0.1:8080/FICHIERS/g3plan.pdf|1|05/03/2024|Favorable|1500,5" }, Service.pvgListeWizare(Parametres("4")).Select(TexteEtape));

            // pvgUPloadFile1 and pvgUPloadFile2 save the posted file under the name the link holds; the first file stays.
            string vlDossier = Path.GetFullPath(DOSSIER_UPLOADS);
            // Recorded so the finally block removes the upload folder only if this test created
            // it.
            bool vlDossierExistait = Directory.Exists(vlDossier);
            // The expected path uses the name without its space, so the assertion relies on the
            // upload stripping spaces the same way as the link.
            string vlFichier1 = Path.Combine(vlDossier, "g3plan.pdf");
            string vlFichier2 = Path.Combine(vlDossier, "g3-bornage.pdf");
            // This name is used only to make the write fail, by placing a directory at the path.
            string vlFichier3 = Path.Combine(vlDossier, "g3-echec.pdf");
            try
            {
                // Reuses the file still held in DOCUMENT_FICHIER from the pvgUPloadFile3 step; any
                // return value is ignored, and only the file on disk is checked.
                Service.pvgUPloadFile1();
                Assert.Equal("premier", File.ReadAllText(vlFichier1));
                clsDeclaration.DOCUMENT_FICHIER = new clsFichierPoste("g3 plan.pdf", "second");
                // A second upload under the same name with different content leaves "premier" in
                // place, so an existing file is not replaced.
                Service.pvgUPloadFile1();
                Assert.Equal("premier", File.ReadAllText(vlFichier1));

                clsDeclaration.DOCUMENT_FICHIER = new clsFichierPoste("g3-bornage.pdf", "bornage");
                // pvgUPloadFile2 is called with a null argument and still saves the posted file
                // under its own name.
                Service.pvgUPloadFile2(null);
                Assert.Equal("bornage", File.ReadAllText(vlFichier2));
                clsDeclaration.DOCUMENT_FICHIER = new clsFichierPoste("g3-bornage.pdf", "autre");
                // As with pvgUPloadFile1, a second upload under the same name leaves the first
                // content unchanged.
                Service.pvgUPloadFile2(null);
                Assert.Equal("bornage", File.ReadAllText(vlFichier2));

                // A file that cannot be written (a folder holds its name) reaches the caller as an error.
                Directory.CreateDirectory(vlFichier3);
                // A directory now holds the target name, so writing this file must fail; both
                // calls are expected to let the exception reach the caller rather than return a
                // result.
                clsDeclaration.DOCUMENT_FICHIER = new clsFichierPoste("g3-echec.pdf", "echec");
                // ThrowsAny accepts any exception type, derived ones included.
                Assert.ThrowsAny<Exception>(() => Service.pvgUPloadFile1());
                Assert.ThrowsAny<Exception>(() => Service.pvgUPloadFile2(null));
            }
            finally
            {
                // File.Delete does not throw when the file is absent, so the cleanup runs
                // whichever assertion failed first.
                File.Delete(vlFichier1);
                File.Delete(vlFichier2);
                // Directory.Delete without the recursive flag removes only the empty directory
                // created for the failure case.
                if (Directory.Exists(vlFichier3)) Directory.Delete(vlFichier3);
                // The upload folder is removed only if this test created it and nothing else is
                // left inside.
                if (!vlDossierExistait && Directory.Exists(vlDossier) && !Directory.EnumerateFileSystemEntries(vlDossier).Any()) Directory.Delete(vlDossier);
            }

            // pvgDownloadFile1 joins the fixed address and the name.
            Assert.Equal("http://localhost:22248/Docs/g3-plan.pdf", Service.pvgDownloadFile1("g3-plan.pdf"));
        }

        [Fact]
        public void UploadFichier3_NomSansEspacesEtChampsAbsents()
        {
            // Only the site and step fields are set. The agent, date, opinion and amount stay
            // null, as Dispose leaves them, so the call must cope with absent fields.
            clsDeclaration.SI_CODESITE = new[] { "5" };
            clsDeclaration.ET_CODEWIZARE = new[] { "3" };
            // The name has single and double spaces; every space is dropped, not only the first.
            clsDeclaration.DOCUMENT_FICHIER = new clsFichierPoste("plan du site  final.pdf", "x");
            // The call succeeds even though four form fields are null.
            Succes(Service.pvgUPloadFile3().clsResultat);

            // The name loses its spaces; the fields the form did not carry stay empty (amount 0).
            Assert.Equal(new[] { "5|3|http://127.0.0.1:8080/FICHIERS/plandusitefinal.pdf||||0" }, Service.pvgListeWizare(Parametres("5", "3")).Select(TexteEtape));
        }
    }
}
