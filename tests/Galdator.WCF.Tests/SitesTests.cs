/*
 * Exercises the service's write and list operations for sites, lot types, blocks, lots, client
 * files and the documents attached to files, against the SQLite test database. Localities and
 * actors go in through raw SQL in Executer. The other rows each test needs are created through the
 * service, so the codes it hands out ("1", "2", … in insertion order) are what later steps of the
 * same test refer to. In each batch, operation "0" with an empty code creates, "1" updates and "2"
 * deletes, as the assertions after each call show. The rule tests then check block and lot
 * generation, period and branch filters, and the columns the list calls join in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdator.DTO;
using Mono.Data.Sqlite;
using Xunit;

namespace Galdator.WCF.Tests
{
    /// <summary>Sites, lot types, blocks, lots, client files and their documents.</summary>
    public class SitesTests : clsBaseDeTest
    {
        #region OUTILS
        /// <summary>Reference rows of other groups (localities, actors) written straight into the test database.</summary>
        private static void Executer(string vppRequete)
        {
            // Opens a new connection for each statement on Galdator.test.db in the application
            // base directory, runs it without an explicit transaction and disposes the command and
            // connection through the using blocks, even if ExecuteNonQuery throws.
            using (SqliteConnection vlConnexion = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Galdator.test.db")))
            {
                vlConnexion.Open();
                using (SqliteCommand vlCommande = new SqliteCommand(vppRequete, vlConnexion))
                {
                    vlCommande.ExecuteNonQuery();
                }
            }
        }

        private static void Localites()
        {
            // Localities "1" and "2" of establishment "1"; a site points at one through
            // LO_CODELOCALITE, and the list tests expect the matching locality label on each site.
            Executer("INSERT INTO PARLOCALITE (LO_CODELOCALITE, ET_CODEETABLISSEMENT, LO_LIBELLELOCALITE) VALUES ('1', '1', 'Cocody'), ('2', '1', 'Bingerville')");
        }

        private static void Acteurs()
        {
            // Actors "1" (number C001) and "2" (C002), both on branch "1"; lots and client files
            // refer to them by AC_CODEACTEUR, and the list calls join back their name, number,
            // contact, email and address.
            Executer("INSERT INTO ACTEUR (AC_CODEACTEUR, AC_NUMEROACTEUR, AN_CODEANTENNE, AC_NOMACTEUR, AC_CONTACT, AC_EMAIL, AC_ADRESSEGEOGRAPHIQUEACTEUR) VALUES " +
                "('1', 'C001', '1', 'Kouassi Yao', '0707070707', 'ky@b.ci', 'Riviera'), ('2', 'C002', '1', 'Traore Awa', '0505050505', 'ta@b.ci', 'Yopougon')");
        }

        /// <summary>
        /// Builds a site of establishment "1" whose block range is vppDebut..vppFin. Decimals use a
        /// comma and dates use day/month/year, and the tests read them back as the same strings,
        /// e.g. SI_SUPERFICIE "1500,5" and SI_DATESAISIE "05/03/2024".
        /// </summary>
        private static clsParsite Site(string vppOperation, string vppCode, string vppLibelle, string vppLocalite, string vppDebut, string vppFin)
        {
            return new clsParsite { clsObjetEnvoi = Operation(vppOperation), SI_CODESITE = vppCode, ET_CODEETABLISSEMENT = "1", LO_CODELOCALITE = vppLocalite, SI_LONGITUDE = "-3,98", SI_LATITUDE = "5,35",
                SI_LIBELLESITE = vppLibelle, SI_DATESAISIE = "05/03/2024", SI_ACTIF = "O", SI_DATECLOTURE = "31/12/2024", SI_SUPERFICIE = "1500,5", SI_PLAGEILOTDEBUT = vppDebut, SI_PLAGEILOTFIN = vppFin,
                SI_NOMBRETOTALLOT = "40", SI_NUMEROARRETE = "A-12", SI_AFFECTATION = "Habitation", SI_NUMEROTF = "TF-99" };
        }

        /// <summary>
        /// Builds a block on site vppSite for branch vppAntenne, labelled "Ilot " plus its number;
        /// vppDebut..vppFin is the range of lot numbers inside the block, not a range of blocks.
        /// </summary>
        private static clsIlot Ilot(string vppOperation, string vppCode, string vppAntenne, string vppSite, string vppNumero, string vppDebut, string vppFin)
        {
            return new clsIlot { clsObjetEnvoi = Operation(vppOperation), IL_CODEILOT = vppCode, AN_CODEANTENNE = vppAntenne, SI_CODESITE = vppSite, IL_LIBELLEILOT = "Ilot " + vppNumero,
                IL_NUMEROILOT = vppNumero, IL_PLAGELOTDEBUT = vppDebut, IL_PLAGELOTFIN = vppFin, IL_DATESAISIE = "06/03/2024" };
        }

        /// <summary>
        /// Builds a lot in block vppIlot with a fixed purchase price "1000" and sale price
        /// "1500,5". It sets no branch or site, so the sale-list filters on those reach the lot
        /// through its block; for example, lot 7 in block 4 is listed only for branch "2".
        /// </summary>
        private static clsLot Lot(string vppOperation, string vppCode, string vppType, string vppIlot, string vppActeur, string vppNumero, string vppDate)
        {
            return new clsLot { clsObjetEnvoi = Operation(vppOperation), LT_CODELOT = vppCode, TL_CODETYPELOT = vppType, IL_CODEILOT = vppIlot, AC_CODEACTEUR = vppActeur, LT_NUMEROLOT = vppNumero,
                LT_PRIXACHATLOT = "1000", LT_PRIXVENTELOT = "1500,5", LT_LONGITUDE = "-3,9", LT_LATITUDE = "5,3", LT_SUPERFICIELOT = "250", LT_DATESAISIE = vppDate };
        }

        /// <summary>
        /// Builds a client file for an actor and a lot under agent "1"; vppDate becomes
        /// DP_DATESAISIE, the date that the period filter of pvgChargerDansDataSetDossierClients is
        /// checked against.
        /// </summary>
        private static clsDocumentouverturedossierclientprincipal Dossier(string vppOperation, string vppCode, string vppAntenne, string vppActeur, string vppLot, string vppDate)
        {
            return new clsDocumentouverturedossierclientprincipal { clsObjetEnvoi = Operation(vppOperation), DP_CODEDOCUMMENTPRINCIPAL = vppCode, AN_CODEANTENNE = vppAntenne, AC_CODEACTEUR = vppActeur,
                LT_CODELOT = vppLot, AG_CODEAGENT = "1", DP_DATESAISIE = vppDate };
        }

        /// <summary>
        /// Builds the link between document type vppDocument and file vppDossier. That pair of
        /// codes is all a delete sends, and the entry date is fixed to "07/03/2024".
        /// </summary>
        private static clsDocumentouverturedossierclient Piece(string vppOperation, string vppDossier, string vppDocument, string vppUrl)
        {
            return new clsDocumentouverturedossierclient { clsObjetEnvoi = Operation(vppOperation), DP_CODEDOCUMMENTPRINCIPAL = vppDossier, OP_CODEDOCUMENT = vppDocument, AG_CODEAGENT = "1",
                DO_DATESAISIE = "07/03/2024", DO_URLDOCUMENT = vppUrl };
        }

        private static clsPartypelot TypeLot(string vppOperation, string vppCode, string vppLibelle)
        {
            // Lot types are created active ("O"), and TypesDeLots reads that flag back unchanged.
            return new clsPartypelot { clsObjetEnvoi = Operation(vppOperation), TL_CODETYPELOT = vppCode, TL_LIBELLETYPELOT = vppLibelle, TL_ACTIF = "O" };
        }

        /// <summary>Two lot types ("1" Résidentiel, "2" Commercial).</summary>
        private void TypesDeLot()
        {
            // Codes follow list order, so "1" is Résidentiel and "2" is Commercial; that is why
            // type "2" reads back as Commercial in the client-file join.
            Succes(Service.pvgMajTypeLot(new List<clsPartypelot> { TypeLot("0", "", "Résidentiel"), TypeLot("0", "", "Commercial") }).clsResultat);
        }

        private static clsLot Vente(string vppAntenne, string vppNumero, string vppSite, string vppType, string vppIlot)
        {
            // Sale-list filter. The branch is always given, while an empty lot number, site, type
            // or block leaves that criterion open: Vente("1", "", "", "", "") matches lots of
            // every site, type and block on branch 1.
            clsLot vlLot = new clsLot { clsObjetEnvoi = Operation("0"), AG_CODEAGENT = "1", AN_CODEANTENNE = vppAntenne, LT_NUMEROLOT = vppNumero, SI_CODESITE = vppSite, TL_CODETYPELOT = vppType, IL_CODEILOT = vppIlot };
            // The period travels on clsObjetEnvoi and includes both ends: lots dated 01/03/2024
            // and 31/03/2024 are listed, while 29/02/2024 and 01/04/2024 are not.
            vlLot.clsObjetEnvoi.DATEDEBUT = "01/03/2024";
            vlLot.clsObjetEnvoi.DATEFIN = "31/03/2024";
            return vlLot;
        }

        private List<string> LotsEnVente(clsLot vppFiltre)
        {
            // Sends the single filter and keeps only the codes of rows whose SL_RESULTAT is
            // "TRUE", in the order the service returns them, so a row reporting a message is not
            // counted as a lot.
            return Service.pvgListeLotVente(new List<clsLot> { vppFiltre }).Where(l => l.clsResultat.SL_RESULTAT == "TRUE").Select(l => l.LT_CODELOT).ToList();
        }
        #endregion

        #region TRAVAUX
        /// <summary>
        /// Creates two sites, reads them through both list calls, then updates site 1, deletes site
        /// 2, runs a failing batch and finally deletes site 1.
        /// </summary>
        [Fact]
        public void Sites()
        {
            Localites();
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "1", "1", "3"), Site("0", "", "Cité Akwaba", "2", "1", "5") }).clsResultat);

            List<clsParsite> vlListe = Service.pvgListeSite(Parametres());
            // Codes come back as "1" and "2", in the order the sites were sent.
            Assert.Equal(new[] { "1", "2" }, vlListe.Select(s => s.SI_CODESITE));
            Assert.Equal("Cité Riviera", vlListe[0].SI_LIBELLESITE);
            Assert.Equal("05/03/2024", vlListe[0].SI_DATESAISIE);
            Assert.Equal("31/12/2024", vlListe[0].SI_DATECLOTURE);
            Assert.Equal("1500,5", vlListe[0].SI_SUPERFICIE);
            Assert.Equal("5", vlListe[1].SI_PLAGEILOTFIN);
            Assert.Equal("TF-99", vlListe[1].SI_NUMEROTF);
            // With argument "2", the combo list holds only the second site.
            Assert.Equal("Cité Akwaba", Service.pvgListeSiteCombo(Parametres("2")).Single().SI_LIBELLESITE);

            // The update changes the label and the range end (3 to 4) together, and the reads
            // below see both.
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("1", "1", "Cité Riviera 2", "1", "1", "4") }).clsResultat);
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("2", "2", "Cité Akwaba", "2", "1", "5") }).clsResultat);
            clsParsite vlSite = Service.pvgListeSite(Parametres()).Single();
            Assert.Equal("Cité Riviera 2", vlSite.SI_LIBELLESITE);
            Assert.Equal("4", vlSite.SI_PLAGEILOTFIN);
            // A batch whose second item fails reports the failure and keeps nothing; a delete needs only the code.
            Assert.Equal("FALSE", Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Akwaba", "2", "1", "5"), Site("2", "99", "Cité Akwaba", "2", "1", "5") }).clsResultat.SL_RESULTAT);
            Assert.Single(Service.pvgListeSite(Parametres()));
            Succes(Service.pvgMajSite(new List<clsParsite> { new clsParsite { clsObjetEnvoi = Operation("2"), SI_CODESITE = "1" } }).clsResultat);
            // An empty batch returns null rather than a result, so a caller must check for null
            // before reading clsResultat.
            Assert.Null(Service.pvgMajSite(new List<clsParsite>()));
        }

        [Fact]
        public void TypesDeLots()
        {
            TypesDeLot();
            List<clsPartypelot> vlListe = Service.pvgListeTypeLot(Parametres());
            Assert.Equal(new[] { "1", "2" }, vlListe.Select(t => t.TL_CODETYPELOT));
            Assert.Equal("Résidentiel", vlListe[0].TL_LIBELLETYPELOT);
            Assert.Equal("O", vlListe[0].TL_ACTIF);
            // The combo list is ordered by label, so Commercial comes before Résidentiel, while
            // the full list above comes back in code order.
            Assert.Equal(new[] { "Commercial", "Résidentiel" }, Service.pvgListeTypeLotCombo(Parametres()).Select(t => t.TL_LIBELLETYPELOT));

            // Renaming type 1 to Villa and deleting type 2 leaves the single row checked next.
            Succes(Service.pvgMajTypeLot(new List<clsPartypelot> { TypeLot("1", "1", "Villa") }).clsResultat);
            Succes(Service.pvgMajTypeLot(new List<clsPartypelot> { TypeLot("2", "2", "Commercial") }).clsResultat);
            Assert.Equal("Villa", Service.pvgListeTypeLot(Parametres()).Single().TL_LIBELLETYPELOT);
            // A batch whose second item fails reports the failure and keeps nothing.
            Assert.Equal("FALSE", Service.pvgMajTypeLot(new List<clsPartypelot> { TypeLot("0", "", "Commercial"), TypeLot("2", "99", "") }).clsResultat.SL_RESULTAT);
            Assert.Single(Service.pvgListeTypeLot(Parametres()));
            // An empty batch returns null here too.
            Assert.Null(Service.pvgMajTypeLot(new List<clsPartypelot>()));
        }

        [Fact]
        public void Ilots()
        {
            // Two sites on locality 1, each with block range 1..3.
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "1", "1", "3"), Site("0", "", "Cité Akwaba", "1", "1", "3") }).clsResultat);
            // Codes follow batch order. Code 1 is number 2 of site 1 with lots 1..10, code 2 is
            // number 1 of site 1 with lots 11..20, and code 3 is number 1 of site 2.
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "2", "1", "10"), Ilot("0", "", "1", "1", "1", "11", "20"), Ilot("0", "", "1", "2", "1", "1", "5") }).clsResultat);

            List<clsIlot> vlListe = Service.pvgListeIlot(Parametres("1"));
            // The list for site 1 is sorted by block number, not by code, so code 2 (number 1)
            // comes before code 1 (number 2).
            Assert.Equal(new[] { "2", "1" }, vlListe.Select(i => i.IL_CODEILOT));
            Assert.Equal("1", vlListe[0].IL_NUMEROILOT);
            Assert.Equal("11", vlListe[0].IL_PLAGELOTDEBUT);
            Assert.Equal("20", vlListe[0].IL_PLAGELOTFIN);
            Assert.Equal("06/03/2024", vlListe[0].IL_DATESAISIE);
            // The combo gives the labels in the same number order.
            Assert.Equal(new[] { "Ilot 1", "Ilot 2" }, Service.pvgListeIlotCombo(Parametres("1")).Select(i => i.IL_LIBELLEILOT));

            clsIlot vlModifie = Ilot("1", "1", "1", "1", "2", "1", "12");
            // The helper would label this "Ilot 2", so the label is replaced to show that an
            // update stores whatever label is sent.
            vlModifie.IL_LIBELLEILOT = "Ilot B";
            Succes(Service.pvgMajIlot(new List<clsIlot> { vlModifie }).clsResultat);
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("2", "2", "1", "1", "1", "11", "20") }).clsResultat);
            clsIlot vlIlot = Service.pvgListeIlot(Parametres("1")).Single();
            Assert.Equal("Ilot B", vlIlot.IL_LIBELLEILOT);
            Assert.Equal("12", vlIlot.IL_PLAGELOTFIN);
            // Site 2's block, code 3, is untouched by the edits made on site 1.
            Assert.Equal("3", Service.pvgListeIlot(Parametres("2")).Single().IL_CODEILOT);
            // A batch whose second item fails reports the failure and keeps nothing; a delete needs only the code.
            Assert.Equal("FALSE", Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "3", "1", "5"), Ilot("2", "99", "1", "1", "3", "1", "5") }).clsResultat.SL_RESULTAT);
            // Generation also fails as a whole when one item names site "99". The Single check
            // after it shows that no block the first item would have added to site 1 was kept.
            Assert.Equal("FALSE", Service.pvgGenererIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "", "1", "5"), Ilot("0", "", "1", "99", "", "1", "5") }).clsResultat.SL_RESULTAT);
            Assert.Single(Service.pvgListeIlot(Parametres("1")));
            Succes(Service.pvgMajIlot(new List<clsIlot> { new clsIlot { clsObjetEnvoi = Operation("2"), IL_CODEILOT = "1" } }).clsResultat);
            Assert.Null(Service.pvgMajIlot(new List<clsIlot>()));
            // As with the write call, an empty generation batch returns null.
            Assert.Null(Service.pvgGenererIlot(new List<clsIlot>()));
        }

        [Fact]
        public void Lots()
        {
            Acteurs();
            TypesDeLot();
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "1", "1", "3") }).clsResultat);
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "1", "1", "10"), Ilot("0", "", "1", "1", "2", "1", "10") }).clsResultat);
            // Site 1 has block code 1 (number 1) and block code 2 (number 2). Lot code 1 is number
            // 2 of block 1 for actor 1, lot code 2 is number 1 of block 1 with type 2 for actor 2,
            // and lot code 3 is number 1 of block 2.
            Succes(Service.pvgMajLot(new List<clsLot> { Lot("0", "", "1", "1", "1", "2", "08/03/2024"), Lot("0", "", "2", "1", "2", "1", "09/03/2024"), Lot("0", "", "1", "2", "1", "1", "09/03/2024") }).clsResultat);

            List<clsLot> vlListe = Service.pvgListeLot(Parametres("1"));
            // Lots of block 1 come back by lot number, so code 2 (number 1) precedes code 1
            // (number 2), and its actor columns are those of actor 2.
            Assert.Equal(new[] { "2", "1" }, vlListe.Select(l => l.LT_CODELOT));
            Assert.Equal("Traore Awa", vlListe[0].AC_NOMACTEUR);
            Assert.Equal("C002", vlListe[0].AC_NUMEROACTEUR);
            Assert.Equal("1500,5", vlListe[0].LT_PRIXVENTELOT);
            Assert.Equal("1000", vlListe[0].LT_PRIXACHATLOT);
            Assert.Equal("09/03/2024", vlListe[0].LT_DATESAISIE);
            // The combo follows the same order, giving type codes 2 then 1.
            Assert.Equal(new[] { "2", "1" }, Service.pvgListeLotCombo(Parametres("1")).Select(l => l.TL_CODETYPELOT));

            // Lot 1 moves to type 2, actor 2 and number 3 with a new sale price, and the read
            // below shows actor 2's name, so the joined name follows the new actor code.
            clsLot vlModifie = Lot("1", "1", "2", "1", "2", "3", "10/03/2024");
            vlModifie.LT_PRIXVENTELOT = "2000,25";
            Succes(Service.pvgMajLot(new List<clsLot> { vlModifie }).clsResultat);
            Succes(Service.pvgMajLot(new List<clsLot> { Lot("2", "2", "2", "1", "2", "1", "09/03/2024") }).clsResultat);
            clsLot vlLot = Service.pvgListeLot(Parametres("1")).Single();
            Assert.Equal("3", vlLot.LT_NUMEROLOT);
            Assert.Equal("2000,25", vlLot.LT_PRIXVENTELOT);
            Assert.Equal("Traore Awa", vlLot.AC_NOMACTEUR);
            // Without an argument, the list covers every block: lots 1 and 3 remain after the
            // delete.
            Assert.Equal(2, Service.pvgListeLot(Parametres()).Count);
            // A batch whose second item fails reports the failure and keeps nothing; a delete needs only the code.
            Assert.Equal("FALSE", Service.pvgMajLot(new List<clsLot> { Lot("0", "", "1", "1", "1", "4", "08/03/2024"), Lot("2", "99", "1", "1", "1", "4", "08/03/2024") }).clsResultat.SL_RESULTAT);
            // These items carry branch and site as well as the block, like the template in the
            // generation rule test. The second names block "99", so the whole call fails, and
            // block 1 still holds only lot 1.
            List<clsLot> vlGenerations = new List<clsLot> { Lot("0", "", "1", "1", "1", "", "16/03/2024"), Lot("0", "", "1", "99", "1", "", "16/03/2024") };
            vlGenerations.ForEach(l => { l.AN_CODEANTENNE = "1"; l.SI_CODESITE = "1"; });
            Assert.Equal("FALSE", Service.pvgGenererLot(vlGenerations).clsResultat.SL_RESULTAT);
            Assert.Single(Service.pvgListeLot(Parametres("1")));
            Succes(Service.pvgMajLot(new List<clsLot> { new clsLot { clsObjetEnvoi = Operation("2"), LT_CODELOT = "1" } }).clsResultat);
            Assert.Null(Service.pvgMajLot(new List<clsLot>()));
            Assert.Null(Service.pvgGenererLot(new List<clsLot>()));
        }

        [Fact]
        public void DossiersClients()
        {
            // File 1 is actor 1 on lot 1 and file 2 is actor 2 on lot 2, coded in batch order.
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("0", "", "1", "1", "1", "10/03/2024"), Dossier("0", "", "1", "2", "2", "11/03/2024") }).clsResultat);

            List<clsDocumentouverturedossierclientprincipal> vlListe = Service.pvgListeOuvertureDossierClientPrincipal(Parametres());
            Assert.Equal(new[] { "1", "2" }, vlListe.Select(d => d.DP_CODEDOCUMMENTPRINCIPAL));
            Assert.Equal("2", vlListe[1].AC_CODEACTEUR);
            Assert.Equal("2", vlListe[1].LT_CODELOT);
            Assert.Equal("11/03/2024", vlListe[1].DP_DATESAISIE);

            // File 1 moves to actor 2 and lot 3 with a new date; file 2 is then deleted.
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("1", "1", "1", "2", "3", "12/03/2024") }).clsResultat);
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("2", "2", "1", "2", "2", "11/03/2024") }).clsResultat);
            clsDocumentouverturedossierclientprincipal vlDossier = Service.pvgListeOuvertureDossierClientPrincipal(Parametres()).Single();
            Assert.Equal("3", vlDossier.LT_CODELOT);
            Assert.Equal("12/03/2024", vlDossier.DP_DATESAISIE);
            // With argument "1", only file 1 is listed.
            Assert.Equal("1", Service.pvgListeOuvertureDossierClientPrincipal(Parametres("1")).Single().DP_CODEDOCUMMENTPRINCIPAL);
            // A batch whose second item fails reports the failure and keeps nothing; a delete needs only the code.
            Assert.Equal("FALSE", Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("0", "", "1", "2", "2", "11/03/2024"), Dossier("2", "99", "1", "2", "2", "11/03/2024") }).clsResultat.SL_RESULTAT);
            Assert.Single(Service.pvgListeOuvertureDossierClientPrincipal(Parametres()));
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { new clsDocumentouverturedossierclientprincipal { clsObjetEnvoi = Operation("2"), DP_CODEDOCUMMENTPRINCIPAL = "1" } }).clsResultat);
            Assert.Null(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal>()));
        }

        [Fact]
        public void DocumentsDossierClient()
        {
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("0", "", "1", "1", "1", "10/03/2024") }).clsResultat);
            // Documents "01" and "03" are attached to file 1.
            Succes(Service.pvgMajOuvertureDossierClient(new List<clsDocumentouverturedossierclient> { Piece("0", "1", "01", "cni.pdf"), Piece("0", "1", "03", "facture.pdf") }).clsResultat);

            List<clsDocumentouverturedossierclient> vlListe = Service.pvgListeOuvertureDossierClient(Parametres("1"));
            // The list has one row per document type, "01" to "04", attached or not, with COCHER
            // "1" on the attached ones. The types, their labels and their copy counts come from
            // the database and are not written by this test.
            Assert.Equal(new[] { "01", "02", "03", "04" }, vlListe.Select(d => d.OP_CODEDOCUMENT));
            Assert.Equal(new[] { "1", "0", "1", "0" }, vlListe.Select(d => d.COCHER));
            Assert.Equal("Pièce d'identité", vlListe[0].OP_LIBELLEDOCUMENT);
            Assert.Equal("2", vlListe[0].OP_NOMBRECOPIE);
            Assert.Equal("07/03/2024", vlListe[0].DO_DATESAISIE);
            Assert.Equal("cni.pdf", vlListe[0].DO_URLDOCUMENT);
            // An unattached row reports an empty string, not null, for its entry date.
            Assert.Equal("", vlListe[1].DO_DATESAISIE);

            // Operation "1" replaces the URL of document 03; operation "2" then detaches 01, which
            // clears its tick.
            Succes(Service.pvgMajOuvertureDossierClient(new List<clsDocumentouverturedossierclient> { Piece("1", "1", "03", "facture-2.pdf") }).clsResultat);
            Succes(Service.pvgMajOuvertureDossierClient(new List<clsDocumentouverturedossierclient> { Piece("2", "1", "01", "cni.pdf") }).clsResultat);
            vlListe = Service.pvgListeOuvertureDossierClient(Parametres("1"));
            Assert.Equal(new[] { "0", "0", "1", "0" }, vlListe.Select(d => d.COCHER));
            Assert.Equal("facture-2.pdf", vlListe[2].DO_URLDOCUMENT);
            // A batch whose second item fails reports the failure and keeps nothing; a delete needs only the codes.
            Assert.Equal("FALSE", Service.pvgMajOuvertureDossierClient(new List<clsDocumentouverturedossierclient> { Piece("0", "1", "02", "photo.jpg"), Piece("2", "99", "01", "cni.pdf") }).clsResultat.SL_RESULTAT);
            // The tick pattern is unchanged, so neither the attachment of "02" nor the failing
            // delete took effect.
            Assert.Equal(new[] { "0", "0", "1", "0" }, Service.pvgListeOuvertureDossierClient(Parametres("1")).Select(d => d.COCHER));
            Succes(Service.pvgMajOuvertureDossierClient(new List<clsDocumentouverturedossierclient> { new clsDocumentouverturedossierclient { clsObjetEnvoi = Operation("2"), DP_CODEDOCUMMENTPRINCIPAL = "1", OP_CODEDOCUMENT = "03" } }).clsResultat);
            Assert.Null(Service.pvgMajOuvertureDossierClient(new List<clsDocumentouverturedossierclient>()));
        }
        #endregion

        #region REGLES
        [Fact]
        public void GenererIlot_CreeLesNumerosManquantsDeLaPlageDuSite()
        {
            // Site 1's block range is 3..6 and site 2's is 1..5.
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "1", "3", "6"), Site("0", "", "Cité Akwaba", "1", "1", "5") }).clsResultat);
            // Block 4 of site 1 exists; block 5 of site 2 does not stand for site 1.
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "4", "1", "10"), Ilot("0", "", "1", "2", "5", "1", "10") }).clsResultat);

            // Generation template: branch "2", lot range 1..8 and date 15/03/2024 end up on
            // created blocks, as block 3 shows. The empty label and missing number are filled in
            // by the service.
            clsIlot vlGeneration = new clsIlot { clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "2", SI_CODESITE = "1", IL_LIBELLEILOT = "", IL_PLAGELOTDEBUT = "1", IL_PLAGELOTFIN = "8", IL_DATESAISIE = "15/03/2024" };
            Succes(Service.pvgGenererIlot(new List<clsIlot> { vlGeneration }).clsResultat);

            List<clsIlot> vlListe = Service.pvgListeIlot(Parametres("1"));
            // Numbers 3 to 6 now all exist on site 1. The existing block 4 keeps code 1, and the
            // missing 3, 5 and 6 get the next codes, 3, 4 and 5, in number order.
            Assert.Equal(new[] { "3", "4", "5", "6" }, vlListe.Select(i => i.IL_NUMEROILOT));
            Assert.Equal(new[] { "3", "1", "4", "5" }, vlListe.Select(i => i.IL_CODEILOT));
            clsIlot vlCree = vlListe[0];
            // The label is built from the number even though the template's label is empty.
            Assert.Equal("Ilot 3", vlCree.IL_LIBELLEILOT);
            Assert.Equal("2", vlCree.AN_CODEANTENNE);
            Assert.Equal("8", vlCree.IL_PLAGELOTFIN);
            Assert.Equal("15/03/2024", vlCree.IL_DATESAISIE);
            // The block that already existed keeps its own date, so generation leaves it as it
            // was.
            Assert.Equal("06/03/2024", vlListe[1].IL_DATESAISIE);

            // A second run finds no gap and adds nothing, and site 2 still has only its own block.
            Succes(Service.pvgGenererIlot(new List<clsIlot> { vlGeneration }).clsResultat);
            Assert.Equal(4, Service.pvgListeIlot(Parametres("1")).Count);
            Assert.Single(Service.pvgListeIlot(Parametres("2")));
        }

        [Fact]
        public void GenererLot_CreeLesNumerosManquantsDeLaPlageDeLIlot()
        {
            // One site, with blocks 1 and 2 each allowing lots 1..4.
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "1", "1", "2") }).clsResultat);
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "1", "1", "4"), Ilot("0", "", "1", "1", "2", "1", "4") }).clsResultat);
            // Lot 2 of block 1 exists; lot 1 of block 2 does not stand for block 1.
            Succes(Service.pvgMajLot(new List<clsLot> { Lot("0", "", "1", "1", "1", "2", "08/03/2024"), Lot("0", "", "1", "2", "1", "1", "08/03/2024") }).clsResultat);

            // The template names block 1 with type 2, actor 2 and date 16/03/2024, and gives no
            // lot number or prices.
            clsLot vlGeneration = new clsLot { clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "1", SI_CODESITE = "1", IL_CODEILOT = "1", TL_CODETYPELOT = "2", AC_CODEACTEUR = "2", LT_DATESAISIE = "16/03/2024" };
            Succes(Service.pvgGenererLot(new List<clsLot> { vlGeneration }).clsResultat);

            List<clsLot> vlListe = Service.pvgListeLot(Parametres("1"));
            Assert.Equal(new[] { "1", "2", "3", "4" }, vlListe.Select(l => l.LT_NUMEROLOT));
            // Lot number 2 of block 1 keeps code 1, while the missing numbers 1, 3 and 4 get codes
            // 3, 4 and 5.
            Assert.Equal(new[] { "3", "1", "4", "5" }, vlListe.Select(l => l.LT_CODELOT));
            clsLot vlCree = vlListe[0];
            Assert.Equal("2", vlCree.TL_CODETYPELOT);
            Assert.Equal("2", vlCree.AC_CODEACTEUR);
            // A generated lot reads a sale price of "0" because the template gives none, while the
            // existing lot keeps "1500,5".
            Assert.Equal("0", vlCree.LT_PRIXVENTELOT);
            Assert.Equal("16/03/2024", vlCree.LT_DATESAISIE);
            Assert.Equal("1500,5", vlListe[1].LT_PRIXVENTELOT);

            // Rerunning adds nothing to block 1, and block 2 keeps its single lot.
            Succes(Service.pvgGenererLot(new List<clsLot> { vlGeneration }).clsResultat);
            Assert.Equal(4, Service.pvgListeLot(Parametres("1")).Count);
            Assert.Single(Service.pvgListeLot(Parametres("2")));
        }

        [Fact]
        public void ListeLotVente_GardeLesLotsDeLAntenneDansLaPeriodeEtFiltre()
        {
            Acteurs();
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "1", "1", "3"), Site("0", "", "Cité Akwaba", "1", "1", "3") }).clsResultat);
            // Blocks 1 and 2 on site 1 and block 3 on site 2 belong to branch 1; block 4 to branch 2.
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "1", "1", "9"), Ilot("0", "", "1", "1", "2", "1", "9"), Ilot("0", "", "1", "2", "1", "1", "9"), Ilot("0", "", "2", "2", "2", "1", "9") }).clsResultat);
            // Lots get codes 1 to 7. Lot 5 (01/04/2024) and lot 6 (29/02/2024) fall outside March,
            // lot 7 sits in block 4 on branch 2, lot 2 is the only one of type 2, lot 3 the only
            // one in block 2, and lot 4 the only branch-1 lot on site 2.
            Succes(Service.pvgMajLot(new List<clsLot>
            {
                Lot("0", "", "1", "1", "1", "1", "01/03/2024"), Lot("0", "", "2", "1", "1", "2", "31/03/2024"), Lot("0", "", "1", "2", "2", "1", "15/03/2024"),
                Lot("0", "", "1", "3", "1", "1", "15/03/2024"), Lot("0", "", "1", "1", "1", "3", "01/04/2024"), Lot("0", "", "1", "1", "1", "4", "29/02/2024"),
                Lot("0", "", "1", "4", "1", "1", "15/03/2024")
            }).clsResultat);

            // Branch 1 keeps lots 1 to 4, and branch 2 keeps only lot 7.
            Assert.Equal(new[] { "1", "2", "3", "4" }, LotsEnVente(Vente("1", "", "", "", "")));
            Assert.Equal(new[] { "7" }, LotsEnVente(Vente("2", "", "", "", "")));
            // Lot number "1" matches lots 1, 3 and 4, one in each of three blocks.
            Assert.Equal(new[] { "1", "3", "4" }, LotsEnVente(Vente("1", "1", "", "", "")));
            // Site "1" drops lot 4, whose block lies on site 2.
            Assert.Equal(new[] { "1", "2", "3" }, LotsEnVente(Vente("1", "", "1", "", "")));
            Assert.Equal(new[] { "2" }, LotsEnVente(Vente("1", "", "", "2", "")));
            Assert.Equal(new[] { "3" }, LotsEnVente(Vente("1", "", "", "", "2")));
            // All criteria together (number 1, site 2, type 1, block 3) leave only lot 4.
            Assert.Equal(new[] { "4" }, LotsEnVente(Vente("1", "1", "2", "1", "3")));

            // Lot 2 is the only one numbered 2, and its row carries actor 1's name along with its
            // own date and price.
            clsLot vlLot = Service.pvgListeLotVente(new List<clsLot> { Vente("1", "2", "", "", "") }).Single();
            Assert.Equal("Kouassi Yao", vlLot.AC_NOMACTEUR);
            Assert.Equal("31/03/2024", vlLot.LT_DATESAISIE);
            Assert.Equal("1500,5", vlLot.LT_PRIXVENTELOT);
            // No lot is numbered 9, so the call returns a single row whose clsResultat carries
            // message code "GNE0280" instead of an empty list.
            Assert.Equal("GNE0280", Service.pvgListeLotVente(new List<clsLot> { Vente("1", "9", "", "", "") }).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void ChargerDossierClients_GardeLesDossiersDeLAntenneDansLaPeriodeAvecLeurLot()
        {
            Localites();
            Acteurs();
            TypesDeLot();
            // Site 1 is on locality 2 and has one block, numbered 7, on branch 1. Lot 1 is number
            // 12 of type 2 for actor 1, and lot 2 is number 13 of type 1 for actor 2.
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "2", "1", "3") }).clsResultat);
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "7", "1", "9") }).clsResultat);
            Succes(Service.pvgMajLot(new List<clsLot> { Lot("0", "", "2", "1", "1", "12", "08/03/2024"), Lot("0", "", "1", "1", "2", "13", "08/03/2024") }).clsResultat);
            // Files 1 and 2 match branch 1 in March; file 3 is on branch 2 and file 4 is dated
            // 01/04/2024.
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal>
            {
                Dossier("0", "", "1", "1", "1", "10/03/2024"), Dossier("0", "", "1", "2", "2", "20/03/2024"),
                Dossier("0", "", "2", "1", "1", "12/03/2024"), Dossier("0", "", "1", "1", "2", "01/04/2024")
            }).clsResultat);

            // Filter on branch 1 and agent 1; actor and lot number stay unset, so they do not
            // restrict the result.
            clsDocumentouverturedossierclientprincipal vlFiltre = new clsDocumentouverturedossierclientprincipal { clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "1", AG_CODEAGENT = "1" };
            vlFiltre.clsObjetEnvoi.DATEDEBUT = "01/03/2024";
            vlFiltre.clsObjetEnvoi.DATEFIN = "31/03/2024";
            List<clsDocumentouverturedossierclientprincipal> vlListe = Service.pvgChargerDansDataSetDossierClients(new List<clsDocumentouverturedossierclientprincipal> { vlFiltre });
            Assert.Equal(new[] { "1", "2" }, vlListe.Select(d => d.DP_CODEDOCUMMENTPRINCIPAL));
            // File 1's row is filled from its lot, block, site, locality, type and actor: lot
            // number 12, block number 7, locality 2's label and the label of type 2.
            clsDocumentouverturedossierclientprincipal vlDossier = vlListe[0];
            Assert.Equal("12", vlDossier.LT_NUMEROLOT);
            Assert.Equal("7", vlDossier.IL_NUMEROILOT);
            Assert.Equal("1", vlDossier.SI_CODESITE);
            Assert.Equal("Cité Riviera", vlDossier.SI_LIBELLESITE);
            Assert.Equal("Bingerville", vlDossier.LO_LIBELLELOCALITE);
            Assert.Equal("Commercial", vlDossier.TL_LIBELLETYPELOT);
            Assert.Equal("Kouassi Yao", vlDossier.AC_NOMACTEUR);
            Assert.Equal("ky@b.ci", vlDossier.AC_EMAIL);
            Assert.Equal("1500,5", vlDossier.LT_PRIXVENTELOT);
            Assert.Equal("08/03/2024", vlDossier.LT_DATESAISIE);
            Assert.Equal("10/03/2024", vlDossier.DP_DATESAISIE);
            Assert.Equal("Traore Awa", vlListe[1].AC_NOMACTEUR);

            // Adding actor 2 to the filter keeps only file 2.
            vlFiltre.AC_CODEACTEUR = "2";
            Assert.Equal("2", Service.pvgChargerDansDataSetDossierClients(new List<clsDocumentouverturedossierclientprincipal> { vlFiltre }).Single().DP_CODEDOCUMMENTPRINCIPAL);
            // The same filter object is reused, so the actor is blanked before filtering on lot
            // number 12; that filter keeps only file 1.
            vlFiltre.AC_CODEACTEUR = "";
            vlFiltre.LT_NUMEROLOT = "12";
            Assert.Equal("1", Service.pvgChargerDansDataSetDossierClients(new List<clsDocumentouverturedossierclientprincipal> { vlFiltre }).Single().DP_CODEDOCUMMENTPRINCIPAL);
        }

        [Fact]
        public void ListeSite_PorteLaLocaliteEtLActeurDuPremierLot()
        {
            Localites();
            Acteurs();
            // Block 1 of site 1 holds lots for actors 1 and 2, and site 2 has no lots.
            Succes(Service.pvgMajSite(new List<clsParsite> { Site("0", "", "Cité Riviera", "1", "1", "3"), Site("0", "", "Cité Akwaba", "2", "1", "3") }).clsResultat);
            Succes(Service.pvgMajIlot(new List<clsIlot> { Ilot("0", "", "1", "1", "1", "1", "9") }).clsResultat);
            Succes(Service.pvgMajLot(new List<clsLot> { Lot("0", "", "1", "1", "1", "1", "08/03/2024"), Lot("0", "", "1", "1", "2", "2", "08/03/2024") }).clsResultat);

            List<clsParsite> vlListe = Service.pvgListeSite(Parametres());
            // Site 1 carries the details of actor 1, the actor of lot 1.
            Assert.Equal("Cocody", vlListe[0].LO_LIBELLELOCALITE);
            Assert.Equal("Kouassi Yao", vlListe[0].AC_NOMACTEUR);
            Assert.Equal("0707070707", vlListe[0].AC_CONTACT);
            Assert.Equal("ky@b.ci", vlListe[0].AC_EMAIL);
            Assert.Equal("Riviera", vlListe[0].AC_ADRESSEGEOGRAPHIQUEACTEUR);
            Assert.Equal("Bingerville", vlListe[1].LO_LIBELLELOCALITE);
            // A site with no lot gets an empty string, not null, for the actor name.
            Assert.Equal("", vlListe[1].AC_NOMACTEUR);
        }

        [Fact]
        public void ListeDocumentsDossierClient_CocheSeulementLesPiecesDeCeDossier()
        {
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("0", "", "1", "1", "1", "10/03/2024"), Dossier("0", "", "1", "2", "2", "10/03/2024") }).clsResultat);
            // File 1 has document 02, and file 2 has documents 01 and 04.
            Succes(Service.pvgMajOuvertureDossierClient(new List<clsDocumentouverturedossierclient> { Piece("0", "1", "02", "photo.jpg"), Piece("0", "2", "01", "cni.pdf"), Piece("0", "2", "04", "fiche.pdf") }).clsResultat);

            // The ticks depend on the file asked for: document 02 is ticked only for file 1.
            Assert.Equal(new[] { "0", "1", "0", "0" }, Service.pvgListeOuvertureDossierClient(Parametres("1")).Select(d => d.COCHER));
            List<clsDocumentouverturedossierclient> vlListe = Service.pvgListeOuvertureDossierClient(Parametres("2"));
            Assert.Equal(new[] { "1", "0", "0", "1" }, vlListe.Select(d => d.COCHER));
            // Every row, ticked or not, carries the code of the file asked for.
            Assert.All(vlListe, d => Assert.Equal("2", d.DP_CODEDOCUMMENTPRINCIPAL));

            // Deleting a file takes its documents with it: a new file given the same code starts empty.
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("2", "2", "1", "2", "2", "10/03/2024") }).clsResultat);
            Succes(Service.pvgMajOuvertureDossierClientPrincipal(new List<clsDocumentouverturedossierclientprincipal> { Dossier("0", "", "1", "1", "3", "11/03/2024") }).clsResultat);
            Assert.Equal(new[] { "0", "0", "0", "0" }, Service.pvgListeOuvertureDossierClient(Parametres("2")).Select(d => d.COCHER));
            // File 1's document 02 stays ticked after file 2 and its documents are gone.
            Assert.Equal("1", Service.pvgListeOuvertureDossierClient(Parametres("1"))[1].COCHER);
        }
        #endregion
    }
}
