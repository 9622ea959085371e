/*
 * Maintains LOT rows that belong to blocks (ILOT): single insert, update and delete, bulk creation
 * of the lot numbers missing from a block's lot range, and three list queries. The lists share the
 * vapColonnes select, whose left join on ACTEUR keeps lots without an actor, with empty actor
 * fields, and the vapOrdre ordering. pvgChargerDansDataSetLots adds an inner join on ILOT to
 * filter by the block's branch and site. pvpParametres gives the insert and the update the same
 * parameter list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsLotWSBLL
    {
        // The columns every lot list returns; a lot's branch and site are those of its block.
        private const string vapColonnes = "SELECT L.LT_CODELOT, L.TL_CODETYPELOT, L.IL_CODEILOT, L.AC_CODEACTEUR, IFNULL(A.AC_NUMEROACTEUR, '') AS AC_NUMEROACTEUR, IFNULL(A.AC_NOMACTEUR, '') AS AC_NOMACTEUR, IFNULL(A.AC_CONTACT, '') AS AC_CONTACT, " +
            "L.LT_NUMEROLOT, L.LT_PRIXACHATLOT, L.LT_PRIXVENTELOT, L.LT_LONGITUDE, L.LT_LATITUDE, L.LT_SUPERFICIELOT, L.LT_DATESAISIE " +
            "FROM LOT L LEFT JOIN ACTEUR A ON A.AC_CODEACTEUR = L.AC_CODEACTEUR ";
        /// <summary>
        /// CAST first sorts numeric codes as numbers ("9" before "10"); the raw text and then the
        /// lot code break ties.
        /// </summary>
        private const string vapOrdre = " ORDER BY CAST(L.IL_CODEILOT AS INTEGER), L.IL_CODEILOT, CAST(L.LT_NUMEROLOT AS INTEGER), L.LT_NUMEROLOT, L.LT_CODELOT";

        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsLot clsLot, clsObjetEnvoi clsObjetEnvoi)
        {
            // For "1" and "2" the code received is the key; only the insert fills in an empty
            // code.
            string vlCode = clsLot.LT_CODELOT;
            int vlNombre = 0;
            // Any other TYPEOPERATION, including null, leaves vlNombre at 0 and ends in the
            // exception below.
            switch (clsLot.TYPEOPERATION)
            {
                case "0":
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("LOT", "LT_CODELOT");
                    // Insert and update share pvpParametres, so both write the same full set of
                    // columns from clsLot.
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO LOT (LT_CODELOT, TL_CODETYPELOT, IL_CODEILOT, AC_CODEACTEUR, LT_NUMEROLOT, LT_PRIXACHATLOT, LT_PRIXVENTELOT, LT_LONGITUDE, LT_LATITUDE, LT_SUPERFICIELOT, LT_DATESAISIE) VALUES (@LT_CODELOT, @TL_CODETYPELOT, @IL_CODEILOT, @AC_CODEACTEUR, @LT_NUMEROLOT, @LT_PRIXACHATLOT, @LT_PRIXVENTELOT, @LT_LONGITUDE, @LT_LATITUDE, @LT_SUPERFICIELOT, @LT_DATESAISIE)",
                        pvpParametres(vlCode, clsLot));
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE LOT SET TL_CODETYPELOT = @TL_CODETYPELOT, IL_CODEILOT = @IL_CODEILOT, AC_CODEACTEUR = @AC_CODEACTEUR, LT_NUMEROLOT = @LT_NUMEROLOT, LT_PRIXACHATLOT = @LT_PRIXACHATLOT, LT_PRIXVENTELOT = @LT_PRIXVENTELOT, LT_LONGITUDE = @LT_LONGITUDE, LT_LATITUDE = @LT_LATITUDE, LT_SUPERFICIELOT = @LT_SUPERFICIELOT, LT_DATESAISIE = @LT_DATESAISIE WHERE LT_CODELOT = @LT_CODELOT",
                        pvpParametres(vlCode, clsLot));
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM LOT WHERE LT_CODELOT = @LT_CODELOT", "@LT_CODELOT", vlCode);
                    break;
            }
            if (vlNombre == 0) throw new Exception("Ce lot n'existe pas !!! " + vlCode);
            return vlCode;
        }

        /// <summary>
        /// Creates, in the block named by IL_CODEILOT, the lots numbered IL_PLAGELOTDEBUT..IL_PLAGELOTFIN that
        /// the block does not hold yet (LT_NUMEROLOT = the number, prices 0), of the lot type, actor and entry
        /// date received. Returns the number of lots created, as text.
        /// </summary>
        public string pvgGenererLot(clsDonnee clsDonnee, clsLot clsLot, clsObjetEnvoi clsObjetEnvoi)
        {
            DataSet vlIlot = clsDonnee.pvgChargerDansDataSet("SELECT IL_PLAGELOTDEBUT, IL_PLAGELOTFIN FROM ILOT WHERE IL_CODEILOT = @IL_CODEILOT", "@IL_CODEILOT", clsLot.IL_CODEILOT);
            if (vlIlot.Tables[0].Rows.Count == 0) throw new Exception("Cet ilot n'existe pas !!! " + clsLot.IL_CODEILOT);
            // The range comes from the block's IL_PLAGELOTDEBUT and IL_PLAGELOTFIN; a start above
            // the end creates nothing and returns "0".
            long vlDebut = Convert.ToInt64(vlIlot.Tables[0].Rows[0]["IL_PLAGELOTDEBUT"]);
            long vlFin = Convert.ToInt64(vlIlot.Tables[0].Rows[0]["IL_PLAGELOTFIN"]);

            // Existing numbers are compared as trimmed integers, so " 05" blocks 5; values that
            // are not integers are ignored.
            HashSet<long> vlExistants = new HashSet<long>();
            foreach (DataRow vlLigne in clsDonnee.pvgChargerDansDataSet("SELECT LT_NUMEROLOT FROM LOT WHERE IL_CODEILOT = @IL_CODEILOT", "@IL_CODEILOT", clsLot.IL_CODEILOT).Tables[0].Rows)
            {
                long vlNumero;
                if (long.TryParse(Convert.ToString(vlLigne[0]).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out vlNumero)) vlExistants.Add(vlNumero);
            }

            // One code is fetched and then incremented locally for each lot created. For example,
            // with next code 100 and range 1..4 where 2 and 3 exist, lots 1 and 4 get codes 100
            // and 101; skipped numbers use no code.
            long vlCode = long.Parse(clsDonnee.pvgCodeSuivant("LOT", "LT_CODELOT"), CultureInfo.InvariantCulture);
            int vlNombre = 0;
            for (long vlNumero = vlDebut; vlNumero <= vlFin; vlNumero++)
            {
                if (vlExistants.Contains(vlNumero)) continue;
                // This insert leaves out longitude, latitude and area and sets both prices to 0
                // instead of clsLot's prices.
                vlNombre += clsDonnee.pvgExecuterRequete("INSERT INTO LOT (LT_CODELOT, TL_CODETYPELOT, IL_CODEILOT, AC_CODEACTEUR, LT_NUMEROLOT, LT_PRIXACHATLOT, LT_PRIXVENTELOT, LT_DATESAISIE) VALUES (@LT_CODELOT, @TL_CODETYPELOT, @IL_CODEILOT, @AC_CODEACTEUR, @LT_NUMEROLOT, 0, 0, @LT_DATESAISIE)",
                    "@LT_CODELOT", vlCode.ToString(CultureInfo.InvariantCulture), "@TL_CODETYPELOT", clsLot.TL_CODETYPELOT, "@IL_CODEILOT", clsLot.IL_CODEILOT,
                    "@AC_CODEACTEUR", clsLot.AC_CODEACTEUR, "@LT_NUMEROLOT", vlNumero.ToString(CultureInfo.InvariantCulture), "@LT_DATESAISIE", clsLot.LT_DATESAISIE);
                vlCode++;
            }
            return vlNombre.ToString(CultureInfo.InvariantCulture);
        }

        // OE_PARAM: [0] IL_CODEILOT (parent block)
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty block code returns the lots of every block.
            return clsDonnee.pvgChargerDansDataSet(vapColonnes + "WHERE (@IL_CODEILOT = '' OR L.IL_CODEILOT = @IL_CODEILOT)" + vapOrdre,
                "@IL_CODEILOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] LT_NUMEROLOT, [2] SI_CODESITE, [3] TL_CODETYPELOT, [4] IL_CODEILOT, [5] DATEDEBUT, [6] DATEFIN ("dd/MM/yyyy", on LT_DATESAISIE), [7] AG_CODEAGENT and [8] TYPEOPERATION (not filters)
        public DataSet pvgChargerDansDataSetLots(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The inner join drops lots whose block row is missing. The date range is required:
            // [5] and [6] are always parsed, so empty or unreadable text throws FormatException.
            // BETWEEN on date() includes both end days.
            return clsDonnee.pvgChargerDansDataSet(vapColonnes + "INNER JOIN ILOT I ON I.IL_CODEILOT = L.IL_CODEILOT " +
                "WHERE (@AN_CODEANTENNE = '' OR I.AN_CODEANTENNE = @AN_CODEANTENNE) AND (@LT_NUMEROLOT = '' OR L.LT_NUMEROLOT = @LT_NUMEROLOT) AND (@SI_CODESITE = '' OR I.SI_CODESITE = @SI_CODESITE) " +
                "AND (@TL_CODETYPELOT = '' OR L.TL_CODETYPELOT = @TL_CODETYPELOT) AND (@IL_CODEILOT = '' OR L.IL_CODEILOT = @IL_CODEILOT) AND date(L.LT_DATESAISIE) BETWEEN date(@DATEDEBUT) AND date(@DATEFIN)" + vapOrdre,
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@LT_NUMEROLOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1),
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2), "@TL_CODETYPELOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 3),
                "@IL_CODEILOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 4),
                "@DATEDEBUT", DateTime.Parse(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 5)), "@DATEFIN", DateTime.Parse(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 6)));
        }

        // OE_PARAM: [0] IL_CODEILOT (parent block)
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only the code and lot type, without the actor join, in the same order as the
            // other lists.
            return clsDonnee.pvgChargerDansDataSet("SELECT L.LT_CODELOT, L.TL_CODETYPELOT FROM LOT L WHERE (@IL_CODEILOT = '' OR L.IL_CODEILOT = @IL_CODEILOT)" + vapOrdre,
                "@IL_CODEILOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        /// <summary>
        /// Alternating parameter names and values, in the same layout the other pvgExecuterRequete
        /// calls pass inline.
        /// </summary>
        private object[] pvpParametres(string vppCode, clsLot clsLot)
        {
            return new object[]
            {
                "@LT_CODELOT", vppCode, "@TL_CODETYPELOT", clsLot.TL_CODETYPELOT, "@IL_CODEILOT", clsLot.IL_CODEILOT, "@AC_CODEACTEUR", clsLot.AC_CODEACTEUR,
                "@LT_NUMEROLOT", clsLot.LT_NUMEROLOT, "@LT_PRIXACHATLOT", clsLot.LT_PRIXACHATLOT, "@LT_PRIXVENTELOT", clsLot.LT_PRIXVENTELOT,
                "@LT_LONGITUDE", clsLot.LT_LONGITUDE, "@LT_LATITUDE", clsLot.LT_LATITUDE, "@LT_SUPERFICIELOT", clsLot.LT_SUPERFICIELOT, "@LT_DATESAISIE", clsLot.LT_DATESAISIE
            };
        }
    }
}
