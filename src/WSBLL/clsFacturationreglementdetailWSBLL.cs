/*
 * Books payment lines against invoices in FACTURATIONREGLEMENTDETAIL and reverses whole pieces.
 * pvgMiseajour and pvgMiseajourVersement write one line through pvpInserer, whose pvpParametres
 * array also feeds the UPDATE, so a new column must be added to that array and to both statements.
 * pvgExtourne loads every line of a piece, takes a new piece number from pvgIncrementmvts, flags
 * the originals and inserts one mirrored copy per line. FR_ANNULER = 'O' is the shared marker: it
 * blocks a second reversal here and drops the flagged lines from the paid totals in
 * clsFacturationWSBLL.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsFacturationreglementdetailWSBLL
    {
        /// <summary>Next piece number of the branch (AN_CODEANTENNE): 1 + the largest FR_NUMEROPIECE stored for it.</summary>
        public string pvgIncrementmvts(clsDonnee clsDonnee, clsFacturationreglementdetail clsFacturationreglementdetail)
        {
            // The cast makes MAX numeric, so pieces "9" and "10" give 11 rather than relying on
            // the text maximum "9". A branch with no line yet gets 1 through IFNULL.
            return clsDonnee.pvgValeurScalaire("SELECT IFNULL(MAX(CAST(FR_NUMEROPIECE AS INTEGER)), 0) + 1 FROM FACTURATIONREGLEMENTDETAIL WHERE AN_CODEANTENNE = @AN_CODEANTENNE",
                "@AN_CODEANTENNE", clsFacturationreglementdetail.AN_CODEANTENNE);
        }

        /// <summary>One payment line. TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code of the invoice the line is booked on.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsFacturationreglementdetail clsFacturationreglementdetail, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsFacturationreglementdetail.FR_CODEFACTURATIONREGLEMENTDETAIL;
            // For insert and update, the invoice reported is the one carried by the object.
            string vlFacture = clsFacturationreglementdetail.FA_CODEFACTURATION;
            int vlNombre = 0;
            switch (clsFacturationreglementdetail.TYPEOPERATION)
            {
                case "0":
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("FACTURATIONREGLEMENTDETAIL", "FR_CODEFACTURATIONREGLEMENTDETAIL");
                    vlNombre = pvpInserer(clsDonnee, clsFacturationreglementdetail, vlCode);
                    break;
                case "1":
                    // FR_ANNULER is also taken from the object, so an update can set or clear the
                    // reversal flag and thereby change which lines count as paid.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE FACTURATIONREGLEMENTDETAIL SET AN_CODEANTENNE = @AN_CODEANTENNE, FA_CODEFACTURATION = @FA_CODEFACTURATION, MR_CODEMODEREGLEMENT = @MR_CODEMODEREGLEMENT, AG_CODEAGENT = @AG_CODEAGENT, AC_CODEACTEUR = @AC_CODEACTEUR, TO_CODETYPESCHEMACOMPTABLE = @TO_CODETYPESCHEMACOMPTABLE, SI_CODESITE = @SI_CODESITE, LT_CODELOT = @LT_CODELOT, FR_NUMEROPIECE = @FR_NUMEROPIECE, FR_NUMEROSEQUENCE = @FR_NUMEROSEQUENCE, FR_DATEPIECE = @FR_DATEPIECE, FR_DATESAISIE = @FR_DATESAISIE, FR_LIBELLEFACTURATIONREGLEMENTDETAIL = @FR_LIBELLEFACTURATIONREGLEMENTDETAIL, FR_REFERENCEFACTURATIONREGLEMENTDETAIL = @FR_REFERENCEFACTURATIONREGLEMENTDETAIL, FR_MONTANTCREDIT = @FR_MONTANTCREDIT, FR_MONTANTDEBIT = @FR_MONTANTDEBIT, FR_ANNULER = @FR_ANNULER, FR_REMETTANT = @FR_REMETTANT, CO_CODECOMPTE = @CO_CODECOMPTE WHERE FR_CODEFACTURATIONREGLEMENTDETAIL = @FR_CODEFACTURATIONREGLEMENTDETAIL",
                        pvpParametres(clsFacturationreglementdetail, vlCode));
                    break;
                case "2":
                    // The invoice reported is the one the line was booked on before the delete.
                    vlFacture = clsDonnee.pvgValeurScalaire("SELECT FA_CODEFACTURATION FROM FACTURATIONREGLEMENTDETAIL WHERE FR_CODEFACTURATIONREGLEMENTDETAIL = @FR_CODEFACTURATIONREGLEMENTDETAIL", "@FR_CODEFACTURATIONREGLEMENTDETAIL", vlCode);
                    // Zero rows here throws below, whatever the SELECT above returned.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM FACTURATIONREGLEMENTDETAIL WHERE FR_CODEFACTURATIONREGLEMENTDETAIL = @FR_CODEFACTURATIONREGLEMENTDETAIL", "@FR_CODEFACTURATIONREGLEMENTDETAIL", vlCode);
                    break;
            }
            if (vlNombre == 0) throw new Exception("Cette ligne de règlement de la facturation n'existe pas !!! " + vlCode);
            // Returns the invoice code rather than the line code.
            return vlFacture;
        }

        /// <summary>The down payment: always a new line under a new code (whatever TYPEOPERATION and FR_CODEFACTURATIONREGLEMENTDETAIL it carries); returns the code of its invoice.</summary>
        public string pvgMiseajourVersement(clsDonnee clsDonnee, clsFacturationreglementdetail clsFacturationreglementdetail, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only the line code is generated here. FR_NUMEROPIECE and every other field are used
            // as received.
            string vlCode = clsDonnee.pvgCodeSuivant("FACTURATIONREGLEMENTDETAIL", "FR_CODEFACTURATIONREGLEMENTDETAIL");
            // The affected-row count is discarded, so unlike pvgMiseajour no zero-row exception is
            // raised here.
            pvpInserer(clsDonnee, clsFacturationreglementdetail, vlCode);
            return clsFacturationreglementdetail.FA_CODEFACTURATION;
        }

        /// <summary>
        /// Reverses the piece named by AN_CODEANTENNE and FR_NUMEROPIECE: books its lines again with credit and debit
        /// swapped under a new piece number, with the AG_CODEAGENT, FR_DATEPIECE and FR_DATESAISIE received, and marks
        /// the reversed lines and the new ones FR_ANNULER = 'O'. Returns the new piece number.
        /// </summary>
        public string pvgExtourne(clsDonnee clsDonnee, clsFacturationreglementdetail clsFacturationreglementdetail)
        {
            // Only the code and flag are loaded; each copy below reads the rest from the stored
            // row. Ordering by numeric code makes the copies take their new codes in the
            // originals' order.
            DataSet vlLignes = clsDonnee.pvgChargerDansDataSet("SELECT FR_CODEFACTURATIONREGLEMENTDETAIL, FR_ANNULER FROM FACTURATIONREGLEMENTDETAIL WHERE AN_CODEANTENNE = @AN_CODEANTENNE AND FR_NUMEROPIECE = @FR_NUMEROPIECE ORDER BY CAST(FR_CODEFACTURATIONREGLEMENTDETAIL AS INTEGER), FR_CODEFACTURATIONREGLEMENTDETAIL",
                "@AN_CODEANTENNE", clsFacturationreglementdetail.AN_CODEANTENNE, "@FR_NUMEROPIECE", clsFacturationreglementdetail.FR_NUMEROPIECE);
            if (vlLignes.Tables[0].Rows.Count == 0) throw new Exception("Cette pièce n'existe pas !!! " + clsFacturationreglementdetail.FR_NUMEROPIECE);
            // One flagged line blocks the whole piece. A reversing piece is flagged too, so it
            // cannot itself be reversed.
            foreach (DataRow vlLigne in vlLignes.Tables[0].Rows)
            {
                if (vlLigne["FR_ANNULER"].ToString() == "O") throw new Exception("Cette pièce a déjà été extournée !!! " + clsFacturationreglementdetail.FR_NUMEROPIECE);
            }
            // Taken before any write, as 1 + the branch's largest piece number, so it is above
            // every piece the branch has, including the one being reversed.
            string vlNumeroPiece = pvgIncrementmvts(clsDonnee, clsFacturationreglementdetail);
            // The loaded rows stay in the DataSet, so the loop below still copies every original
            // after this flag is set.
            clsDonnee.pvgExecuterRequete("UPDATE FACTURATIONREGLEMENTDETAIL SET FR_ANNULER = 'O' WHERE AN_CODEANTENNE = @AN_CODEANTENNE AND FR_NUMEROPIECE = @FR_NUMEROPIECE",
                "@AN_CODEANTENNE", clsFacturationreglementdetail.AN_CODEANTENNE, "@FR_NUMEROPIECE", clsFacturationreglementdetail.FR_NUMEROPIECE);
            foreach (DataRow vlLigne in vlLignes.Tables[0].Rows)
            {
                // Each copy gets its own new code inside the loop, one per original line.
                string vlCode = clsDonnee.pvgCodeSuivant("FACTURATIONREGLEMENTDETAIL", "FR_CODEFACTURATIONREGLEMENTDETAIL");
                // Credit and debit are selected in swapped order and FR_NUMEROSEQUENCE is kept, so
                // each copy mirrors its original. A line crediting 1500 becomes a line debiting
                // 1500, and the piece and its reversal net to zero. Both carry 'O', so the
                // invoice's paid total drops by the full 1500. The agent and dates come from the
                // request; everything else comes from the original row.
                clsDonnee.pvgExecuterRequete("INSERT INTO FACTURATIONREGLEMENTDETAIL (FR_CODEFACTURATIONREGLEMENTDETAIL, AN_CODEANTENNE, FA_CODEFACTURATION, MR_CODEMODEREGLEMENT, AG_CODEAGENT, AC_CODEACTEUR, TO_CODETYPESCHEMACOMPTABLE, SI_CODESITE, LT_CODELOT, FR_NUMEROPIECE, FR_NUMEROSEQUENCE, FR_DATEPIECE, FR_DATESAISIE, FR_LIBELLEFACTURATIONREGLEMENTDETAIL, FR_REFERENCEFACTURATIONREGLEMENTDETAIL, FR_MONTANTCREDIT, FR_MONTANTDEBIT, FR_ANNULER, FR_REMETTANT, CO_CODECOMPTE) "
                    + "SELECT @FR_CODEFACTURATIONREGLEMENTDETAIL, AN_CODEANTENNE, FA_CODEFACTURATION, MR_CODEMODEREGLEMENT, @AG_CODEAGENT, AC_CODEACTEUR, TO_CODETYPESCHEMACOMPTABLE, SI_CODESITE, LT_CODELOT, @FR_NUMEROPIECE, FR_NUMEROSEQUENCE, @FR_DATEPIECE, @FR_DATESAISIE, FR_LIBELLEFACTURATIONREGLEMENTDETAIL, FR_REFERENCEFACTURATIONREGLEMENTDETAIL, FR_MONTANTDEBIT, FR_MONTANTCREDIT, 'O', FR_REMETTANT, CO_CODECOMPTE "
                    + "FROM FACTURATIONREGLEMENTDETAIL WHERE FR_CODEFACTURATIONREGLEMENTDETAIL = @FR_CODEEXTOURNE",
                    "@FR_CODEFACTURATIONREGLEMENTDETAIL", vlCode, "@AG_CODEAGENT", clsFacturationreglementdetail.AG_CODEAGENT, "@FR_NUMEROPIECE", vlNumeroPiece,
                    "@FR_DATEPIECE", clsFacturationreglementdetail.FR_DATEPIECE, "@FR_DATESAISIE", clsFacturationreglementdetail.FR_DATESAISIE,
                    "@FR_CODEEXTOURNE", vlLigne["FR_CODEFACTURATIONREGLEMENTDETAIL"].ToString());
            }
            // The new piece number is returned, not a line code.
            return vlNumeroPiece;
        }

        /// <summary>
        /// Returns the affected-row count, which pvgMiseajour checks for zero.
        /// </summary>
        private int pvpInserer(clsDonnee clsDonnee, clsFacturationreglementdetail clsFacturationreglementdetail, string vppCode)
        {
            return clsDonnee.pvgExecuterRequete("INSERT INTO FACTURATIONREGLEMENTDETAIL (FR_CODEFACTURATIONREGLEMENTDETAIL, AN_CODEANTENNE, FA_CODEFACTURATION, MR_CODEMODEREGLEMENT, AG_CODEAGENT, AC_CODEACTEUR, TO_CODETYPESCHEMACOMPTABLE, SI_CODESITE, LT_CODELOT, FR_NUMEROPIECE, FR_NUMEROSEQUENCE, FR_DATEPIECE, FR_DATESAISIE, FR_LIBELLEFACTURATIONREGLEMENTDETAIL, FR_REFERENCEFACTURATIONREGLEMENTDETAIL, FR_MONTANTCREDIT, FR_MONTANTDEBIT, FR_ANNULER, FR_REMETTANT, CO_CODECOMPTE) "
                + "VALUES (@FR_CODEFACTURATIONREGLEMENTDETAIL, @AN_CODEANTENNE, @FA_CODEFACTURATION, @MR_CODEMODEREGLEMENT, @AG_CODEAGENT, @AC_CODEACTEUR, @TO_CODETYPESCHEMACOMPTABLE, @SI_CODESITE, @LT_CODELOT, @FR_NUMEROPIECE, @FR_NUMEROSEQUENCE, @FR_DATEPIECE, @FR_DATESAISIE, @FR_LIBELLEFACTURATIONREGLEMENTDETAIL, @FR_REFERENCEFACTURATIONREGLEMENTDETAIL, @FR_MONTANTCREDIT, @FR_MONTANTDEBIT, @FR_ANNULER, @FR_REMETTANT, @CO_CODECOMPTE)",
                pvpParametres(clsFacturationreglementdetail, vppCode));
        }

        private object[] pvpParametres(clsFacturationreglementdetail clsFacturationreglementdetail, string vppCode)
        {
            return new object[] { "@FR_CODEFACTURATIONREGLEMENTDETAIL", vppCode, "@AN_CODEANTENNE", clsFacturationreglementdetail.AN_CODEANTENNE, "@FA_CODEFACTURATION", clsFacturationreglementdetail.FA_CODEFACTURATION,
                "@MR_CODEMODEREGLEMENT", clsFacturationreglementdetail.MR_CODEMODEREGLEMENT, "@AG_CODEAGENT", clsFacturationreglementdetail.AG_CODEAGENT, "@AC_CODEACTEUR", clsFacturationreglementdetail.AC_CODEACTEUR,
                "@TO_CODETYPESCHEMACOMPTABLE", clsFacturationreglementdetail.TO_CODETYPESCHEMACOMPTABLE, "@SI_CODESITE", clsFacturationreglementdetail.SI_CODESITE, "@LT_CODELOT", clsFacturationreglementdetail.LT_CODELOT,
                "@FR_NUMEROPIECE", clsFacturationreglementdetail.FR_NUMEROPIECE, "@FR_NUMEROSEQUENCE", clsFacturationreglementdetail.FR_NUMEROSEQUENCE, "@FR_DATEPIECE", clsFacturationreglementdetail.FR_DATEPIECE,
                "@FR_DATESAISIE", clsFacturationreglementdetail.FR_DATESAISIE, "@FR_LIBELLEFACTURATIONREGLEMENTDETAIL", clsFacturationreglementdetail.FR_LIBELLEFACTURATIONREGLEMENTDETAIL,
                "@FR_REFERENCEFACTURATIONREGLEMENTDETAIL", clsFacturationreglementdetail.FR_REFERENCEFACTURATIONREGLEMENTDETAIL, "@FR_MONTANTCREDIT", clsFacturationreglementdetail.FR_MONTANTCREDIT,
                "@FR_MONTANTDEBIT", clsFacturationreglementdetail.FR_MONTANTDEBIT, "@FR_ANNULER", clsFacturationreglementdetail.FR_ANNULER, "@FR_REMETTANT", clsFacturationreglementdetail.FR_REMETTANT,
                "@CO_CODECOMPTE", clsFacturationreglementdetail.CO_CODECOMPTE };
        }
    }
}
