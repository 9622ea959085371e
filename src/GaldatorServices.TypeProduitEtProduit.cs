/*
 * Validates, saves and lists product types and products, handing each request item to a
 * business-layer class and running the work inside a transaction on the shared clsDonnee object.
 * Every method first copies the OE_D and OE_X application settings onto clsDonnee and sets the
 * thread culture to French. The two update methods check all items before the transaction opens,
 * and stop on the first missing field with a single GNE0001 result. They then send each item to
 * pvgMiseajour and return only one result. The two list methods pass each item's OE_PARAM to a
 * loading method and turn the first table of the returned DataSet into one result per row, or into
 * a GNE0280 entry when it is empty. Exceptions raised inside the transaction come back as FALSE
 * results carrying the exception message, and the finally block ends the transaction with the
 * inverse of the last OR_BOOLEEN.
 */
using Galdator.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Galdator.WSBLL;
using Galdator.BOJ;
using Galdator.DTO.Common;
using System.Globalization;
using System.Threading;
using Galdator.WSTOOLS;
using System.Data.OleDb;
using clsPartypeproduit = Galdator.DTO.clsPartypeproduit;
using clsProduits = Galdator.DTO.clsProduits;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Gestion des Typeproduit
        /// </summary>
        public clsPartypeproduit pvgMajTypeProduit(List<clsPartypeproduit> Objets)
        {
            // myClsObjetRetour holds the outcome of each business-layer call. Its OR_BOOLEEN
            // decides whether a SUCCESS entry is added for an item, and the finally block reads it
            // again to end the transaction.
            clsObjetRetour myClsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi myClsObjetEnvoi = new clsObjetEnvoi();
            // OE_D and OE_X are read from the application configuration and copied onto clsDonnee
            // as vogCleCryptage and vogUtilisateur before any database work, so every later call
            // that receives clsDonnee in this request sees them. AppSettings yields null for a
            // missing key.
            myClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            myClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = myClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = myClsObjetEnvoi.OE_X;
            // ListObj collects the result entries. On a validation failure it holds exactly one
            // entry, which is returned at once as ListObj[0].
            List<clsPartypeproduit> ListObj = new List<clsPartypeproduit>();
            // fr-FR is set on the current thread, so any culture-sensitive parsing or formatting
            // done later on this thread follows French rules.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The first pass validates every item before the transaction is started, so one
            // invalid item anywhere in the list stops the whole batch with no database call.
            // Checking stops at the first failure, and later items are not examined.
            foreach (var item in Objets)
            {
                //Valeurs obligatoires
                if (item.clsObjetEnvoi == null)
                {
                    // Each failure builds a new result with code GNE0001 and FALSE, and its
                    // message names the missing field. ListObj is still empty at this point, so
                    // ListObj[0] is this entry.
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                // TYPEOPERATION must be non-empty. The checks below compare it only with "0", "1"
                // and "2", so any other non-empty value passes validation with no field required.
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                // The type code is required only when TYPEOPERATION is "1" or "2". For "0" it may
                // be empty.
                if (String.IsNullOrEmpty(item.TP_CODETYPEPRODUIT) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TP_CODETYPEPRODUIT";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                // The nature code, label and active flag are required for "0" and "1" but not for
                // "2". For example, an item with TYPEOPERATION "2" and only TP_CODETYPEPRODUIT set
                // passes every check.
                if (String.IsNullOrEmpty(item.NP_CODENATUREPRODUIT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NP_CODENATUREPRODUIT";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                if (String.IsNullOrEmpty(item.TP_LIBELLETYPEPRODUIT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TP_LIBELLETYPEPRODUIT";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                // TP_ACTIF is a string that is tested only for emptiness. Its content is not
                // checked here.
                if (String.IsNullOrEmpty(item.TP_ACTIF) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TP_ACTIF";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

            }
            //Demarrer la transaction
            try
            {
                // The transaction on clsDonnee opens only after every item has passed validation.
                // All items in the loop below run inside this one transaction, which the finally
                // block ends.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // Each item gets a fresh clsObjetEnvoi that carries no OE_D or OE_X.
                    // clsDonnee, which had both values set above, is passed alongside it.
                    myClsObjetEnvoi = new clsObjetEnvoi();
                    clsPartypeproduitWSBLL myClsTypeproduitWSBLL = new clsPartypeproduitWSBLL();
                    // The DTO fields are copied onto the business-object type, together with
                    // TYPEOPERATION from the item's clsObjetEnvoi. Validation has already shown
                    // that clsObjetEnvoi is non-null.
                    Galdator.BOJ.clsPartypeproduit myClsTypeproduit = new Galdator.BOJ.clsPartypeproduit();
                    myClsTypeproduit.TP_CODETYPEPRODUIT = item.TP_CODETYPEPRODUIT;
                    myClsTypeproduit.NP_CODENATUREPRODUIT = item.NP_CODENATUREPRODUIT;
                    myClsTypeproduit.TP_LIBELLETYPEPRODUIT = item.TP_LIBELLETYPEPRODUIT;
                    myClsTypeproduit.TP_ACTIF = item.TP_ACTIF;
                    myClsTypeproduit.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // The value returned by pvgMiseajour is handed to SetValue with true and the
                    // success text. OR_BOOLEEN is read immediately afterwards to decide whether
                    // this item gets a result entry.
                    myClsObjetRetour.SetValue(true, myClsTypeproduitWSBLL.pvgMiseajour(clsDonnee, myClsTypeproduit, myClsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // When OR_BOOLEEN is false, no entry is added for that item and the loop moves
                    // on to the next one. If no item succeeds, ListObj stays empty and the method
                    // returns null. An empty input list also ends with null.
                    if (myClsObjetRetour.OR_BOOLEEN)
                    {
                        clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                        myClsDepartOperation.clsResultat = new clsResultat();
                        myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        myClsDepartOperation.clsResultat.SL_RESULTAT = "TRUE";
                        myClsDepartOperation.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        ListObj.Add(myClsDepartOperation);
                    }
                }
            }
            catch (SqlException e)
            {
                // Forcing OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction, whatever the earlier items returned.
                myClsObjetRetour.OR_BOOLEEN = false;
                // Clearing the list drops the SUCCESS entries of items already processed, so the
                // caller sees only this error entry. That entry has no SL_CODEMESSAGE set.
                ListObj.Clear();
                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            catch (Exception e)
            {
                // Any other exception, for example one raised by the business layer, is handled
                // like SqlException: the flag is forced false, earlier entries are dropped, and
                // the exception message is returned. The SqlException catch comes first because it
                // is the more specific type.
                myClsObjetRetour.OR_BOOLEEN = false;
                ListObj.Clear();
                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            finally
            {
                // Both the success path and the exception paths end the transaction here. The
                // value passed is the inverse of the last OR_BOOLEEN, so the outcome of the final
                // SetValue call decides it, unless a catch has set it to false.
                clsDonnee.pvgTerminerTransaction(!myClsObjetRetour.OR_BOOLEEN);
            }

            // Only the first result is returned, whatever the number of items sent. After an
            // exception that is the FALSE entry, as the catch clears the earlier success entries.
            return ListObj.Count > 0 ? ListObj[0] : null;
        }

        /// <summary>
        /// Returns every product-type row found for each request item, one entry per row,
        /// concatenated in item order. For example, two items where the first loads 3 rows and the
        /// second loads none give 4 entries: 3 SUCCESS rows followed by one GNE0280 entry.
        /// </summary>
        public List<clsPartypeproduit> pvgListeTypeProduit(List<clsObjetEnvoiListe> Objets)
        {

            // The setup matches the update methods: the configuration values are copied onto
            // clsDonnee, a result list is created, and the thread culture is set to fr-FR.
            clsObjetRetour myClsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi myClsObjetEnvoi = new clsObjetEnvoi();
            myClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            myClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = myClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = myClsObjetEnvoi.OE_X;
            List<clsPartypeproduit> ListObj = new List<clsPartypeproduit>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Only a non-null clsObjetEnvoi and a non-empty TYPEOPERATION are checked.
            // TYPEOPERATION is not used again in this method, and OE_PARAM is not checked.
            foreach (var item in Objets)
            {
                //Valeurs obligatoires
                if (item.clsObjetEnvoi == null)
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListObj.Add(myClsDepartOperation);
                    // The list goes back holding only the error entry, and no transaction has been
                    // started.
                    return ListObj;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj;
                }
            }

            try
            {
                //Demarrer la transaction
                clsDonnee.pvgDemarrerTransaction();
                // Each item is loaded separately inside the same transaction, and its rows are
                // appended after the rows of the items before it.
                foreach (var item in Objets)
                {
                    // A fresh clsObjetEnvoi carries only this item's OE_PARAM into
                    // pvgChargerDansDataSet.
                    myClsObjetEnvoi = new clsObjetEnvoi();
                    clsPartypeproduitWSBLL myClsTypeproduitWSBLL = new clsPartypeproduitWSBLL();
                    myClsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The DataSet returned by pvgChargerDansDataSet goes through SetValue and is
                    // read back from OR_DATASET. If its Tables collection is empty, Tables[0]
                    // throws, and the general catch turns that into a FALSE entry.
                    myClsObjetRetour.SetValue(true, myClsTypeproduitWSBLL.pvgChargerDansDataSet(clsDonnee, myClsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (myClsObjetRetour.OR_BOOLEEN)
                    {
                        if (myClsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes a SUCCESS entry. ToString on a DBNull column gives
                            // an empty string. A column name missing from the table makes the
                            // indexer throw, which ends the loop in the catch.
                            foreach (DataRow row in myClsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                                myClsDepartOperation.clsResultat = new clsResultat();
                                myClsDepartOperation.TP_CODETYPEPRODUIT = row["TP_CODETYPEPRODUIT"].ToString();
                                myClsDepartOperation.NP_CODENATUREPRODUIT = row["NP_CODENATUREPRODUIT"].ToString();
                                myClsDepartOperation.TP_LIBELLETYPEPRODUIT = row["TP_LIBELLETYPEPRODUIT"].ToString();
                                myClsDepartOperation.TP_ACTIF = row["TP_ACTIF"].ToString();
                                myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                myClsDepartOperation.clsResultat.SL_RESULTAT = "TRUE";
                                myClsDepartOperation.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListObj.Add(myClsDepartOperation);
                            }
                        }
                        else
                        {
                            // An empty first table adds one GNE0280 "nothing found" entry for this
                            // item, and the loop continues with the next item.
                            clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                            myClsDepartOperation.clsResultat = new clsResultat();
                            myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                            myClsDepartOperation.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListObj.Add(myClsDepartOperation);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 entry as an empty
                        // table, so the caller cannot tell the two cases apart from the result.
                        clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                        myClsDepartOperation.clsResultat = new clsResultat();
                        myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                        myClsDepartOperation.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListObj.Add(myClsDepartOperation);
                    }
                }
            }
            catch (SqlException e)
            {
                // Unlike the update methods, this catch neither clears ListObj nor resets
                // OR_BOOLEEN. Rows already added stay, the error entry is appended after them, and
                // the finally block uses whatever value the last SetValue left.
                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            catch (Exception e)
            {
                // Other exceptions, such as a missing column or a missing table, are reported the
                // same way. The entry carries no SL_CODEMESSAGE, only FALSE and the exception
                // message.
                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            finally
            {
                // Even this read-only path runs inside a transaction, and it is ended here on
                // every path through the try.
                clsDonnee.pvgTerminerTransaction(!myClsObjetRetour.OR_BOOLEEN);
            }

            // The result is never null. An empty input list gives an empty list, and a validation
            // failure gives a one-entry list.
            return ListObj;
        }

        /// <summary>
        /// This method follows the same flow as pvgListeTypeProduit, but it calls
        /// pvgChargerDansDataSetPourCombo and fills only the code and label of each entry.
        /// </summary>
        public List<clsPartypeproduit> pvgListeTypeProduitCombo(List<clsObjetEnvoiListe> Objets)
        {

            clsObjetRetour myClsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi myClsObjetEnvoi = new clsObjetEnvoi();
            myClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            myClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = myClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = myClsObjetEnvoi.OE_X;
            List<clsPartypeproduit> ListObj = new List<clsPartypeproduit>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The same two checks apply here. TYPEOPERATION is not used after validation.
            foreach (var item in Objets)
            {
                //Valeurs obligatoires
                if (item.clsObjetEnvoi == null)
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj;
                }
            }

            try
            {
                //Demarrer la transaction
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    // Only this item's OE_PARAM is set on the fresh clsObjetEnvoi sent to the
                    // loading method.
                    myClsObjetEnvoi = new clsObjetEnvoi();
                    clsPartypeproduitWSBLL myClsTypeproduitWSBLL = new clsPartypeproduitWSBLL();
                    myClsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The returned DataSet is read back through OR_DATASET.Tables[0]. A result
                    // without any table throws there and is caught below.
                    myClsObjetRetour.SetValue(true, myClsTypeproduitWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, myClsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (myClsObjetRetour.OR_BOOLEEN)
                    {
                        if (myClsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in myClsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                                myClsDepartOperation.clsResultat = new clsResultat();
                                // Only TP_CODETYPEPRODUIT and TP_LIBELLETYPEPRODUIT are read, so
                                // the returned entries leave NP_CODENATUREPRODUIT and TP_ACTIF
                                // unset. The loaded table needs only these two columns.
                                myClsDepartOperation.TP_CODETYPEPRODUIT = row["TP_CODETYPEPRODUIT"].ToString();
                                myClsDepartOperation.TP_LIBELLETYPEPRODUIT = row["TP_LIBELLETYPEPRODUIT"].ToString();
                                myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                myClsDepartOperation.clsResultat.SL_RESULTAT = "TRUE";
                                myClsDepartOperation.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListObj.Add(myClsDepartOperation);
                            }
                        }
                        else
                        {
                            // An empty first table yields one GNE0280 entry for this item. Entries
                            // for other items still appear in the list.
                            clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                            myClsDepartOperation.clsResultat = new clsResultat();
                            myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                            myClsDepartOperation.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListObj.Add(myClsDepartOperation);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN produces the same GNE0280 entry as an empty table.
                        clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                        myClsDepartOperation.clsResultat = new clsResultat();
                        myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                        myClsDepartOperation.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListObj.Add(myClsDepartOperation);
                    }
                }
            }
            catch (SqlException e)
            {
                // Rows added for earlier items are kept, and the error entry is appended after
                // them. OR_BOOLEEN is not reset here.
                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            catch (Exception e)
            {
                clsPartypeproduit myClsDepartOperation = new clsPartypeproduit();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            finally
            {
                // The transaction is ended with the inverse of the last OR_BOOLEEN, as in the
                // other methods.
                clsDonnee.pvgTerminerTransaction(!myClsObjetRetour.OR_BOOLEEN);
            }

            // An empty input list returns an empty list, never null.
            return ListObj;
        }




         /// <summary>
        /// Gestion des Produits
        /// </summary>
        public clsProduits pvgMajProduit(List<clsProduits> Objets)
        {
            // This method follows the same flow as pvgMajTypeProduit, applied to products, with
            // two dates that arrive as strings and are parsed only inside the transaction.
            clsObjetRetour myClsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi myClsObjetEnvoi = new clsObjetEnvoi();
            myClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            myClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = myClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = myClsObjetEnvoi.OE_X;
            List<clsProduits> ListObj = new List<clsProduits>();
            CultureInfo ci = new CultureInfo("fr-FR");
            // The French culture is set on the request thread before any parsing, because the
            // DateTime.Parse calls below read dates with the current culture. For example,
            // "05/03/2020" is read as 5 March, not 3 May.
            Thread.CurrentThread.CurrentCulture = ci;

            // Every item is validated before any database work. The first missing field returns a
            // single GNE0001 result, and later items are not checked.
            foreach (var item in Objets)
            {
                //Valeurs obligatoires
                if (item.clsObjetEnvoi == null)
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                // The product code is required only when TYPEOPERATION is "1" or "2".
                if (String.IsNullOrEmpty(item.PR_CODEPRODUIT) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PR_CODEPRODUIT";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                // The type code, agent code, label and both dates are required for "0" and "1" but
                // not for "2".
                if (String.IsNullOrEmpty(item.TP_CODETYPEPRODUIT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TP_CODETYPEPRODUIT";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                if (String.IsNullOrEmpty(item.AG_CODEAGENT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                if (String.IsNullOrEmpty(item.PR_LIBELLEPRODUIT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PR_LIBELLEPRODUIT";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                // The dates are only tested for emptiness here. Their format is checked only when
                // DateTime.Parse runs inside the transaction, so a badly formed date comes back as
                // a FALSE entry with the parse error message rather than a GNE0001 one.
                if (String.IsNullOrEmpty(item.PR_DATESAISIE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PR_DATESAISIE";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

                if (String.IsNullOrEmpty(item.PR_DATECLOTURE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsProduits myClsDepartOperation = new clsProduits();
                    myClsDepartOperation.clsResultat = new clsResultat();
                    myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                    myClsDepartOperation.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PR_DATECLOTURE";
                    ListObj.Add(myClsDepartOperation);
                    return ListObj[0];
                }

            }
            //Demarrer la transaction
            try
            {
                // The single transaction for the whole batch opens only after every item has
                // passed validation.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // A fresh clsObjetEnvoi without OE_D or OE_X goes with each item, while
                    // clsDonnee carries the configured values.
                    myClsObjetEnvoi = new clsObjetEnvoi();
                    clsProduitsWSBLL myClsProduitWSBLL = new clsProduitsWSBLL();
                    Galdator.BOJ.clsProduits myClsProduit = new Galdator.BOJ.clsProduits();
                    myClsProduit.PR_CODEPRODUIT = item.PR_CODEPRODUIT;
                    myClsProduit.TP_CODETYPEPRODUIT = item.TP_CODETYPEPRODUIT;
                    myClsProduit.AG_CODEAGENT = item.AG_CODEAGENT;
                    myClsProduit.PR_LIBELLEPRODUIT = item.PR_LIBELLEPRODUIT;
                    // An empty date becomes DateTime.MinValue. That can happen only when
                    // TYPEOPERATION is not "0" or "1", because those values require both dates. As
                    // an example of parsing, "31/12/2020" is accepted under fr-FR, while
                    // "12/31/2020" throws FormatException, which the general catch reports.
                    myClsProduit.PR_DATESAISIE = string.IsNullOrEmpty(item.PR_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(item.PR_DATESAISIE);
                    myClsProduit.PR_DATECLOTURE = string.IsNullOrEmpty(item.PR_DATECLOTURE) ? DateTime.MinValue : DateTime.Parse(item.PR_DATECLOTURE);
                    myClsProduit.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // The business-layer update runs with clsDonnee, inside the transaction opened
                    // above.
                    myClsObjetRetour.SetValue(true, myClsProduitWSBLL.pvgMiseajour(clsDonnee, myClsProduit, myClsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only a true OR_BOOLEEN adds a SUCCESS entry. A false one adds nothing for
                    // that item, and if every item is false the method returns null.
                    if (myClsObjetRetour.OR_BOOLEEN)
                    {
                        clsProduits myClsDepartOperation = new clsProduits();
                        myClsDepartOperation.clsResultat = new clsResultat();
                        myClsDepartOperation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        myClsDepartOperation.clsResultat.SL_RESULTAT = "TRUE";
                        myClsDepartOperation.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        ListObj.Add(myClsDepartOperation);
                    }
                }
            }
            catch (SqlException e)
            {
                // Forcing the flag false makes the finally block pass true to
                // pvgTerminerTransaction. The list is then cleared so that only this error entry
                // remains.
                myClsObjetRetour.OR_BOOLEEN = false;
                ListObj.Clear();
                clsProduits myClsDepartOperation = new clsProduits();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            catch (Exception e)
            {
                // A date parse failure lands here as well. If the third of five items has a bad
                // date, the SUCCESS entries of the first two are dropped, and the remaining items
                // are not sent.
                myClsObjetRetour.OR_BOOLEEN = false;
                ListObj.Clear();
                clsProduits myClsDepartOperation = new clsProduits();
                myClsDepartOperation.clsResultat = new clsResultat();
                myClsDepartOperation.clsResultat.SL_RESULTAT = "FALSE";
                myClsDepartOperation.clsResultat.SL_MESSAGE = e.Message;
                ListObj.Add(myClsDepartOperation);
            }
            finally
            {
                // The transaction is ended once for the whole batch. After any caught exception
                // OR_BOOLEEN is false, so true is passed.
                clsDonnee.pvgTerminerTransaction(!myClsObjetRetour.OR_BOOLEEN);
            }

            // Only the first result in the list goes back to the caller, even when several items
            // were processed. On success that is the first item's SUCCESS entry, and after an
            // exception it is the FALSE entry, the only one left.
            return ListObj.Count > 0 ? ListObj[0] : null;
        }

    }
}
