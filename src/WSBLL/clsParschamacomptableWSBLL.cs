/*
 * Keeps PARSCHAMACOMPTABLE up to date and reads it back. Each of its rows carries an account, a
 * schema type, a label, a sense and an order number. pvgMiseajour writes one row and throws when
 * none was affected, and the read methods filter by line code or by schema type taken from
 * OE_PARAM. pvgChargerDansDataSetSelonFamille attaches the same invoice figures, actor,
 * counterpart account and nature to every schema line it returns. A caller therefore gets the
 * lines of a schema type together with the amounts of one invoice.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsParschamacomptableWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParschamacomptable clsParschamacomptable, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsParschamacomptable.TY_CODETYPEOPERATIONDETAIL;
            // Stays 0 for a TYPEOPERATION other than "0", "1" or "2", so that call throws below
            // without writing anything.
            int vlNombre = 0;
            switch (clsParschamacomptable.TYPEOPERATION)
            {
                case "0":
                    // Only TY_CODETYPEOPERATIONDETAIL can be generated; CO_CODECOMPTE,
                    // TO_CODETYPESCHEMACOMPTABLE, label, sense and order number are bound exactly
                    // as the object holds them.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARSCHAMACOMPTABLE", "TY_CODETYPEOPERATIONDETAIL");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARSCHAMACOMPTABLE (TY_CODETYPEOPERATIONDETAIL, CO_CODECOMPTE, TO_CODETYPESCHEMACOMPTABLE, TY_LIBELLEOPERATIONDETAIL, TY_SENS, TY_NUMEROORDRE) VALUES (@TY_CODETYPEOPERATIONDETAIL, @CO_CODECOMPTE, @TO_CODETYPESCHEMACOMPTABLE, @TY_LIBELLEOPERATIONDETAIL, @TY_SENS, @TY_NUMEROORDRE)",
                        "@TY_CODETYPEOPERATIONDETAIL", vlCode, "@CO_CODECOMPTE", clsParschamacomptable.CO_CODECOMPTE, "@TO_CODETYPESCHEMACOMPTABLE", clsParschamacomptable.TO_CODETYPESCHEMACOMPTABLE,
                        "@TY_LIBELLEOPERATIONDETAIL", clsParschamacomptable.TY_LIBELLEOPERATIONDETAIL, "@TY_SENS", clsParschamacomptable.TY_SENS, "@TY_NUMEROORDRE", clsParschamacomptable.TY_NUMEROORDRE);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARSCHAMACOMPTABLE SET CO_CODECOMPTE = @CO_CODECOMPTE, TO_CODETYPESCHEMACOMPTABLE = @TO_CODETYPESCHEMACOMPTABLE, TY_LIBELLEOPERATIONDETAIL = @TY_LIBELLEOPERATIONDETAIL, TY_SENS = @TY_SENS, TY_NUMEROORDRE = @TY_NUMEROORDRE WHERE TY_CODETYPEOPERATIONDETAIL = @TY_CODETYPEOPERATIONDETAIL",
                        "@TY_CODETYPEOPERATIONDETAIL", vlCode, "@CO_CODECOMPTE", clsParschamacomptable.CO_CODECOMPTE, "@TO_CODETYPESCHEMACOMPTABLE", clsParschamacomptable.TO_CODETYPESCHEMACOMPTABLE,
                        "@TY_LIBELLEOPERATIONDETAIL", clsParschamacomptable.TY_LIBELLEOPERATIONDETAIL, "@TY_SENS", clsParschamacomptable.TY_SENS, "@TY_NUMEROORDRE", clsParschamacomptable.TY_NUMEROORDRE);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARSCHAMACOMPTABLE WHERE TY_CODETYPEOPERATIONDETAIL = @TY_CODETYPEOPERATIONDETAIL", "@TY_CODETYPEOPERATIONDETAIL", vlCode);
                    break;
            }
            // An update or delete whose code matches no line also affects 0 rows and ends here.
            if (vlNombre == 0) throw new Exception("Cette ligne de schéma comptable n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TY_CODETYPEOPERATIONDETAIL
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Within each schema type, CAST sorts order numbers as integers, so "2" comes before
            // "10", the reverse of a text sort; the line code breaks ties.
            return clsDonnee.pvgChargerDansDataSet("SELECT TY_CODETYPEOPERATIONDETAIL, CO_CODECOMPTE, TO_CODETYPESCHEMACOMPTABLE, TY_LIBELLEOPERATIONDETAIL, TY_NUMEROORDRE, TY_SENS FROM PARSCHAMACOMPTABLE WHERE (@TY_CODETYPEOPERATIONDETAIL = '' OR TY_CODETYPEOPERATIONDETAIL = @TY_CODETYPEOPERATIONDETAIL) ORDER BY TO_CODETYPESCHEMACOMPTABLE, CAST(TY_NUMEROORDRE AS INTEGER), TY_CODETYPEOPERATIONDETAIL",
                "@TY_CODETYPEOPERATIONDETAIL", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] TO_CODETYPESCHEMACOMPTABLE, [1] FA_CODEFACTURATION (opt: the invoice whose actor and totals are joined)
        public DataSet pvgChargerDansDataSetSelonFamille(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // FA is the invoice named by OE_PARAM slot 1. TOTALFACTURE sums quantity times unit
            // price over its stock lines, and TOTALVERSEMENT sums credit minus debit over its
            // settlement lines not marked 'O' in FR_ANNULER. For example, lines of 2 × 500 and 1 ×
            // 300 give 1300, and a 1000 credit plus a cancelled 200 give 1000, so TOTALVERSER is
            // 300. ON 1 = 1 joins that invoice to every schema line, and the LEFT JOIN keeps the
            // lines when no invoice matches, with totals 0.0 and codes ''.
            return clsDonnee.pvgChargerDansDataSet("SELECT TY.TY_CODETYPEOPERATIONDETAIL, TY.CO_CODECOMPTE, IFNULL(AC.CO_CODECOMPTE, '') AS CO_CODECOMPTECONTREPARTIE, TY.TO_CODETYPESCHEMACOMPTABLE, TY.TY_LIBELLEOPERATIONDETAIL, TY.TY_NUMEROORDRE, TY.TY_SENS, " +
                "IFNULL(FA.TOTALFACTURE, 0.0) AS TOTALFACTURE, IFNULL(FA.TOTALVERSEMENT, 0.0) AS TOTALVERSEMENT, IFNULL(FA.TOTALFACTURE - FA.TOTALVERSEMENT, 0.0) AS TOTALVERSER, " +
                "IFNULL(FA.FA_CODEFACTURATION, '') AS FA_CODEFACTURATION, IFNULL(TA.NA_CODENATURE, '') AS NA_CODENATURE, IFNULL(FA.AC_CODEACTEUR, '') AS AC_CODEACTEUR " +
                "FROM PARSCHAMACOMPTABLE TY " +
                "LEFT JOIN (SELECT F.FA_CODEFACTURATION, F.AC_CODEACTEUR, " +
                "(SELECT IFNULL(SUM(FS.FS_QUANTITESORTIE * FS.FS_PRIXUNITAIREAVENTE), 0.0) FROM FACTURATIONDETAILSTOCK FS WHERE FS.FA_CODEFACTURATION = F.FA_CODEFACTURATION) AS TOTALFACTURE, " +
                "(SELECT IFNULL(SUM(FR.FR_MONTANTCREDIT - FR.FR_MONTANTDEBIT), 0.0) FROM FACTURATIONREGLEMENTDETAIL FR WHERE FR.FA_CODEFACTURATION = F.FA_CODEFACTURATION AND IFNULL(FR.FR_ANNULER, '') <> 'O') AS TOTALVERSEMENT " +
                "FROM FACTURATION F WHERE F.FA_CODEFACTURATION = @FA_CODEFACTURATION) FA ON 1 = 1 " +
                "LEFT JOIN ACTEUR AC ON AC.AC_CODEACTEUR = FA.AC_CODEACTEUR " +
                "LEFT JOIN PARTYPEACTEUR TA ON TA.TA_TYPEACTEUR = AC.TA_TYPEACTEUR " +
                "WHERE (@TO_CODETYPESCHEMACOMPTABLE = '' OR TY.TO_CODETYPESCHEMACOMPTABLE = @TO_CODETYPESCHEMACOMPTABLE) " +
                "ORDER BY TY.TO_CODETYPESCHEMACOMPTABLE, CAST(TY.TY_NUMEROORDRE AS INTEGER), TY.TY_CODETYPEOPERATIONDETAIL",
                "@TO_CODETYPESCHEMACOMPTABLE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@FA_CODEFACTURATION", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] TY_CODETYPEOPERATIONDETAIL
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only code and label, sorted by label; an empty parameter lists every line,
            // any other value only the line with that code.
            return clsDonnee.pvgChargerDansDataSet("SELECT TY_CODETYPEOPERATIONDETAIL, TY_LIBELLEOPERATIONDETAIL FROM PARSCHAMACOMPTABLE WHERE (@TY_CODETYPEOPERATIONDETAIL = '' OR TY_CODETYPEOPERATIONDETAIL = @TY_CODETYPEOPERATIONDETAIL) ORDER BY TY_LIBELLEOPERATIONDETAIL",
                "@TY_CODETYPEOPERATIONDETAIL", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
