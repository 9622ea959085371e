/*
 * Records invoices in FACTURATION and reports their billed, paid and outstanding amounts.
 * pvgMiseajour writes one invoice, generating its number on insert and, on delete, also removing
 * its stock and payment lines. The list and per-site queries put the vapTotaux common table
 * expressions in front of their SELECT, so each invoice joins one pre-summed billed amount and one
 * pre-summed payment amount. pvpFiltre and pvpParametres form a pair: the filter names six
 * parameters and the array binds them from OE_PARAM, so both must change together. An empty code
 * or a null date turns its condition off.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsFacturationWSBLL
    {
        // Per-invoice totals: TF = SUM(quantity out * sale price) of the stock lines,
        // TV = SUM(credit - debit) of the payment lines not reversed (FR_ANNULER <> 'O').
        private const string vapTotaux = "WITH TF AS (SELECT FA_CODEFACTURATION, SUM(FS_QUANTITESORTIE * FS_PRIXUNITAIREAVENTE) AS MONTANT FROM FACTURATIONDETAILSTOCK GROUP BY FA_CODEFACTURATION), "
            + "TV AS (SELECT FA_CODEFACTURATION, SUM(FR_MONTANTCREDIT - FR_MONTANTDEBIT) AS MONTANT FROM FACTURATIONREGLEMENTDETAIL WHERE IFNULL(FR_ANNULER, '') <> 'O' GROUP BY FA_CODEFACTURATION) ";

        /// <summary>TYPEOPERATION "0" inserts (the invoice number is generated when empty), "1" updates, "2" deletes the invoice and its lines; returns the invoice number.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsFacturation clsFacturation, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsFacturation.FA_CODEFACTURATION;
            int vlNombre = 0;
            switch (clsFacturation.TYPEOPERATION)
            {
                case "0":
                    // The number is generated only when the caller left it null or empty. The
                    // value returned at the end is how the caller learns it.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("FACTURATION", "FA_CODEFACTURATION");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO FACTURATION (FA_CODEFACTURATION, AN_CODEANTENNE, FA_LIBELLEFACTURATION, AG_CODEAGENT, NF_CODENATUREFACTURATION, AC_CODEACTEUR, SI_CODESITE, FA_DATEFACTURATION, FA_REFERENCEFACTURE, FA_STATUT) VALUES (@FA_CODEFACTURATION, @AN_CODEANTENNE, @FA_LIBELLEFACTURATION, @AG_CODEAGENT, @NF_CODENATUREFACTURATION, @AC_CODEACTEUR, @SI_CODESITE, @FA_DATEFACTURATION, @FA_REFERENCEFACTURE, @FA_STATUT)",
                        "@FA_CODEFACTURATION", vlCode, "@AN_CODEANTENNE", clsFacturation.AN_CODEANTENNE, "@FA_LIBELLEFACTURATION", clsFacturation.FA_LIBELLEFACTURATION, "@AG_CODEAGENT", clsFacturation.AG_CODEAGENT,
                        "@NF_CODENATUREFACTURATION", clsFacturation.NF_CODENATUREFACTURATION, "@AC_CODEACTEUR", clsFacturation.AC_CODEACTEUR, "@SI_CODESITE", clsFacturation.SI_CODESITE,
                        "@FA_DATEFACTURATION", clsFacturation.FA_DATEFACTURATION, "@FA_REFERENCEFACTURE", clsFacturation.FA_REFERENCEFACTURE, "@FA_STATUT", clsFacturation.FA_STATUT);
                    break;
                case "1":
                    // Every column except the number can change here, including AN_CODEANTENNE and
                    // SI_CODESITE. The stock and payment lines keep their own values for those
                    // codes.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE FACTURATION SET AN_CODEANTENNE = @AN_CODEANTENNE, FA_LIBELLEFACTURATION = @FA_LIBELLEFACTURATION, AG_CODEAGENT = @AG_CODEAGENT, NF_CODENATUREFACTURATION = @NF_CODENATUREFACTURATION, AC_CODEACTEUR = @AC_CODEACTEUR, SI_CODESITE = @SI_CODESITE, FA_DATEFACTURATION = @FA_DATEFACTURATION, FA_REFERENCEFACTURE = @FA_REFERENCEFACTURE, FA_STATUT = @FA_STATUT WHERE FA_CODEFACTURATION = @FA_CODEFACTURATION",
                        "@FA_CODEFACTURATION", vlCode, "@AN_CODEANTENNE", clsFacturation.AN_CODEANTENNE, "@FA_LIBELLEFACTURATION", clsFacturation.FA_LIBELLEFACTURATION, "@AG_CODEAGENT", clsFacturation.AG_CODEAGENT,
                        "@NF_CODENATUREFACTURATION", clsFacturation.NF_CODENATUREFACTURATION, "@AC_CODEACTEUR", clsFacturation.AC_CODEACTEUR, "@SI_CODESITE", clsFacturation.SI_CODESITE,
                        "@FA_DATEFACTURATION", clsFacturation.FA_DATEFACTURATION, "@FA_REFERENCEFACTURE", clsFacturation.FA_REFERENCEFACTURE, "@FA_STATUT", clsFacturation.FA_STATUT);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM FACTURATION WHERE FA_CODEFACTURATION = @FA_CODEFACTURATION", "@FA_CODEFACTURATION", vlCode);
                    // The lines are removed only after the invoice row itself was found. Deleting
                    // an unknown number therefore throws below and leaves any lines carrying that
                    // number in place.
                    if (vlNombre > 0)
                    {
                        clsDonnee.pvgExecuterRequete("DELETE FROM FACTURATIONDETAILSTOCK WHERE FA_CODEFACTURATION = @FA_CODEFACTURATION", "@FA_CODEFACTURATION", vlCode);
                        clsDonnee.pvgExecuterRequete("DELETE FROM FACTURATIONREGLEMENTDETAIL WHERE FA_CODEFACTURATION = @FA_CODEFACTURATION", "@FA_CODEFACTURATION", vlCode);
                    }
                    break;
            }
            // Also reached with 0 for an unknown TYPEOPERATION.
            if (vlNombre == 0) throw new Exception("Cette facturation n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] FA_CODEFACTURATION, [2] AC_CODEACTEUR, [3] SI_CODESITE, [4] DATEDEBUT, [5] DATEFIN
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorts numerically first, so "2" comes before "10". Codes that are not numbers cast
            // to 0 in SQLite, and the second key then orders them as text.
            return clsDonnee.pvgChargerDansDataSet("SELECT F.FA_CODEFACTURATION, F.AN_CODEANTENNE, F.FA_LIBELLEFACTURATION, F.AG_CODEAGENT, F.AC_CODEACTEUR, F.FA_DATEFACTURATION, F.FA_REFERENCEFACTURE, F.FA_STATUT FROM FACTURATION F WHERE "
                + pvpFiltre() + " ORDER BY CAST(F.FA_CODEFACTURATION AS INTEGER), F.FA_CODEFACTURATION",
                pvpParametres(clsDonnee, clsObjetEnvoi));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] FA_CODEFACTURATION, [2] AC_CODEACTEUR, [3] SI_CODESITE, [4] DATEDEBUT, [5] DATEFIN
        public DataSet pvgChargerDansDataSetFacturatipnListe(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // TF and TV are summed per invoice before the joins; joining the raw stock and payment
            // lines together would repeat each stock line once per payment and inflate both sums.
            // Example: lines of 3 × 1000 and 2 × 500 give TOTALFACTURE 4000. A payment of 1500
            // plus a reversed payment of 800 give TOTALVERSEMENT 1500 and TOTALVERSER 2500. An
            // invoice with no line reads 0 through IFNULL. LT_CODELOT is the lot of the
            // lowest-coded stock line that has one, or "".
            return clsDonnee.pvgChargerDansDataSet(vapTotaux
                + "SELECT F.AN_CODEANTENNE, F.FA_CODEFACTURATION AS NUMEROFACTURE, F.FA_CODEFACTURATION, F.AC_CODEACTEUR, A.AC_NUMEROACTEUR, A.AC_NOMACTEUR, F.SI_CODESITE, "
                + "IFNULL((SELECT S.LT_CODELOT FROM FACTURATIONDETAILSTOCK S WHERE S.FA_CODEFACTURATION = F.FA_CODEFACTURATION AND IFNULL(S.LT_CODELOT, '') <> '' ORDER BY CAST(S.FS_CODEFACTURATIONDETAILSTOCK AS INTEGER), S.FS_CODEFACTURATIONDETAILSTOCK LIMIT 1), '') AS LT_CODELOT, "
                + "F.FA_DATEFACTURATION, CAST(IFNULL(TF.MONTANT, 0) AS REAL) AS TOTALFACTURE, CAST(IFNULL(TV.MONTANT, 0) AS REAL) AS TOTALVERSEMENT, F.FA_REFERENCEFACTURE, "
                + "CAST(IFNULL(TF.MONTANT, 0) - IFNULL(TV.MONTANT, 0) AS REAL) AS TOTALVERSER, F.AG_CODEAGENT, F.FA_STATUT "
                + "FROM FACTURATION F LEFT JOIN TF ON TF.FA_CODEFACTURATION = F.FA_CODEFACTURATION LEFT JOIN TV ON TV.FA_CODEFACTURATION = F.FA_CODEFACTURATION LEFT JOIN ACTEUR A ON A.AC_CODEACTEUR = F.AC_CODEACTEUR WHERE "
                + pvpFiltre() + " ORDER BY CAST(F.FA_CODEFACTURATION AS INTEGER), F.FA_CODEFACTURATION",
                pvpParametres(clsDonnee, clsObjetEnvoi));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] SI_CODESITE, [2] DATEDEBUT, [3] DATEFIN
        public DataSet pvgSituationFacturationParsite(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Here OE_PARAM [1] is the site and [2] and [3] are the dates, unlike the invoice
            // list. Rows are grouped per antenna and site: NUMEROFACTURE counts invoices, and
            // MO_LIBELLE is the site label, or "" when there is no PARSITE row. Example: two
            // invoices of a site, billed 4000 and 1000 and paid 1500 and 1000, give 2, 5000, 2500
            // and 2500.
            return clsDonnee.pvgChargerDansDataSet(vapTotaux
                + "SELECT F.AN_CODEANTENNE, COUNT(*) AS NUMEROFACTURE, IFNULL(P.SI_LIBELLESITE, '') AS MO_LIBELLE, "
                + "CAST(IFNULL(SUM(IFNULL(TF.MONTANT, 0)), 0) AS REAL) AS TOTALFACTURE, CAST(IFNULL(SUM(IFNULL(TV.MONTANT, 0)), 0) AS REAL) AS TOTALVERSEMENT, "
                + "CAST(IFNULL(SUM(IFNULL(TF.MONTANT, 0) - IFNULL(TV.MONTANT, 0)), 0) AS REAL) AS TOTALVERSER "
                + "FROM FACTURATION F LEFT JOIN TF ON TF.FA_CODEFACTURATION = F.FA_CODEFACTURATION LEFT JOIN TV ON TV.FA_CODEFACTURATION = F.FA_CODEFACTURATION LEFT JOIN PARSITE P ON P.SI_CODESITE = F.SI_CODESITE "
                + "WHERE (@AN_CODEANTENNE = '' OR F.AN_CODEANTENNE = @AN_CODEANTENNE) AND (@SI_CODESITE = '' OR F.SI_CODESITE = @SI_CODESITE) "
                + "AND (@DATEDEBUT IS NULL OR date(F.FA_DATEFACTURATION) >= date(@DATEDEBUT)) AND (@DATEFIN IS NULL OR date(F.FA_DATEFACTURATION) <= date(@DATEFIN)) "
                + "GROUP BY F.AN_CODEANTENNE, F.SI_CODESITE ORDER BY F.AN_CODEANTENNE, MO_LIBELLE",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1),
                "@DATEDEBUT", pvpDate(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2)), "@DATEFIN", pvpDate(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 3)));
        }

        // OE_PARAM: [0] AN_CODEANTENNE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns number and label only, sorted by label rather than by number.
            return clsDonnee.pvgChargerDansDataSet("SELECT FA_CODEFACTURATION, FA_LIBELLEFACTURATION FROM FACTURATION WHERE (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) ORDER BY FA_LIBELLEFACTURATION",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        /// <summary>Filter of the two invoice lists on the invoice F, by the parameters of pvpParametres.</summary>
        private string pvpFiltre()
        {
            // date() cuts both sides to the day, so the two bounds are inclusive whole days: an
            // invoice stamped late on the DATEFIN day still passes.
            return "(@AN_CODEANTENNE = '' OR F.AN_CODEANTENNE = @AN_CODEANTENNE) AND (@FA_CODEFACTURATION = '' OR F.FA_CODEFACTURATION = @FA_CODEFACTURATION) "
                + "AND (@AC_CODEACTEUR = '' OR F.AC_CODEACTEUR = @AC_CODEACTEUR) AND (@SI_CODESITE = '' OR F.SI_CODESITE = @SI_CODESITE) "
                + "AND (@DATEDEBUT IS NULL OR date(F.FA_DATEFACTURATION) >= date(@DATEDEBUT)) AND (@DATEFIN IS NULL OR date(F.FA_DATEFACTURATION) <= date(@DATEFIN))";
        }

        /// <summary>Parameters of the two invoice lists from OE_PARAM [0]..[5].</summary>
        private object[] pvpParametres(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The position of each pair fixes the meaning of OE_PARAM for both lists: [1] is the
            // invoice number, [2] the actor, [3] the site, and [4] and [5] the date bounds.
            return new object[] { "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@FA_CODEFACTURATION", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1),
                "@AC_CODEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2), "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 3),
                "@DATEDEBUT", pvpDate(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 4)), "@DATEFIN", pvpDate(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 5)) };
        }

        /// <summary>A "dd/MM/yyyy" text (fr-FR) as a DateTime, null (no bound) when empty.</summary>
        private object pvpDate(string vppDate)
        {
            // Only the empty string means no bound. Null is not equal to "" and goes on to
            // DateTime.Parse.
            if (vppDate == "") return null;
            // DateTime.Parse reads the text with the thread's current culture, so a day-first text
            // is read day-first only under a culture such as fr-FR. Unreadable text throws
            // FormatException.
            return DateTime.Parse(vppDate);
        }
    }
}
