/*
 * Drives the invoicing operations of the service end to end and checks their effect both through
 * its list operations and by reading the test database directly. The constructor seeds the actor
 * and the two sites that the invoices refer to. The Jobs tests walk through saving, listing,
 * paying and reversing invoices. The Règles tests pin down numbering, rollback and refusal. The
 * helpers at the end build requests with fixed field values and run SQL on the test database file,
 * each call opening and closing its own connection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Galdator.DTO;
using Mono.Data.Sqlite;
using Xunit;

namespace Galdator.WCF.Tests
{
    /// <summary>
    /// Invoicing: invoices with their stock and payment lines, the situation by site, the payment
    /// of an invoice and the reversal of a piece. The lines have no list operation: they are read
    /// from the test database.
    /// </summary>
    public class FacturationTests : clsBaseDeTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these rows are inserted before every test.
        /// Actor 1 is the AC_CODEACTEUR that every invoice helper uses, and its number and name
        /// come back in the invoice detail list.
        /// </summary>
        public FacturationTests()
        {
            Executer("INSERT INTO ACTEUR (AC_CODEACTEUR, AC_NUMEROACTEUR, AN_CODEANTENNE, AC_NOMACTEUR) VALUES ('1', 'AC0001', '1', 'Kouassi Jean')");
            // These two site labels are what the situation by site reports, and it orders its rows
            // by them.
            Executer("INSERT INTO PARSITE (SI_CODESITE, SI_LIBELLESITE) VALUES ('1', 'Cité Les Palmiers'), ('2', 'Résidence Azur')");
        }

        #region Jobs

        [Fact]
        public void Facturation()
        {
            // First invoice: one stock line of 2 at 1500,5, one payment credit of 1000 and no down
            // payment.
            clsFacturation vlPremiere = Facture("0", "1", "0", Stocks(LigneStock("2", "1500,5")), Reglements(LigneReglement("1000", "0")));
            // The second invoice's first stock line is a product with no lot: the list takes the lot of the next line.
            clsFacturationdetailstock vlSansLot = LigneStock("2", "100");
            vlSansLot.LT_CODELOT = "";
            vlSansLot.PR_CODEPRODUIT = "1";
            clsFacturation vlSeconde = Facture("0", "2", "0", Stocks(vlSansLot, LigneStock("1", "300")), null);
            vlSeconde.FA_LIBELLEFACTURATION = "Facture lot B";
            // The batch answer carries "1", the number given to its first invoice.
            clsFacturation vlResultat = Service.pvgMajFacturation(new List<clsFacturation> { vlPremiere, vlSeconde });
            Succes(vlResultat.clsResultat);
            Assert.Equal("1", vlResultat.FA_CODEFACTURATION);

            List<clsFacturation> vlListe = Service.pvgListeFacturation(Parametres("1"));
            Assert.Equal(new[] { "1", "2" }, vlListe.Select(f => f.FA_CODEFACTURATION));
            Assert.Equal(new[] { "Facture lot A", "Facture lot B" }, vlListe.Select(f => f.FA_LIBELLEFACTURATION));
            Assert.Equal("05/03/2024", vlListe[0].FA_DATEFACTURATION);
            Assert.Equal("REF-A", vlListe[0].FA_REFERENCEFACTURE);
            Assert.Equal("E", vlListe[0].FA_STATUT);
            Assert.Equal("1", vlListe[0].AC_CODEACTEUR);
            // The fourth parameter "2" keeps only invoice 2, the one saved on site 2.
            Assert.Equal("2", Assert.Single(Service.pvgListeFacturation(Parametres("", "", "", "2"))).FA_CODEFACTURATION);

            // pvgFacturatipnListe adds the actor, site, lot and totals. TOTALFACTURE sums quantity
            // times sale price over the stock lines, here 2 × 100 + 1 × 300 = 500.
            clsFacturation vlDetail = Assert.Single(Service.pvgFacturatipnListe(Parametres("", "2")));
            Assert.Equal("2", vlDetail.NUMEROFACTURE);
            Assert.Equal("AC0001", vlDetail.AC_NUMEROACTEUR);
            Assert.Equal("Kouassi Jean", vlDetail.AC_NOMACTEUR);
            Assert.Equal("2", vlDetail.SI_CODESITE);
            Assert.Equal("L1", vlDetail.LT_CODELOT);
            Assert.Equal("500", vlDetail.TOTALFACTURE);

            List<clsFacturation> vlCombo = Service.pvgListeFacturationCombo(Parametres("1"));
            Assert.Equal(new[] { "1", "2" }, vlCombo.Select(f => f.FA_CODEFACTURATION));
            Assert.Equal("Facture lot B", vlCombo[1].FA_LIBELLEFACTURATION);

            // Type "1" with no line lists changes only the header of invoice 2, here its label.
            clsFacturation vlModification = Facture("1", "2", "0", null, null);
            vlModification.FA_CODEFACTURATION = "2";
            vlModification.FA_LIBELLEFACTURATION = "Facture lot B corrigée";
            Succes(Service.pvgMajFacturation(new List<clsFacturation> { vlModification }).clsResultat);
            // The listed invoice 1 is sent back as type "2". The delete also removes its stock and
            // payment lines, as the two counts below show.
            vlListe[0].clsObjetEnvoi = Operation("2");
            Succes(Service.pvgMajFacturation(new List<clsFacturation> { vlListe[0] }).clsResultat);

            clsFacturation vlReste = Assert.Single(Service.pvgListeFacturation(Parametres()));
            Assert.Equal("2", vlReste.FA_CODEFACTURATION);
            Assert.Equal("Facture lot B corrigée", vlReste.FA_LIBELLEFACTURATION);
            Assert.Equal("0", Valeur("SELECT COUNT(*) FROM FACTURATIONDETAILSTOCK WHERE FA_CODEFACTURATION = '1'"));
            Assert.Equal("0", Valeur("SELECT COUNT(*) FROM FACTURATIONREGLEMENTDETAIL WHERE FA_CODEFACTURATION = '1'"));

            // A batch whose second invoice fails keeps nothing and answers the error.
            clsFacturationdetailstock vlSansQuantite = LigneStock("2", "1000");
            vlSansQuantite.FS_QUANTITESORTIE = null;
            // The second item fails in two ways: a delete of an invoice that does not exist, and a
            // stock line with no quantity out. Each time the valid first invoice is dropped as
            // well.
            foreach (clsFacturation vlEchec in new[] { new clsFacturation { clsObjetEnvoi = Operation("2"), FA_CODEFACTURATION = "99" }, Facture("0", "1", "0", Stocks(vlSansQuantite), null) })
            {
                Assert.Equal("FALSE", Service.pvgMajFacturation(new List<clsFacturation> { Facture("0", "1", "0", null, null), vlEchec }).clsResultat.SL_RESULTAT);
                Assert.Single(Service.pvgListeFacturation(Parametres()));
            }

            // Each invoice answers its own number and books its own down payment and mode on itself, even with no payment line.
            Assert.Equal("3", Service.pvgMajFacturation(new List<clsFacturation> { Facture("0", "1", "0", null, null) }).FA_CODEFACTURATION);
            // Reglements() with no arguments gives an empty list, not null. The invoice still
            // books its 400 down payment, and it does so under its own mode 2.
            clsFacturation vlSansReglement = Facture("0", "1", "400", null, Reglements());
            vlSansReglement.MR_CODEMODEREGLEMENT = "2";
            Succes(Service.pvgMajFacturation(new List<clsFacturation> { Facture("0", "1", "150", null, Reglements(LigneReglement("1000", "0"))), vlSansReglement }).clsResultat);
            // Columns are invoice, branch, agent, credit, mode and the date() of the piece.
            // Invoice 4 books its 1000 line and then its 150 down payment, both carrying the date
            // of its payment line. Invoice 5 has no line, so its 400 carries the invoice date.
            // Invoice 3 has a down payment of 0 and no lines, and it writes no row.
            Assert.Equal(new[] { "4|1|1|1000|1|2024-03-06", "4|1|1|150|1|2024-03-06", "5|1|1|400|2|2024-03-05" },
                Lignes("SELECT FA_CODEFACTURATION, AN_CODEANTENNE, AG_CODEAGENT, FR_MONTANTCREDIT, MR_CODEMODEREGLEMENT, date(FR_DATEPIECE) FROM FACTURATIONREGLEMENTDETAIL ORDER BY CAST(FR_CODEFACTURATIONREGLEMENTDETAIL AS INTEGER)"));

            // A delete needs only the invoice number; an empty request answers nothing.
            Succes(Service.pvgMajFacturation(new List<clsFacturation> { new clsFacturation { clsObjetEnvoi = Operation("2"), FA_CODEFACTURATION = "5" } }).clsResultat);
            Assert.Equal("0", Valeur("SELECT COUNT(*) FROM FACTURATION WHERE FA_CODEFACTURATION = '5'"));
            // An empty request answers null rather than a result object.
            Assert.Null(Service.pvgMajFacturation(new List<clsFacturation>()));
        }

        [Fact]
        public void SituationFacturationParsite()
        {
            // Third invoice: site 2, dated later than the other two, 3 × 100 = 300 in stock, fully
            // paid by a 300 credit.
            clsFacturation vlTroisieme = Facture("0", "2", "0", Stocks(LigneStock("3", "100")), Reglements(LigneReglement("300", "0")));
            vlTroisieme.FA_DATEFACTURATION = "10/04/2024";
            // Site 1 gets two invoices. The first totals 2 × 1000 = 2000 and is paid 600 − 100 =
            // 500. The second totals 1 × 750,5 = 750,5 and is unpaid.
            Succes(Service.pvgMajFacturation(new List<clsFacturation>
            {
                Facture("0", "1", "0", Stocks(LigneStock("2", "1000")), Reglements(LigneReglement("600", "100"))),
                Facture("0", "1", "0", Stocks(LigneStock("1", "750,5")), null),
                vlTroisieme
            }).clsResultat);

            // One row per site, ordered by site label. NUMEROFACTURE counts the invoices and
            // TOTALFACTURE adds their totals, 2000 + 750,5 = 2750,5. TOTALVERSEMENT nets credit
            // minus debit, 500. TOTALVERSER is what is left, 2750,5 − 500 = 2250,5. Site 2 gives
            // 300, 300 and 0. Amounts come back with a decimal comma.
            List<clsFacturation> vlSituation = Service.pvgSituationFacturationParsite(Parametres("1"));
            Assert.Equal(2, vlSituation.Count);
            Assert.Equal(new[] { "Cité Les Palmiers", "Résidence Azur" }, vlSituation.Select(s => s.FA_LIBELLEFACTURATION));
            Assert.Equal(new[] { "2", "1" }, vlSituation.Select(s => s.NUMEROFACTURE));
            Assert.Equal(new[] { "2750,5", "300" }, vlSituation.Select(s => s.TOTALFACTURE));
            Assert.Equal(new[] { "500", "300" }, vlSituation.Select(s => s.TOTALVERSEMENT));
            Assert.Equal(new[] { "2250,5", "0" }, vlSituation.Select(s => s.TOTALVERSER));
            Assert.Equal("1", vlSituation[0].AN_CODEANTENNE);

            // The second parameter keeps only the site 2 row.
            Assert.Equal("Résidence Azur", Assert.Single(Service.pvgSituationFacturationParsite(Parametres("", "2"))).FA_LIBELLEFACTURATION);
            // The third parameter acts as a lower bound on the invoice date. Only the later third
            // invoice passes, so the single row counts 1 invoice.
            Assert.Equal("1", Assert.Single(Service.pvgSituationFacturationParsite(Parametres("", "", "01/04/2024", ""))).NUMEROFACTURE);
            // Parameter "9" matches nothing and gives the one-element GNE0280 answer.
            Assert.Equal("GNE0280", Assert.Single(Service.pvgSituationFacturationParsite(Parametres("9"))).clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void ReglementFacture()
        {
            // Invoice 1 totals 2 × 1000 = 2000 and invoice 2 totals 400, and neither has a payment
            // yet.
            Succes(Service.pvgMajFacturation(new List<clsFacturation>
            {
                Facture("0", "1", "0", Stocks(LigneStock("2", "1000")), null),
                Facture("0", "1", "0", Stocks(LigneStock("1", "400")), null)
            }).clsResultat);

            clsFacturationreglementdetail vlCheque = LigneReglement("500", "0");
            clsFacturationreglementdetail vlEspeces = LigneReglement("350,5", "50");
            // Both lines target invoice 1. Their FR_NUMEROPIECE "99" from the helper is not kept.
            vlCheque.FA_CODEFACTURATION = vlEspeces.FA_CODEFACTURATION = "1";
            clsFacturationreglementdetail vlResultat = Service.pvgReglementFacture(new List<clsFacturationreglementdetail> { vlCheque, vlEspeces });
            Succes(vlResultat.clsResultat);
            Assert.Equal("1", vlResultat.FA_CODEFACTURATION);

            // Both lines of one call share piece 1. Lignes prints the stored 350,5 as 350.5
            // because it formats with the invariant culture.
            Assert.Equal(new[] { "1|1|500|0", "1|1|350.5|50" }, Lignes("SELECT FA_CODEFACTURATION, FR_NUMEROPIECE, FR_MONTANTCREDIT, FR_MONTANTDEBIT FROM FACTURATIONREGLEMENTDETAIL ORDER BY CAST(FR_CODEFACTURATIONREGLEMENTDETAIL AS INTEGER)"));
            List<clsFacturation> vlListe = Service.pvgFacturatipnListe(Parametres("1"));
            // Invoice 1 is paid 500 + 350,5 − 50 = 800,5, which leaves 2000 − 800,5 = 1199,5.
            // Invoice 2 stays at 0 paid and 400 due.
            Assert.Equal(new[] { "800,5", "0" }, vlListe.Select(f => f.TOTALVERSEMENT));
            Assert.Equal(new[] { "1199,5", "400" }, vlListe.Select(f => f.TOTALVERSER));
            // An empty request answers null, as for the invoice save.
            Assert.Null(Service.pvgReglementFacture(new List<clsFacturationreglementdetail>()));
        }

        [Fact]
        public void Extourne()
        {
            // One invoice of 2 × 1000 = 2000 with a 1000 credit, a 100 debit and a 250 down
            // payment. It is paid 1000 − 100 + 250 = 1150.
            Succes(Service.pvgMajFacturation(new List<clsFacturation>
            {
                Facture("0", "1", "250", Stocks(LigneStock("2", "1000")), Reglements(LigneReglement("1000", "0"), LigneReglement("0", "100")))
            }).clsResultat);
            Assert.Equal("1150", Assert.Single(Service.pvgFacturatipnListe(Parametres())).TOTALVERSEMENT);

            // Reversing piece 1 marks its two lines FR_ANNULER "O". It then writes piece 3, with
            // each amount moved to the other side and also marked "O". The down payment, piece 2,
            // stays "N".
            Succes(Service.pvgExtourne(new List<clsFacturationreglementdetail> { DemandeExtourne("1") }).clsResultat);

            Assert.Equal(new[] { "1|1|1000|0|O", "1|1|0|100|O", "1|2|250|0|N", "1|3|0|1000|O", "1|3|100|0|O" },
                Lignes("SELECT FA_CODEFACTURATION, FR_NUMEROPIECE, FR_MONTANTCREDIT, FR_MONTANTDEBIT, FR_ANNULER FROM FACTURATIONREGLEMENTDETAIL ORDER BY CAST(FR_CODEFACTURATIONREGLEMENTDETAIL AS INTEGER)"));
            // The new piece takes the agent and date of the reversal request, not those of the
            // lines it reverses.
            Assert.Equal(new[] { "7|2024-03-20", "7|2024-03-20" }, Lignes("SELECT AG_CODEAGENT, date(FR_DATEPIECE) FROM FACTURATIONREGLEMENTDETAIL WHERE FR_NUMEROPIECE = '3'"));
            clsFacturation vlFacture = Assert.Single(Service.pvgFacturatipnListe(Parametres()));
            // The reversal cancels piece 1: 1000 − 100 + 100 − 1000 + 250 = 250 paid, and 2000 −
            // 250 = 1750 due.
            Assert.Equal("250", vlFacture.TOTALVERSEMENT);
            Assert.Equal("1750", vlFacture.TOTALVERSER);

            // A batch whose second item cannot be read reverses nothing; an empty request answers nothing.
            clsFacturationreglementdetail vlDateIllisible = DemandeExtourne("2");
            vlDateIllisible.FR_DATEPIECE = "32/13/2024";
            // The first item alone would reverse piece 2, but the batch fails on the second item,
            // so that reversal is not kept.
            Assert.Equal("FALSE", Service.pvgExtourne(new List<clsFacturationreglementdetail> { DemandeExtourne("2"), vlDateIllisible }).clsResultat.SL_RESULTAT);
            // Still five rows, and piece 2 is still "N".
            Assert.Equal("5|N", Valeur("SELECT COUNT(*), (SELECT FR_ANNULER FROM FACTURATIONREGLEMENTDETAIL WHERE FR_NUMEROPIECE = '2') FROM FACTURATIONREGLEMENTDETAIL"));
            Assert.Null(Service.pvgExtourne(new List<clsFacturationreglementdetail>()));
        }

        #endregion Jobs

        #region Règles

        [Fact]
        public void NumeroDeFactureEtNumerosDePiece()
        {
            // Invoice 1 has one 500 payment line, which takes piece 1.
            Succes(Service.pvgMajFacturation(new List<clsFacturation> { Facture("0", "1", "0", null, Reglements(LigneReglement("500", "0"))) }).clsResultat);

            List<clsFacturationreglementdetail> vlReglements = Reglements(LigneReglement("1000", "0"), LigneReglement("0", "200"));
            // The lines claim invoice 99, yet the rows below carry 2, so the service sets each
            // line's invoice number itself.
            vlReglements.ForEach(r => r.FA_CODEFACTURATION = "99");
            clsFacturation vlFacture = Facture("0", "2", "150,5", Stocks(LigneStock("2", "1000"), LigneStock("1", "500")), vlReglements);
            // Mode 2 goes only to the down payment row. The payment lines keep their own mode 1.
            vlFacture.MR_CODEMODEREGLEMENT = "2";
            clsFacturation vlResultat = Service.pvgMajFacturation(new List<clsFacturation> { vlFacture });
            Succes(vlResultat.clsResultat);
            Assert.Equal("2", vlResultat.FA_CODEFACTURATION);

            // The stock lines are also stored against invoice 2, not against any number from the
            // request.
            Assert.Equal(new[] { "2", "2" }, Lignes("SELECT FA_CODEFACTURATION FROM FACTURATIONDETAILSTOCK"));
            // Invoice 1 took piece 1; the two lines of invoice 2 share piece 2 and the down payment takes 3.
            Assert.Equal(new[] { "1|1|500|0|1", "2|2|1000|0|1", "2|2|0|200|1", "2|3|150.5|0|2" },
                Lignes("SELECT FA_CODEFACTURATION, FR_NUMEROPIECE, FR_MONTANTCREDIT, FR_MONTANTDEBIT, MR_CODEMODEREGLEMENT FROM FACTURATIONREGLEMENTDETAIL ORDER BY CAST(FR_CODEFACTURATIONREGLEMENTDETAIL AS INTEGER)"));
        }

        [Fact]
        public void ExtourneRefuseeSansEcriture()
        {
            Succes(Service.pvgMajFacturation(new List<clsFacturation> { Facture("0", "1", "0", null, Reglements(LigneReglement("1000", "0"))) }).clsResultat);
            // The reversal of piece 1 becomes piece 2, so both pieces end marked "O".
            Succes(Service.pvgExtourne(new List<clsFacturationreglementdetail> { DemandeExtourne("1") }).clsResultat);

            foreach (string vlPiece in new[] { "1", "42" })
            {
                // Piece 1 is refused as already reversed and piece 42 as unknown. In both cases
                // the table keeps the same two rows.
                var vlResultat = Service.pvgExtourne(new List<clsFacturationreglementdetail> { DemandeExtourne(vlPiece) }).clsResultat;
                Assert.Equal("FALSE", vlResultat.SL_RESULTAT);
                Assert.Contains(vlPiece == "1" ? "déjà été extournée" : "n'existe pas", vlResultat.SL_MESSAGE);
                Assert.Equal(new[] { "1|O", "2|O" }, Lignes("SELECT FR_NUMEROPIECE, FR_ANNULER FROM FACTURATIONREGLEMENTDETAIL ORDER BY CAST(FR_CODEFACTURATIONREGLEMENTDETAIL AS INTEGER)"));
            }
        }

        [Fact]
        public void LigneInvalideNeLaissePasDeFacture()
        {
            // The baseline is one invoice with no lines: one invoice, no stock line and no payment
            // line.
            Succes(Service.pvgMajFacturation(new List<clsFacturation> { Facture("0", "1", "0", null, null) }).clsResultat);

            clsFacturationdetailstock vlStock = LigneStock("2", "1000");
            // This invoice lacks a stock quantity. The next one lacks the account on its second
            // payment line. Both come back as GNE0001, the required-field code.
            vlStock.FS_QUANTITESORTIE = null;
            clsFacturationreglementdetail vlReglement = LigneReglement("500", "0");
            vlReglement.CO_CODECOMPTE = "";
            clsFacturation[] vlFactures =
            {
                Facture("0", "1", "0", Stocks(vlStock), Reglements(LigneReglement("500", "0"))),
                Facture("0", "1", "200", Stocks(LigneStock("1", "300")), Reglements(LigneReglement("100", "0"), vlReglement))
            };
            foreach (clsFacturation vlFacture in vlFactures)
            {
                var vlResultat = Service.pvgMajFacturation(new List<clsFacturation> { vlFacture }).clsResultat;
                Assert.Equal("FALSE", vlResultat.SL_RESULTAT);
                Assert.Equal("GNE0001", vlResultat.SL_CODEMESSAGE);
                // The counts stay 1|0|0, so no invoice header, no valid line and no 200 down
                // payment were written.
                Assert.Equal(new[] { "1|0|0" }, Lignes("SELECT (SELECT COUNT(*) FROM FACTURATION), (SELECT COUNT(*) FROM FACTURATIONDETAILSTOCK), (SELECT COUNT(*) FROM FACTURATIONREGLEMENTDETAIL)"));
            }
        }

        #endregion Règles

        #region Outils

        /// <summary>
        /// Every invoice is on branch 1, agent 1 and actor 1, with mode 1. Only the site, the down
        /// payment and the line lists vary, and a null list saves no lines of that kind.
        /// </summary>
        private static clsFacturation Facture(string vppTypeOperation, string vppSite, string vppVersement, List<clsFacturationdetailstock> vppStocks, List<clsFacturationreglementdetail> vppReglements)
        {
            return new clsFacturation
            {
                clsObjetEnvoi = Operation(vppTypeOperation), AN_CODEANTENNE = "1", NF_CODENATUREFACTURATION = "1", FA_LIBELLEFACTURATION = "Facture lot A", AG_CODEAGENT = "1",
                AC_CODEACTEUR = "1", SI_CODESITE = vppSite, FA_DATEFACTURATION = "05/03/2024", FA_REFERENCEFACTURE = "REF-A", FA_STATUT = "E", MONTANTVERSEMENT = vppVersement,
                MR_CODEMODEREGLEMENT = "1", clsFacturationdetailstocks = vppStocks, clsFacturationreglementdetails = vppReglements
            };
        }

        /// <summary>
        /// A stock line on lot L1 with a fixed purchase price of 900. Quantity out and sale price
        /// vary, and amounts are strings with a decimal comma.
        /// </summary>
        private static clsFacturationdetailstock LigneStock(string vppQuantiteSortie, string vppPrixVente)
        {
            return new clsFacturationdetailstock
            {
                clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "1", LT_CODELOT = "L1", FS_QUANTITEENTREE = "0", FS_QUANTITESORTIE = vppQuantiteSortie,
                FS_PRIXUNITAIREACHAT = "900", FS_PRIXUNITAIREAVENTE = vppPrixVente, FS_STATUT = "V", FS_DATESAISIE = "05/03/2024"
            };
        }

        /// <summary>
        /// The stored rows never keep FR_NUMEROPIECE "99" from here; they carry the piece numbers
        /// that the service assigns. The date set here is what a payment line and its down payment
        /// are stored with.
        /// </summary>
        private static clsFacturationreglementdetail LigneReglement(string vppCredit, string vppDebit)
        {
            return new clsFacturationreglementdetail
            {
                clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "1", MR_CODEMODEREGLEMENT = "1", AG_CODEAGENT = "1", AC_CODEACTEUR = "1", TO_CODETYPESCHEMACOMPTABLE = "1",
                SI_CODESITE = "1", LT_CODELOT = "L1", FR_NUMEROPIECE = "99", FR_NUMEROSEQUENCE = "1", FR_DATEPIECE = "06/03/2024", FR_DATESAISIE = "06/03/2024",
                FR_LIBELLEFACTURATIONREGLEMENTDETAIL = "Règlement lot A", FR_MONTANTCREDIT = vppCredit, FR_MONTANTDEBIT = vppDebit, FR_ANNULER = "N", CO_CODECOMPTE = "411"
            };
        }

        /// <summary>
        /// Agent 7 and this date are what the rows of the reversal piece end up carrying.
        /// </summary>
        private static clsFacturationreglementdetail DemandeExtourne(string vppPiece)
        {
            return new clsFacturationreglementdetail { clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "1", FR_NUMEROPIECE = vppPiece, AG_CODEAGENT = "7", FR_DATEPIECE = "20/03/2024", FR_DATESAISIE = "20/03/2024" };
        }

        /// <summary>
        /// With no arguments this returns an empty list rather than null.
        /// </summary>
        private static List<clsFacturationdetailstock> Stocks(params clsFacturationdetailstock[] vppLignes)
        {
            return vppLignes.ToList();
        }

        private static List<clsFacturationreglementdetail> Reglements(params clsFacturationreglementdetail[] vppLignes)
        {
            return vppLignes.ToList();
        }

        /// <summary>
        /// Opens the test database file next to the test assembly. Each caller disposes the
        /// connection it gets.
        /// </summary>
        private static SqliteConnection Connexion()
        {
            SqliteConnection vlConnexion = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Galdator.test.db"));
            vlConnexion.Open();
            return vlConnexion;
        }

        /// <summary>
        /// Runs a statement that returns no rows, on a connection of its own.
        /// </summary>
        private static void Executer(string vppRequete)
        {
            using (SqliteConnection vlConnexion = Connexion())
            using (SqliteCommand vlCommande = new SqliteCommand(vppRequete, vlConnexion))
            {
                vlCommande.ExecuteNonQuery();
            }
        }

        /// <summary>The rows of a query, each as its values joined by "|" (numbers written invariant).</summary>
        private static List<string> Lignes(string vppRequete)
        {
            List<string> vlLignes = new List<string>();
            using (SqliteConnection vlConnexion = Connexion())
            using (SqliteCommand vlCommande = new SqliteCommand(vppRequete, vlConnexion))
            using (SqliteDataReader vlLecteur = vlCommande.ExecuteReader())
            {
                while (vlLecteur.Read())
                {
                    // Each column goes through Convert.ToString with the invariant culture, so a
                    // stored 350.5 reads "350.5" on any machine.
                    vlLignes.Add(string.Join("|", Enumerable.Range(0, vlLecteur.FieldCount).Select(i => Convert.ToString(vlLecteur.GetValue(i), CultureInfo.InvariantCulture))));
                }
            }
            return vlLignes;
        }

        private static string Valeur(string vppRequete)
        {
            // Returns only the first row, with several columns joined as in "5|N". A query with no
            // rows throws from the list indexer.
            return Lignes(vppRequete)[0];
        }

        #endregion Outils
    }
}
