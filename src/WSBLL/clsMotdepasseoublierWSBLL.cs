using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsMotdepasseoublierWSBLL
    {
        private const string vapColonnes = "AN_CODEANTENNE, MO_DATE, MO_NUMEROSEQUENCE, CU_CODECOMPTEUTULISATEUR, MO_CONTACT, MO_HEURE, MO_DATEVALIDATION";

        /// <summary>
        /// "0" issues the code [1] for the account of the contact [0] (the agent's AG_CONTACTAGENT, or the actor's AC_CONTACT
        /// for an actor's account) of user type [2] (and account [3] when given) and returns the stored request.
        /// "1" checks the code [1] against the latest code issued for the contact [0], account [3] and type [2], which must not be validated yet;
        /// when it matches, sets the account's password to [4] and returns the validated request.
        /// Every answer is one row with SL_CODEMESSAGE, SL_RESULTAT ("TRUE"/"FALSE") and SL_MESSAGE.
        /// </summary>
        // OE_PARAM: [0] MO_CONTACT, [1] MO_CODEVALIDATION, [2] TU_CODETYPEUTILISATEUR, [3] CU_CODECOMPTEUTILISATEUR, [4] CU_MOTDEPASSE, [5] TYPEOPERATION
        public DataSet pvgForgotPassword(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlContact = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0);
            string vlCodeValidation = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1);
            string vlType = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2);
            string vlCompte = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 3);
            string vlMotdepasse = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 4);
            DateTime vlMaintenant = DateTime.Now;

            if (clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 5) == "0")
            {
                DataTable vlComptes = clsDonnee.pvgChargerDansDataSet("SELECT CU.CU_CODECOMPTEUTULISATEUR AS CU_CODECOMPTEUTULISATEUR, CU.AN_CODEANTENNE AS AN_CODEANTENNE FROM COMPTEUTILISATEUR CU " +
                    "LEFT JOIN AGENT AG ON AG.AG_CODEAGENT = CU.AG_CODEAGENT LEFT JOIN ACTEUR AC ON AC.AC_CODEACTEUR = CU.AC_CODEACTEUR " +
                    "WHERE CU.TU_CODETYPEUTILISATEUR = @TU_CODETYPEUTILISATEUR AND (@CU_CODECOMPTEUTULISATEUR = '' OR CU.CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR) " +
                    "AND (CASE WHEN IFNULL(CU.AC_CODEACTEUR, '') = '' THEN AG.AG_CONTACTAGENT ELSE AC.AC_CONTACT END) = @MO_CONTACT ORDER BY CU.CU_CODECOMPTEUTULISATEUR LIMIT 1",
                    "@TU_CODETYPEUTILISATEUR", vlType, "@CU_CODECOMPTEUTULISATEUR", vlCompte, "@MO_CONTACT", vlContact).Tables[0];
                if (vlComptes.Rows.Count == 0)
                    return pvpEchec(clsDonnee, vlContact, vlCompte, vlMaintenant, "Aucun compte utilisateur ne correspond à ce contact !!!");

                clsDonnee.pvgExecuterRequete("INSERT INTO MOTDEPASSEOUBLIER (AN_CODEANTENNE, CU_CODECOMPTEUTULISATEUR, TU_CODETYPEUTILISATEUR, MO_CONTACT, MO_CODEVALIDATION, MO_DATE, MO_HEURE, MO_DATEVALIDATION) VALUES (@AN_CODEANTENNE, @CU_CODECOMPTEUTULISATEUR, @TU_CODETYPEUTILISATEUR, @MO_CONTACT, @MO_CODEVALIDATION, @MO_DATE, @MO_HEURE, NULL)",
                    "@AN_CODEANTENNE", vlComptes.Rows[0]["AN_CODEANTENNE"], "@CU_CODECOMPTEUTULISATEUR", vlComptes.Rows[0]["CU_CODECOMPTEUTULISATEUR"], "@TU_CODETYPEUTILISATEUR", vlType,
                    "@MO_CONTACT", vlContact, "@MO_CODEVALIDATION", vlCodeValidation, "@MO_DATE", vlMaintenant.Date, "@MO_HEURE", vlMaintenant);
                string vlSequence = clsDonnee.pvgValeurScalaire("SELECT last_insert_rowid()");
                return pvpSucces(clsDonnee, vlSequence, "Code de validation généré avec succès !!!");
            }

            // The latest code issued must still be pending: a code older than a validated one is no longer accepted.
            DataTable vlDemandes = clsDonnee.pvgChargerDansDataSet("SELECT MO_NUMEROSEQUENCE, MO_CODEVALIDATION, IFNULL(MO_DATEVALIDATION, '') AS MO_DATEVALIDATION FROM MOTDEPASSEOUBLIER WHERE MO_CONTACT = @MO_CONTACT AND CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR AND TU_CODETYPEUTILISATEUR = @TU_CODETYPEUTILISATEUR ORDER BY MO_NUMEROSEQUENCE DESC LIMIT 1",
                "@MO_CONTACT", vlContact, "@CU_CODECOMPTEUTULISATEUR", vlCompte, "@TU_CODETYPEUTILISATEUR", vlType).Tables[0];
            if (vlDemandes.Rows.Count == 0 || vlDemandes.Rows[0]["MO_DATEVALIDATION"].ToString() != "" || vlDemandes.Rows[0]["MO_CODEVALIDATION"].ToString() != vlCodeValidation)
                return pvpEchec(clsDonnee, vlContact, vlCompte, vlMaintenant, "Code de validation invalide !!!");

            if (clsDonnee.pvgExecuterRequete("UPDATE COMPTEUTILISATEUR SET CU_MOTDEPASSE = @CU_MOTDEPASSE WHERE CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR", "@CU_MOTDEPASSE", vlMotdepasse, "@CU_CODECOMPTEUTULISATEUR", vlCompte) == 0)
                return pvpEchec(clsDonnee, vlContact, vlCompte, vlMaintenant, "Ce compte utilisateur n'existe pas !!!");
            string vlNumero = vlDemandes.Rows[0]["MO_NUMEROSEQUENCE"].ToString();
            clsDonnee.pvgExecuterRequete("UPDATE MOTDEPASSEOUBLIER SET MO_DATEVALIDATION = @MO_DATEVALIDATION WHERE MO_NUMEROSEQUENCE = @MO_NUMEROSEQUENCE", "@MO_DATEVALIDATION", vlMaintenant, "@MO_NUMEROSEQUENCE", vlNumero);
            return pvpSucces(clsDonnee, vlNumero, "Mot de passe modifié avec succès !!!");
        }

        /// <summary>The stored request with a TRUE status.</summary>
        private DataSet pvpSucces(clsDonnee clsDonnee, string vppSequence, string vppMessage)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT " + vapColonnes + ", 'SUCCESS' AS SL_CODEMESSAGE, 'TRUE' AS SL_RESULTAT, @SL_MESSAGE AS SL_MESSAGE FROM MOTDEPASSEOUBLIER WHERE MO_NUMEROSEQUENCE = @MO_NUMEROSEQUENCE",
                "@SL_MESSAGE", vppMessage, "@MO_NUMEROSEQUENCE", vppSequence);
        }

        /// <summary>One FALSE row; MO_HEURE holds the current time so that it always parses as a date.</summary>
        private DataSet pvpEchec(clsDonnee clsDonnee, string vppContact, string vppCompte, DateTime vppMaintenant, string vppMessage)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT '' AS AN_CODEANTENNE, NULL AS MO_DATE, '' AS MO_NUMEROSEQUENCE, @CU_CODECOMPTEUTULISATEUR AS CU_CODECOMPTEUTULISATEUR, @MO_CONTACT AS MO_CONTACT, @MO_HEURE AS MO_HEURE, NULL AS MO_DATEVALIDATION, 'GNE0280' AS SL_CODEMESSAGE, 'FALSE' AS SL_RESULTAT, @SL_MESSAGE AS SL_MESSAGE",
                "@CU_CODECOMPTEUTULISATEUR", vppCompte, "@MO_CONTACT", vppContact, "@MO_HEURE", vppMaintenant, "@SL_MESSAGE", vppMessage);
        }
    }
}
