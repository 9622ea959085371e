/*
 * Looks up products for a batch of requests and turns each returned row into a clsProduits entry
 * that carries a clsResultat status. All three operations take the same path: they copy two
 * application settings onto clsDonnee, set the calling thread to the French culture, check every
 * request item before any database work, then open one transaction on clsDonnee, ask a new
 * clsProduitsWSBLL for a DataSet per item, and map the rows of its first table. Exceptions raised
 * inside the transaction block are caught and become a FALSE entry in the same list. The
 * operations differ only in the clsProduitsWSBLL method called and, for the combo one, in the
 * columns copied.
 */
using Galdator.WSBLL;

namespace Galdator.WCF
{
    using Galdator.BOJ;
    using Galdator.DTO;
    using Galdator.DTO.Common;
    using Galdator.WSTOOLS;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Threading;
    using clsProduits = Galdator.DTO.clsProduits;

    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Returns one list for the whole batch: a SUCCESS entry per row found, one GNE0280 entry
        /// per item with no rows, and an error entry at the end on exception. For example, items
        /// that yield 3 rows and 0 rows give four entries, three SUCCESS followed by one GNE0280. A
        /// null Objets list throws at the first foreach, which sits outside the try block, before
        /// any transaction is started.
        /// </summary>
        public List<clsProduits> pvgListeProduit(List<clsObjetEnvoiListe> Objets)
        {
            // Shared by all items; its OR_BOOLEEN, as it stands when the finally block runs,
            // decides the argument passed to pvgTerminerTransaction.
            BOJ.clsObjetRetour loRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi locObjetEnvoi = new BOJ.clsObjetEnvoi();
            // AppSettings returns null for a missing key, so OE_D or OE_X can be null here without
            // any exception.
            locObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            locObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // Copied onto clsDonnee because the request objects built later for each item are
            // fresh and carry only OE_PARAM; clsDonnee is the object handed to every
            // clsProduitsWSBLL call.
            clsDonnee.vogCleCryptage = locObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = locObjetEnvoi.OE_X;

            var loReponse = new List<clsProduits>();
            // Sets the culture for the current thread and leaves it set after the method returns,
            // so the ToString calls on row values below, such as on a DateTime column, format with
            // French conventions (day before month).
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Checks every item before touching the database: the first item with a null
            // clsObjetEnvoi or an empty TYPEOPERATION ends the call with a list holding just that
            // one GNE0001 entry, and no transaction is opened. An empty list passes straight
            // through.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null) { var loReturn = new clsProduits(); loReturn.clsResultat = new clsResultat(); loReturn.clsResultat.SL_CODEMESSAGE = "GNE0001"; loReturn.clsResultat.SL_RESULTAT = "FALSE"; loReturn.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; loReponse.Add(loReturn); return loReponse; }
                // TYPEOPERATION is only checked for presence; this method does not read its value
                // anywhere else.
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION)) { var loReturn = new clsProduits(); loReturn.clsResultat = new clsResultat(); loReturn.clsResultat.SL_CODEMESSAGE = "GNE0001"; loReturn.clsResultat.SL_RESULTAT = "FALSE"; loReturn.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; loReponse.Add(loReturn); return loReponse; }
            }

            try
            {
                // Opened once for the whole batch, so every item's query runs inside the same
                // transaction, which the finally block closes whether the loop completes or
                // throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    // A new request object per item, so OE_PARAM from one item never carries into
                    // the next; the OE_D and OE_X values set on the first instance are not copied
                    // over.
                    locObjetEnvoi = new BOJ.clsObjetEnvoi();

                    var loBLLTbProduit = new clsProduitsWSBLL();
                    // OE_PARAM is the only part of the item passed on; the item's clsObjetEnvoi is
                    // checked above but is not forwarded.
                    locObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The query's DataSet goes into SetValue, and the lines below read the outcome
                    // through OR_BOOLEEN and OR_DATASET. If the query throws, SetValue is skipped
                    // and control jumps to the catch blocks.
                    loRetour.SetValue(true, loBLLTbProduit.pvgChargerDansDataSet(clsDonnee, locObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table is read; a DataSet without tables makes Tables[0]
                        // throw, which the generic catch turns into a FALSE entry.
                        if (loRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow loLigne in loRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var loReturn = new clsProduits();
                                loReturn.clsResultat = new clsResultat();
                                // ToString on a DBNull value gives an empty string, so a NULL
                                // column comes back as "" rather than failing; a column name
                                // absent from the table throws ArgumentException, which is caught
                                // below.
                                loReturn.PR_CODEPRODUIT = loLigne["PR_CODEPRODUIT"].ToString();
                                loReturn.TP_CODETYPEPRODUIT = loLigne["TP_CODETYPEPRODUIT"].ToString();
                                loReturn.AG_CODEAGENT = loLigne["AG_CODEAGENT"].ToString();
                                loReturn.PR_LIBELLEPRODUIT = loLigne["PR_LIBELLEPRODUIT"].ToString();
								// The date column is first turned into text under the fr-FR
								// culture set above, and that text is then passed to
								// pvgFormaterDate.
								loReturn.PR_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(loLigne["PR_DATESAISIE"].ToString());
								loReturn.PR_DATECLOTURE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(loLigne["PR_DATECLOTURE"].ToString());
                                // Each mapped row carries its own SUCCESS status, so callers check
                                // each entry rather than the list as a whole.
                                loReturn.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loReturn.clsResultat.SL_RESULTAT = "TRUE";
                                loReturn.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loReponse.Add(loReturn);
                            }
                        }
                        else
                        {
                            // An item whose query returns no rows still adds one entry, GNE0280
                            // with no product field set, so the list keeps a trace of that item.
                            var loReturn = new clsProduits();
                            loReturn.clsResultat = new clsResultat();
                            loReturn.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loReturn.clsResultat.SL_RESULTAT = "FALSE";
                            loReturn.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loReponse.Add(loReturn);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is not true after SetValue; it reports the same
                        // GNE0280 code and message as the empty-table case, so the entry alone
                        // does not tell the two apart.
                        var loReturn = new clsProduits();
                        loReturn.clsResultat = new clsResultat();
                        loReturn.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loReturn.clsResultat.SL_RESULTAT = "FALSE";
                        loReturn.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loReponse.Add(loReturn);
                    }

                }
            }
            catch (SqlException e2)
            {
                // A database error stops the loop; entries already added for earlier items stay in
                // the list, and this FALSE entry goes after them with no SL_CODEMESSAGE set and
                // the exception message as its text.
                var loReturn = new clsProduits();
                loReturn.clsResultat = new clsResultat();
                loReturn.clsResultat.SL_RESULTAT = "FALSE";
                loReturn.clsResultat.SL_MESSAGE = e2.Message;
                loReponse.Add(loReturn);
            }
            catch (Exception e)
            {
                // Any other exception, including a missing column or table, is handled the same
                // way as the SqlException case.
                var loReturn = new clsProduits();
                loReturn.clsResultat = new clsResultat();
                loReturn.clsResultat.SL_RESULTAT = "FALSE";
                loReturn.clsResultat.SL_MESSAGE = e.Message;
                loReponse.Add(loReturn);
            }
            finally
            {
                // Runs after both the normal and the catch paths; the argument is the negation of
                // OR_BOOLEEN as last set, so it follows the outcome of the last item that reached
                // SetValue.
                clsDonnee.pvgTerminerTransaction(!loRetour.OR_BOOLEEN);
            }
            // The same list holds both data and status entries; an empty input list returns an
            // empty list.
            return loReponse;
        }
		
		/// <summary>
		/// Same checks, transaction handling and row mapping as pvgListeProduit; only the query
		/// differs, going through pvgChargerDansDataSetSelonTypeProduit with each item's OE_PARAM.
		/// </summary>
		public List<clsProduits> pvgListeProduitSelonTypeProduit(List<clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour loRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi locObjetEnvoi = new BOJ.clsObjetEnvoi();
            locObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            locObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = locObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = locObjetEnvoi.OE_X;

            var loReponse = new List<clsProduits>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (clsObjetEnvoiListe item in Objets)
            {
                // Same all-or-nothing check as in pvgListeProduit: a failing item returns its
                // single error entry with no partial results and no transaction.
                if (item.clsObjetEnvoi == null) { var loReturn = new clsProduits(); loReturn.clsResultat = new clsResultat(); loReturn.clsResultat.SL_CODEMESSAGE = "GNE0001"; loReturn.clsResultat.SL_RESULTAT = "FALSE"; loReturn.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; loReponse.Add(loReturn); return loReponse; }
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION)) { var loReturn = new clsProduits(); loReturn.clsResultat = new clsResultat(); loReturn.clsResultat.SL_CODEMESSAGE = "GNE0001"; loReturn.clsResultat.SL_RESULTAT = "FALSE"; loReturn.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; loReponse.Add(loReturn); return loReponse; }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    locObjetEnvoi = new BOJ.clsObjetEnvoi();

                    var loBLLTbProduit = new clsProduitsWSBLL();
                    locObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The only line that differs from pvgListeProduit; the rows are then mapped
                    // with the same six columns.
                    loRetour.SetValue(true, loBLLTbProduit.pvgChargerDansDataSetSelonTypeProduit(clsDonnee, locObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loRetour.OR_BOOLEEN == true)
                    {
                        if (loRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow loLigne in loRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var loReturn = new clsProduits();
                                loReturn.clsResultat = new clsResultat();
                                loReturn.PR_CODEPRODUIT = loLigne["PR_CODEPRODUIT"].ToString();
                                loReturn.TP_CODETYPEPRODUIT = loLigne["TP_CODETYPEPRODUIT"].ToString();
                                loReturn.AG_CODEAGENT = loLigne["AG_CODEAGENT"].ToString();
                                loReturn.PR_LIBELLEPRODUIT = loLigne["PR_LIBELLEPRODUIT"].ToString();
								loReturn.PR_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(loLigne["PR_DATESAISIE"].ToString());
								loReturn.PR_DATECLOTURE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(loLigne["PR_DATECLOTURE"].ToString());
                                loReturn.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loReturn.clsResultat.SL_RESULTAT = "TRUE";
                                loReturn.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loReponse.Add(loReturn);
                            }
                        }
                        else
                        {
                            var loReturn = new clsProduits();
                            loReturn.clsResultat = new clsResultat();
                            loReturn.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loReturn.clsResultat.SL_RESULTAT = "FALSE";
                            loReturn.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loReponse.Add(loReturn);
                        }
                    }
                    else
                    {
                        var loReturn = new clsProduits();
                        loReturn.clsResultat = new clsResultat();
                        loReturn.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loReturn.clsResultat.SL_RESULTAT = "FALSE";
                        loReturn.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loReponse.Add(loReturn);
                    }

                }
            }
            catch (SqlException e2)
            {
                // As in pvgListeProduit, entries added for earlier items are kept and this FALSE
                // entry is appended after them.
                var loReturn = new clsProduits();
                loReturn.clsResultat = new clsResultat();
                loReturn.clsResultat.SL_RESULTAT = "FALSE";
                loReturn.clsResultat.SL_MESSAGE = e2.Message;
                loReponse.Add(loReturn);
            }
            catch (Exception e)
            {
                var loReturn = new clsProduits();
                loReturn.clsResultat = new clsResultat();
                loReturn.clsResultat.SL_RESULTAT = "FALSE";
                loReturn.clsResultat.SL_MESSAGE = e.Message;
                loReponse.Add(loReturn);
            }
            finally
            {
                // Closes the batch transaction, using the same negated-flag rule as
                // pvgListeProduit.
                clsDonnee.pvgTerminerTransaction(!loRetour.OR_BOOLEEN);
            }
            return loReponse;
        }
		
		/// <summary>
		/// Same flow as pvgListeProduit, but each row yields an entry with only PR_CODEPRODUIT and
		/// PR_LIBELLEPRODUIT set, and the query goes through pvgChargerDansDataSetPourCombo.
		/// </summary>
		public List<clsProduits> pvgListeProduitCombo(List<clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour loRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi locObjetEnvoi = new BOJ.clsObjetEnvoi();
            locObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            locObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = locObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = locObjetEnvoi.OE_X;

            var loReponse = new List<clsProduits>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (clsObjetEnvoiListe item in Objets)
            {
                // A failing item here also ends the call at once with its single GNE0001 entry and
                // opens no transaction.
                if (item.clsObjetEnvoi == null) { var loReturn = new clsProduits(); loReturn.clsResultat = new clsResultat(); loReturn.clsResultat.SL_CODEMESSAGE = "GNE0001"; loReturn.clsResultat.SL_RESULTAT = "FALSE"; loReturn.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; loReponse.Add(loReturn); return loReponse; }
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION)) { var loReturn = new clsProduits(); loReturn.clsResultat = new clsResultat(); loReturn.clsResultat.SL_CODEMESSAGE = "GNE0001"; loReturn.clsResultat.SL_RESULTAT = "FALSE"; loReturn.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; loReponse.Add(loReturn); return loReponse; }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    locObjetEnvoi = new BOJ.clsObjetEnvoi();

                    var loBLLTbProduit = new clsProduitsWSBLL();
                    locObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    loRetour.SetValue(true, loBLLTbProduit.pvgChargerDansDataSetPourCombo(clsDonnee, locObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loRetour.OR_BOOLEEN == true)
                    {
                        if (loRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow loLigne in loRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var loReturn = new clsProduits();
                                loReturn.clsResultat = new clsResultat();
                                // Only these two columns are read, so a result table without the
                                // date, type or agent columns maps without error; the entry's
                                // other fields stay unset.
                                loReturn.PR_CODEPRODUIT = loLigne["PR_CODEPRODUIT"].ToString();
                                loReturn.PR_LIBELLEPRODUIT = loLigne["PR_LIBELLEPRODUIT"].ToString();
                                loReturn.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loReturn.clsResultat.SL_RESULTAT = "TRUE";
                                loReturn.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loReponse.Add(loReturn);
                            }
                        }
                        else
                        {
                            var loReturn = new clsProduits();
                            loReturn.clsResultat = new clsResultat();
                            loReturn.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loReturn.clsResultat.SL_RESULTAT = "FALSE";
                            loReturn.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loReponse.Add(loReturn);
                        }
                    }
                    else
                    {
                        var loReturn = new clsProduits();
                        loReturn.clsResultat = new clsResultat();
                        loReturn.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loReturn.clsResultat.SL_RESULTAT = "FALSE";
                        loReturn.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loReponse.Add(loReturn);
                    }

                }
            }
            catch (SqlException e2)
            {
                var loReturn = new clsProduits();
                loReturn.clsResultat = new clsResultat();
                loReturn.clsResultat.SL_RESULTAT = "FALSE";
                loReturn.clsResultat.SL_MESSAGE = e2.Message;
                // Same handling as the other operations: earlier entries stay, and the database
                // message is appended with no code.
                loReponse.Add(loReturn);
            }
            catch (Exception e)
            {
                var loReturn = new clsProduits();
                loReturn.clsResultat = new clsResultat();
                loReturn.clsResultat.SL_RESULTAT = "FALSE";
                loReturn.clsResultat.SL_MESSAGE = e.Message;
                loReponse.Add(loReturn);
            }
            finally
            {
                // Closes the transaction opened for the batch, with the argument taken from
                // OR_BOOLEEN as the loop or an exception left it.
                clsDonnee.pvgTerminerTransaction(!loRetour.OR_BOOLEEN);
            }
            return loReponse;
        }		
    }
}
