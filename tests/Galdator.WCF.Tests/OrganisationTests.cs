/*
 * Exercises the organisation side of the service: establishments, branches, fiscal years, working
 * days, agents, user account types, accounts, tokens, login and the forgotten-password flow. Most
 * entity tests follow one pattern: a batch whose second item fails, a batch that succeeds, list
 * and combo reads, a modification, a delete and an empty save that must answer null. The helpers
 * build each entity with fixed field values, so a test passes only the operation, key or label it
 * varies. Login and the forgotten-password flow check their results through pvgLogin, and the
 * validation code is read straight from the test database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galdator.DTO;
using Mono.Data.Sqlite;
using Xunit;

namespace Galdator.WCF.Tests
{
    /// <summary>Establishments, branches, fiscal years, working days, agents, users, login, forgotten password, tokens.</summary>
    public class OrganisationTests : clsBaseDeTest
    {
        #region outils

        /// <summary>
        /// ET_DATESAISIE differs from ET_DATECREATION, so the list assertions can show that the two
        /// dates are stored apart.
        /// </summary>
        private static clsEtablissement Etablissement(string vppOperation, string vppCode, string vppLibelle)
        {
            return new clsEtablissement { clsObjetEnvoi = Operation(vppOperation), ET_CODEETABLISSEMENT = vppCode, ET_LIBELLEETABLISSEMENT = vppLibelle, ET_CONTACT = "0102030405", ET_EMAIL = "a@b.ci", ET_MOTDEPASSEEMAIL = "x", ET_ADRESSEGEOGRAPHIQUE = "Cocody", ET_DATECREATION = "05/03/2024", ET_DATESAISIE = "06/03/2024" };
        }

        /// <summary>
        /// Every branch is saved by agent 1. The operation, code, establishment and label vary.
        /// </summary>
        private static clsAntenne Antenne(string vppOperation, string vppCode, string vppEtablissement, string vppLibelle)
        {
            return new clsAntenne { clsObjetEnvoi = Operation(vppOperation), AN_CODEANTENNE = vppCode, AG_CODEAGENT = "1", ET_CODEETABLISSEMENT = vppEtablissement, AN_LIBELLEANTENNE = vppLibelle, AN_CONTACT = "0707070707", AN_EMAIL = "an@b.ci", AN_MOTDEPASSEEMAIL = "y", AN_ADRESSEGEOGRAPHIQUE = "Plateau", AN_DATECREATION = "01/02/2024", AN_DATESAISIE = "02/02/2024" };
        }

        /// <summary>
        /// Every date of the fiscal year is built by putting a day and month in front of the given
        /// year, so one argument sets the start, end, balance-sheet bounds and working day alike.
        /// </summary>
        private static clsExercice Exercice(string vppOperation, string vppAnnee, string vppDescription)
        {
            return new clsExercice { clsObjetEnvoi = Operation(vppOperation), AN_CODEANTENNE = "1", AG_CODEAGENT = "1", EX_EXERCICE = vppAnnee, JT_DATEJOURNEETRAVAIL = "02/01/" + vppAnnee, EX_DATEDEBUT = "01/01/" + vppAnnee, EX_DATEFIN = "31/12/" + vppAnnee, EX_DESCEXERCICE = vppDescription, EX_DATEDEBUTBILAN = "01/01/" + vppAnnee, EX_DATEFINBILAN = "31/12/" + vppAnnee, EX_ETATEXERCICE = "O", EX_DOUBLEEXERCICE = "N", EX_DATESAISIE = "02/01/" + vppAnnee };
        }

        /// <summary>
        /// All working days are on branch 1. The date identifies the day, and the status takes "O"
        /// or "F" in these tests.
        /// </summary>
        private static clsJourneetravail Journee(string vppOperation, string vppDate, string vppStatut)
        {
            return new clsJourneetravail { clsObjetEnvoi = Operation(vppOperation), AN_CODEANTENNE = "1", JT_DATEJOURNEETRAVAIL = vppDate, JT_STATUT = vppStatut, AG_CODEAGENT = "1" };
        }

        /// <summary>
        /// Profile "01" and service "02" come back as "Administrateur" and "Commercial". A
        /// non-empty login and password make the agent save create an account that pvgLogin
        /// accepts.
        /// </summary>
        private static clsAgent Agent(string vppOperation, string vppCode, string vppNom, string vppContact, string vppLogin, string vppMotDePasse)
        {
            return new clsAgent { clsObjetEnvoi = Operation(vppOperation), AG_CODEAGENT = vppCode, AN_CODEANTENNE = "1", AG_NOMAGENT = vppNom, AG_CONTACTAGENT = vppContact, AG_EMAILAGENT = "ag@b.ci", AG_DATESAISIE = "10/01/2024", CO_CODECOMPTE = "411", AG_DATECLOTURE = "31/12/2030", AG_ADRESSEGEOGRAPHIQUEAGENT = "Yopougon", NA_CODENATUREAGENT = "01", TU_CODETYPECOMPTEUTILISATEUR = "01", CU_LOGIN = vppLogin, CU_PWD = vppMotDePasse, PO_CODEPROFIL = "01", SE_CODESERVICE = "02" };
        }

        /// <summary>
        /// Accounts are on branch 1 with profile "02". The code, agent, login and password vary.
        /// </summary>
        private static clsCompteutilisateur Compte(string vppOperation, string vppCode, string vppAgent, string vppLogin, string vppMotDePasse)
        {
            return new clsCompteutilisateur { clsObjetEnvoi = Operation(vppOperation), CU_CODECOMPTEUTULISATEUR = vppCode, AN_CODEANTENNE = "1", TU_CODETYPEUTILISATEUR = "01", AG_CODEAGENT = vppAgent, CU_LOGIN = vppLogin, CU_MOTDEPASSE = vppMotDePasse, CU_DATECREATION = "15/01/2024", CU_DATECLOTURE = "31/12/2026", PO_CODEPROFIL = "02" };
        }

        /// <summary>
        /// Tokens belong to account 1 unless a test changes CU_CODECOMPTEUTULISATEUR after
        /// building.
        /// </summary>
        private static clsToken Jeton(string vppOperation, string vppCode, string vppJeton, string vppDateSaisie)
        {
            return new clsToken { clsObjetEnvoi = Operation(vppOperation), TK_CODETOKEN = vppCode, CU_CODECOMPTEUTULISATEUR = "1", TK_TOKEN = vppJeton, TK_DATESAISIE = vppDateSaisie, TK_DATECLOTURE = "31/12/2024", TK_DUREETOKEN = "3600" };
        }

        /// <summary>
        /// Type "0" asks for a code by contact. Type "1" sends the account, the code and the new
        /// password to validate them.
        /// </summary>
        private static clsMotdepasseoublier Oubli(string vppOperation, string vppContact, string vppCompte, string vppCode, string vppMotDePasse)
        {
            return new clsMotdepasseoublier { clsObjetEnvoi = Operation(vppOperation), MO_CONTACT = vppContact, TU_CODETYPEUTILISATEUR = "01", CU_CODECOMPTEUTILISATEUR = vppCompte, MO_CODEVALIDATION = vppCode, CU_MOTDEPASSE = vppMotDePasse };
        }

        /// <summary>The code the service stored for a request, read straight from the test database.</summary>
        private static string CodeValidation(string vppNumeroSequence)
        {
            using (SqliteConnection vlConnexion = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Galdator.test.db")))
            {
                vlConnexion.Open();
                // int.Parse turns the sequence into an integer before it is put into the SQL text,
                // so a non-numeric value throws FormatException before the query runs.
                using (SqliteCommand vlCommande = new SqliteCommand("SELECT MO_CODEVALIDATION FROM MOTDEPASSEOUBLIER WHERE MO_NUMEROSEQUENCE = " + int.Parse(vppNumeroSequence), vlConnexion))
                {
                    return (string)vlCommande.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Logs in and returns SL_RESULTAT, "TRUE" or "FALSE". The assertion requires exactly one
        /// row, even when the login fails.
        /// </summary>
        private string Connexion(string vppLogin, string vppMotDePasse)
        {
            List<clsCompteutilisateur> vlListe = Service.pvgLogin(Parametres(vppLogin, vppMotDePasse));
            Assert.Single(vlListe);
            return vlListe[0].clsResultat.SL_RESULTAT;
        }

        #endregion

        [Fact]
        public void Etablissements()
        {
            // Null codes let the service number the two establishments 1 and 2, in batch order.
            Succes(Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("0", null, "Galdator Abidjan"), Etablissement("0", null, "Agence Bouake") }).clsResultat);
            List<clsEtablissement> vlListe = Service.pvgListeEtablissement(Parametres());
            Assert.Equal(new[] { "1", "2" }, vlListe.ConvertAll(e => e.ET_CODEETABLISSEMENT));
            Assert.Equal("Agence Bouake", vlListe[1].ET_LIBELLEETABLISSEMENT);
            Assert.Equal("05/03/2024", vlListe[0].ET_DATECREATION);
            Assert.Equal("06/03/2024", vlListe[0].ET_DATESAISIE);
            // The email password never comes back in the list: it reads as empty.
            Assert.Equal("", vlListe[0].ET_MOTDEPASSEEMAIL);
            // The combo is sorted by label, while the list follows the code.
            Assert.Equal(new[] { "Agence Bouake", "Galdator Abidjan" }, Service.pvgListeEtablissementCombo(Parametres()).ConvertAll(e => e.ET_LIBELLEETABLISSEMENT));

            Succes(Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("1", "1", "Galdator Siège") }).clsResultat);
            // A delete needs only the operation and the code.
            Succes(Service.pvgMajEtablissement(new List<clsEtablissement> { new clsEtablissement { clsObjetEnvoi = Operation("2"), ET_CODEETABLISSEMENT = "2" } }).clsResultat);
            // An empty save list answers null.
            Assert.Null(Service.pvgMajEtablissement(new List<clsEtablissement>()));
            vlListe = Service.pvgListeEtablissement(Parametres());
            Assert.Single(vlListe);
            Assert.Equal("Galdator Siège", vlListe[0].ET_LIBELLEETABLISSEMENT);
        }

        [Fact]
        public void Antennes()
        {
            // The second item fails: the first one is not kept (the codes and the combo below show it).
            Assert.Equal("FALSE", Service.pvgMajAntenne(new List<clsAntenne> { Antenne("0", null, "1", "Cocody"), Antenne("2", "99", "1", "Cocody") }).clsResultat.SL_RESULTAT);
            Succes(Service.pvgMajAntenne(new List<clsAntenne> { Antenne("0", null, "1", "Cocody"), Antenne("0", null, "2", "Bouake centre") }).clsResultat);
            // The second parameter filters by establishment. Now only branch 2 belongs to
            // establishment 2. After branch 1 moves there and branch 2 is deleted, the same filter
            // returns branch 1.
            List<clsAntenne> vlListe = Service.pvgListeAntenne(Parametres("", "2"));
            Assert.Single(vlListe);
            Assert.Equal("2", vlListe[0].AN_CODEANTENNE);
            Assert.Equal("Bouake centre", vlListe[0].AN_LIBELLEANTENNE);
            Assert.Equal("01/02/2024", vlListe[0].AN_DATECREATION);
            // The email password reads back empty, as it does for establishments.
            Assert.Equal("", vlListe[0].AN_MOTDEPASSEEMAIL);
            Assert.Equal(new[] { "Bouake centre", "Cocody" }, Service.pvgListeAntenneCombo(Parametres()).ConvertAll(a => a.AN_LIBELLEANTENNE));

            // The modification moves branch 1 to establishment 2 under a new label.
            Succes(Service.pvgMajAntenne(new List<clsAntenne> { Antenne("1", "1", "2", "Cocody Riviera") }).clsResultat);
            Succes(Service.pvgMajAntenne(new List<clsAntenne> { new clsAntenne { clsObjetEnvoi = Operation("2"), AN_CODEANTENNE = "2" } }).clsResultat);
            Assert.Null(Service.pvgMajAntenne(new List<clsAntenne>()));
            vlListe = Service.pvgListeAntenne(Parametres("", "2"));
            Assert.Single(vlListe);
            Assert.Equal("Cocody Riviera", vlListe[0].AN_LIBELLEANTENNE);
        }

        [Fact]
        public void Exercices()
        {
            // The second item deletes a year that was never created, so the whole batch fails.
            // 2022 is not kept: the list below holds only 2023 and 2024.
            Assert.Equal("FALSE", Service.pvgMajExercice(new List<clsExercice> { Exercice("0", "2022", "Exercice 2022"), Exercice("2", "1999", "Exercice 1999") }).clsResultat.SL_RESULTAT);
            Succes(Service.pvgMajExercice(new List<clsExercice> { Exercice("0", "2024", "Exercice 2024"), Exercice("0", "2023", "Exercice 2023") }).clsResultat);
            List<clsExercice> vlListe = Service.pvgListeExercice(Parametres("1"));
            // The list comes back in year order, although 2024 was saved first.
            Assert.Equal(new[] { "2023", "2024" }, vlListe.ConvertAll(e => e.EX_EXERCICE));
            Assert.Equal("01/01/2024", vlListe[1].EX_DATEDEBUT);
            Assert.Equal("31/12/2024", vlListe[1].EX_DATEFIN);
            Assert.Equal("02/01/2024", vlListe[1].JT_DATEJOURNEETRAVAIL);
            Assert.Equal("Exercice 2024", vlListe[1].EX_DESCEXERCICE);
            List<clsExercice> vlCombo = Service.pvgListeExerciceCombo(Parametres("1", "2024"));
            Assert.Single(vlCombo);
            // Only the date part at the start of EX_DATEDEBUT is checked in the combo row.
            Assert.StartsWith("01/01/2024", vlCombo[0].EX_DATEDEBUT);

            Succes(Service.pvgMajExercice(new List<clsExercice> { Exercice("1", "2024", "Exercice clos") }).clsResultat);
            // A year is deleted by branch and year, with no other field.
            Succes(Service.pvgMajExercice(new List<clsExercice> { new clsExercice { clsObjetEnvoi = Operation("2"), AN_CODEANTENNE = "1", EX_EXERCICE = "2023" } }).clsResultat);
            Assert.Null(Service.pvgMajExercice(new List<clsExercice>()));
            vlListe = Service.pvgListeExercice(Parametres("1"));
            Assert.Single(vlListe);
            Assert.Equal("Exercice clos", vlListe[0].EX_DESCEXERCICE);
        }

        [Fact]
        public void JourneesTravail()
        {
            // The delete of a day that does not exist makes the batch fail, and the list below
            // shows the first day was not kept.
            Assert.Equal("FALSE", Service.pvgMajJourneeTravail(new List<clsJourneetravail> { Journee("0", "06/03/2024", "O"), Journee("2", "01/01/1999", "O") }).clsResultat.SL_RESULTAT);
            Succes(Service.pvgMajJourneeTravail(new List<clsJourneetravail> { Journee("0", "04/03/2024", "O"), Journee("0", "05/03/2024", "O") }).clsResultat);
            List<clsJourneetravail> vlListe = Service.pvgListeJourneeTravail(Parametres("1"));
            // The list gives the days oldest first. The combo below gives them newest first.
            Assert.Equal(new[] { "04/03/2024", "05/03/2024" }, vlListe.ConvertAll(j => j.JT_DATEJOURNEETRAVAIL));
            Assert.Equal("O", vlListe[0].JT_STATUT);
            Assert.Equal(new[] { "05/03/2024", "04/03/2024" }, Service.pvgListeJourneeTravailCombo(Parametres("1")).ConvertAll(j => j.JT_DATEJOURNEETRAVAIL));

            // Closing a day is a modification to status "F". The third list parameter then filters
            // on that status.
            Succes(Service.pvgMajJourneeTravail(new List<clsJourneetravail> { Journee("1", "04/03/2024", "F") }).clsResultat);
            vlListe = Service.pvgListeJourneeTravail(Parametres("1", "", "F"));
            Assert.Single(vlListe);
            Assert.Equal("04/03/2024", vlListe[0].JT_DATEJOURNEETRAVAIL);
            Succes(Service.pvgMajJourneeTravail(new List<clsJourneetravail> { Journee("2", "05/03/2024", "O") }).clsResultat);
            // The second parameter filters on the date, and the deleted day gives the GNE0280
            // answer.
            vlListe = Service.pvgListeJourneeTravail(Parametres("1", "05/03/2024"));
            Assert.Equal("GNE0280", vlListe[0].clsResultat.SL_CODEMESSAGE);
            Assert.Null(Service.pvgMajJourneeTravail(new List<clsJourneetravail>()));
        }

        [Fact]
        public void Agents()
        {
            // The second item deletes an agent that does not exist. The list below holds only the
            // two agents of the next batch, so the first agent here was not kept.
            Assert.Equal("FALSE", Service.pvgMajAgent(new List<clsAgent> { Agent("0", null, "Yao Paul", "0404040404", "pyao", "pw0"), Agent("2", "99", "Yao Paul", "0404040404", "", "") }).clsResultat.SL_RESULTAT);
            // Each new agent with a login also gets an account. Here agent 2 gets account 2.
            Succes(Service.pvgMajAgent(new List<clsAgent> { Agent("0", null, "Kouassi Jean", "0505050505", "jkouassi", "pw1"), Agent("0", null, "Adjoua Marie", "0606060606", "madjoua", "pw2") }).clsResultat);
            List<clsAgent> vlListe = Service.pvgListeAgent(Parametres());
            Assert.Equal(new[] { "1", "2" }, vlListe.ConvertAll(a => a.AG_CODEAGENT));
            Assert.Equal("2", vlListe[1].AG_NUMEROAGENT);
            Assert.Equal("Adjoua Marie", vlListe[1].AG_NOMAGENT);
            Assert.Equal("10/01/2024", vlListe[1].AG_DATESAISIE);
            Assert.Equal("31/12/2030", vlListe[1].AG_DATECLOTURE);
            Assert.Equal("2", vlListe[1].CU_CODECOMPTEUTILISATEUR);
            Assert.Equal("madjoua", vlListe[1].CU_LOGIN);
            // The password comes back empty. The profile and service codes come back with their
            // labels.
            Assert.Equal("", vlListe[1].CU_PWD);
            Assert.Equal("Administrateur", vlListe[1].PO_LIBELLEPROFIL);
            Assert.Equal("Commercial", vlListe[1].SE_LIBELLE);
            Assert.Equal(new[] { "Adjoua Marie", "Kouassi Jean" }, Service.pvgListeAgentCombo(Parametres()).ConvertAll(a => a.AG_NOMAGENT));
            // A second account of agent 2 leaves it one row, with its first account; deleting the agent takes both accounts' tokens.
            Succes(Service.pvgMajCompteUtilisateur(new List<clsCompteutilisateur> { Compte("0", null, "2", "madjoua.mobile", "pw3") }).clsResultat);
            // With two accounts, agent 2 still lists as a single row that shows account 2, its
            // first.
            Assert.Equal("2", Assert.Single(Service.pvgListeAgent(Parametres("2"))).CU_CODECOMPTEUTILISATEUR);
            clsToken vlJeton = Jeton("0", null, "TOK3", "01/03/2024");
            // The token is put on account 3, the second account of agent 2.
            vlJeton.CU_CODECOMPTEUTULISATEUR = "3";
            Succes(Service.pvgMajToken(new List<clsToken> { vlJeton }).clsResultat);

            // An empty login and password leave the account alone: the login below is unchanged,
            // while the name, profile and service change.
            clsAgent vlModification = Agent("1", "1", "Kouassi Jean-Paul", "0505050505", "", "");
            vlModification.PO_CODEPROFIL = "02";
            vlModification.SE_CODESERVICE = "03";
            Succes(Service.pvgMajAgent(new List<clsAgent> { vlModification }).clsResultat);
            Succes(Service.pvgMajAgent(new List<clsAgent> { new clsAgent { clsObjetEnvoi = Operation("2"), AG_CODEAGENT = "2" } }).clsResultat);
            Assert.Null(Service.pvgMajAgent(new List<clsAgent>()));
            // Deleting agent 2 removed the token of its second account, so the token list answers
            // GNE0280.
            Assert.Equal("GNE0280", Service.pvgListeToken(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            vlListe = Service.pvgListeAgent(Parametres());
            Assert.Single(vlListe);
            Assert.Equal("Kouassi Jean-Paul", vlListe[0].AG_NOMAGENT);
            Assert.Equal("jkouassi", vlListe[0].CU_LOGIN);
            // Profile "02" and service "03" now read with their own labels.
            Assert.Equal("Agent", vlListe[0].PO_LIBELLEPROFIL);
            Assert.Equal("Comptabilité", vlListe[0].SE_LIBELLE);
        }

        [Fact]
        public void ServicesCombo()
        {
            // The service table comes with four codes, listed in code order. A parameter narrows
            // the combo to one code.
            Assert.Equal(new[] { "01", "02", "03", "04" }, Service.pvgListeServiceCombo(Parametres()).ConvertAll(s => s.SE_CODESERVICE));
            List<clsServices> vlListe = Service.pvgListeServiceCombo(Parametres("03"));
            Assert.Single(vlListe);
            Assert.Equal("Comptabilité", vlListe[0].SE_LIBELLE);
        }

        [Fact]
        public void ProfilsCombo()
        {
            // The profile table comes with three codes. Filtering on "02" gives the "Agent" label
            // that the agent list shows for that profile.
            Assert.Equal(new[] { "01", "02", "03" }, Service.pvgListeProfilCombo(Parametres()).ConvertAll(p => p.PO_CODEPROFIL));
            List<clsProfilutilisateur> vlListe = Service.pvgListeProfilCombo(Parametres("02"));
            Assert.Single(vlListe);
            Assert.Equal("Agent", vlListe[0].PO_LIBELLEPROFIL);
        }

        [Fact]
        public void TypesCompteUtilisateur()
        {
            // A delete of type "99" fails the batch, and the codes 1 and 2 below show the first
            // type was not kept.
            Assert.Equal("FALSE", Service.pvgMajTypeCompteUtilisateur(new List<clsPartypecompteutilisateur> { new clsPartypecompteutilisateur { clsObjetEnvoi = Operation("0"), TU_LIBELLETYPEUTILISATEUR = "Stagiaire", TU_ACTIF = "O" }, new clsPartypecompteutilisateur { clsObjetEnvoi = Operation("2"), TU_CODETYPEUTILISATEUR = "99" } }).clsResultat.SL_RESULTAT);
            Succes(Service.pvgMajTypeCompteUtilisateur(new List<clsPartypecompteutilisateur> { new clsPartypecompteutilisateur { clsObjetEnvoi = Operation("0"), TU_LIBELLETYPEUTILISATEUR = "Personnel", TU_ACTIF = "O" }, new clsPartypecompteutilisateur { clsObjetEnvoi = Operation("0"), TU_LIBELLETYPEUTILISATEUR = "Client", TU_ACTIF = "N" } }).clsResultat);
            List<clsPartypecompteutilisateur> vlListe = Service.pvgListeTypeCompteUtilisateur(Parametres());
            Assert.Equal(new[] { "1", "2" }, vlListe.ConvertAll(t => t.TU_CODETYPEUTILISATEUR));
            Assert.Equal("Client", vlListe[1].TU_LIBELLETYPEUTILISATEUR);
            // TU_ACTIF is stored as given, "N" here.
            Assert.Equal("N", vlListe[1].TU_ACTIF);
            // The combo is sorted by label, not by code.
            Assert.Equal(new[] { "Client", "Personnel" }, Service.pvgListeTypeCompteUtilisateurCombo(Parametres()).ConvertAll(t => t.TU_LIBELLETYPEUTILISATEUR));

            Succes(Service.pvgMajTypeCompteUtilisateur(new List<clsPartypecompteutilisateur> { new clsPartypecompteutilisateur { clsObjetEnvoi = Operation("1"), TU_CODETYPEUTILISATEUR = "2", TU_LIBELLETYPEUTILISATEUR = "Client final", TU_ACTIF = "O" } }).clsResultat);
            Succes(Service.pvgMajTypeCompteUtilisateur(new List<clsPartypecompteutilisateur> { new clsPartypecompteutilisateur { clsObjetEnvoi = Operation("2"), TU_CODETYPEUTILISATEUR = "1" } }).clsResultat);
            Assert.Null(Service.pvgMajTypeCompteUtilisateur(new List<clsPartypecompteutilisateur>()));
            vlListe = Service.pvgListeTypeCompteUtilisateur(Parametres());
            Assert.Single(vlListe);
            Assert.Equal("Client final", vlListe[0].TU_LIBELLETYPEUTILISATEUR);
            Assert.Equal("O", vlListe[0].TU_ACTIF);
        }

        [Fact]
        public void ComptesUtilisateur()
        {
            Assert.Equal("FALSE", Service.pvgMajCompteUtilisateur(new List<clsCompteutilisateur> { Compte("0", null, "6", "ylogin", "y"), Compte("2", "99", "6", "ylogin", "y") }).clsResultat.SL_RESULTAT);
            // The accounts for agents 7 and 8 get codes 1 and 2, so the account in the failed
            // batch above left nothing.
            Succes(Service.pvgMajCompteUtilisateur(new List<clsCompteutilisateur> { Compte("0", null, "7", "zlogin", "a"), Compte("0", null, "8", "blogin", "b") }).clsResultat);
            // The third parameter filters on the agent, and agent 8 owns only account 2.
            List<clsCompteutilisateur> vlListe = Service.pvgListeCompteUtilisateur(Parametres("", "1", "8"));
            Assert.Single(vlListe);
            Assert.Equal("2", vlListe[0].CU_CODECOMPTEUTULISATEUR);
            Assert.Equal("blogin", vlListe[0].CU_LOGIN);
            Assert.Equal("", vlListe[0].CU_MOTDEPASSE);
            // The password reads back empty, yet logging in with it succeeds, so it is stored and
            // only left out of the list.
            Assert.Equal("TRUE", Connexion("blogin", "b"));
            Assert.Equal("15/01/2024", vlListe[0].CU_DATECREATION);
            Assert.Equal("31/12/2026", vlListe[0].CU_DATECLOTURE);
            Assert.Equal("02", vlListe[0].PO_CODEPROFIL);
            Assert.Equal(new[] { "blogin", "zlogin" }, Service.pvgListeCompteUtilisateurCombo(Parametres()).ConvertAll(c => c.CU_LOGIN));

            // Type "1" replaces both the login and the password of account 1.
            Succes(Service.pvgMajCompteUtilisateur(new List<clsCompteutilisateur> { Compte("1", "1", "7", "alogin", "c") }).clsResultat);
            clsToken vlJeton = Jeton("0", null, "TOK2", "01/03/2024");
            vlJeton.CU_CODECOMPTEUTULISATEUR = "2";
            Succes(Service.pvgMajToken(new List<clsToken> { vlJeton }).clsResultat);
            // Deleting account 2 also removes its token, as the empty token list below shows.
            Succes(Service.pvgMajCompteUtilisateur(new List<clsCompteutilisateur> { new clsCompteutilisateur { clsObjetEnvoi = Operation("2"), CU_CODECOMPTEUTULISATEUR = "2" } }).clsResultat);
            Assert.Null(Service.pvgMajCompteUtilisateur(new List<clsCompteutilisateur>()));
            Assert.Equal("GNE0280", Service.pvgListeToken(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            vlListe = Service.pvgListeCompteUtilisateur(Parametres());
            Assert.Single(vlListe);
            Assert.Equal("alogin", vlListe[0].CU_LOGIN);
            Assert.Equal("", vlListe[0].CU_MOTDEPASSE);
            Assert.Equal("TRUE", Connexion("alogin", "c"));
        }

        /// <summary>The joined row: agent, branch, establishment, profile, service, latest open day and the year covering it.</summary>
        [Fact]
        public void Login()
        {
            // Each save feeds one part of the joined login row: establishment 1, branch 1 under
            // it, agent 1 with its account, two fiscal years and three working days.
            Succes(Service.pvgMajEtablissement(new List<clsEtablissement> { Etablissement("0", null, "Galdator Abidjan") }).clsResultat);
            Succes(Service.pvgMajAntenne(new List<clsAntenne> { Antenne("0", null, "1", "Cocody") }).clsResultat);
            Succes(Service.pvgMajAgent(new List<clsAgent> { Agent("0", null, "Kouassi Jean", "0505050505", "jkouassi", "secret") }).clsResultat);
            Succes(Service.pvgMajExercice(new List<clsExercice> { Exercice("0", "2023", "Exercice 2023"), Exercice("0", "2024", "Exercice 2024") }).clsResultat);
            // The last day is closed ("F"), so the login row takes the latest "O" day instead. The
            // year covering that day supplies EX_DATEDEBUT and EX_DATEFIN, and the earlier year
            // supplies EX_DATEDEBUTPREMIEREXERCIE.
            Succes(Service.pvgMajJourneeTravail(new List<clsJourneetravail> { Journee("0", "28/12/2023", "O"), Journee("0", "04/03/2024", "O"), Journee("0", "05/03/2024", "F") }).clsResultat);

            List<clsCompteutilisateur> vlListe = Service.pvgLogin(Parametres("jkouassi", "secret"));
            Assert.Single(vlListe);
            clsCompteutilisateur vlLigne = vlListe[0];
            Succes(vlLigne.clsResultat);
            Assert.Equal("1", vlLigne.CU_CODECOMPTEUTULISATEUR);
            // The password is never sent back in the login row.
            Assert.Equal("", vlLigne.CU_MOTDEPASSE);
            Assert.Equal("Kouassi Jean", vlLigne.AG_NOMAGENT);
            Assert.Equal("0505050505", vlLigne.AG_CONTACTAGENT);
            Assert.Equal("Cocody", vlLigne.AN_LIBELLEANTENNE);
            Assert.Equal("0707070707", vlLigne.AN_CONTACT);
            Assert.Equal("1", vlLigne.ET_CODEETABLISSEMENT);
            Assert.Equal("Galdator Abidjan", vlLigne.ET_LIBELLEETABLISSEMENT);
            Assert.Equal("Administrateur", vlLigne.PO_LIBELLEPROFIL);
            Assert.Equal("Commercial", vlLigne.SE_LIBELLE);
            // CU_DATECREATION equals the agent's AG_DATESAISIE, because the account was created by
            // the agent save.
            Assert.Equal("10/01/2024", vlLigne.CU_DATECREATION);
            Assert.Equal("04/03/2024", vlLigne.JT_DATEJOURNEETRAVAIL);
            Assert.Equal("2024", vlLigne.EX_EXERCICE);
            Assert.Equal("01/01/2024", vlLigne.EX_DATEDEBUT);
            Assert.Equal("31/12/2024", vlLigne.EX_DATEFIN);
            Assert.Equal("01/01/2023", vlLigne.EX_DATEDEBUTPREMIEREXERCIE);

            // The password differs only in letter case and is refused. The answer is one row with
            // GNE0280, "FALSE" and the invalid-login message.
            vlListe = Service.pvgLogin(Parametres("jkouassi", "Secret"));
            Assert.Single(vlListe);
            Assert.Equal("GNE0280", vlListe[0].clsResultat.SL_CODEMESSAGE);
            Assert.Equal("FALSE", vlListe[0].clsResultat.SL_RESULTAT);
            Assert.Equal("Login ou mot de passe invalide !!!", vlListe[0].clsResultat.SL_MESSAGE);
        }

        [Fact]
        public void MotDePasseOublie()
        {
            Succes(Service.pvgMajAgent(new List<clsAgent> { Agent("0", null, "Kouassi Jean", "0505050505", "jkouassi", "ancien") }).clsResultat);

            // A contact that no agent has is refused with a single "FALSE" row.
            List<clsMotdepasseoublier> vlReponse = Service.pvgForgotPassword(new List<clsMotdepasseoublier> { Oubli("0", "0999999999", null, null, null) });
            Assert.Single(vlReponse);
            Assert.Equal("FALSE", vlReponse[0].clsResultat.SL_RESULTAT);

            // The agent's contact finds account 1 on branch 1. MO_DATE is today, and
            // MO_DATEVALIDATION stays empty until validation.
            vlReponse = Service.pvgForgotPassword(new List<clsMotdepasseoublier> { Oubli("0", "0505050505", null, null, null) });
            Assert.Single(vlReponse);
            Succes(vlReponse[0].clsResultat);
            Assert.Equal("1", vlReponse[0].CU_CODECOMPTEUTILISATEUR);
            Assert.Equal("1", vlReponse[0].AN_CODEANTENNE);
            Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), vlReponse[0].MO_DATE);
            Assert.Equal("", vlReponse[0].MO_DATEVALIDATION);
            // The code to validate with is read from the table by the request's MO_NUMEROSEQUENCE.
            string vlCode = CodeValidation(vlReponse[0].MO_NUMEROSEQUENCE);

            // A wrong code is refused, and the old password still works.
            vlReponse = Service.pvgForgotPassword(new List<clsMotdepasseoublier> { Oubli("1", "0505050505", "1", vlCode + "X", "nouveau") });
            Assert.Equal("FALSE", vlReponse[0].clsResultat.SL_RESULTAT);
            Assert.Equal("TRUE", Connexion("jkouassi", "ancien"));

            // The right code sets the new password and records today as MO_DATEVALIDATION. The old
            // password stops working.
            vlReponse = Service.pvgForgotPassword(new List<clsMotdepasseoublier> { Oubli("1", "0505050505", "1", vlCode, "nouveau") });
            Succes(vlReponse[0].clsResultat);
            Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), vlReponse[0].MO_DATEVALIDATION);
            Assert.Equal("TRUE", Connexion("jkouassi", "nouveau"));
            Assert.Equal("FALSE", Connexion("jkouassi", "ancien"));

            // The same code sent a second time is refused, and the password stays as it was, so a
            // code validates only once.
            vlReponse = Service.pvgForgotPassword(new List<clsMotdepasseoublier> { Oubli("1", "0505050505", "1", vlCode, "troisieme") });
            Assert.Equal("FALSE", vlReponse[0].clsResultat.SL_RESULTAT);
            Assert.Equal("TRUE", Connexion("jkouassi", "nouveau"));
        }

        [Fact]
        public void Jetons()
        {
            Succes(Service.pvgMajAgent(new List<clsAgent> { Agent("0", null, "Kouassi Jean", "0505050505", "jkouassi", "pw") }).clsResultat);
            // The delete of token "99" fails the batch, and the codes 1 and 2 below show the first
            // token was not kept.
            Assert.Equal("FALSE", Service.pvgMajToken(new List<clsToken> { Jeton("0", null, "ZZZ000", "01/03/2024"), Jeton("2", "99", "ZZZ000", "01/03/2024") }).clsResultat.SL_RESULTAT);
            Succes(Service.pvgMajToken(new List<clsToken> { Jeton("0", null, "AAA111", "01/03/2024"), Jeton("0", null, "BBB222", "02/03/2024") }).clsResultat);
            // A "1" in the second position keeps both tokens, which share account 1. They come
            // back in code order.
            List<clsToken> vlListe = Service.pvgListeToken(Parametres("", "1"));
            Assert.Equal(new[] { "1", "2" }, vlListe.ConvertAll(t => t.TK_CODETOKEN));
            Assert.Equal("BBB222", vlListe[1].TK_TOKEN);
            Assert.Equal("02/03/2024", vlListe[1].TK_DATESAISIE);
            Assert.Equal("31/12/2024", vlListe[1].TK_DATECLOTURE);
            Assert.Equal("3600", vlListe[1].TK_DUREETOKEN);
            // The combo filtered on "1" starts with the first token.
            Assert.Equal("AAA111", Service.pvgListeTokenCombo(Parametres("1"))[0].TK_TOKEN);
            // The agent list's CU_TOKEN reads empty, although the agent's account has tokens.
            Assert.Equal("", Service.pvgListeAgent(Parametres("1"))[0].CU_TOKEN);

            Succes(Service.pvgMajToken(new List<clsToken> { Jeton("1", "1", "CCC333", "03/03/2024") }).clsResultat);
            // A token is deleted by its code alone.
            Succes(Service.pvgMajToken(new List<clsToken> { new clsToken { clsObjetEnvoi = Operation("2"), TK_CODETOKEN = "2" } }).clsResultat);
            Assert.Null(Service.pvgMajToken(new List<clsToken>()));
            vlListe = Service.pvgListeToken(Parametres());
            Assert.Single(vlListe);
            Assert.Equal("CCC333", vlListe[0].TK_TOKEN);
            Assert.Equal("03/03/2024", vlListe[0].TK_DATESAISIE);
        }

        /// <summary>Agent save "0" creates the account login accepts, "1" changes its password, "2" removes agent and account.</summary>
        [Fact]
        public void AgentEtSonCompteDeConnexion()
        {
            Succes(Service.pvgMajAgent(new List<clsAgent> { Agent("0", null, "Kouassi Jean", "0505050505", "jkouassi", "pw1") }).clsResultat);
            // The login row shows agent 1, type "01" and service "02", all from the agent save.
            List<clsCompteutilisateur> vlConnexion = Service.pvgLogin(Parametres("jkouassi", "pw1"));
            Succes(vlConnexion[0].clsResultat);
            Assert.Equal("1", vlConnexion[0].AG_CODEAGENT);
            Assert.Equal("01", vlConnexion[0].TU_CODETYPEUTILISATEUR);
            Assert.Equal("02", vlConnexion[0].SE_CODESERVICE);

            // Type "1" with an empty login and a new password changes only the password: the old
            // password fails and the new one works.
            Succes(Service.pvgMajAgent(new List<clsAgent> { Agent("1", "1", "Kouassi Jean", "0505050505", "", "pw2") }).clsResultat);
            Assert.Equal("FALSE", Connexion("jkouassi", "pw1"));
            Assert.Equal("TRUE", Connexion("jkouassi", "pw2"));

            // Deleting agent 1 also removes its account. The login fails, and both the account
            // list filtered on agent 1 and the agent list answer GNE0280.
            Succes(Service.pvgMajAgent(new List<clsAgent> { Agent("2", "1", "Kouassi Jean", "0505050505", "", "") }).clsResultat);
            Assert.Equal("FALSE", Connexion("jkouassi", "pw2"));
            Assert.Equal("GNE0280", Service.pvgListeCompteUtilisateur(Parametres("", "", "1"))[0].clsResultat.SL_CODEMESSAGE);
            Assert.Equal("GNE0280", Service.pvgListeAgent(Parametres())[0].clsResultat.SL_CODEMESSAGE);
        }
    }
}
