/*
 * Maintains JOURNEETRAVAIL rows identified by a branch code and a calendar day: insert, update of
 * status and agent, delete, and two filtered reads. Updates, deletes and date filters compare
 * through the SQL date() function, so only the day part of the stored value and of the parameter
 * matters. In the reads an empty parameter disables its filter; pvpDate turns non-empty date text
 * into a DateTime before it reaches the query.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsJourneetravailWSBLL
    {
        /// <summary>
        /// TYPEOPERATION "0" inserts, "1" updates, "2" deletes; returns the working day as "dd/MM/yyyy". For "1" and "2"
        /// the key is OE_PARAM [0] AN_CODEANTENNE, [1] the date text (as the service builds it). "0" may come without
        /// AN_CODEANTENNE: "" is stored then.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsJourneetravail clsJourneetravail, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only the insert keeps the object's own branch and date; a null branch code becomes
            // "".
            string vlAntenne = clsJourneetravail.AN_CODEANTENNE ?? "";
            DateTime vlDate = clsJourneetravail.JT_DATEJOURNEETRAVAIL;
            // For "1" and "2" the object's branch and date are replaced by OE_PARAM, so the key
            // comes from the parameters alone.
            if (clsJourneetravail.TYPEOPERATION == "1" || clsJourneetravail.TYPEOPERATION == "2")
            {
                vlAntenne = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0);
                // DateTime.Parse uses the current culture; text it cannot read throws
                // FormatException before any query runs.
                vlDate = DateTime.Parse(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
            }
            int vlNombre = 0;
            // Any other TYPEOPERATION leaves vlNombre at 0 and ends in the exception below.
            switch (clsJourneetravail.TYPEOPERATION)
            {
                case "0":
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO JOURNEETRAVAIL (AN_CODEANTENNE, JT_DATEJOURNEETRAVAIL, JT_STATUT, AG_CODEAGENT) VALUES (@AN_CODEANTENNE, @JT_DATEJOURNEETRAVAIL, @JT_STATUT, @AG_CODEAGENT)",
                        "@AN_CODEANTENNE", vlAntenne, "@JT_DATEJOURNEETRAVAIL", vlDate, "@JT_STATUT", clsJourneetravail.JT_STATUT, "@AG_CODEAGENT", clsJourneetravail.AG_CODEAGENT);
                    break;
                case "1":
                    // Only status and agent change; the branch and date are only matched, so
                    // moving a day to another date takes a delete and an insert.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE JOURNEETRAVAIL SET JT_STATUT = @JT_STATUT, AG_CODEAGENT = @AG_CODEAGENT WHERE AN_CODEANTENNE = @AN_CODEANTENNE AND date(JT_DATEJOURNEETRAVAIL) = date(@JT_DATEJOURNEETRAVAIL)",
                        "@AN_CODEANTENNE", vlAntenne, "@JT_DATEJOURNEETRAVAIL", vlDate, "@JT_STATUT", clsJourneetravail.JT_STATUT, "@AG_CODEAGENT", clsJourneetravail.AG_CODEAGENT);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM JOURNEETRAVAIL WHERE AN_CODEANTENNE = @AN_CODEANTENNE AND date(JT_DATEJOURNEETRAVAIL) = date(@JT_DATEJOURNEETRAVAIL)",
                        "@AN_CODEANTENNE", vlAntenne, "@JT_DATEJOURNEETRAVAIL", vlDate);
                    break;
            }
            // The message names the key that matched nothing, with the date in the same dd/MM/yyyy
            // form that is returned on success.
            if (vlNombre == 0) throw new Exception("Cette journée de travail n'existe pas !!! " + vlAntenne + " " + vlDate.ToString("dd/MM/yyyy"));
            return vlDate.ToString("dd/MM/yyyy");
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] JT_DATEJOURNEETRAVAIL (dd/MM/yyyy), [2] JT_STATUT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each of the three filters is skipped when its parameter is ''. Results are ordered
            // by branch, then by stored date.
            return clsDonnee.pvgChargerDansDataSet("SELECT AN_CODEANTENNE, JT_DATEJOURNEETRAVAIL, JT_STATUT FROM JOURNEETRAVAIL WHERE (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) AND (@JT_DATEJOURNEETRAVAIL = '' OR date(JT_DATEJOURNEETRAVAIL) = date(@JT_DATEJOURNEETRAVAIL)) AND (@JT_STATUT = '' OR JT_STATUT = @JT_STATUT) ORDER BY AN_CODEANTENNE, JT_DATEJOURNEETRAVAIL",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@JT_DATEJOURNEETRAVAIL", pvpDate(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1)), "@JT_STATUT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] JT_DATEJOURNEETRAVAIL (dd/MM/yyyy), [2] JT_STATUT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Newest day first, without the branch column.
            return clsDonnee.pvgChargerDansDataSet("SELECT JT_DATEJOURNEETRAVAIL, JT_STATUT FROM JOURNEETRAVAIL WHERE (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) AND (@JT_DATEJOURNEETRAVAIL = '' OR date(JT_DATEJOURNEETRAVAIL) = date(@JT_DATEJOURNEETRAVAIL)) AND (@JT_STATUT = '' OR JT_STATUT = @JT_STATUT) ORDER BY JT_DATEJOURNEETRAVAIL DESC",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@JT_DATEJOURNEETRAVAIL", pvpDate(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1)), "@JT_STATUT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2));
        }

        /// <summary>A date filter: "" filters nothing, any other text is parsed (fr-FR, dd/MM/yyyy).</summary>
        private object pvpDate(string vppDate)
        {
            // "" stays a string so that the query's `@JT_DATEJOURNEETRAVAIL = ''` test holds and
            // switches the date filter off.
            if (vppDate == "") return "";
            // Unreadable text throws FormatException here instead of silently filtering nothing.
            return DateTime.Parse(vppDate);
        }
    }
}
