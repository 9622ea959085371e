/*
 * Exercises the service end to end for actor natures, actor types, actors with their user
 * accounts, collective and individual accounts, payment modes and accounting schemes, then checks
 * each answer as one joined string. The helpers build DTOs with Operation("0") and send them as
 * one batch through the update methods, and Succes checks every answer. The tests send
 * Operation("1") with a code to update and Operation("2") to delete, then list again and compare.
 * Setup order matters: types name a nature code, actors name a type code, and invoices name an
 * actor. The expected codes start at 1 in every test. A list with no rows comes back as a single
 * item whose message is GNE0280.
 */
using System.Collections.Generic;
using System.Linq;
using Galdator.DTO;
using Xunit;

namespace Galdator.WCF.Tests
{
    /// <summary>Actor natures and types, actors, accounts, payment modes and accounting schemes.</summary>
    public class ActeursTests : clsBaseDeTest
    {
        #region OUTILS

        /// <summary>
        /// Every label is added as active "O" in one batch, and the codes follow the argument
        /// order: NatureActeur expects 1 for "Fournisseur" and 2 for "Client".
        /// </summary>
        private void pvpNatures(params string[] vppLibelles)
        {
            Succes(Service.pvgMajNatureActeur(vppLibelles.Select(l => new clsParnatureacteur { clsObjetEnvoi = Operation("0"), NA_LIBELLENATURE = l, NA_ACTIF = "O" }).ToList()).clsResultat);
        }

        /// <summary>Types given as "nature:label".</summary>
        private void pvpTypes(params string[] vppTypes)
        {
            // Each string is split twice on ':', so "1:Particulier" sends nature 1 and label
            // "Particulier". A string with no colon throws IndexOutOfRangeException before the
            // call, and a label containing a colon keeps only its first segment. The entry date is
            // fixed at 01/03/2024, which the type lists are expected to return.
            Succes(Service.pvgMajTypeActeur(vppTypes.Select(t => new clsPartypeacteur { clsObjetEnvoi = Operation("0"), NA_CODENATURE = t.Split(':')[0], TA_LIBELLETYPEACTEUR = t.Split(':')[1], TA_DATESAISIE = "01/03/2024", TA_ACTIF = "O" }).ToList()).clsResultat);
        }

        /// <summary>
        /// The actor is built for an addition and sent by the caller. Agent 1, the contact, the
        /// e-mail, closing date 31/12/2030, user account type 1 and profile "03" are fixed. Dates
        /// are day/month/year strings, as the date-range test relies on. Login and password are
        /// left unset, so a caller that wants a user account sets CU_LOGIN and CU_PWD on the
        /// result.
        /// </summary>
        private static clsActeur pvpActeur(string vppNom, string vppAntenne, string vppType, string vppDateSaisie, string vppCompte)
        {
            return new clsActeur
            {
                clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = vppAntenne, CO_CODECOMPTE = vppCompte, AG_CODEAGENT = "1", TA_TYPEACTEUR = vppType, AC_NOMACTEUR = vppNom,
                AC_CONTACT = "0708091011", AC_EMAIL = "client@exemple.ci", AC_DATESAISIE = vppDateSaisie, AC_DATECLOTURE = "31/12/2030", AC_ADRESSEGEOGRAPHIQUEACTEUR = "Yopougon",
                TU_CODETYPECOMPTEUTILISATEUR = "1", PO_CODEPROFIL = "03"
            };
        }

        /// <summary>
        /// All actors go in one batch, and their codes and numbers follow argument order: the fifth
        /// actor of the range test is found by number "5".
        /// </summary>
        private void pvpActeurs(params clsActeur[] vppActeurs)
        {
            Succes(Service.pvgMajActeur(vppActeurs.ToList()).clsResultat);
        }

        /// <summary>
        /// The account number is "41100" joined with the one-based position as text, so the first
        /// label gets 411001 and the second 411002. A tenth label would give 4110010, because this
        /// is string concatenation, not a sum. Every account is placed under collective account 1.
        /// </summary>
        private void pvpComptes(params string[] vppLibelles)
        {
            Succes(Service.pvgMajCompte(vppLibelles.Select((l, i) => new clsCompte { clsObjetEnvoi = Operation("0"), CL_CODECOMPTECOLLECTIF = "1", CO_LIBELLECOMPTE = l, CO_NUMEROCOMPTE = "41100" + (i + 1) }).ToList()).clsResultat);
        }

        /// <summary>Names of the actors pvgListeActeurSelonNatureTiers returns, "" on GNE0280.</summary>
        private string pvpSelonNature(string vppAntenne, string vppNature, string vppDebut, string vppFin, string vppNumero = null, string vppNom = null, string vppType = null)
        {
            // DATEDEBUT and DATEFIN set the entry-date window. Both bounds are inclusive to the
            // day, as the range test shows.
            Galdator.BOJ.clsObjetEnvoi vlEnvoi = Operation("0");
            vlEnvoi.DATEDEBUT = vppDebut;
            vlEnvoi.DATEFIN = vppFin;
            // The filter travels as a one-item list. A null number, name or type leaves that
            // criterion off, which is how the shorter calls get every actor of the branch and
            // nature in the window.
            List<clsActeur> vlListe = Service.pvgListeActeurSelonNatureTiers(new List<clsActeur> { new clsActeur { clsObjetEnvoi = vlEnvoi, AG_CODEAGENT = "1", AN_CODEANTENNE = vppAntenne, NA_CODENATURE = vppNature, AC_NUMEROACTEUR = vppNumero, AC_NOMACTEUR = vppNom, TA_TYPEACTEUR = vppType } });
            // This check has to come before Assert.All, because the single GNE0280 item that
            // stands for "no rows" would fail the TRUE check.
            if (vlListe[0].clsResultat.SL_CODEMESSAGE == "GNE0280") return "";
            Assert.All(vlListe, a => Assert.Equal("TRUE", a.clsResultat.SL_RESULTAT));
            // The names are joined with commas in the order the service returns them. The expected
            // strings show alphabetical order by name, for example "Bamba Issa,Kouassi Ama".
            return string.Join(",", vlListe.Select(a => a.AC_NOMACTEUR));
        }

        /// <summary>
        /// Projects each item to a string and joins the results with commas. An empty list gives
        /// "", so an assertion can never tell an empty list apart from a single empty value.
        /// </summary>
        private static string pvpCodes<T>(List<T> vppListe, System.Func<T, string> vppCode)
        {
            return string.Join(",", vppListe.Select(vppCode));
        }

        #endregion

        #region UN TEST PAR JOB

