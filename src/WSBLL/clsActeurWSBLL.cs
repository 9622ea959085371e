/*
 * Turns actor requests into SQL run through clsDonnee. pvgMiseajour picks an insert, update or
 * delete by TYPEOPERATION and writes ACTEUR together with COMPTEUTILISATEUR, and TOKEN on delete.
 * The two full reads share vapColonnes and vapJointures, so each actor comes back with its type,
 * nature, first account, profile and newest token in one row. Every filter has the form (@P = ''
 * OR column = @P), so an empty OE_PARAM entry drops that condition.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    /// <summary>
    /// Keeps no state of its own; every method works only through the clsDonnee it is given.
    /// </summary>
    public class clsActeurWSBLL
    {
        // The actor, its type and nature, its user account (the first one created for it), the account's profile
        // and most recent token; the account columns keep the COMPTEUTILISATEUR names the service reads.
        private const string vapJointures = " FROM ACTEUR AC" +
            " LEFT JOIN PARTYPEACTEUR TA ON TA.TA_TYPEACTEUR = AC.TA_TYPEACTEUR" +
            " LEFT JOIN PARNATUREACTEUR NA ON NA.NA_CODENATURE = TA.NA_CODENATURE" +
            " LEFT JOIN COMPTEUTILISATEUR CU ON CU.CU_CODECOMPTEUTULISATEUR = (SELECT C2.CU_CODECOMPTEUTULISATEUR FROM COMPTEUTILISATEUR C2 WHERE C2.AC_CODEACTEUR = AC.AC_CODEACTEUR ORDER BY C2.CU_DATECREATION, C2.rowid LIMIT 1)" +
            " LEFT JOIN PROFILUTILISATEUR PO ON PO.PO_CODEPROFIL = CU.PO_CODEPROFIL";

        /// <summary>
        /// Uses the AC, CU, TA, NA and PO aliases, so it only works placed before vapJointures.
        /// CU_TOKEN takes the newest TK_DATESAISIE with rowid breaking ties; IFNULL turns an
        /// account without tokens into ''. An actor with no account gets NULL in every CU_ column
        /// and '' for CU_TOKEN.
        /// </summary>
        private const string vapColonnes = "AC.AC_CODEACTEUR, AC.AN_CODEANTENNE, AC.CO_CODECOMPTE, AC.AG_CODEAGENT, AC.TA_TYPEACTEUR, AC.AC_NOMACTEUR, AC.AC_CONTACT, AC.AC_EMAIL, AC.AC_DATESAISIE, AC.AC_DATECLOTURE, AC.AC_ADRESSEGEOGRAPHIQUEACTEUR," +
            " CU.CU_CODECOMPTEUTULISATEUR, CU.TU_CODETYPEUTILISATEUR, CU.CU_LOGIN, CU.CU_MOTDEPASSE, TA.TA_LIBELLETYPEACTEUR, TA.NA_CODENATURE, NA.NA_LIBELLENATURE, CU.PO_CODEPROFIL, PO.PO_LIBELLEPROFIL," +
            " IFNULL((SELECT TK.TK_TOKEN FROM TOKEN TK WHERE TK.CU_CODECOMPTEUTULISATEUR = CU.CU_CODECOMPTEUTULISATEUR ORDER BY TK.TK_DATESAISIE DESC, TK.rowid DESC LIMIT 1), '') AS CU_TOKEN";

        /// <summary>
        /// TYPEOPERATION "0" inserts the actor (code and number generated) and its user account, "1" updates the actor
        /// and its account's profile (login and password when given), "2" deletes the actor and its account with its tokens; returns the code.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsActeur clsActeur, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsActeur.AC_CODEACTEUR;
            // Stays 0 for a TYPEOPERATION other than "0", "1" or "2", null included, since no case
            // matches; the check after the switch then throws.
            int vlNombre = 0;
            switch (clsActeur.TYPEOPERATION)
            {
                case "0":
                    // A code sent by the caller is kept as given; only an empty or null one is
                    // generated.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("ACTEUR", "AC_CODEACTEUR");
                    // The number is generated on every insert, even when the code came from the
                    // caller, and the update branch never changes it.
                    string vlNumero = clsDonnee.pvgCodeSuivant("ACTEUR", "AC_NUMEROACTEUR");
                    // Only this ACTEUR insert feeds vlNombre; the account insert below plays no
                    // part in the check after the switch.
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO ACTEUR (AC_CODEACTEUR, AC_NUMEROACTEUR, AN_CODEANTENNE, CO_CODECOMPTE, AG_CODEAGENT, TA_TYPEACTEUR, AC_NOMACTEUR, AC_CONTACT, AC_EMAIL, AC_DATESAISIE, AC_DATECLOTURE, AC_ADRESSEGEOGRAPHIQUEACTEUR) VALUES (@AC_CODEACTEUR, @AC_NUMEROACTEUR, @AN_CODEANTENNE, @CO_CODECOMPTE, @AG_CODEAGENT, @TA_TYPEACTEUR, @AC_NOMACTEUR, @AC_CONTACT, @AC_EMAIL, @AC_DATESAISIE, @AC_DATECLOTURE, @AC_ADRESSEGEOGRAPHIQUEACTEUR)",
                        "@AC_CODEACTEUR", vlCode, "@AC_NUMEROACTEUR", vlNumero, "@AN_CODEANTENNE", clsActeur.AN_CODEANTENNE, "@CO_CODECOMPTE", clsActeur.CO_CODECOMPTE,
                        "@AG_CODEAGENT", clsActeur.AG_CODEAGENT, "@TA_TYPEACTEUR", clsActeur.TA_TYPEACTEUR, "@AC_NOMACTEUR", clsActeur.AC_NOMACTEUR, "@AC_CONTACT", clsActeur.AC_CONTACT,
                        "@AC_EMAIL", clsActeur.AC_EMAIL, "@AC_DATESAISIE", clsActeur.AC_DATESAISIE, "@AC_DATECLOTURE", clsActeur.AC_DATECLOTURE, "@AC_ADRESSEGEOGRAPHIQUEACTEUR", clsActeur.AC_ADRESSEGEOGRAPHIQUEACTEUR);
                    // The account code follows the same rule as the actor code; the account takes
                    // its type from TU_CODETYPECOMPTEUTILISATEUR, its password from CU_PWD, and
                    // its creation and closing dates from the actor's.
                    string vlCompte = clsActeur.CU_CODECOMPTEUTILISATEUR;
                    if (string.IsNullOrEmpty(vlCompte)) vlCompte = clsDonnee.pvgCodeSuivant("COMPTEUTILISATEUR", "CU_CODECOMPTEUTULISATEUR");
                    clsDonnee.pvgExecuterRequete("INSERT INTO COMPTEUTILISATEUR (CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE, TU_CODETYPEUTILISATEUR, AG_CODEAGENT, AC_CODEACTEUR, CU_LOGIN, CU_MOTDEPASSE, CU_DATECREATION, CU_DATECLOTURE, PO_CODEPROFIL) VALUES (@CU_CODECOMPTEUTULISATEUR, @AN_CODEANTENNE, @TU_CODETYPEUTILISATEUR, @AG_CODEAGENT, @AC_CODEACTEUR, @CU_LOGIN, @CU_MOTDEPASSE, @CU_DATECREATION, @CU_DATECLOTURE, @PO_CODEPROFIL)",
                        "@CU_CODECOMPTEUTULISATEUR", vlCompte, "@AN_CODEANTENNE", clsActeur.AN_CODEANTENNE, "@TU_CODETYPEUTILISATEUR", clsActeur.TU_CODETYPECOMPTEUTILISATEUR, "@AG_CODEAGENT", clsActeur.AG_CODEAGENT,
                        "@AC_CODEACTEUR", vlCode, "@CU_LOGIN", clsActeur.CU_LOGIN, "@CU_MOTDEPASSE", clsActeur.CU_PWD, "@CU_DATECREATION", clsActeur.AC_DATESAISIE, "@CU_DATECLOTURE", clsActeur.AC_DATECLOTURE, "@PO_CODEPROFIL", clsActeur.PO_CODEPROFIL);
                    break;
                case "1":
                    // Every ACTEUR column is rewritten from clsActeur, so a field sent empty
                    // replaces the stored value, unlike the login and password below. The account
                    // update that follows matches on AC_CODEACTEUR, so it changes every account of
                    // the actor, not just the first one the reads show.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE ACTEUR SET AN_CODEANTENNE = @AN_CODEANTENNE, CO_CODECOMPTE = @CO_CODECOMPTE, AG_CODEAGENT = @AG_CODEAGENT, TA_TYPEACTEUR = @TA_TYPEACTEUR, AC_NOMACTEUR = @AC_NOMACTEUR, AC_CONTACT = @AC_CONTACT, AC_EMAIL = @AC_EMAIL, AC_DATESAISIE = @AC_DATESAISIE, AC_DATECLOTURE = @AC_DATECLOTURE, AC_ADRESSEGEOGRAPHIQUEACTEUR = @AC_ADRESSEGEOGRAPHIQUEACTEUR WHERE AC_CODEACTEUR = @AC_CODEACTEUR",
                        "@AC_CODEACTEUR", vlCode, "@AN_CODEANTENNE", clsActeur.AN_CODEANTENNE, "@CO_CODECOMPTE", clsActeur.CO_CODECOMPTE,
                        "@AG_CODEAGENT", clsActeur.AG_CODEAGENT, "@TA_TYPEACTEUR", clsActeur.TA_TYPEACTEUR, "@AC_NOMACTEUR", clsActeur.AC_NOMACTEUR, "@AC_CONTACT", clsActeur.AC_CONTACT,
                        "@AC_EMAIL", clsActeur.AC_EMAIL, "@AC_DATESAISIE", clsActeur.AC_DATESAISIE, "@AC_DATECLOTURE", clsActeur.AC_DATECLOTURE, "@AC_ADRESSEGEOGRAPHIQUEACTEUR", clsActeur.AC_ADRESSEGEOGRAPHIQUEACTEUR);
                    // The login and the password change only when a new value is sent.
                    clsDonnee.pvgExecuterRequete("UPDATE COMPTEUTILISATEUR SET PO_CODEPROFIL = @PO_CODEPROFIL, CU_LOGIN = CASE WHEN @CU_LOGIN = '' THEN CU_LOGIN ELSE @CU_LOGIN END, CU_MOTDEPASSE = CASE WHEN @CU_MOTDEPASSE = '' THEN CU_MOTDEPASSE ELSE @CU_MOTDEPASSE END WHERE AC_CODEACTEUR = @AC_CODEACTEUR",
                        "@AC_CODEACTEUR", vlCode, "@PO_CODEPROFIL", clsActeur.PO_CODEPROFIL, "@CU_LOGIN", clsActeur.CU_LOGIN ?? "", "@CU_MOTDEPASSE", clsActeur.CU_PWD ?? "");
                    break;
                case "2":
                    // Only this delete decides the result; the token and account deletes below run
                    // even when no actor matched.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM ACTEUR WHERE AC_CODEACTEUR = @AC_CODEACTEUR", "@AC_CODEACTEUR", vlCode);
                    // Tokens go first because they are found through COMPTEUTILISATEUR; once the
                    // accounts are gone this subquery would match nothing and the tokens would
                    // stay.
                    clsDonnee.pvgExecuterRequete("DELETE FROM TOKEN WHERE CU_CODECOMPTEUTULISATEUR IN (SELECT CU_CODECOMPTEUTULISATEUR FROM COMPTEUTILISATEUR WHERE AC_CODEACTEUR = @AC_CODEACTEUR)", "@AC_CODEACTEUR", vlCode);
                    clsDonnee.pvgExecuterRequete("DELETE FROM COMPTEUTILISATEUR WHERE AC_CODEACTEUR = @AC_CODEACTEUR", "@AC_CODEACTEUR", vlCode);
                    break;
            }
            // One message covers a missing code on update or delete, an insert that wrote no row
            // and an unknown TYPEOPERATION. Example: TYPEOPERATION "3" leaves vlNombre at 0 and
            // throws with the sent code.
            if (vlNombre == 0) throw new Exception("Cet acteur n'existe pas !!! " + vlCode);
            // Returns the generated code after an insert sent with an empty AC_CODEACTEUR,
            // otherwise the code that was sent.
            return vlCode;
        }

        // OE_PARAM: [0] AC_CODEACTEUR
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty [0] lists every actor, ordered by AC_CODEACTEUR.
            return clsDonnee.pvgChargerDansDataSet("SELECT " + vapColonnes + vapJointures + " WHERE (@AC_CODEACTEUR = '' OR AC.AC_CODEACTEUR = @AC_CODEACTEUR) ORDER BY AC.AC_CODEACTEUR",
                "@AC_CODEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] AC_NUMEROACTEUR (opt), [2] AC_NOMACTEUR (opt, contains), [3] DATEDEBUT, [4] DATEFIN (dd/MM/yyyy, on AC_DATESAISIE),
        // [5] AG_CODEAGENT (not a filter), [6] NA_CODENATURE, [7] TA_TYPEACTEUR (opt), [8] TYPEOPERATION (not a filter)
        public DataSet pvgChargerDansDataSetSelonNatureTiers(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Dates go through DateTime.Parse, which follows the current culture and throws on
            // text it cannot read; an empty value stays '' so its condition is skipped.
            string vlDateDebut = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 3);
            string vlDateFin = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 4);
            // AC_NUMEROACTEUR is put in front because vapColonnes lacks it. The name filter
            // matches anywhere: [2] = "ab" builds '%ab%'. The nature filter reads
            // TA.NA_CODENATURE, so once [6] is set, an actor whose type has no row in
            // PARTYPEACTEUR is dropped.
            return clsDonnee.pvgChargerDansDataSet("SELECT AC.AC_NUMEROACTEUR, " + vapColonnes + vapJointures +
                " WHERE (@AN_CODEANTENNE = '' OR AC.AN_CODEANTENNE = @AN_CODEANTENNE) AND (@AC_NUMEROACTEUR = '' OR AC.AC_NUMEROACTEUR = @AC_NUMEROACTEUR)" +
                " AND (@AC_NOMACTEUR = '' OR AC.AC_NOMACTEUR LIKE '%' || @AC_NOMACTEUR || '%')" +
                " AND (@DATEDEBUT = '' OR date(AC.AC_DATESAISIE) >= date(@DATEDEBUT)) AND (@DATEFIN = '' OR date(AC.AC_DATESAISIE) <= date(@DATEFIN))" +
                " AND (@NA_CODENATURE = '' OR TA.NA_CODENATURE = @NA_CODENATURE) AND (@TA_TYPEACTEUR = '' OR AC.TA_TYPEACTEUR = @TA_TYPEACTEUR)" +
                " ORDER BY AC.AC_NOMACTEUR, AC.AC_CODEACTEUR",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@AC_NUMEROACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1),
                "@AC_NOMACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2),
                "@DATEDEBUT", vlDateDebut == "" ? (object)"" : DateTime.Parse(vlDateDebut), "@DATEFIN", vlDateFin == "" ? (object)"" : DateTime.Parse(vlDateFin),
                "@NA_CODENATURE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 6), "@TA_TYPEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 7));
        }

        // OE_PARAM: [0] AC_CODEACTEUR
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Reads ACTEUR alone, without the joins, and returns only code and name, sorted by
            // name.
            return clsDonnee.pvgChargerDansDataSet("SELECT AC_CODEACTEUR, AC_NOMACTEUR FROM ACTEUR WHERE (@AC_CODEACTEUR = '' OR AC_CODEACTEUR = @AC_CODEACTEUR) ORDER BY AC_NOMACTEUR",
                "@AC_CODEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
