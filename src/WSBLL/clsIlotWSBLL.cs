/*
 * Maintains the ILOT table through the clsDonnee helper: single-row insert, update and delete,
 * bulk creation of the numbered rows a site is missing, and two filtered reads. Both insert paths
 * go through pvpInserer, so one INSERT statement writes every column. The bulk path reads the
 * site's range from PARSITE and the numbers already in use (via pvpNumeros) before inserting. Each
 * write returns its affected-row count, and pvgMiseajour turns a zero count into an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsIlotWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsIlot clsIlot, clsObjetEnvoi clsObjetEnvoi)
        {
            // For "1" and "2" the code received is used as the key as is; only "0" may replace an
            // empty code with a generated one.
            string vlCode = clsIlot.IL_CODEILOT;
            int vlNombre = 0;
            // A TYPEOPERATION other than "0", "1" or "2", including null, matches no case and
            // leaves vlNombre at 0, so it ends in the exception below.
            switch (clsIlot.TYPEOPERATION)
            {
                case "0":
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("ILOT", "IL_CODEILOT");
                    // The number and label come straight from the object received, whereas
                    // pvgGenererIlot supplies its own for each row.
                    vlNombre = pvpInserer(clsDonnee, vlCode, clsIlot, clsIlot.IL_NUMEROILOT, clsIlot.IL_LIBELLEILOT);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE ILOT SET AN_CODEANTENNE = @AN_CODEANTENNE, SI_CODESITE = @SI_CODESITE, IL_LIBELLEILOT = @IL_LIBELLEILOT, IL_NUMEROILOT = @IL_NUMEROILOT, IL_PLAGELOTDEBUT = @IL_PLAGELOTDEBUT, IL_PLAGELOTFIN = @IL_PLAGELOTFIN, IL_DATESAISIE = @IL_DATESAISIE WHERE IL_CODEILOT = @IL_CODEILOT",
                        "@IL_CODEILOT", vlCode, "@AN_CODEANTENNE", clsIlot.AN_CODEANTENNE, "@SI_CODESITE", clsIlot.SI_CODESITE, "@IL_LIBELLEILOT", clsIlot.IL_LIBELLEILOT,
                        "@IL_NUMEROILOT", clsIlot.IL_NUMEROILOT, "@IL_PLAGELOTDEBUT", clsIlot.IL_PLAGELOTDEBUT, "@IL_PLAGELOTFIN", clsIlot.IL_PLAGELOTFIN, "@IL_DATESAISIE", clsIlot.IL_DATESAISIE);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM ILOT WHERE IL_CODEILOT = @IL_CODEILOT", "@IL_CODEILOT", vlCode);
                    break;
            }
            // A zero count is reported as a missing block for every operation, including an insert
            // that wrote nothing.
            if (vlNombre == 0) throw new Exception("Cet ilot n'existe pas !!! " + vlCode);
            return vlCode;
        }

        /// <summary>
        /// Creates, for the site named by SI_CODESITE, the blocks numbered SI_PLAGEILOTDEBUT..SI_PLAGEILOTFIN
        /// that the site does not hold yet (IL_NUMEROILOT = the number; IL_LIBELLEILOT = the label received,
        /// or "Ilot n" when it is empty), each with the branch, lot range and entry date received.
        /// Returns the number of blocks created, as text.
        /// </summary>
        public string pvgGenererIlot(clsDonnee clsDonnee, clsIlot clsIlot, clsObjetEnvoi clsObjetEnvoi)
        {
            DataSet vlSite = clsDonnee.pvgChargerDansDataSet("SELECT SI_PLAGEILOTDEBUT, SI_PLAGEILOTFIN FROM PARSITE WHERE SI_CODESITE = @SI_CODESITE", "@SI_CODESITE", clsIlot.SI_CODESITE);
            if (vlSite.Tables[0].Rows.Count == 0) throw new Exception("Ce site n'existe pas !!! " + clsIlot.SI_CODESITE);
            long vlDebut = Convert.ToInt64(vlSite.Tables[0].Rows[0]["SI_PLAGEILOTDEBUT"]);
            // A start above the end makes the loop below run zero times, so nothing is created and
            // "0" is returned.
            long vlFin = Convert.ToInt64(vlSite.Tables[0].Rows[0]["SI_PLAGEILOTFIN"]);

            // Numbers are compared as integers, so a stored "07" keeps number 7 from being created
            // again.
            HashSet<long> vlExistants = pvpNumeros(clsDonnee.pvgChargerDansDataSet("SELECT IL_NUMEROILOT FROM ILOT WHERE SI_CODESITE = @SI_CODESITE", "@SI_CODESITE", clsIlot.SI_CODESITE));
            // One code is fetched before the loop and then incremented locally. For example, with
            // next code 40 and range 1..3 where 2 exists, numbers 1 and 3 get codes 40 and 41.
            // long.Parse throws if the next code is not integer text.
            long vlCode = long.Parse(clsDonnee.pvgCodeSuivant("ILOT", "IL_CODEILOT"), CultureInfo.InvariantCulture);
            int vlNombre = 0;
            for (long vlNumero = vlDebut; vlNumero <= vlFin; vlNumero++)
            {
                // A skipped number does not use up a code, so the codes created stay consecutive.
                if (vlExistants.Contains(vlNumero)) continue;
                string vlTexte = vlNumero.ToString(CultureInfo.InvariantCulture);
                // A non-empty label received is given unchanged to every block created; only an
                // empty one yields "Ilot 1", "Ilot 2", and so on.
                string vlLibelle = string.IsNullOrEmpty(clsIlot.IL_LIBELLEILOT) ? "Ilot " + vlTexte : clsIlot.IL_LIBELLEILOT;
                vlNombre += pvpInserer(clsDonnee, vlCode.ToString(CultureInfo.InvariantCulture), clsIlot, vlTexte, vlLibelle);
                vlCode++;
            }
            return vlNombre.ToString(CultureInfo.InvariantCulture);
        }

        // OE_PARAM: [0] SI_CODESITE (parent site)
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty site parameter matches every row through the '' test. Sorting by CAST
            // before the raw text puts "9" before "10" and orders ties among non-numeric numbers
            // by their text. IFNULL reports a missing lot range as 0.
            return clsDonnee.pvgChargerDansDataSet("SELECT IL_CODEILOT, AN_CODEANTENNE, SI_CODESITE, IL_LIBELLEILOT, IL_NUMEROILOT, IFNULL(IL_PLAGELOTDEBUT, 0) AS IL_PLAGELOTDEBUT, IFNULL(IL_PLAGELOTFIN, 0) AS IL_PLAGELOTFIN, IL_DATESAISIE FROM ILOT WHERE (@SI_CODESITE = '' OR SI_CODESITE = @SI_CODESITE) ORDER BY SI_CODESITE, CAST(IL_NUMEROILOT AS INTEGER), IL_NUMEROILOT, IL_CODEILOT",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] SI_CODESITE (parent site)
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same filter and ordering as pvgChargerDansDataSet, returning only the code and label
            // for a selection list.
            return clsDonnee.pvgChargerDansDataSet("SELECT IL_CODEILOT, IL_LIBELLEILOT FROM ILOT WHERE (@SI_CODESITE = '' OR SI_CODESITE = @SI_CODESITE) ORDER BY SI_CODESITE, CAST(IL_NUMEROILOT AS INTEGER), IL_NUMEROILOT, IL_CODEILOT",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        /// <summary>
        /// Shared insert: the code, number and label come from the caller, every other column from
        /// clsIlot. It returns the affected-row count that both callers add up or test.
        /// </summary>
        private int pvpInserer(clsDonnee clsDonnee, string vppCode, clsIlot clsIlot, string vppNumero, string vppLibelle)
        {
            return clsDonnee.pvgExecuterRequete("INSERT INTO ILOT (IL_CODEILOT, AN_CODEANTENNE, SI_CODESITE, IL_LIBELLEILOT, IL_NUMEROILOT, IL_PLAGELOTDEBUT, IL_PLAGELOTFIN, IL_DATESAISIE) VALUES (@IL_CODEILOT, @AN_CODEANTENNE, @SI_CODESITE, @IL_LIBELLEILOT, @IL_NUMEROILOT, @IL_PLAGELOTDEBUT, @IL_PLAGELOTFIN, @IL_DATESAISIE)",
                "@IL_CODEILOT", vppCode, "@AN_CODEANTENNE", clsIlot.AN_CODEANTENNE, "@SI_CODESITE", clsIlot.SI_CODESITE, "@IL_LIBELLEILOT", vppLibelle,
                "@IL_NUMEROILOT", vppNumero, "@IL_PLAGELOTDEBUT", clsIlot.IL_PLAGELOTDEBUT, "@IL_PLAGELOTFIN", clsIlot.IL_PLAGELOTFIN, "@IL_DATESAISIE", clsIlot.IL_DATESAISIE);
        }

        /// <summary>The numbers already used, read from the first column ("01" and "1" are the same number).</summary>
        private HashSet<long> pvpNumeros(DataSet vppDataSet)
        {
            HashSet<long> vlNumeros = new HashSet<long>();
            foreach (DataRow vlLigne in vppDataSet.Tables[0].Rows)
            {
                long vlNumero;
                // Values that do not parse as integers (empty, text, decimals) are left out, so
                // they never block a generated number; surrounding spaces are trimmed first.
                if (long.TryParse(Convert.ToString(vlLigne[0]).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out vlNumero)) vlNumeros.Add(vlNumero);
            }
            return vlNumeros;
        }
    }
}