        /// <summary>
        /// Checks natures: ordinary lists come by code, while the combo comes by label ("Client"
        /// before "Fournisseur", hence "2,1"). The per-nature combo takes the nature code as its
        /// first parameter.
        /// </summary>
        [Fact]
        public void NatureActeur()
        {
            pvpNatures("Fournisseur", "Client");
            List<clsParnatureacteur> vlListe = Service.pvgListeNatureActeur(Parametres());
            Assert.Equal("1:Fournisseur:O,2:Client:O", pvpCodes(vlListe, n => n.NA_CODENATURE + ":" + n.NA_LIBELLENATURE + ":" + n.NA_ACTIF));
            Assert.Equal("2,1", pvpCodes(Service.pvgListeNatureActeurCombo(Parametres()), n => n.NA_CODENATURE));
            Assert.Equal("Client", Service.pvgListeNatureActeurComboSelonNature(Parametres("2")).Single().NA_LIBELLENATURE);

            // The update sends the full row under code 2, so both the label and the active flag
            // change. The delete on the next line sends only code 1.
            Succes(Service.pvgMajNatureActeur(new List<clsParnatureacteur> { new clsParnatureacteur { clsObjetEnvoi = Operation("1"), NA_CODENATURE = "2", NA_LIBELLENATURE = "Client particulier", NA_ACTIF = "N" } }).clsResultat);
            Succes(Service.pvgMajNatureActeur(new List<clsParnatureacteur> { new clsParnatureacteur { clsObjetEnvoi = Operation("2"), NA_CODENATURE = "1" } }).clsResultat);
            Assert.Equal("2:Client particulier:N", pvpCodes(Service.pvgListeNatureActeur(Parametres()), n => n.NA_CODENATURE + ":" + n.NA_LIBELLENATURE + ":" + n.NA_ACTIF));
            // A batch whose second item fails keeps nothing and answers the error; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajNatureActeur(new List<clsParnatureacteur> { new clsParnatureacteur { clsObjetEnvoi = Operation("0"), NA_LIBELLENATURE = "Prestataire", NA_ACTIF = "O" }, new clsParnatureacteur { clsObjetEnvoi = Operation("2"), NA_CODENATURE = "99" } }).clsResultat.SL_RESULTAT);
            // Only code 2 is left, so "Prestataire", added ahead of the failing delete of unknown
            // code 99 in the same batch, was not kept.
            Assert.Equal("2", pvpCodes(Service.pvgListeNatureActeur(Parametres()), n => n.NA_CODENATURE));
            Assert.Null(Service.pvgMajNatureActeur(new List<clsParnatureacteur>()));
        }

