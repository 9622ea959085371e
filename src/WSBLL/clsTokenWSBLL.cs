/*
 * Stores tokens in TOKEN, each row tied to a user account by CU_CODECOMPTEUTULISATEUR and holding
 * the token text, an entry date, a closing date and a duration. pvgMiseajour inserts, updates or
 * deletes one row by TYPEOPERATION within the caller's clsDonnee transaction and returns the row
 * code. The loaders look rows up by row code and by account, with either filter optional.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsTokenWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsToken clsToken, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsToken.TK_CODETOKEN;
            int vlNombre = 0;
            switch (clsToken.TYPEOPERATION)
            {
                case "0":
                    // The row code TK_CODETOKEN is numbered as the table's highest integer code
                    // plus one. It is separate from the token text in TK_TOKEN, which the caller
                    // provides.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("TOKEN", "TK_CODETOKEN");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO TOKEN (TK_CODETOKEN, CU_CODECOMPTEUTULISATEUR, TK_TOKEN, TK_DATESAISIE, TK_DATECLOTURE, TK_DUREETOKEN) VALUES (@TK_CODETOKEN, @CU_CODECOMPTEUTULISATEUR, @TK_TOKEN, @TK_DATESAISIE, @TK_DATECLOTURE, @TK_DUREETOKEN)",
                        "@TK_CODETOKEN", vlCode, "@CU_CODECOMPTEUTULISATEUR", clsToken.CU_CODECOMPTEUTULISATEUR, "@TK_TOKEN", clsToken.TK_TOKEN, "@TK_DATESAISIE", clsToken.TK_DATESAISIE,
                        "@TK_DATECLOTURE", clsToken.TK_DATECLOTURE, "@TK_DUREETOKEN", clsToken.TK_DUREETOKEN);
                    break;
                case "1":
                    // Every column except the code is replaced, so changing only the closing date
                    // still requires the entity to carry the current token, account and duration.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE TOKEN SET CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR, TK_TOKEN = @TK_TOKEN, TK_DATESAISIE = @TK_DATESAISIE, TK_DATECLOTURE = @TK_DATECLOTURE, TK_DUREETOKEN = @TK_DUREETOKEN WHERE TK_CODETOKEN = @TK_CODETOKEN",
                        "@TK_CODETOKEN", vlCode, "@CU_CODECOMPTEUTULISATEUR", clsToken.CU_CODECOMPTEUTULISATEUR, "@TK_TOKEN", clsToken.TK_TOKEN, "@TK_DATESAISIE", clsToken.TK_DATESAISIE,
                        "@TK_DATECLOTURE", clsToken.TK_DATECLOTURE, "@TK_DUREETOKEN", clsToken.TK_DUREETOKEN);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM TOKEN WHERE TK_CODETOKEN = @TK_CODETOKEN", "@TK_CODETOKEN", vlCode);
                    break;
            }
            // An update or delete of an unknown code, or an unrecognised TYPEOPERATION, touches 0
            // rows and throws with the code.
            if (vlNombre == 0) throw new Exception("Ce jeton n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TK_CODETOKEN, [1] CU_CODECOMPTEUTULISATEUR
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // OE_PARAM {"", "5"} lists every token of account 5. A missing second entry counts as
            // "" and applies no account filter.
            return clsDonnee.pvgChargerDansDataSet("SELECT TK_CODETOKEN, CU_CODECOMPTEUTULISATEUR, TK_TOKEN, TK_DATESAISIE, TK_DATECLOTURE, TK_DUREETOKEN FROM TOKEN WHERE (@TK_CODETOKEN = '' OR TK_CODETOKEN = @TK_CODETOKEN) AND (@CU_CODECOMPTEUTULISATEUR = '' OR CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR) ORDER BY TK_CODETOKEN",
                "@TK_CODETOKEN", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@CU_CODECOMPTEUTULISATEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] TK_CODETOKEN, [1] CU_CODECOMPTEUTULISATEUR
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Uses the same filters but returns only the row code and the token text, in code
            // order.
            return clsDonnee.pvgChargerDansDataSet("SELECT TK_CODETOKEN, TK_TOKEN FROM TOKEN WHERE (@TK_CODETOKEN = '' OR TK_CODETOKEN = @TK_CODETOKEN) AND (@CU_CODECOMPTEUTULISATEUR = '' OR CU_CODECOMPTEUTULISATEUR = @CU_CODECOMPTEUTULISATEUR) ORDER BY TK_CODETOKEN",
                "@TK_CODETOKEN", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@CU_CODECOMPTEUTULISATEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }
    }
}
