/*
 * Serves two reference tables, product natures and lot types: the nature operations only list
 * records, while the lot-type operations list records or apply a batch of changes. Every method
 * follows the same path. It copies the OE_D and OE_X settings onto the shared clsDonnee member and
 * sets the thread culture to fr-FR. It validates all input items, then opens one transaction
 * through clsDonnee and calls a WSBLL object once per item. It maps each outcome or DataSet row to
 * a DTO carrying a clsResultat status, and ends the transaction in finally with a flag taken from
 * clsObjetRetour.OR_BOOLEEN. Validation failures and exceptions raised inside the try come back as
 * FALSE entries rather than being thrown.
 */
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.ServiceModel;
using System.Web;
using System.Threading;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web.Hosting;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsResultat = Galdator.DTO.Common.clsResultat;
using clsParnatureproduit = Galdator.DTO.clsParnatureproduit;
using clsPartypelot = Galdator.DTO.clsPartypelot;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region Gestion de nature de produit
        /// <summary>
        /// Lists product natures for every input item and returns one flat list. It holds one
        /// SUCCESS entry per returned row, plus one GNE0280 entry for each item whose query found
        /// no rows. If validation fails, it holds only a single GNE0001 entry. Example: two items
        /// whose queries return 3 rows and 0 rows give 4 entries, three SUCCESS followed by one
        /// GNE0280. An empty Objets list passes validation, runs no query and returns an empty
        /// list.
        /// </summary>
        public List<clsParnatureproduit> pvgListeNatureProduit(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            // The settings are read again on every call and written onto clsDonnee, which all
            // methods here share, so clsDonnee holds whatever the most recent call set.
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsParnatureproduit> liste = new List<clsParnatureproduit>();

            // The culture is set on the current thread and not restored afterwards, so later
            // culture-sensitive formatting and parsing on the same thread, including inside the
            // WSBLL calls below, follows French rules.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Every item is checked before any query runs, so one bad item anywhere in the list
            // stops the whole call. Objets must not be null: this loop sits outside the try, so a
            // null list throws to the caller instead of becoming a result entry.
            foreach (clsObjetEnvoiListe loItem in Objets)
            {
                if (loItem.clsObjetEnvoi == null)
                {
                    clsParnatureproduit res = new clsParnatureproduit();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(res);

                    // The list is still empty before this point, so the caller gets exactly this
                    // one error entry, for the first failing item only.
                    return liste;
                }
                else if (string.IsNullOrEmpty(loItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParnatureproduit res = new clsParnatureproduit();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(res);

                    return liste;
                }
            }

            try
            {
                // The transaction is opened only after validation, so the early returns above
                // never reach the finally block and never end a transaction. If opening it throws,
                // the catch blocks record the message and finally still calls
                // pvgTerminerTransaction.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe loItem in Objets)
                {
                    // A fresh clsObjetEnvoi is built for each item, so the OE_D and OE_X values
                    // from the first object are not carried over; they remain only on clsDonnee.
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsParnatureproduitWSBLL loNatureProduitWSBLL = new clsParnatureproduitWSBLL();

                    // OE_PARAM is the only value the query receives from the item. The
                    // clsObjetEnvoi and TYPEOPERATION checked above are not passed on.
                    loObjetEnvoi.OE_PARAM = loItem.OE_PARAM;

                    loObjetRetour.SetValue(true, loNatureProduitWSBLL.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        // Tables[0] is read without a check, so a result with no table throws.
                        // That ends the loop in the catch blocks, and the entries already added
                        // are kept.
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oLigne in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParnatureproduit res = new clsParnatureproduit();
                                res.clsResultat = new clsResultat();
                                // ToString turns a DBNull column into an empty string. A column
                                // name missing from the result throws and is reported through the
                                // catch blocks.
                                res.NP_CODENATUREPRODUIT = oLigne["NP_CODENATUREPRODUIT"].ToString();
                                res.NP_LIBELLENATUREPRODUIT = oLigne["NP_LIBELLENATUREPRODUIT"].ToString();
                                res.NP_ACTIF = oLigne["NP_ACTIF"].ToString();

                                res.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                res.clsResultat.SL_RESULTAT = "TRUE";
                                res.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                liste.Add(res);
                            }
                        }
                        else
                        {
                            clsParnatureproduit res = new clsParnatureproduit();
                            res.clsResultat = new clsResultat();
                            res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            res.clsResultat.SL_RESULTAT = "FALSE";
                            res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            liste.Add(res);
                        }
                    }
                    else
                    {
                        // This gives the same GNE0280 entry as the empty-table case above, so
                        // callers cannot tell the two apart.
                        clsParnatureproduit res = new clsParnatureproduit();
                        res.clsResultat = new clsResultat();

                        res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        res.clsResultat.SL_RESULTAT = "FALSE";
                        res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        liste.Add(res);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The entries added for earlier items are kept, so the caller can get partial
                // results followed by one FALSE entry with the exception text. No SL_CODEMESSAGE
                // is set here, so SL_RESULTAT is the field to test.
                clsParnatureproduit res = new clsParnatureproduit();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            catch (Exception ex)
            {
                clsParnatureproduit res = new clsParnatureproduit();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            finally
            {
                // These catch blocks leave OR_BOOLEEN untouched, so the flag passed here reflects
                // the last SetValue that completed, or the initial value of clsObjetRetour if none
                // did.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            return liste;
        }
        /// <summary>
        /// Follows the same flow and result shape as pvgListeNatureProduit, but calls
        /// pvgChargerDansDataSetPourCombo. It maps only the code and label, so NP_ACTIF is left
        /// unset on every entry.
        /// </summary>
        public List<clsParnatureproduit> pvgListeNatureProduitCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsParnatureproduit> liste = new List<clsParnatureproduit>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Only clsObjetEnvoi and TYPEOPERATION are required here, and the first failing item
            // returns a one-entry GNE0001 list before any transaction starts.
            foreach (clsObjetEnvoiListe loItem in Objets)
            {
                if (loItem.clsObjetEnvoi == null)
                {
                    clsParnatureproduit res = new clsParnatureproduit();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(res);

                    return liste;
                }
                else if (string.IsNullOrEmpty(loItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParnatureproduit res = new clsParnatureproduit();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(res);

                    return liste;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe loItem in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsParnatureproduitWSBLL loNatureProduitWSBLL = new clsParnatureproduitWSBLL();

                    loObjetEnvoi.OE_PARAM = loItem.OE_PARAM;

                    // The combo query's first table must contain NP_CODENATUREPRODUIT and
                    // NP_LIBELLENATUREPRODUIT. Any other columns it returns are ignored.
                    loObjetRetour.SetValue(true, loNatureProduitWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oLigne in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParnatureproduit res = new clsParnatureproduit();
                                res.clsResultat = new clsResultat();
                                res.NP_CODENATUREPRODUIT = oLigne["NP_CODENATUREPRODUIT"].ToString();
                                res.NP_LIBELLENATUREPRODUIT = oLigne["NP_LIBELLENATUREPRODUIT"].ToString();

                                res.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                res.clsResultat.SL_RESULTAT = "TRUE";
                                res.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                liste.Add(res);
                            }
                        }
                        else
                        {
                            // Each item with no rows adds its own GNE0280 entry, so a batch of
                            // three empty queries returns three identical entries.
                            clsParnatureproduit res = new clsParnatureproduit();
                            res.clsResultat = new clsResultat();
                            res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            res.clsResultat.SL_RESULTAT = "FALSE";
                            res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            liste.Add(res);
                        }
                    }
                    else
                    {
                        clsParnatureproduit res = new clsParnatureproduit();
                        res.clsResultat = new clsResultat();

                        res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        res.clsResultat.SL_RESULTAT = "FALSE";
                        res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        liste.Add(res);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries from items already processed stay ahead of this error entry in the
                // returned list.
                clsParnatureproduit res = new clsParnatureproduit();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            catch (Exception ex)
            {
                clsParnatureproduit res = new clsParnatureproduit();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            finally
            {
                // The flag passed here is the negation of whatever OR_BOOLEEN holds when the loop
                // stops.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            return liste;
        }
        #endregion

        #region Gestion de type de lot
        /// <summary>
        /// Applies lot-type changes for a batch of items inside one transaction and returns a
        /// single status object. The fields required depend on TYPEOPERATION. TL_CODETYPELOT is
        /// required for "1" and "2", and TL_LIBELLETYPELOT and TL_ACTIF for "0" and "1". Any other
        /// non-empty value needs only clsObjetEnvoi and TYPEOPERATION. Example: "2" with only a
        /// code passes, and "0" with an empty code passes.
        /// </summary>
        public clsPartypelot pvgMajTypeLot(List<clsPartypelot> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsPartypelot> liste = new List<clsPartypelot>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // The checks run in the order shown and stop at the first failing rule of the first
            // failing item. An item missing both its label and its active flag reports only
            // TL_LIBELLETYPELOT.
            foreach (clsPartypelot loItem in Objets)
            {
                if (loItem.clsObjetEnvoi == null)
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(res);

                    // The list was empty before this entry was added, so liste[0] is this error.
                    return liste[0];
                }
                else if (string.IsNullOrEmpty(loItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(res);

                    return liste[0];
                }
                else if (string.IsNullOrEmpty(loItem.TL_CODETYPELOT) && (loItem.clsObjetEnvoi.TYPEOPERATION == "1" || loItem.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TL_CODETYPELOT";
                    liste.Add(res);

                    return liste[0];
                }
                else if (string.IsNullOrEmpty(loItem.TL_LIBELLETYPELOT) && (loItem.clsObjetEnvoi.TYPEOPERATION == "0" || loItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TL_LIBELLETYPELOT";
                    liste.Add(res);

                    return liste[0];
                }
                else if (string.IsNullOrEmpty(loItem.TL_ACTIF) && (loItem.clsObjetEnvoi.TYPEOPERATION == "0" || loItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TL_ACTIF";
                    liste.Add(res);

                    return liste[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsPartypelot loItem in Objets)
                {
                    // pvgMiseajour gets a new clsObjetEnvoi with no field set here; the item's own
                    // clsObjetEnvoi supplies only TYPEOPERATION.
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsPartypelotWSBLL loTypeLotWSBLL = new clsPartypelotWSBLL();

                    // The DTO is copied into the BOJ clsPartypelot that pvgMiseajour takes.
                    // TYPEOPERATION moves from the item's clsObjetEnvoi onto the lot object
                    // itself.
                    Galdator.BOJ.clsPartypelot loTypeLot = new Galdator.BOJ.clsPartypelot();
                    loTypeLot.TL_CODETYPELOT = loItem.TL_CODETYPELOT;
                    loTypeLot.TL_LIBELLETYPELOT = loItem.TL_LIBELLETYPELOT;
                    loTypeLot.TL_ACTIF = loItem.TL_ACTIF;
                    loTypeLot.TYPEOPERATION = loItem.clsObjetEnvoi.TYPEOPERATION;

                    // SetValue is always called with true, so OR_BOOLEEN becomes true whenever
                    // pvgMiseajour returns without throwing. Only an exception from pvgMiseajour
                    // moves control to the catch blocks, which set OR_BOOLEEN back to false so
                    // that the whole batch is rolled back.
                    loObjetRetour.SetValue(true, loTypeLotWSBLL.pvgMiseajour(clsDonnee, loTypeLot, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        // One SUCCESS entry is added per item, in input order.
                        clsPartypelot res = new clsPartypelot();
                        res.clsResultat = new clsResultat();

                        res.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        res.clsResultat.SL_RESULTAT = "TRUE";
                        res.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        liste.Add(res);
                    }
                }
            }
            catch (SqlException ex)
            {
                loObjetRetour.OR_BOOLEEN = false;
                liste.Clear();
                // Unlike the GNE0001 validation errors, this entry gets no SL_CODEMESSAGE; only
                // SL_RESULTAT and the exception text are set.
                clsPartypelot res = new clsPartypelot();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            catch (Exception ex)
            {
                loObjetRetour.OR_BOOLEEN = false;
                liste.Clear();
                clsPartypelot res = new clsPartypelot();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            finally
            {
                // The transaction commits only when OR_BOOLEEN is still true, which means every
                // item's pvgMiseajour returned without throwing.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            // Only liste[0] is returned, so with several items the caller sees just the first
            // item's status; later successes are dropped. A batch whose first item succeeded and
            // whose second threw reports the error, because the catch blocks clear the entries
            // of the rolled-back items first. An empty list gets null.
            return liste.Count > 0 ? liste[0] : null;
        }
        /// <summary>
        /// Lists lot types with the same flow and result shape as pvgListeNatureProduit, mapping
        /// the TL_ columns. Example: items whose queries return 2 rows and 0 rows give two SUCCESS
        /// entries and one GNE0280 entry.
        /// </summary>
        public List<clsPartypelot> pvgListeTypeLot(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsPartypelot> liste = new List<clsPartypelot>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // As in the other list methods, only clsObjetEnvoi and a non-empty TYPEOPERATION are
            // checked. The TL_ fields on the input are not required for listing.
            foreach (clsObjetEnvoiListe loItem in Objets)
            {
                if (loItem.clsObjetEnvoi == null)
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(res);

                    return liste;
                }
                else if (string.IsNullOrEmpty(loItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(res);

                    return liste;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe loItem in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsPartypelotWSBLL loTypeLotWSBLL = new clsPartypelotWSBLL();

                    // Only OE_PARAM reaches the query; the validated TYPEOPERATION plays no part
                    // in what is loaded.
                    loObjetEnvoi.OE_PARAM = loItem.OE_PARAM;

                    loObjetRetour.SetValue(true, loTypeLotWSBLL.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oLigne in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypelot res = new clsPartypelot();
                                res.clsResultat = new clsResultat();
                                // The first table must contain TL_CODETYPELOT, TL_LIBELLETYPELOT
                                // and TL_ACTIF. DBNull values become empty strings.
                                res.TL_CODETYPELOT = oLigne["TL_CODETYPELOT"].ToString();
                                res.TL_LIBELLETYPELOT = oLigne["TL_LIBELLETYPELOT"].ToString();
                                res.TL_ACTIF = oLigne["TL_ACTIF"].ToString();

                                res.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                res.clsResultat.SL_RESULTAT = "TRUE";
                                res.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                liste.Add(res);
                            }
                        }
                        else
                        {
                            clsPartypelot res = new clsPartypelot();
                            res.clsResultat = new clsResultat();
                            res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            res.clsResultat.SL_RESULTAT = "FALSE";
                            res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            liste.Add(res);
                        }
                    }
                    else
                    {
                        clsPartypelot res = new clsPartypelot();
                        res.clsResultat = new clsResultat();

                        res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        res.clsResultat.SL_RESULTAT = "FALSE";
                        res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        liste.Add(res);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The rows already mapped for earlier items stay in the list ahead of this FALSE
                // entry.
                clsPartypelot res = new clsPartypelot();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            catch (Exception ex)
            {
                clsPartypelot res = new clsPartypelot();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            finally
            {
                // This ends the transaction opened after validation, using the last OR_BOOLEEN
                // value reached in the loop.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            return liste;
        }
        /// <summary>
        /// Lists lot types for a combo through pvgChargerDansDataSetPourCombo. Only the code and
        /// label are mapped, so TL_ACTIF is left unset on every entry.
        /// </summary>
        public List<clsPartypelot> pvgListeTypeLotCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsPartypelot> liste = new List<clsPartypelot>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // The first item with a null clsObjetEnvoi or an empty TYPEOPERATION ends the call
            // with a one-entry GNE0001 list.
            foreach (clsObjetEnvoiListe loItem in Objets)
            {
                if (loItem.clsObjetEnvoi == null)
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(res);

                    return liste;
                }
                else if (string.IsNullOrEmpty(loItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypelot res = new clsPartypelot();
                    res.clsResultat = new clsResultat();
                    res.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    res.clsResultat.SL_RESULTAT = "FALSE";
                    res.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(res);

                    return liste;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe loItem in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsPartypelotWSBLL loTypeLotWSBLL = new clsPartypelotWSBLL();

                    loObjetEnvoi.OE_PARAM = loItem.OE_PARAM;

                    // Each item runs its own combo query inside the one shared transaction, and
                    // its rows are appended after those of earlier items.
                    loObjetRetour.SetValue(true, loTypeLotWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oLigne in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypelot res = new clsPartypelot();
                                res.clsResultat = new clsResultat();
                                // TL_ACTIF is not read even if the combo result contains it.
                                res.TL_CODETYPELOT = oLigne["TL_CODETYPELOT"].ToString();
                                res.TL_LIBELLETYPELOT = oLigne["TL_LIBELLETYPELOT"].ToString();

                                res.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                res.clsResultat.SL_RESULTAT = "TRUE";
                                res.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                liste.Add(res);
                            }
                        }
                        else
                        {
                            clsPartypelot res = new clsPartypelot();
                            res.clsResultat = new clsResultat();
                            res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            res.clsResultat.SL_RESULTAT = "FALSE";
                            res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            liste.Add(res);
                        }
                    }
                    else
                    {
                        clsPartypelot res = new clsPartypelot();
                        res.clsResultat = new clsResultat();

                        res.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        res.clsResultat.SL_RESULTAT = "FALSE";
                        res.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        liste.Add(res);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A failure partway through keeps the entries already built and appends this FALSE
                // entry with the exception message.
                clsPartypelot res = new clsPartypelot();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            catch (Exception ex)
            {
                clsPartypelot res = new clsPartypelot();
                res.clsResultat = new clsResultat();
                res.clsResultat.SL_RESULTAT = "FALSE";
                res.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(res);
            }
            finally
            {
                // The flag passed here is the negation of OR_BOOLEEN as the loop left it. These
                // catch blocks do not reset it.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            // The returned list may mix SUCCESS rows, GNE0280 entries and a trailing error entry,
            // so callers should check each entry's SL_RESULTAT.
            return liste;
        }
        #endregion
    }
}