        /// <summary>
        /// Checks types: the list comes by type code and carries the fixed entry date, and the
        /// combo comes by label ("Entreprise" before "Particulier").
        /// </summary>
        [Fact]
        public void TypeActeur()
        {
            pvpTypes("1:Particulier", "2:Entreprise");
            List<clsPartypeacteur> vlListe = Service.pvgListeTypeActeur(Parametres());
            Assert.Equal("1:1:Particulier:01/03/2024:O,2:2:Entreprise:01/03/2024:O", pvpCodes(vlListe, t => t.TA_TYPEACTEUR + ":" + t.NA_CODENATURE + ":" + t.TA_LIBELLETYPEACTEUR + ":" + t.TA_DATESAISIE + ":" + t.TA_ACTIF));
            Assert.Equal("2:Entreprise,1:Particulier", pvpCodes(Service.pvgListeTypeActeurCombo(Parametres()), t => t.TA_TYPEACTEUR + ":" + t.TA_LIBELLETYPEACTEUR));

            // The update moves type 1 to nature 2 and changes its label, date and active flag in
            // one call. The list at 157 confirms all four.
            Succes(Service.pvgMajTypeActeur(new List<clsPartypeacteur> { new clsPartypeacteur { clsObjetEnvoi = Operation("1"), TA_TYPEACTEUR = "1", NA_CODENATURE = "2", TA_LIBELLETYPEACTEUR = "Société", TA_DATESAISIE = "15/04/2024", TA_ACTIF = "N" } }).clsResultat);
            // An item read from the list (type 2) is sent back for deletion just by changing its
            // operation.
            vlListe[1].clsObjetEnvoi = Operation("2");
            Succes(Service.pvgMajTypeActeur(new List<clsPartypeacteur> { vlListe[1] }).clsResultat);
            // Parametres("1") narrows the list to type code 1. Asking for the deleted type 2 at
            // 158 gives GNE0280.
            Assert.Equal("1:2:Société:15/04/2024:N", pvpCodes(Service.pvgListeTypeActeur(Parametres("1")), t => t.TA_TYPEACTEUR + ":" + t.NA_CODENATURE + ":" + t.TA_LIBELLETYPEACTEUR + ":" + t.TA_DATESAISIE + ":" + t.TA_ACTIF));
            Assert.Equal("GNE0280", Service.pvgListeTypeActeur(Parametres("2"))[0].clsResultat.SL_CODEMESSAGE);
            // A batch whose second item fails keeps nothing and answers the error; a delete needs only the code; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajTypeActeur(new List<clsPartypeacteur> { new clsPartypeacteur { clsObjetEnvoi = Operation("0"), NA_CODENATURE = "1", TA_LIBELLETYPEACTEUR = "Grossiste", TA_DATESAISIE = "01/03/2024", TA_ACTIF = "O" }, new clsPartypeacteur { clsObjetEnvoi = Operation("2"), TA_TYPEACTEUR = "99", TA_DATESAISIE = "01/03/2024" } }).clsResultat.SL_RESULTAT);
            // This deletes the last type, so the unfiltered list at 162 is empty and answers
            // GNE0280.
            Succes(Service.pvgMajTypeActeur(new List<clsPartypeacteur> { new clsPartypeacteur { clsObjetEnvoi = Operation("2"), TA_TYPEACTEUR = "1" } }).clsResultat);
            Assert.Equal("GNE0280", Service.pvgListeTypeActeur(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            Assert.Null(Service.pvgMajTypeActeur(new List<clsPartypeacteur>()));
        }

        /// <summary>
        /// Kouassi Ama is first in the batch and gets code 1. Bamba Issa gets code 2 and is the
        /// only one sent with a login and password.
        /// </summary>
        [Fact]
        public void Acteur()
        {
            pvpNatures("Client");
            pvpTypes("1:Particulier");
            clsActeur vlBamba = pvpActeur("Bamba Issa", "1", "1", "06/03/2024", "8");
            vlBamba.CU_LOGIN = "bamba";
            vlBamba.CU_PWD = "secret";
            pvpActeurs(pvpActeur("Kouassi Ama", "1", "1", "05/03/2024", "7"), vlBamba);

            List<clsActeur> vlListe = Service.pvgListeActeur(Parametres());
            Assert.Equal(2, vlListe.Count);
            clsActeur vlActeur = vlListe[0];
            // The listed actor comes back joined with its type and nature labels and its profile
            // label, which is "Client" for profile "03".
            Assert.Equal("1|Kouassi Ama|1|7|1|05/03/2024|31/12/2030|Particulier|1|Client|03|Client", string.Join("|", vlActeur.AC_CODEACTEUR, vlActeur.AC_NOMACTEUR, vlActeur.AN_CODEANTENNE, vlActeur.CO_CODECOMPTE,
                vlActeur.TA_TYPEACTEUR, vlActeur.AC_DATESAISIE, vlActeur.AC_DATECLOTURE, vlActeur.TA_LIBELLETYPEACTEUR, vlActeur.NA_CODENATURE, vlActeur.NA_LIBELLENATURE, vlActeur.PO_CODEPROFIL, vlActeur.PO_LIBELLEPROFIL));
            // The combo comes by name, so Bamba Issa (code 2) comes before Kouassi Ama (code 1).
            // Both were entered in March, so the per-nature search finds both.
            Assert.Equal("2:Bamba Issa,1:Kouassi Ama", pvpCodes(Service.pvgListeActeurCombo(Parametres()), a => a.AC_CODEACTEUR + ":" + a.AC_NOMACTEUR));
            Assert.Equal("Bamba Issa,Kouassi Ama", pvpSelonNature("1", "1", "01/03/2024", "31/03/2024"));

            // An update sends the whole row under AC_CODEACTEUR 1. Here the name and the account
            // change from 7 to 9, and 203 checks both.
            clsActeur vlModifie = pvpActeur("Kouassi Ama Epse Yao", "1", "1", "05/03/2024", "9");
            vlModifie.clsObjetEnvoi = Operation("1");
            vlModifie.AC_CODEACTEUR = "1";
            Succes(Service.pvgMajActeur(new List<clsActeur> { vlModifie }).clsResultat);
            // The actor's account keeps its closing date, so it can be saved back as listed, its password (not listed) entered again.
            clsCompteutilisateur vlCompte = Service.pvgListeCompteUtilisateur(Parametres("", "", "", "2")).Single();
            // The fourth criterion, "2", finds the account that belongs to actor 2, Bamba Issa.
            // After actor 2 is deleted, the same query answers GNE0280 at 205.
            vlCompte.clsObjetEnvoi = Operation("1");
            vlCompte.CU_MOTDEPASSE = "secret";
            Succes(Service.pvgMajCompteUtilisateur(new List<clsCompteutilisateur> { vlCompte }).clsResultat);
            // The token is attached to the account that was just saved, so that the next lists can
            // show it is left out of the actor rows.
            Succes(Service.pvgMajToken(new List<clsToken> { new clsToken { clsObjetEnvoi = Operation("0"), CU_CODECOMPTEUTULISATEUR = vlCompte.CU_CODECOMPTEUTULISATEUR, TK_TOKEN = "TOK2", TK_DATESAISIE = "06/03/2024", TK_DATECLOTURE = "31/12/2024", TK_DUREETOKEN = "3600" } }).clsResultat);
            // The actor lists send neither the account's password nor its token.
            clsActeur vlAvecJeton = Service.pvgListeActeur(Parametres("2")).Single();
            // The login is sent, while the password and token come back empty, which gives
            // "bamba||".
            Assert.Equal("bamba||", vlAvecJeton.CU_LOGIN + "|" + vlAvecJeton.CU_PWD + "|" + vlAvecJeton.CU_TOKEN);
            // The filter is built by hand here instead of through pvpSelonNature, because the
            // whole actor row is needed, not only its name. The name "Bamba" matches only part of
            // "Bamba Issa".
            vlAvecJeton = Service.pvgListeActeurSelonNatureTiers(new List<clsActeur> { new clsActeur { clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi { TYPEOPERATION = "0", DATEDEBUT = "01/03/2024", DATEFIN = "31/03/2024" }, AG_CODEAGENT = "1", AN_CODEANTENNE = "1", NA_CODENATURE = "1", AC_NOMACTEUR = "Bamba" } }).Single();
            Assert.Equal("bamba||", vlAvecJeton.CU_LOGIN + "|" + vlAvecJeton.CU_PWD + "|" + vlAvecJeton.CU_TOKEN);
            // vlListe comes by code, so item 1 is Bamba Issa (code 2). It is deleted by sending
            // the listed row back with Operation("2").
            vlListe[1].clsObjetEnvoi = Operation("2");
            Succes(Service.pvgMajActeur(new List<clsActeur> { vlListe[1] }).clsResultat);

            clsActeur vlReste = Service.pvgListeActeur(Parametres()).Single();
            Assert.Equal("1:Kouassi Ama Epse Yao:9", vlReste.AC_CODEACTEUR + ":" + vlReste.AC_NOMACTEUR + ":" + vlReste.CO_CODECOMPTE);
            // The delete took the actor's user account and its token with it.
            Assert.Equal("GNE0280", Service.pvgListeCompteUtilisateur(Parametres("", "", "", "2"))[0].clsResultat.SL_CODEMESSAGE);
            Assert.Equal("GNE0280", Service.pvgListeToken(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            // A batch whose second item fails keeps nothing and answers the error; a delete needs only the code; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajActeur(new List<clsActeur> { pvpActeur("Bamba Issa", "1", "1", "06/03/2024", "8"), new clsActeur { clsObjetEnvoi = Operation("2"), AC_CODEACTEUR = "99", AC_DATESAISIE = "06/03/2024", AC_DATECLOTURE = "31/12/2030" } }).clsResultat.SL_RESULTAT);
            // Deleting by code alone removes the last actor, so the list at 210 answers GNE0280.
            Succes(Service.pvgMajActeur(new List<clsActeur> { new clsActeur { clsObjetEnvoi = Operation("2"), AC_CODEACTEUR = "1" } }).clsResultat);
            Assert.Equal("GNE0280", Service.pvgListeActeur(Parametres())[0].clsResultat.SL_CODEMESSAGE);
            Assert.Null(Service.pvgMajActeur(new List<clsActeur>()));
        }

        /// <summary>
        /// Checks collective accounts. Their combo is ordered by account number ("401" before
        /// "411"), not by label.
        /// </summary>
        [Fact]
        public void CompteCollectif()
        {
            Succes(Service.pvgMajCompteCollectif(new List<clsComptecollectif>
            {
                new clsComptecollectif { clsObjetEnvoi = Operation("0"), ET_CODEETABLISSEMENT = "1", CL_LIBELLECOMPTECOLLECTIF = "Clients", CL_NUMEROCOMPTECOLLECTIF = "411" },
                new clsComptecollectif { clsObjetEnvoi = Operation("0"), ET_CODEETABLISSEMENT = "1", CL_LIBELLECOMPTECOLLECTIF = "Fournisseurs", CL_NUMEROCOMPTECOLLECTIF = "401" }
            }).clsResultat);
            Assert.Equal("1:1:Clients:411,2:1:Fournisseurs:401", pvpCodes(Service.pvgListeCompteCollectif(Parametres()), c => c.CL_CODECOMPTECOLLECTIF + ":" + c.ET_CODEETABLISSEMENT + ":" + c.CL_LIBELLECOMPTECOLLECTIF + ":" + c.CL_NUMEROCOMPTECOLLECTIF));
            Assert.Equal("2:401,1:411", pvpCodes(Service.pvgListeCompteCollectifCombo(Parametres()), c => c.CL_CODECOMPTECOLLECTIF + ":" + c.CL_NUMEROCOMPTECOLLECTIF));

            // The update moves collective account 1 to establishment 2 and changes its label and
            // number. The next line deletes account 2 by code alone.
            Succes(Service.pvgMajCompteCollectif(new List<clsComptecollectif> { new clsComptecollectif { clsObjetEnvoi = Operation("1"), CL_CODECOMPTECOLLECTIF = "1", ET_CODEETABLISSEMENT = "2", CL_LIBELLECOMPTECOLLECTIF = "Clients divers", CL_NUMEROCOMPTECOLLECTIF = "4118" } }).clsResultat);
            Succes(Service.pvgMajCompteCollectif(new List<clsComptecollectif> { new clsComptecollectif { clsObjetEnvoi = Operation("2"), CL_CODECOMPTECOLLECTIF = "2" } }).clsResultat);
            Assert.Equal("1:2:Clients divers:4118", pvpCodes(Service.pvgListeCompteCollectif(Parametres()), c => c.CL_CODECOMPTECOLLECTIF + ":" + c.ET_CODEETABLISSEMENT + ":" + c.CL_LIBELLECOMPTECOLLECTIF + ":" + c.CL_NUMEROCOMPTECOLLECTIF));
            // A batch whose second item fails keeps nothing and answers the error; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajCompteCollectif(new List<clsComptecollectif> { new clsComptecollectif { clsObjetEnvoi = Operation("0"), ET_CODEETABLISSEMENT = "1", CL_LIBELLECOMPTECOLLECTIF = "Banques", CL_NUMEROCOMPTECOLLECTIF = "521" }, new clsComptecollectif { clsObjetEnvoi = Operation("2"), CL_CODECOMPTECOLLECTIF = "99" } }).clsResultat.SL_RESULTAT);
            Assert.Equal("1", pvpCodes(Service.pvgListeCompteCollectif(Parametres()), c => c.CL_CODECOMPTECOLLECTIF));
            Assert.Null(Service.pvgMajCompteCollectif(new List<clsComptecollectif>()));
        }

        /// <summary>
        /// Checks individual accounts. Their combo is ordered by label ("Bamba Issa" before
        /// "Kouassi Ama"), not by code or number.
        /// </summary>
        [Fact]
        public void Compte()
        {
            pvpComptes("Kouassi Ama", "Bamba Issa");
            Assert.Equal("1:1:Kouassi Ama:411001,2:1:Bamba Issa:411002", pvpCodes(Service.pvgListeCompte(Parametres()), c => c.CO_CODECOMPTE + ":" + c.CL_CODECOMPTECOLLECTIF + ":" + c.CO_LIBELLECOMPTE + ":" + c.CO_NUMEROCOMPTE));
            Assert.Equal("2:Bamba Issa:411002,1:Kouassi Ama:411001", pvpCodes(Service.pvgListeCompteCombo(Parametres()), c => c.CO_CODECOMPTE + ":" + c.CO_LIBELLECOMPTE + ":" + c.CO_NUMEROCOMPTE));
            pvpNatures("Client");
            pvpTypes("1:Particulier");
            // Binding actor Bamba Issa to account 2 under a nature-1 type is what lets the
            // per-nature combo at 243 return that account.
            pvpActeurs(pvpActeur("Bamba Issa", "1", "1", "05/03/2024", "2"));
            // Parametres("1") asks for nature 1. Account 1 is not linked to an actor in this test,
            // so only account 2 comes back.
            Assert.Equal("2:Bamba Issa:411002", pvpCodes(Service.pvgListeCompteComboSelonNatureTiers(Parametres("1")), c => c.CO_CODECOMPTE + ":" + c.CO_LIBELLECOMPTE + ":" + c.CO_NUMEROCOMPTE));

            // The update moves account 1 under collective account 3 and renames it. The delete on
            // the next line removes account 2 by code.
            Succes(Service.pvgMajCompte(new List<clsCompte> { new clsCompte { clsObjetEnvoi = Operation("1"), CO_CODECOMPTE = "1", CL_CODECOMPTECOLLECTIF = "3", CO_LIBELLECOMPTE = "Caisse", CO_NUMEROCOMPTE = "571" } }).clsResultat);
            Succes(Service.pvgMajCompte(new List<clsCompte> { new clsCompte { clsObjetEnvoi = Operation("2"), CO_CODECOMPTE = "2" } }).clsResultat);
            Assert.Equal("1:3:Caisse:571", pvpCodes(Service.pvgListeCompte(Parametres()), c => c.CO_CODECOMPTE + ":" + c.CL_CODECOMPTECOLLECTIF + ":" + c.CO_LIBELLECOMPTE + ":" + c.CO_NUMEROCOMPTE));
            // A batch whose second item fails keeps nothing and answers the error; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajCompte(new List<clsCompte> { new clsCompte { clsObjetEnvoi = Operation("0"), CL_CODECOMPTECOLLECTIF = "1", CO_LIBELLECOMPTE = "Banque", CO_NUMEROCOMPTE = "521" }, new clsCompte { clsObjetEnvoi = Operation("2"), CO_CODECOMPTE = "99" } }).clsResultat.SL_RESULTAT);
            Assert.Equal("1", pvpCodes(Service.pvgListeCompte(Parametres()), c => c.CO_CODECOMPTE));
            Assert.Null(Service.pvgMajCompte(new List<clsCompte>()));
        }

        /// <summary>
        /// Checks payment modes. The combo comes by label ("Chèque" before "Espèces").
        /// </summary>
        [Fact]
        public void ModeReglement()
        {
            Succes(Service.pvgMajModeReglement(new List<clsParmodereglement>
            {
                new clsParmodereglement { clsObjetEnvoi = Operation("0"), MR_LIBELLEMODEREGLEMENT = "Espèces", MR_ACTIF = "O" },
                new clsParmodereglement { clsObjetEnvoi = Operation("0"), MR_LIBELLEMODEREGLEMENT = "Chèque", MR_ACTIF = "O" }
            }).clsResultat);
            Assert.Equal("1:Espèces:O,2:Chèque:O", pvpCodes(Service.pvgListeModeReglement(Parametres()), m => m.MR_CODEMODEREGLEMENT + ":" + m.MR_LIBELLEMODEREGLEMENT + ":" + m.MR_ACTIF));
            Assert.Equal("2:Chèque,1:Espèces", pvpCodes(Service.pvgListeModeReglementCombo(Parametres()), m => m.MR_CODEMODEREGLEMENT + ":" + m.MR_LIBELLEMODEREGLEMENT));

            // Renames mode 2 and sets it inactive, then 266 deletes mode 1, leaving only
            // "2:Virement:N".
            Succes(Service.pvgMajModeReglement(new List<clsParmodereglement> { new clsParmodereglement { clsObjetEnvoi = Operation("1"), MR_CODEMODEREGLEMENT = "2", MR_LIBELLEMODEREGLEMENT = "Virement", MR_ACTIF = "N" } }).clsResultat);
            Succes(Service.pvgMajModeReglement(new List<clsParmodereglement> { new clsParmodereglement { clsObjetEnvoi = Operation("2"), MR_CODEMODEREGLEMENT = "1" } }).clsResultat);
            Assert.Equal("2:Virement:N", pvpCodes(Service.pvgListeModeReglement(Parametres()), m => m.MR_CODEMODEREGLEMENT + ":" + m.MR_LIBELLEMODEREGLEMENT + ":" + m.MR_ACTIF));
            // A batch whose second item fails keeps nothing and answers the error; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajModeReglement(new List<clsParmodereglement> { new clsParmodereglement { clsObjetEnvoi = Operation("0"), MR_LIBELLEMODEREGLEMENT = "Mobile money", MR_ACTIF = "O" }, new clsParmodereglement { clsObjetEnvoi = Operation("2"), MR_CODEMODEREGLEMENT = "99" } }).clsResultat.SL_RESULTAT);
            Assert.Equal("2", pvpCodes(Service.pvgListeModeReglement(Parametres()), m => m.MR_CODEMODEREGLEMENT));
            Assert.Null(Service.pvgMajModeReglement(new List<clsParmodereglement>()));
        }

        /// <summary>
        /// Checks the types of accounting scheme, including their abbreviation. The combo comes by
        /// label ("Encaissement" before "Vente de lot").
        /// </summary>
        [Fact]
        public void TypeSchemaComptable()
        {
            Succes(Service.pvgMajTypeSchemaComptable(new List<clsPartypeschamacomptable>
            {
                new clsPartypeschamacomptable { clsObjetEnvoi = Operation("0"), TO_LIBELLETYPEOPERATION = "Vente de lot", TO_ABREVIATION = "VTE", TO_ACTIF = "O" },
                new clsPartypeschamacomptable { clsObjetEnvoi = Operation("0"), TO_LIBELLETYPEOPERATION = "Encaissement", TO_ABREVIATION = "ENC", TO_ACTIF = "O" }
            }).clsResultat);
            Assert.Equal("1:Vente de lot:VTE:O,2:Encaissement:ENC:O", pvpCodes(Service.pvgListeTypeSchemaComptable(Parametres()), t => t.TO_CODETYPESCHEMACOMPTABLE + ":" + t.TO_LIBELLETYPEOPERATION + ":" + t.TO_ABREVIATION + ":" + t.TO_ACTIF));
            Assert.Equal("2:Encaissement,1:Vente de lot", pvpCodes(Service.pvgListeTypeSchemaComptableCombo(Parametres()), t => t.TO_CODETYPESCHEMACOMPTABLE + ":" + t.TO_LIBELLETYPEOPERATION));

            // Changes the label, abbreviation and active flag of type 2, then 286 deletes type 1
            // by code.
            Succes(Service.pvgMajTypeSchemaComptable(new List<clsPartypeschamacomptable> { new clsPartypeschamacomptable { clsObjetEnvoi = Operation("1"), TO_CODETYPESCHEMACOMPTABLE = "2", TO_LIBELLETYPEOPERATION = "Règlement", TO_ABREVIATION = "REG", TO_ACTIF = "N" } }).clsResultat);
            Succes(Service.pvgMajTypeSchemaComptable(new List<clsPartypeschamacomptable> { new clsPartypeschamacomptable { clsObjetEnvoi = Operation("2"), TO_CODETYPESCHEMACOMPTABLE = "1" } }).clsResultat);
            Assert.Equal("2:Règlement:REG:N", pvpCodes(Service.pvgListeTypeSchemaComptable(Parametres()), t => t.TO_CODETYPESCHEMACOMPTABLE + ":" + t.TO_LIBELLETYPEOPERATION + ":" + t.TO_ABREVIATION + ":" + t.TO_ACTIF));
            // A batch whose second item fails keeps nothing and answers the error; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajTypeSchemaComptable(new List<clsPartypeschamacomptable> { new clsPartypeschamacomptable { clsObjetEnvoi = Operation("0"), TO_LIBELLETYPEOPERATION = "Achat", TO_ABREVIATION = "ACH", TO_ACTIF = "O" }, new clsPartypeschamacomptable { clsObjetEnvoi = Operation("2"), TO_CODETYPESCHEMACOMPTABLE = "99" } }).clsResultat.SL_RESULTAT);
            Assert.Equal("2", pvpCodes(Service.pvgListeTypeSchemaComptable(Parametres()), t => t.TO_CODETYPESCHEMACOMPTABLE));
            Assert.Null(Service.pvgMajTypeSchemaComptable(new List<clsPartypeschamacomptable>()));
        }

        /// <summary>
        /// This test creates no rows. It reads families that must already be in the store when it
        /// starts.
        /// </summary>
        [Fact]
        public void SchemaFamilleComptableSelonNature()
        {
            // Parametres("02") keeps nature 02 only. Its two families come back ordered by
            // FO_NUMEROORDRE (1, then 2).
            List<clsParschamacomptablefamille> vlListe = Service.pvgListeSchemaFamilleComptableSelonNature(Parametres("02"));
            Assert.Equal("02:Encaissements:03:Règlement des factures:O:1,02:Encaissements:04:Versement initial:O:2", pvpCodes(vlListe, f => f.NF_CODENATUREFAMILLESCHEMACOMPTABLE + ":" + f.NF_LIBELLENATUREFAMILLESCHEMACOMPTABLE + ":" + f.FO_CODEFAMILLESCHEMACOMPTABLE + ":" + f.FO_LIBELLESCHEMACOMPTABLE + ":" + f.FO_ACTIF + ":" + f.FO_NUMEROORDRE));
            // With no nature given, all four families come back as "01,03,02,04", an order that is
            // not by family code.
            Assert.Equal("01,03,02,04", pvpCodes(Service.pvgListeSchemaFamilleComptableSelonNature(Parametres()), f => f.FO_CODEFAMILLESCHEMACOMPTABLE));
        }

        /// <summary>
        /// Checks scheme lines. The plain list comes by TY_NUMEROORDRE, so "Client" (order 1, code
        /// 2) comes before "Caisse" (order 2, code 1), while the combo comes by label.
        /// </summary>
        [Fact]
        public void SchemaComptable()
        {
            Succes(Service.pvgMajSchemaComptable(new List<clsParschamacomptable>
            {
                new clsParschamacomptable { clsObjetEnvoi = Operation("0"), CO_CODECOMPTE = "5", TO_CODETYPESCHEMACOMPTABLE = "1", TY_LIBELLEOPERATIONDETAIL = "Caisse", TY_SENS = "D", TY_NUMEROORDRE = "2" },
                new clsParschamacomptable { clsObjetEnvoi = Operation("0"), CO_CODECOMPTE = "6", TO_CODETYPESCHEMACOMPTABLE = "1", TY_LIBELLEOPERATIONDETAIL = "Client", TY_SENS = "C", TY_NUMEROORDRE = "1" }
            }).clsResultat);
            List<clsParschamacomptable> vlListe = Service.pvgListeSchemaComptable(Parametres());
            Assert.Equal("2:6:1:Client:C:1,1:5:1:Caisse:D:2", pvpCodes(vlListe, s => s.TY_CODETYPEOPERATIONDETAIL + ":" + s.CO_CODECOMPTE + ":" + s.TO_CODETYPESCHEMACOMPTABLE + ":" + s.TY_LIBELLEOPERATIONDETAIL + ":" + s.TY_SENS + ":" + s.TY_NUMEROORDRE));
            Assert.Equal("1:Caisse,2:Client", pvpCodes(Service.pvgListeSchemaComptableCombo(Parametres()), s => s.TY_CODETYPEOPERATIONDETAIL + ":" + s.TY_LIBELLEOPERATIONDETAIL));
            // Parametres("1") keeps the lines of scheme type 1, again by order number. Type 2 has
            // no lines yet, so 314 expects GNE0280.
            Assert.Equal("2,1", pvpCodes(Service.pvgListeSchemaComptableSelonFamille(Parametres("1")), s => s.TY_CODETYPEOPERATIONDETAIL));
            Assert.Equal("GNE0280", Service.pvgListeSchemaComptableSelonFamille(Parametres("2"))[0].clsResultat.SL_CODEMESSAGE);

            Succes(Service.pvgMajSchemaComptable(new List<clsParschamacomptable> { new clsParschamacomptable { clsObjetEnvoi = Operation("1"), TY_CODETYPEOPERATIONDETAIL = "1", CO_CODECOMPTE = "7", TO_CODETYPESCHEMACOMPTABLE = "2", TY_LIBELLEOPERATIONDETAIL = "Banque", TY_SENS = "D", TY_NUMEROORDRE = "3" } }).clsResultat);
            Succes(Service.pvgMajSchemaComptable(new List<clsParschamacomptable> { new clsParschamacomptable { clsObjetEnvoi = Operation("2"), TY_CODETYPEOPERATIONDETAIL = "2" } }).clsResultat);
            Assert.Equal("1:7:2:Banque:D:3", pvpCodes(Service.pvgListeSchemaComptable(Parametres()), s => s.TY_CODETYPEOPERATIONDETAIL + ":" + s.CO_CODECOMPTE + ":" + s.TO_CODETYPESCHEMACOMPTABLE + ":" + s.TY_LIBELLEOPERATIONDETAIL + ":" + s.TY_SENS + ":" + s.TY_NUMEROORDRE));
            // A batch whose second item fails keeps nothing and answers the error; an empty batch answers null.
            Assert.Equal("FALSE", Service.pvgMajSchemaComptable(new List<clsParschamacomptable> { new clsParschamacomptable { clsObjetEnvoi = Operation("0"), CO_CODECOMPTE = "8", TO_CODETYPESCHEMACOMPTABLE = "1", TY_LIBELLEOPERATIONDETAIL = "Vente", TY_SENS = "C", TY_NUMEROORDRE = "1" }, new clsParschamacomptable { clsObjetEnvoi = Operation("2"), TY_CODETYPEOPERATIONDETAIL = "99" } }).clsResultat.SL_RESULTAT);
            Assert.Equal("1", pvpCodes(Service.pvgListeSchemaComptable(Parametres()), s => s.TY_CODETYPEOPERATIONDETAIL));
            Assert.Null(Service.pvgMajSchemaComptable(new List<clsParschamacomptable>()));
        }

        #endregion

        #region REGLES

        /// <summary>
        /// The six actors are laid out so that each one falls outside the main query for exactly
        /// one reason: Coulibaly Awa for branch 2, Diallo Sekou for type 3 (nature 2), Kone Ali for
        /// 01/04, Kouame Paul for 29/02, and Bamba Issa only for type 2 in the type-narrowed
        /// queries.
        /// </summary>
        [Fact]
        public void ActeurSelonNatureTiersFiltreAntenneNatureDateEtCriteres()
        {
            pvpNatures("Client", "Fournisseur");
            // The third type belongs to nature 2, so Diallo Sekou, who has type 3, is a supplier
            // while the others are clients.
            pvpTypes("1:Particulier", "1:Entreprise", "2:Grossiste");
            pvpActeurs(pvpActeur("Kouassi Ama", "1", "1", "05/03/2024", "1"), pvpActeur("Bamba Issa", "1", "2", "31/03/2024", "2"),
                pvpActeur("Coulibaly Awa", "2", "1", "10/03/2024", "3"), pvpActeur("Diallo Sekou", "1", "3", "10/03/2024", "4"),
                pvpActeur("Kone Ali", "1", "1", "01/04/2024", "5"), pvpActeur("Kouame Paul", "1", "1", "29/02/2024", "6"));

            // Branch 1, nature 1, March: not the other branch, the other nature, nor the entries of April or February.
            Assert.Equal("Bamba Issa,Kouassi Ama", pvpSelonNature("1", "1", "01/03/2024", "31/03/2024"));
            Assert.Equal("Coulibaly Awa", pvpSelonNature("2", "1", "01/03/2024", "31/03/2024"));
            Assert.Equal("Diallo Sekou", pvpSelonNature("1", "2", "01/03/2024", "31/03/2024"));
            // Both bounds count whole days.
            Assert.Equal("Kouassi Ama", pvpSelonNature("1", "1", "05/03/2024", "05/03/2024"));
            // Widening the window to 29/02–01/04 brings in Kouame Paul and Kone Ali. Type "1"
            // still leaves out Bamba Issa, who has type 2.
            Assert.Equal("Kone Ali,Kouame Paul,Kouassi Ama", pvpSelonNature("1", "1", "29/02/2024", "01/04/2024", vppType: "1"));
            // Narrowed by type, part of the name, number.
            Assert.Equal("Bamba Issa", pvpSelonNature("1", "1", "01/03/2024", "31/03/2024", vppType: "2"));
            Assert.Equal("Kouassi Ama", pvpSelonNature("1", "1", "01/01/2024", "31/12/2024", vppNom: "ouass"));
            // The number filter matches the actor's number exactly. Number 5 is Kone Ali, the
            // fifth in the batch. Number 3 is Coulibaly Awa, who is on branch 2, so the query at
            // 349 returns nothing.
            Assert.Equal("Kone Ali", pvpSelonNature("1", "1", "01/01/2024", "31/12/2024", vppNumero: "5"));
            Assert.Equal("", pvpSelonNature("1", "1", "01/01/2024", "31/12/2024", vppNumero: "3"));
        }

        /// <summary>
        /// Bamba Issa is added without a login and Kouassi Ama with one, so code 2 is the actor
        /// that carries the user account.
        /// </summary>
        [Fact]
        public void ActeurPorteSonCompteUtilisateurEtSeConnecte()
        {
            pvpNatures("Client");
            pvpTypes("1:Particulier");
            clsActeur vlNouveau = pvpActeur("Kouassi Ama", "1", "1", "05/03/2024", "1");
            vlNouveau.CU_LOGIN = "ama";
            vlNouveau.CU_PWD = "secret";
            pvpActeurs(pvpActeur("Bamba Issa", "1", "1", "05/03/2024", "2"), vlNouveau);

            clsActeur vlActeur = Service.pvgListeActeur(Parametres("2")).Single();
            // The actor list shows account code 2, account type 1 and the login, but an empty
            // password.
            Assert.Equal("2|1|ama|", string.Join("|", vlActeur.CU_CODECOMPTEUTILISATEUR, vlActeur.TU_CODETYPECOMPTEUTILISATEUR, vlActeur.CU_LOGIN, vlActeur.CU_PWD));
            clsActeur vlSelonNature = Service.pvgListeActeurSelonNatureTiers(new List<clsActeur> { new clsActeur { clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi { TYPEOPERATION = "0", DATEDEBUT = "01/03/2024", DATEFIN = "31/03/2024" }, AG_CODEAGENT = "1", AN_CODEANTENNE = "1", NA_CODENATURE = "1", AC_NOMACTEUR = "Kouassi" } }).Single();
            // The per-nature list carries the same account fields, and the actor number 2 matches
            // the actor's position in the batch.
            Assert.Equal("2|2|1|ama|", string.Join("|", vlSelonNature.AC_NUMEROACTEUR, vlSelonNature.CU_CODECOMPTEUTILISATEUR, vlSelonNature.TU_CODETYPECOMPTEUTILISATEUR, vlSelonNature.CU_LOGIN, vlSelonNature.CU_PWD));

            // Parametres takes the login and password. The match returns the account with its user
            // type and profile, and a wrong password at 369 answers GNE0280.
            List<clsCompteutilisateur> vlConnexion = Service.pvgLogin(Parametres("ama", "secret"));
            Assert.Equal("2:ama:1:03:Client", vlConnexion.Single().CU_CODECOMPTEUTULISATEUR + ":" + vlConnexion[0].CU_LOGIN + ":" + vlConnexion[0].TU_CODETYPEUTILISATEUR + ":" + vlConnexion[0].PO_CODEPROFIL + ":" + vlConnexion[0].PO_LIBELLEPROFIL);
            Assert.Equal("GNE0280", Service.pvgLogin(Parametres("ama", "faux"))[0].clsResultat.SL_CODEMESSAGE);

            // An update with a new password changes the account's; one without keeps the login.
            vlActeur.clsObjetEnvoi = Operation("1");
            // The login is blanked and only a new password is sent, so the account keeps "ama" and
            // only its password changes, which 376 and 377 confirm.
            vlActeur.CU_LOGIN = "";
            vlActeur.CU_PWD = "nouveau";
            Succes(Service.pvgMajActeur(new List<clsActeur> { vlActeur }).clsResultat);
            Assert.Equal("GNE0280", Service.pvgLogin(Parametres("ama", "secret"))[0].clsResultat.SL_CODEMESSAGE);
            Assert.Equal("2", Service.pvgLogin(Parametres("ama", "nouveau")).Single().CU_CODECOMPTEUTULISATEUR);
        }

        [Fact]
        public void CompteComboSelonNatureTiersNeGardeQueLesComptesDeLaNature()
        {
            // Four accounts are created, but no actor uses account 3 ("Caisse"), so no nature
            // combo returns it.
            pvpComptes("Kouassi Ama", "Sococe", "Caisse", "Bamba Issa");
            pvpNatures("Client", "Fournisseur");
            pvpTypes("1:Particulier", "2:Grossiste", "1:Entreprise");
            // Bamba Issa is on branch 2 with type 3, which belongs to nature 1. The nature-1 combo
            // still returns account 4, so that combo does not filter by branch.
            pvpActeurs(pvpActeur("Kouassi Ama", "1", "1", "05/03/2024", "1"), pvpActeur("Sococe", "1", "2", "05/03/2024", "2"), pvpActeur("Bamba Issa", "2", "3", "05/03/2024", "4"));

            Assert.Equal("4:Bamba Issa,1:Kouassi Ama", pvpCodes(Service.pvgListeCompteComboSelonNatureTiers(Parametres("1")), c => c.CO_CODECOMPTE + ":" + c.CO_LIBELLECOMPTE));
            Assert.Equal("2:Sococe", pvpCodes(Service.pvgListeCompteComboSelonNatureTiers(Parametres("2")), c => c.CO_CODECOMPTE + ":" + c.CO_LIBELLECOMPTE));
            // Nature 3 does not exist, so its combo is empty and answers GNE0280.
            Assert.Equal("GNE0280", Service.pvgListeCompteComboSelonNatureTiers(Parametres("3"))[0].clsResultat.SL_CODEMESSAGE);
        }

        /// <summary>
        /// Builds and saves one invoice for the given actor, then returns the code the service gave
        /// it. Each line is "quantity out;unit sale price", with a decimal comma such as "1500,5".
        /// The single payment line is posted to account 3 under scheme type 2 with the credit and
        /// debit given.
        /// </summary>
        private string pvpFacture(string vppActeur, string vppCredit, string vppDebit, params string[] vppLignes)
        {
            clsFacturation vlFacture = new clsFacturation
            {
                clsObjetEnvoi = Operation("0"), NF_CODENATUREFACTURATION = "01", AN_CODEANTENNE = "1", FA_LIBELLEFACTURATION = "Vente", AG_CODEAGENT = "1", MONTANTVERSEMENT = "0",
                MR_CODEMODEREGLEMENT = "1", FA_DATEFACTURATION = "05/03/2024", FA_STATUT = "O", AC_CODEACTEUR = vppActeur, SI_CODESITE = "1", FA_REFERENCEFACTURE = "REF",
                // Lines given as "quantity out;unit sale price".
                clsFacturationdetailstocks = vppLignes.Select(l => new clsFacturationdetailstock { clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "1", PR_CODEPRODUIT = "1", FS_QUANTITEENTREE = "0",
                    FS_QUANTITESORTIE = l.Split(';')[0], FS_PRIXUNITAIREACHAT = "100", FS_PRIXUNITAIREAVENTE = l.Split(';')[1], FS_STATUT = "O", FS_DATESAISIE = "05/03/2024" }).ToList(),
                clsFacturationreglementdetails = new List<clsFacturationreglementdetail>
                {
                    new clsFacturationreglementdetail { clsObjetEnvoi = Operation("0"), AN_CODEANTENNE = "1", AG_CODEAGENT = "1", AC_CODEACTEUR = vppActeur, MR_CODEMODEREGLEMENT = "1", TO_CODETYPESCHEMACOMPTABLE = "2",
                        FR_NUMEROPIECE = "1", FR_NUMEROSEQUENCE = "1", FR_DATEPIECE = "05/03/2024", FR_DATESAISIE = "05/03/2024", FR_LIBELLEFACTURATIONREGLEMENTDETAIL = "Versement", FR_ANNULER = "N",
                        FR_MONTANTCREDIT = vppCredit, FR_MONTANTDEBIT = vppDebit, CO_CODECOMPTE = "3" }
                }
            };
            // The invoice goes alone in its batch. Succes must pass before the returned code can
            // be trusted.
            clsFacturation vlRetour = Service.pvgMajFacturation(new List<clsFacturation> { vlFacture });
            Succes(vlRetour.clsResultat);
            return vlRetour.FA_CODEFACTURATION;
        }

        /// <summary>
        /// Scheme type 2 has two lines, Caisse (account 3, debit) and Client (account 4, credit),
        /// and type 1 has one line, Vente. This lets the test ask for each family with its own
        /// invoice.
        /// </summary>
        [Fact]
        public void SchemaComptableSelonFamilleDonneLesTotauxDeLaFacture()
        {
            pvpNatures("Client");
            pvpTypes("1:Particulier");
            pvpActeurs(pvpActeur("Kouassi Ama", "1", "1", "05/03/2024", "11"), pvpActeur("Bamba Issa", "1", "1", "05/03/2024", "12"));
            Succes(Service.pvgMajSchemaComptable(new List<clsParschamacomptable>
            {
                new clsParschamacomptable { clsObjetEnvoi = Operation("0"), CO_CODECOMPTE = "3", TO_CODETYPESCHEMACOMPTABLE = "2", TY_LIBELLEOPERATIONDETAIL = "Caisse", TY_SENS = "D", TY_NUMEROORDRE = "1" },
                new clsParschamacomptable { clsObjetEnvoi = Operation("0"), CO_CODECOMPTE = "4", TO_CODETYPESCHEMACOMPTABLE = "2", TY_LIBELLEOPERATIONDETAIL = "Client", TY_SENS = "C", TY_NUMEROORDRE = "2" },
                new clsParschamacomptable { clsObjetEnvoi = Operation("0"), CO_CODECOMPTE = "5", TO_CODETYPESCHEMACOMPTABLE = "1", TY_LIBELLEOPERATIONDETAIL = "Vente", TY_SENS = "C", TY_NUMEROORDRE = "1" }
            }).clsResultat);
            // 2 x 1500,5 + 3 x 1000 = 6001; paid 2500 - 499,75 = 2000,25; left 4000,75.
            string vlFacture = pvpFacture("2", "2500", "499,75", "2;1500,5", "3;1000");
            // The second invoice is for actor 1: one item at 900 with 700 paid, which leaves 200.
            string vlAutre = pvpFacture("1", "700", "0", "1;900");
            Assert.Equal("1", vlFacture);
            Assert.Equal("2", vlAutre);

            // Parametres takes the scheme type and then the invoice code. Both type-2 lines come
            // back by order number with the same totals.
            List<clsParschamacomptable> vlListe = Service.pvgListeSchemaComptableSelonFamille(Parametres("2", vlFacture));
            Assert.Equal("1:3,2:4", pvpCodes(vlListe, s => s.TY_CODETYPEOPERATIONDETAIL + ":" + s.CO_CODECOMPTE));
            // CO_CODECOMPTECONTREPARTIE is 12, the account of actor 2 who was invoiced, and the
            // nature is that actor's nature, 1.
            Assert.All(vlListe, s => Assert.Equal("6001|2000,25|4000,75|1|12|1|2", string.Join("|", s.TOTALFACTURE, s.TOTALVERSEMENT, s.TOTALVERSER, s.FA_CODEFACTURATION, s.CO_CODECOMPTECONTREPARTIE, s.NA_CODENATURE, s.AC_CODEACTEUR)));
            // Type 1 has only the "Vente" line. For invoice 2 it shows 900, 700 and 200, with
            // account 11 of actor 1 as the counterpart.
            clsParschamacomptable vlAutreLigne = Service.pvgListeSchemaComptableSelonFamille(Parametres("1", vlAutre)).Single();
            Assert.Equal("900|700|200|2|11", string.Join("|", vlAutreLigne.TOTALFACTURE, vlAutreLigne.TOTALVERSEMENT, vlAutreLigne.TOTALVERSER, vlAutreLigne.FA_CODEFACTURATION, vlAutreLigne.CO_CODECOMPTECONTREPARTIE));

            // Without an invoice, the scheme lines come with zero totals and no actor.
            List<clsParschamacomptable> vlSansFacture = Service.pvgListeSchemaComptableSelonFamille(Parametres("2"));
            Assert.Equal(2, vlSansFacture.Count);
            // The totals come back as "0" while the invoice, counterpart, nature and actor come
            // back empty, which gives "0|0|0||||".
            Assert.All(vlSansFacture, s => Assert.Equal("0|0|0||||", string.Join("|", s.TOTALFACTURE, s.TOTALVERSEMENT, s.TOTALVERSER, s.FA_CODEFACTURATION, s.CO_CODECOMPTECONTREPARTIE, s.NA_CODENATURE, s.AC_CODEACTEUR)));
        }

        #endregion
    }
}
