/*
 * Exposes WCF operations that save and list working days and save collective accounts. Each method
 * copies two app settings onto the shared clsDonnee object and sets the thread culture to fr-FR.
 * It then checks every request item before any database work, returning a GNE0001 error entry for
 * the first missing field. Next it opens a transaction, hands each item to a WSBLL object, and
 * turns each outcome into a clsResultat entry. A finally block ends the transaction, rolling back
 * when clsObjetRetour.OR_BOOLEEN is false at that point.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Galdator.DTO;
using Galdator.WCF;
using Galdator.BOJ;
using System.Configuration;
using System.Threading;
using System.Globalization;
using Galdator.WSTOOLS;
using Galdator.WSBLL;
using Galdator.DTO.Common;
using System.Data.SqlClient;
using System;
using System.Data;
using WEB.WSTOOLS.clsDate;
using clsJourneetravail = Galdator.DTO.clsJourneetravail;
using clsComptecollectif = Galdator.DTO.clsComptecollectif;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
      
        #region PUBLIC
        #region Journeetravail

        /// <summary>
        /// Saves working days. Only one result comes back, objRetour[0]: either the validation
        /// error or the first entry added below, or null for an empty request.
        /// </summary>
        public clsJourneetravail pvgMajJourneeTravail(List<clsJourneetravail> Objets)
        {

            // varObjetRetour lives across the whole loop: each business call overwrites it, and
            // its OR_BOOLEEN after the loop or a catch decides commit or rollback in the finally
            // block.
            var varObjetRetour = new clsObjetRetour();
            var varObjetEnvoi = new clsObjetEnvoi();
            // The two settings are written onto clsDonnee before validation, so they are set on
            // clsDonnee even when the request is rejected below and no transaction opens.
            varObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            varObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = varObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = varObjetEnvoi.OE_X;
            var objRetour = new List<clsJourneetravail>();
            // SYSTEM.GLOBALIZATION
            var varCulture = new CultureInfo("fr-FR");
            // The culture stays set on the thread after the method returns. It governs
            // DateTime.Parse in the processing loop, so a slash-separated date string is read day
            // first.
            Thread.CurrentThread.CurrentCulture = varCulture;
            // First pass: every item is checked before the transaction starts, so one bad item
            // anywhere in the list means nothing is written. An empty list skips both loops and
            // the method returns null.
            foreach (var itemClsJourneetravail in Objets)
            {
                #region VALIDATECHAMPS
                /***************************************************************/
                //SECURITE LES CHAMPS SONT TOUJOURS PRESENT
                /***************************************************************/
                if (itemClsJourneetravail.clsObjetEnvoi == null)
                {
                    // Error entries carry only clsResultat. The method returns at once, so items
                    // after the failing one are not checked.
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour[0];
                }
                // A null or empty TYPEOPERATION is rejected for every item. The checks below only
                // fire for the values "0", "1" or "2", so any other value passes with no field
                // checks.
                if (string.IsNullOrEmpty(itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION))
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour[0];
                }
                // The antenna code is required for types 1 and 2. The date, status and agent
                // checks below apply to types 0 and 1. A type 2 item therefore needs only the
                // antenna code here, but its date is still parsed during processing; a null or
                // empty date there throws and lands in the general catch.
                if (string.IsNullOrEmpty(itemClsJourneetravail.AN_CODEANTENNE) && (itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "1" || itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour[0];
                }
                if (string.IsNullOrEmpty(itemClsJourneetravail.JT_DATEJOURNEETRAVAIL) && (itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "0" || itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! JT_DATEJOURNEETRAVAIL";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour[0];
                }
                if (string.IsNullOrEmpty(itemClsJourneetravail.JT_STATUT) && (itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "0" || itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! JT_STATUT";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour[0];
                }
                if (string.IsNullOrEmpty(itemClsJourneetravail.AG_CODEAGENT) && (itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "0" || itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour[0];
                }
                #endregion
            }
            try
            {
                // The transaction opens only after every item has passed validation. All items are
                // then sent to the business layer inside this one transaction.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var itemClsJourneetravail in Objets)
                {
                    #region TRAITEMENT
                        // A fresh clsObjetEnvoi is made for each item, so the OE_D and OE_X values
                        // set at the top are not on it; only OE_PARAM is filled below.
                        varObjetEnvoi = new clsObjetEnvoi();
                        var varJourneetravailWSBLL = new clsJourneetravailWSBLL();
                        var varJourneetravail = new Galdator.BOJ.clsJourneetravail();
                        varJourneetravail.AN_CODEANTENNE = itemClsJourneetravail.AN_CODEANTENNE;
                        // Parsed under the fr-FR culture set earlier. A string that cannot be
                        // parsed throws FormatException, which the general catch turns into an
                        // error and a rollback.
                        varJourneetravail.JT_DATEJOURNEETRAVAIL = DateTime.Parse(itemClsJourneetravail.JT_DATEJOURNEETRAVAIL);
                        varJourneetravail.JT_STATUT = itemClsJourneetravail.JT_STATUT;
                        varJourneetravail.AG_CODEAGENT = itemClsJourneetravail.AG_CODEAGENT;
                        varJourneetravail.TYPEOPERATION = itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION;
                        // OE_PARAM holds the antenna code and the raw date string as sent by the
                        // client, not the parsed DateTime.
                        varObjetEnvoi.OE_PARAM = new []{ varJourneetravail.AN_CODEANTENNE,itemClsJourneetravail.JT_DATEJOURNEETRAVAIL};
                        // The business call's result goes into varObjetRetour. Its OR_BOOLEEN,
                        // read right after, is treated as this item's outcome.
                        varObjetRetour.SetValue(true, varJourneetravailWSBLL.pvgMiseajour(clsDonnee, varJourneetravail, varObjetEnvoi), "Opération effectuée avec succès !!!");
                        // Only a successful call adds an entry. A failed item adds nothing and the
                        // loop goes on, so the entry returned at the end is the first success, not
                        // necessarily the first item's.
                        if (varObjetRetour.OR_BOOLEEN)
                        {
                            var varClsJourneetravail = new clsJourneetravail();
                            #region OBJETRETOUR
                            varClsJourneetravail.clsResultat = new clsResultat();
                            varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            varClsJourneetravail.clsResultat.SL_RESULTAT = "TRUE";
                            varClsJourneetravail.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            #endregion
                            objRetour.Add(varClsJourneetravail);
                        }
                    
                    #endregion
                }
            }
            catch (SqlException sqlEx)
            {
                // Setting false makes the finally block roll back. Clear drops success entries
                // already gathered, so index 0 is this error; SL_CODEMESSAGE is left unset here.
                varObjetRetour.OR_BOOLEEN = false;
                objRetour.Clear();
                var varClsJourneetravail = new clsJourneetravail();
                varClsJourneetravail.clsResultat = new clsResultat();
                varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                varClsJourneetravail.clsResultat.SL_MESSAGE = sqlEx.Message;
                objRetour.Add(varClsJourneetravail);
            }
            catch (Exception ex)
            {
                // Catches everything else, including the DateTime.Parse failures above, with the
                // same clear-and-rollback handling as the SQL case.
                varObjetRetour.OR_BOOLEEN = false;
                objRetour.Clear();
                var varClsJourneetravail = new clsJourneetravail();
                varClsJourneetravail.clsResultat = new clsResultat();
                varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                varClsJourneetravail.clsResultat.SL_MESSAGE = ex.Message;
                objRetour.Add(varClsJourneetravail);
            }
            finally
            {
                // The flag is the negation of OR_BOOLEEN as last set: the outcome of the last
                // item's business call, or false when a handler above caught an exception, so
                // that the items already saved are rolled back too.
                clsDonnee.pvgTerminerTransaction(!varObjetRetour.OR_BOOLEEN);
            }
           
            // The count is zero when the request was empty or when no item's business call
            // succeeded without an exception being thrown.
            return objRetour.Count > 0 ? objRetour[0] : null;
        }

        /// <summary>
        /// Lists working days. For each filter object, its OE_PARAM goes unchanged to
        /// pvgChargerDansDataSet, and the matching rows from all filters are gathered into one list
        /// in request order.
        /// </summary>
        public List<clsJourneetravail> pvgListeJourneeTravail(List<clsObjetEnvoiListe> Objets)
        {

            // Same setup as the save method: the settings are copied onto clsDonnee, and the
            // outcome holder is reused by every filter's call.
            var varObjetRetour = new clsObjetRetour();
            var varObjetEnvoi = new clsObjetEnvoi();
            varObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            varObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = varObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = varObjetEnvoi.OE_X;
            var objRetour = new List<clsJourneetravail>();
            // SYSTEM.GLOBALIZATION
            var varCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = varCulture;
            // Only clsObjetEnvoi and TYPEOPERATION are checked; OE_PARAM is passed on unchecked. A
            // failure returns a one-entry list instead of a single object.
            foreach (var itemClsJourneetravail in Objets)
            {
                #region VALIDATECHAMPS
                /***************************************************************/
                //SECURITE LES CHAMPS SONT TOUJOURS PRESENT
                /***************************************************************/
                if (itemClsJourneetravail.clsObjetEnvoi == null)
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour;
                }
                if (string.IsNullOrEmpty(itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION))
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour;
                }
                #endregion
            }
            try
            {
                // Reads also run inside a transaction. The finally block's flag comes from the
                // last completed call's OR_BOOLEEN, because the catch handlers here do not reset
                // it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var itemClsJourneetravail in Objets)
                {
                    #region TRAITEMENT
                    varObjetEnvoi = new clsObjetEnvoi();
                    var varJourneetravailWSBLL = new clsJourneetravailWSBLL();
                    varObjetEnvoi.OE_PARAM = itemClsJourneetravail.OE_PARAM;
                    // The returned DataSet is read from varObjetRetour.OR_DATASET once OR_BOOLEEN
                    // is true.
                    varObjetRetour.SetValue(true, varJourneetravailWSBLL.pvgChargerDansDataSet(clsDonnee, varObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (varObjetRetour.OR_BOOLEEN)
                    {
                        // Tables[0] is read without checking that the DataSet holds a table.
                        if (varObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow itemDataRow in varObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var varClsJourneetravail = new clsJourneetravail();
                                #region OBJETRETOUR
                                varClsJourneetravail.clsResultat = new clsResultat();
                                varClsJourneetravail.AN_CODEANTENNE = itemDataRow["AN_CODEANTENNE"].ToString();
                                // The date column goes through the pvgFormaterDate string
                                // extension from WEB.WSTOOLS.clsDate rather than DateTime.Parse.
                                // AG_CODEAGENT is not filled on listed entries.
                                varClsJourneetravail.JT_DATEJOURNEETRAVAIL = itemDataRow["JT_DATEJOURNEETRAVAIL"].ToString().pvgFormaterDate();
                                varClsJourneetravail.JT_STATUT = itemDataRow["JT_STATUT"].ToString();
                                varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                varClsJourneetravail.clsResultat.SL_RESULTAT = "TRUE";
                                varClsJourneetravail.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                #endregion
                                objRetour.Add(varClsJourneetravail);
                            }
                        }
                        else
                        {
                            // A filter with no rows adds one GNE0280 entry, and the loop goes on.
                            // With two filters where the first matches 3 rows and the second none,
                            // the list has 4 entries and the last is FALSE, so callers must check
                            // SL_RESULTAT on each entry.
                            var varClsJourneetravail = new clsJourneetravail();
                            varClsJourneetravail.clsResultat = new clsResultat();
                            varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                            varClsJourneetravail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            objRetour.Add(varClsJourneetravail);
                        }
                    }
                    else
                    {
                        // A failed business call produces the same GNE0280 "not found" entry as an
                        // empty result, so the caller cannot tell the two apart.
                        var varClsJourneetravail = new clsJourneetravail();
                        varClsJourneetravail.clsResultat = new clsResultat();
                        varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                        varClsJourneetravail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        objRetour.Add(varClsJourneetravail);
                    }

                    #endregion
                }
            }
            catch (SqlException sqlEx)
            {
                // Unlike the save methods, the error is appended after any entries already
                // gathered, so the caller may get partial rows followed by a FALSE entry with no
                // SL_CODEMESSAGE.
                var varClsJourneetravail = new clsJourneetravail();
                varClsJourneetravail.clsResultat = new clsResultat();
                varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                varClsJourneetravail.clsResultat.SL_MESSAGE = sqlEx.Message;
                objRetour.Add(varClsJourneetravail);
            }
            catch (Exception ex)
            {
                var varClsJourneetravail = new clsJourneetravail();
                varClsJourneetravail.clsResultat = new clsResultat();
                varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                varClsJourneetravail.clsResultat.SL_MESSAGE = ex.Message;
                objRetour.Add(varClsJourneetravail);
            }
            finally
            {
                // When no exception occurs, a last filter whose call failed passes true here and
                // ends the transaction with a rollback, even if earlier calls succeeded.
                clsDonnee.pvgTerminerTransaction(!varObjetRetour.OR_BOOLEEN);
            }

            // Never null: an empty request gives an empty list, and every other path adds at least
            // one entry.
            return objRetour;
        }
        

        /// <summary>
        /// Same flow as pvgListeJourneeTravail, but it calls pvgChargerDansDataSetPourCombo, and
        /// each entry carries only the date and the status.
        /// </summary>
        public List<clsJourneetravail> pvgListeJourneeTravailCombo(List<clsObjetEnvoiListe> Objets)
        {

            // Setup, validation and transaction handling match pvgListeJourneeTravail; only the
            // business call and the row mapping differ.
            var varObjetRetour = new clsObjetRetour();
            var varObjetEnvoi = new clsObjetEnvoi();
            varObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            varObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = varObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = varObjetEnvoi.OE_X;
            var objRetour = new List<clsJourneetravail>();
            // SYSTEM.GLOBALIZATION
            var varCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = varCulture;
            foreach (var itemClsJourneetravail in Objets)
            {
                #region VALIDATECHAMPS
                /***************************************************************/
                //SECURITE LES CHAMPS SONT TOUJOURS PRESENT
                /***************************************************************/
                if (itemClsJourneetravail.clsObjetEnvoi == null)
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour;
                }
                // As in the other list method, only TYPEOPERATION presence is checked, whatever
                // its value.
                if (string.IsNullOrEmpty(itemClsJourneetravail.clsObjetEnvoi.TYPEOPERATION))
                {
                    var varClsJourneetravail = new clsJourneetravail();
                    varClsJourneetravail.clsResultat = new clsResultat();
                    varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                    varClsJourneetravail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objRetour.Add(varClsJourneetravail);
                    return objRetour;
                }
                #endregion
            }
            try
            {
                // One transaction covers every filter; its end state follows the last completed
                // call's OR_BOOLEEN.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var itemClsJourneetravail in Objets)
                {
                    #region TRAITEMENT
                    varObjetEnvoi = new clsObjetEnvoi();
                    var varJourneetravailWSBLL = new clsJourneetravailWSBLL();
                    // Each filter's OE_PARAM is handed unchanged to the combo query.
                    varObjetEnvoi.OE_PARAM = itemClsJourneetravail.OE_PARAM;
                    varObjetRetour.SetValue(true, varJourneetravailWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, varObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (varObjetRetour.OR_BOOLEEN)
                    {
                        if (varObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow itemDataRow in varObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var varClsJourneetravail = new clsJourneetravail();
                                #region OBJETRETOUR
                                varClsJourneetravail.clsResultat = new clsResultat();
                                // The date column is parsed under fr-FR and rewritten with
                                // ToShortDateString, which for fr-FR gives day/month/year with a
                                // four-digit year. A null column becomes an empty string and makes
                                // the parse throw, ending in the general catch.
                                varClsJourneetravail.JT_DATEJOURNEETRAVAIL = DateTime.Parse(itemDataRow["JT_DATEJOURNEETRAVAIL"].ToString()).ToShortDateString();
                                varClsJourneetravail.JT_STATUT = itemDataRow["JT_STATUT"].ToString();
                                varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                varClsJourneetravail.clsResultat.SL_RESULTAT = "TRUE";
                                varClsJourneetravail.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                #endregion
                                objRetour.Add(varClsJourneetravail);
                            }
                        }
                        else
                        {
                            // Empty result for this filter: one GNE0280 entry, mixed in with other
                            // filters' rows.
                            var varClsJourneetravail = new clsJourneetravail();
                            varClsJourneetravail.clsResultat = new clsResultat();
                            varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                            varClsJourneetravail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            objRetour.Add(varClsJourneetravail);
                        }
                    }
                    else
                    {
                        // A failed call is reported with the same GNE0280 entry as an empty
                        // result.
                        var varClsJourneetravail = new clsJourneetravail();
                        varClsJourneetravail.clsResultat = new clsResultat();
                        varClsJourneetravail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                        varClsJourneetravail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        objRetour.Add(varClsJourneetravail);
                    }

                    #endregion
                }
            }
            catch (SqlException sqlEx)
            {
                // Appended after any rows already added; earlier entries are kept.
                var varClsJourneetravail = new clsJourneetravail();
                varClsJourneetravail.clsResultat = new clsResultat();
                varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                varClsJourneetravail.clsResultat.SL_MESSAGE = sqlEx.Message;
                objRetour.Add(varClsJourneetravail);
            }
            catch (Exception ex)
            {
                var varClsJourneetravail = new clsJourneetravail();
                varClsJourneetravail.clsResultat = new clsResultat();
                varClsJourneetravail.clsResultat.SL_RESULTAT = "FALSE";
                varClsJourneetravail.clsResultat.SL_MESSAGE = ex.Message;
                objRetour.Add(varClsJourneetravail);
            }
            finally
            {
                // A handled exception leaves OR_BOOLEEN as the last call set it, so the flag here
                // does not depend on whether an exception occurred.
                clsDonnee.pvgTerminerTransaction(!varObjetRetour.OR_BOOLEEN);
            }

            return objRetour;
        }

        #endregion Journeetravail
        #region Comptecollectif

        /// <summary>
        /// Saves collective accounts and, like pvgMajJourneeTravail, returns one result: the
        /// validation error or the first entry added, or null for an empty request.
        /// </summary>
        public clsComptecollectif pvgMajCompteCollectif(List<clsComptecollectif> Objets)
        {

            // The outcome holder is shared by all items, and its final OR_BOOLEEN chooses commit
            // or rollback.
            var varObjetRetour = new clsObjetRetour();
            var varObjetEnvoi = new clsObjetEnvoi();
            // The settings are applied to clsDonnee before validation, just as in the working-day
            // save.
            varObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            varObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = varObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = varObjetEnvoi.OE_X;
            var objRetour = new List<clsComptecollectif>();
            // SYSTEM.GLOBALIZATION
            var varCulture = new CultureInfo("fr-FR");
            // The fr-FR culture is set here too, though this method parses no dates itself.
            Thread.CurrentThread.CurrentCulture = varCulture;
            // Every item is validated before the transaction opens; the first missing field
            // returns its error, and nothing is written.
            foreach (var itemClsComptecollectif in Objets)
            {
                #region VALIDATECHAMPS
                /***************************************************************/
                //SECURITE LES CHAMPS SONT TOUJOURS PRESENT
                /***************************************************************/
                if (itemClsComptecollectif.clsObjetEnvoi == null)
                {
                    var varClsComptecollectif = new clsComptecollectif();
                    varClsComptecollectif.clsResultat = new clsResultat();
                    varClsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    varClsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objRetour.Add(varClsComptecollectif);
                    return objRetour[0];
                }
                // An empty TYPEOPERATION is rejected. Only "0", "1" and "2" trigger the field
                // checks below.
                if (string.IsNullOrEmpty(itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION))
                {
                    var varClsComptecollectif = new clsComptecollectif();
                    varClsComptecollectif.clsResultat = new clsResultat();
                    varClsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    varClsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objRetour.Add(varClsComptecollectif);
                    return objRetour[0];
                }
                // The account code is required for types 1 and 2. The establishment, label and
                // number are required for types 0 and 1. So type 0 may arrive without a code, and
                // type 2 needs only the code.
                if (string.IsNullOrEmpty(itemClsComptecollectif.CL_CODECOMPTECOLLECTIF) && (itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "1" || itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var varClsComptecollectif = new clsComptecollectif();
                    varClsComptecollectif.clsResultat = new clsResultat();
                    varClsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    varClsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_CODECOMPTECOLLECTIF";
                    objRetour.Add(varClsComptecollectif);
                    return objRetour[0];
                }
                if (string.IsNullOrEmpty(itemClsComptecollectif.ET_CODEETABLISSEMENT) && (itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "0" || itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var varClsComptecollectif = new clsComptecollectif();
                    varClsComptecollectif.clsResultat = new clsResultat();
                    varClsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    varClsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";
                    objRetour.Add(varClsComptecollectif);
                    return objRetour[0];
                }
                if (string.IsNullOrEmpty(itemClsComptecollectif.CL_LIBELLECOMPTECOLLECTIF) && (itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "0" || itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var varClsComptecollectif = new clsComptecollectif();
                    varClsComptecollectif.clsResultat = new clsResultat();
                    varClsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    varClsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_LIBELLECOMPTECOLLECTIF";
                    objRetour.Add(varClsComptecollectif);
                    return objRetour[0];
                }
                if (string.IsNullOrEmpty(itemClsComptecollectif.CL_NUMEROCOMPTECOLLECTIF) && (itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "0" || itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var varClsComptecollectif = new clsComptecollectif();
                    varClsComptecollectif.clsResultat = new clsResultat();
                    varClsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    varClsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_NUMEROCOMPTECOLLECTIF";
                    objRetour.Add(varClsComptecollectif);
                    return objRetour[0];
                }
                #endregion
            }
            try
            {
                // The transaction opens only after the whole list has passed validation.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var itemClsComptecollectif in Objets)
                {
                    #region TRAITEMENT
                        // A fresh clsObjetEnvoi per item, with no OE_PARAM set, unlike the
                        // working-day save; the business object alone carries the data.
                        varObjetEnvoi = new clsObjetEnvoi();
                        var varComptecollectifWSBLL = new clsComptecollectifWSBLL();
                        var varComptecollectif = new Galdator.BOJ.clsComptecollectif();
                        varComptecollectif.CL_CODECOMPTECOLLECTIF = itemClsComptecollectif.CL_CODECOMPTECOLLECTIF;
                        varComptecollectif.ET_CODEETABLISSEMENT = itemClsComptecollectif.ET_CODEETABLISSEMENT;
                        varComptecollectif.CL_LIBELLECOMPTECOLLECTIF = itemClsComptecollectif.CL_LIBELLECOMPTECOLLECTIF;
                        varComptecollectif.CL_NUMEROCOMPTECOLLECTIF = itemClsComptecollectif.CL_NUMEROCOMPTECOLLECTIF;
                        // TYPEOPERATION is copied onto the business object, so the business layer
                        // receives the operation type with the fields.
                        varComptecollectif.TYPEOPERATION = itemClsComptecollectif.clsObjetEnvoi.TYPEOPERATION;
                        // The call's result is stored in varObjetRetour, and OR_BOOLEEN is read
                        // next as the item's outcome.
                        varObjetRetour.SetValue(true, varComptecollectifWSBLL.pvgMiseajour(clsDonnee, varComptecollectif, varObjetEnvoi), "Opération effectuée avec succès !!!");
                        // A failed item adds no entry and does not stop the loop; the caller
                        // receives the first success or null.
                        if (varObjetRetour.OR_BOOLEEN)
                        {
                            var varClsComptecollectif = new clsComptecollectif();
                            #region OBJETRETOUR
                            varClsComptecollectif.clsResultat = new clsResultat();
                            varClsComptecollectif.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            varClsComptecollectif.clsResultat.SL_RESULTAT = "TRUE";
                            varClsComptecollectif.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            #endregion
                            objRetour.Add(varClsComptecollectif);
                        }
                    
                    #endregion
                }
            }
            catch (SqlException sqlEx)
            {
                // Forces a rollback in the finally block and clears earlier success entries, so
                // the returned entry is this SQL error.
                varObjetRetour.OR_BOOLEEN = false;
                objRetour.Clear();
                var varClsComptecollectif = new clsComptecollectif();
                varClsComptecollectif.clsResultat = new clsResultat();
                varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                varClsComptecollectif.clsResultat.SL_MESSAGE = sqlEx.Message;
                objRetour.Add(varClsComptecollectif);
            }
            catch (Exception ex)
            {
                // Any other exception is handled the same way: the list is cleared, the error is
                // stored and the batch is rolled back.
                varObjetRetour.OR_BOOLEEN = false;
                objRetour.Clear();
                var varClsComptecollectif = new clsComptecollectif();
                varClsComptecollectif.clsResultat = new clsResultat();
                varClsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                varClsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                objRetour.Add(varClsComptecollectif);
            }
            finally
            {
                // The catches set the flag to false, so an exception on any item rolls back the
                // whole batch.
                clsDonnee.pvgTerminerTransaction(!varObjetRetour.OR_BOOLEEN);
            }
           
            // Null when the request was empty or no business call reported success; otherwise the
            // first entry, which is the error after an exception.
            return objRetour.Count > 0 ? objRetour[0] : null;
        }
        #endregion
        #endregion PUBLIC



    }
}
