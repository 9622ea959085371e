/*
 * Keeps user accounts in COMPTEUTILISATEUR and checks logins against them. pvgMiseajour writes one
 * account chosen by TYPEOPERATION and, on delete, removes the account's TOKEN rows first. The two
 * list readers share one WHERE clause from pvpFiltre and its values from pvpParametres, and these
 * two must stay in step by parameter name. pvgLogin matches a login and password and joins in the
 * branch, establishment, agent, profile, service, working day and fiscal year for that account.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsCompteutilisateurWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes it with its tokens; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCompteutilisateur clsCompteutilisateur, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR;
            int vlNombre = 0;
            switch (clsCompteutilisateur.TYPEOPERATION)
            {
                case "0":
                    // A generated code replaces the value only when the caller sent none.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("COMPTEUTILISATEUR", "CU_CODECOMPTEUTULISATEUR");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO COMPTEUTILISATEUR (CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE, TU_CODETYPEUTILISATEUR, AG_CODEAGENT, AC_CODEACTEUR, CU_LOGIN, CU_MOTDEPASSE, CU_DATECREATION, CU_DATECLOTURE, PO_CODEPROFIL) VALUES (@CU_CODECOMPTEUTULISATEUR, @AN_CODEANTENNE, @TU_CODETYPEUTILISATEUR, @AG_CODEAGENT, @AC_CODEACTEUR, @CU_LOGIN, @CU_MOTDEPASSE, @CU_DATECREATION, @CU_DATECLOTURE, @PO_CODEPROFIL)",
                        "@CU_CODECOMPTEUTULISATEUR", vlCode, "@AN_CODEANTENNE", clsCompteutilisateur.AN_CODEANTENNE, "@TU_CODETYPEUTILISATEUR", clsCompteutilisateur.TU_CODETYPEUTILISATEUR, "@AG_CODEAGENT", clsCompteutilisateur.AG_CODEAGENT,
                        "@AC_CODEACTEUR", clsCompteutilisateur.AC_CODEACTEUR, "@CU_LOGIN", clsCompteutilisateur.CU_LOGIN, "@CU_MOTDEPASSE", clsCompteutilisateur.CU_MOTDEPASSE,
                        "@CU_DATECREATION", clsCompteutilisateur.CU_DATECREATION, "@CU_DATECLOTURE", clsCompteutilisateur.CU_DATECLOTURE, "@PO_CODEPROFIL", clsCompteutilisateur.PO_CODEPROFIL);
                    break;
                case "1":
                    // The update rewrites every column except the key, including CU_MOTDEPASSE and
                    // both dates, so the caller must send the full current account.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE COMPTEUTILISATEUR SET AN_CODEANTENNE = @AN_CODEANTENNE, TU_CODETYPEUTILISATEUR = @TU_CODETYPEUTILISATEUR, AG_CODEAGENT = @AG_CODEAGENT, AC_CODEACTEUR = @AC_CODEACTEUR, CU_LOGIN = @CU_LOGIN, CU_MOTDEPASSE = @CU_MOTDEPASSE, CU_DATECREATION = @CU_DATECREATION, CU_DATECLOTURE = @CU_DATECLOTURE, PO_CODEPROFIL = @PO_CODEPROFIL WHERE CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR",
                        "@CU_CODECOMPTEUTULISATEUR", vlCode, "@AN_CODEANTENNE", clsCompteutilisateur.AN_CODEANTENNE, "@TU_CODETYPEUTILISATEUR", clsCompteutilisateur.TU_CODETYPEUTILISATEUR, "@AG_CODEAGENT", clsCompteutilisateur.AG_CODEAGENT,
                        "@AC_CODEACTEUR", clsCompteutilisateur.AC_CODEACTEUR, "@CU_LOGIN", clsCompteutilisateur.CU_LOGIN, "@CU_MOTDEPASSE", clsCompteutilisateur.CU_MOTDEPASSE,
                        "@CU_DATECREATION", clsCompteutilisateur.CU_DATECREATION, "@CU_DATECLOTURE", clsCompteutilisateur.CU_DATECLOTURE, "@PO_CODEPROFIL", clsCompteutilisateur.PO_CODEPROFIL);
                    break;
                case "2":
                    // TOKEN rows for the account are deleted first. This statement's count is
                    // ignored, so an account with no tokens still deletes, and the check below
                    // depends only on the next statement.
                    clsDonnee.pvgExecuterRequete("DELETE FROM TOKEN WHERE CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR", "@CU_CODECOMPTEUTULISATEUR", vlCode);
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM COMPTEUTILISATEUR WHERE CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR", "@CU_CODECOMPTEUTULISATEUR", vlCode);
                    break;
            }
            // Reached with vlNombre 0 when the switch matched no case or the write affected no
            // row.
            if (vlNombre == 0) throw new Exception("Ce compte utilisateur n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] CU_CODECOMPTEUTULISATEUR, [1] AN_CODEANTENNE, [2] AG_CODEAGENT, [3] AC_CODEACTEUR
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Both readers append pvpFiltre's WHERE and bind pvpParametres, so the four filters at
            // OE_PARAM 0 to 3 behave the same in each; only the column list and sort differ.
            return clsDonnee.pvgChargerDansDataSet("SELECT CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE, TU_CODETYPEUTILISATEUR, AG_CODEAGENT, AC_CODEACTEUR, CU_LOGIN, CU_MOTDEPASSE, CU_DATECREATION, CU_DATECLOTURE, PO_CODEPROFIL FROM COMPTEUTILISATEUR " + pvpFiltre() + " ORDER BY CU_CODECOMPTEUTULISATEUR",
                pvpParametres(clsDonnee, clsObjetEnvoi));
        }

        // OE_PARAM: [0] CU_CODECOMPTEUTULISATEUR, [1] AN_CODEANTENNE, [2] AG_CODEAGENT, [3] AC_CODEACTEUR
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by CU_LOGIN for display, with the same four filters as the full reader.
            return clsDonnee.pvgChargerDansDataSet("SELECT CU_CODECOMPTEUTULISATEUR, CU_LOGIN FROM COMPTEUTILISATEUR " + pvpFiltre() + " ORDER BY CU_LOGIN",
                pvpParametres(clsDonnee, clsObjetEnvoi));
        }

        /// <summary>
        /// One row for a login and password, none when they do not match: the account with its agent, branch,
        /// establishment, profile, service, the agent's COMPTE, the branch's latest open working day (JT_STATUT 'O'),
        /// the branch's fiscal year covering that day and the start of the branch's first fiscal year.
        /// </summary>
        // OE_PARAM: [0] CU_LOGIN, [1] CU_MOTDEPASSE
        public DataSet pvgLogin(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Every join is a LEFT JOIN, so a matching account still yields a row, with nulls
            // where the agent, branch, profile, service, COMPTE, working day or fiscal year is
            // missing. The working-day join keeps only the latest open date. The fiscal-year
            // subquery uses that date and picks the latest-starting year whose range contains it.
            // With no open day, date(NULL) matches nothing and the fiscal-year columns stay null.
            // If several accounts share the login and password, LIMIT 1 returns the one with the
            // lowest code in text order.
            return clsDonnee.pvgChargerDansDataSet("SELECT ET.ET_LIBELLEETABLISSEMENT AS ET_LIBELLEETABLISSEMENT, ET.ET_CODEETABLISSEMENT AS ET_CODEETABLISSEMENT, " +
                "AN.AN_CODEANTENNE AS AN_CODEANTENNE, AN.AN_LIBELLEANTENNE AS AN_LIBELLEANTENNE, AN.AN_CONTACT AS AN_CONTACT, AN.AN_EMAIL AS AN_EMAIL, " +
                "AG.AG_CODEAGENT AS AG_CODEAGENT, AG.AG_NOMAGENT AS AG_NOMAGENT, AG.AG_CONTACTAGENT AS AG_CONTACTAGENT, AG.AG_EMAILAGENT AS AG_EMAILAGENT, " +
                "CO.CO_CODECOMPTE AS CO_CODECOMPTE, CO.CO_NUMEROCOMPTE AS CO_NUMEROCOMPTE, " +
                "CU.CU_CODECOMPTEUTULISATEUR AS CU_CODECOMPTEUTULISATEUR, CU.CU_DATECLOTURE AS CU_DATECLOTURE, CU.CU_DATECREATION AS CU_DATECREATION, CU.CU_LOGIN AS CU_LOGIN, CU.CU_MOTDEPASSE AS CU_MOTDEPASSE, CU.TU_CODETYPEUTILISATEUR AS TU_CODETYPEUTILISATEUR, " +
                "CU.SE_CODESERVICE AS SE_CODESERVICE, CU.PO_CODEPROFIL AS PO_CODEPROFIL, PO.PO_LIBELLEPROFIL AS PO_LIBELLEPROFIL, SE.SE_LIBELLE AS SE_LIBELLE, " +
                "JT.JT_DATEJOURNEETRAVAIL AS JT_DATEJOURNEETRAVAIL, " +
                "(SELECT MIN(E1.EX_DATEDEBUT) FROM EXERCICE E1 WHERE E1.AN_CODEANTENNE = CU.AN_CODEANTENNE) AS EX_DATEDEBUTPREMIEREXERCIE, " +
                "EX.EX_EXERCICE AS EX_EXERCICE, EX.EX_DATEDEBUT AS EX_DATEDEBUT, EX.EX_DATEFIN AS EX_DATEFIN " +
                "FROM COMPTEUTILISATEUR CU " +
                "LEFT JOIN AGENT AG ON AG.AG_CODEAGENT = CU.AG_CODEAGENT " +
                "LEFT JOIN ANTENNE AN ON AN.AN_CODEANTENNE = CU.AN_CODEANTENNE " +
                "LEFT JOIN ETABLISSEMENT ET ON ET.ET_CODEETABLISSEMENT = AN.ET_CODEETABLISSEMENT " +
                "LEFT JOIN PROFILUTILISATEUR PO ON PO.PO_CODEPROFIL = CU.PO_CODEPROFIL " +
                "LEFT JOIN SERVICES SE ON SE.SE_CODESERVICE = CU.SE_CODESERVICE " +
                "LEFT JOIN COMPTE CO ON CO.CO_CODECOMPTE = AG.CO_CODECOMPTE " +
                "LEFT JOIN JOURNEETRAVAIL JT ON JT.AN_CODEANTENNE = CU.AN_CODEANTENNE AND JT.JT_STATUT = 'O' AND JT.JT_DATEJOURNEETRAVAIL = (SELECT MAX(J1.JT_DATEJOURNEETRAVAIL) FROM JOURNEETRAVAIL J1 WHERE J1.AN_CODEANTENNE = CU.AN_CODEANTENNE AND J1.JT_STATUT = 'O') " +
                "LEFT JOIN EXERCICE EX ON EX.AN_CODEANTENNE = CU.AN_CODEANTENNE AND EX.EX_EXERCICE = (SELECT E2.EX_EXERCICE FROM EXERCICE E2 WHERE E2.AN_CODEANTENNE = CU.AN_CODEANTENNE AND date(JT.JT_DATEJOURNEETRAVAIL) BETWEEN date(E2.EX_DATEDEBUT) AND date(E2.EX_DATEFIN) ORDER BY E2.EX_DATEDEBUT DESC LIMIT 1) " +
                "WHERE CU.CU_LOGIN = @CU_LOGIN AND CU.CU_MOTDEPASSE = @CU_MOTDEPASSE " +
                "ORDER BY CU.CU_CODECOMPTEUTULISATEUR LIMIT 1",
                "@CU_LOGIN", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@CU_MOTDEPASSE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        private string pvpFiltre()
        {
            // Each condition is skipped when its parameter is the empty string; for example,
            // OE_PARAM {"", "A1", "", ""} keeps only the accounts of branch A1. All four names
            // must also be bound by pvpParametres.
            return "WHERE (@CU_CODECOMPTEUTULISATEUR = '' OR CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR) AND (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) AND (@AG_CODEAGENT = '' OR AG_CODEAGENT = @AG_CODEAGENT) AND (@AC_CODEACTEUR = '' OR AC_CODEACTEUR = @AC_CODEACTEUR)";
        }

        private object[] pvpParametres(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Name/value pairs in the flat order that pvgChargerDansDataSet takes. The OE_PARAM
            // index for each name must match the order documented on the readers.
            return new object[] { "@CU_CODECOMPTEUTULISATEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1),
                "@AG_CODEAGENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2), "@AC_CODEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 3) };
        }
    }
}
