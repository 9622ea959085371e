/*
 * Implements four service operations on the partial GaldatorServices class: listing lots, listing
 * lot entries for a combo, listing document types and applying a change to document types. Each
 * one copies the OE_D and OE_X application settings into the shared clsDonnee and sets the fr-FR
 * culture on the current thread. It then checks every request before touching the database, opens
 * a transaction on clsDonnee, calls a WSBLL class once per request and closes the transaction in a
 * finally block. Rows from the first table of the returned DataSet are copied column by column
 * into DTO objects. Each object carries a clsResultat whose SL_RESULTAT is the string "TRUE" or
 * "FALSE" and whose SL_CODEMESSAGE is "SUCCESS", "GNE0001" for a missing input or "GNE0280" for an
 * empty result. Exceptions raised inside the try blocks come back as data, not as thrown errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using clsLot = Galdator.DTO.clsLot;
using clsPartypedocument = Galdator.DTO.clsPartypedocument;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region BIENS_PROSPECTION

        #region LOTS
        /// <summary>
        /// Returns lots matching each request's filters as one flat list, with the rows of every
        /// request appended in request order. Nothing in the result shows which request produced a
        /// given row. If any request fails validation, the list holds only that single error entry
        /// and no database work is done.
        /// </summary>
        public List<clsLot> pvgListeLotVente(List<clsLot> Objets)
        {

            /****
DECLARATION DES VARIABLES
****/
            var boRetour = new clsObjetRetour();
            var boEnvoi = new clsObjetEnvoi();

            // The two settings are stored both on this first envelope and on clsDonnee. The loop
            // below replaces boEnvoi for each request, so the values reach the data layer only
            // through clsDonnee.
            boEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            boEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is shared state of the service class and is written at the start of every
            // operation, before the transaction is opened on it.
            clsDonnee.vogCleCryptage = boEnvoi.OE_D;
            clsDonnee.vogUtilisateur = boEnvoi.OE_X;

            // Collects both validation errors and results. A caller must inspect clsResultat on
            // each entry, because errors and data share the same list type.
            List<clsLot> lstResultat = new List<clsLot>();

            // Set before any DataRow value is turned into a string below, so numbers and dates are
            // formatted with French conventions. For example, a decimal price of 1500.5 becomes
            // "1500,5".
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;


            // Validation pass over all requests before any database call. The first missing field
            // found anywhere returns at once with a single GNE0001 entry whose message names that
            // field. Later requests are not checked, and no transaction is started.
            foreach (var Demande in Objets)
            {
                // Checked first because the TYPEOPERATION, DATEDEBUT and DATEFIN checks below
                // dereference clsObjetEnvoi.
                if (Demande.clsObjetEnvoi == null)
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }

                if (string.IsNullOrEmpty(Demande.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }

                // Agent and antenna codes are mandatory here. The lot number, site, lot type and
                // ilot are not checked and may reach the parameter array as null or empty.
                if (string.IsNullOrEmpty(Demande.AG_CODEAGENT))
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }

                if (string.IsNullOrEmpty(Demande.AN_CODEANTENNE))
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }

                // The dates are only tested for being non-empty. Their format and order are not
                // checked here.
                if (string.IsNullOrEmpty(Demande.clsObjetEnvoi.DATEDEBUT))
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }

                if (string.IsNullOrEmpty(Demande.clsObjetEnvoi.DATEFIN))
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }
            }


            // An empty Objets list passes validation, opens and closes a transaction without any
            // call in between, and returns an empty list.
            try
            {

                clsDonnee.pvgDemarrerTransaction();
                foreach (var Demande in Objets)
                {

                    // A fresh envelope per request keeps one request's OE_PARAM from leaking into
                    // the next.
                    boEnvoi = new clsObjetEnvoi();
                    var bllLot = new clsLotWSBLL();
                    // The nine values are passed by position: antenna, lot number, site, lot type,
                    // ilot, start date, end date, agent, operation type. Reordering this array
                    // changes which value each slot receives.
                    boEnvoi.OE_PARAM = new string[] { Demande.AN_CODEANTENNE, Demande.LT_NUMEROLOT, 
                                                            Demande.SI_CODESITE, Demande.TL_CODETYPELOT,
                                                            Demande.IL_CODEILOT, Demande.clsObjetEnvoi.DATEDEBUT,
                                                            Demande.clsObjetEnvoi.DATEFIN, Demande.AG_CODEAGENT, Demande.clsObjetEnvoi.TYPEOPERATION};
                    // boRetour is reused across requests, so after the loop OR_BOOLEEN reflects
                    // the last SetValue call. That value later drives the finally block.
                    boRetour.SetValue(true, bllLot.pvgChargerDansDataSetLots(clsDonnee, boEnvoi), "Opération effectuée avec succès !!!");

                    if (boRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. An empty table adds one
                        // GNE0280 entry for this request and processing continues with the next
                        // request.
                        if (boRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in boRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var Resultat = new clsLot();
                                Resultat.clsResultat = new clsResultat();
                                // Each column is read by name, so a column missing from the result
                                // raises an exception that the catch blocks below turn into a
                                // FALSE entry. A DBNull value becomes an empty string through
                                // ToString.
                                Resultat.LT_CODELOT = item["LT_CODELOT"].ToString();
                                Resultat.TL_CODETYPELOT = item["TL_CODETYPELOT"].ToString();
                                Resultat.IL_CODEILOT = item["IL_CODEILOT"].ToString();
                                Resultat.AC_CODEACTEUR = item["AC_CODEACTEUR"].ToString();
                                Resultat.AC_NUMEROACTEUR = item["AC_NUMEROACTEUR"].ToString();
                                Resultat.AC_NOMACTEUR = item["AC_NOMACTEUR"].ToString();
                                Resultat.AC_CONTACT = item["AC_CONTACT"].ToString();
                                Resultat.LT_NUMEROLOT = item["LT_NUMEROLOT"].ToString();
                                // Prices, coordinates and area are passed to the caller as
                                // culture-formatted strings, not as numbers.
                                Resultat.LT_PRIXACHATLOT = item["LT_PRIXACHATLOT"].ToString();
                                Resultat.LT_PRIXVENTELOT = item["LT_PRIXVENTELOT"].ToString();
                                Resultat.LT_LONGITUDE = item["LT_LONGITUDE"].ToString();
                                Resultat.LT_LATITUDE = item["LT_LATITUDE"].ToString();
                                Resultat.LT_SUPERFICIELOT = item["LT_SUPERFICIELOT"].ToString();
                                // The raw date is first turned into a string under the fr-FR
                                // culture and then passed to pvgFormaterDate, so the input string
                                // follows French date formatting.
                                Resultat.LT_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(item["LT_DATESAISIE"].ToString());
                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstResultat.Add(Resultat);
                            }
                        }
                        else
                        {
                            // Reached when the first table has no rows. The entry carries no lot
                            // fields, only the GNE0280 status.
                            var Resultat = new clsLot();
                            Resultat.clsResultat = new clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstResultat.Add(Resultat);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue. The same GNE0280 entry
                        // is added as for an empty table, so the caller cannot tell the two cases
                        // apart.
                        var Resultat = new clsLot();
                        Resultat.clsResultat = new clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstResultat.Add(Resultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries added for earlier requests stay in the list, and this error entry is
                // appended after them. Remaining requests are skipped. SL_CODEMESSAGE is left
                // unset, unlike the validation and empty-result entries.
                var Resultat = new clsLot();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                lstResultat.Add(Resultat);
            }
            catch (Exception exc)
            {
                // Handles any other exception in the same way, appending an entry whose message is
                // the exception text.
                var Resultat = new clsLot();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = exc.Message;
                lstResultat.Add(Resultat);
            }
            finally
            {
                // The argument is the negation of the OR_BOOLEEN left by the last SetValue call.
                // The catch blocks in this method leave that flag as it was.
                clsDonnee.pvgTerminerTransaction(!boRetour.OR_BOOLEEN);
            }
            // Returns the combined list. It holds at least one entry per processed request, plus
            // one more if an exception stopped the loop.
            return lstResultat;
        }

        /// <summary>
        /// Combo variant of the lot list. The caller supplies OE_PARAM directly on each request,
        /// and only the lot code and lot type code are returned per row.
        /// </summary>
        public List<clsLot> pvgListeLotCombo(List<clsObjetEnvoiListe> Objets)
        {

            /****
        DECLARATION DES VARIABLES
        ****/
            var boRetour = new clsObjetRetour();
            var boEnvoi = new clsObjetEnvoi();

            boEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            boEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = boEnvoi.OE_D;
            clsDonnee.vogUtilisateur = boEnvoi.OE_X;

            List<clsLot> lstResultat = new List<clsLot>();

            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Only the envelope and TYPEOPERATION are required here. The first request missing
            // either ends the call with a single GNE0001 entry.
            foreach (var Demande in Objets)
            {
                if (Demande.clsObjetEnvoi == null)
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }

                if (string.IsNullOrEmpty(Demande.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsLot();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }
            }


            try
            {

                // The transaction is opened only after every request has passed validation.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Demande in Objets)
                {

                    boEnvoi = new clsObjetEnvoi();
                    var bllLot = new clsLotWSBLL();
                    // OE_PARAM is passed through as received, so its contents and order are
                    // whatever the caller sent. This method does not check them.
                    boEnvoi.OE_PARAM = Demande.OE_PARAM;
                    // Same pattern as in the lot list: the reused boRetour carries the last
                    // result's flag to the finally block.
                    boRetour.SetValue(true, bllLot.pvgChargerDansDataSetPourCombo(clsDonnee, boEnvoi), "Opération effectuée avec succès !!!");

                    if (boRetour.OR_BOOLEEN)
                    {
                        if (boRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in boRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var Resultat = new clsLot();
                                Resultat.clsResultat = new clsResultat();
                                // Only these two columns are read. Other columns in the result are
                                // ignored, but a missing one of these two raises an exception.
                                Resultat.LT_CODELOT = item["LT_CODELOT"].ToString();
                                Resultat.TL_CODETYPELOT = item["TL_CODETYPELOT"].ToString();
                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstResultat.Add(Resultat);
                            }
                        }
                        else
                        {
                            // One GNE0280 entry is added for each request whose first table is
                            // empty.
                            var Resultat = new clsLot();
                            Resultat.clsResultat = new clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstResultat.Add(Resultat);
                        }
                    }
                    else
                    {
                        var Resultat = new clsLot();
                        Resultat.clsResultat = new clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstResultat.Add(Resultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Results from earlier requests are kept, and this entry with the SQL error text
                // is appended after them.
                var Resultat = new clsLot();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                lstResultat.Add(Resultat);
            }
            catch (Exception exc)
            {
                var Resultat = new clsLot();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = exc.Message;
                lstResultat.Add(Resultat);
            }
            finally
            {
                // Called even when the loop was cut short by an exception, so the transaction
                // opened above is always closed on exit.
                clsDonnee.pvgTerminerTransaction(!boRetour.OR_BOOLEEN);
            }
            // An empty request list yields an empty result list.
            return lstResultat;
        }
        #endregion

        #region TYPE DOCUMENT
        /// <summary>
        /// Applies a change to one or more document types inside a single transaction, but returns
        /// only one object. That object is the first entry of the result list, or null when the
        /// list is empty.
        /// </summary>
        public clsPartypedocument pvgMajTypeDocument(List<clsPartypedocument> Objets)
        {

            /****
                DECLARATION DES VARIABLES
            ****/
            var boRetour = new clsObjetRetour();
            var boEnvoi = new clsObjetEnvoi();

            boEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            boEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = boEnvoi.OE_D;
            clsDonnee.vogUtilisateur = boEnvoi.OE_X;

            List<clsPartypedocument> lstResultat = new List<clsPartypedocument>();

            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;


            // Which fields are required depends on TYPEOPERATION. For example, "2" with an empty
            // label passes validation, and "0" with an empty code passes too.
            foreach (var Demande in Objets)
            {
                if (Demande.clsObjetEnvoi == null)
                {
                    var Resultat = new clsPartypedocument();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(Resultat);
                    // Validation errors return the single entry just added, which is also the
                    // first and only item in the list.
                    return lstResultat[0];
                }

                if (string.IsNullOrEmpty(Demande.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsPartypedocument();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(Resultat);
                    return lstResultat[0];
                }

                // The document type code is required only when TYPEOPERATION is "1" or "2".
                if (string.IsNullOrEmpty(Demande.TD_CODETYEDOCUMENT) && (Demande.clsObjetEnvoi.TYPEOPERATION == "1" || Demande.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var Resultat = new clsPartypedocument();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TD_CODETYEDOCUMENT";
                    lstResultat.Add(Resultat);
                    return lstResultat[0];
                }

                // The label is required only when TYPEOPERATION is "0" or "1".
                if (string.IsNullOrEmpty(Demande.TD_LIBELLEDOCUMENT) && (Demande.clsObjetEnvoi.TYPEOPERATION == "0" || Demande.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsPartypedocument();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TD_LIBELLEDOCUMENT";
                    lstResultat.Add(Resultat);
                    return lstResultat[0];
                }

                // The active flag follows the same rule as the label and is required for "0" and
                // "1". Any other TYPEOPERATION value skips the last three checks.
                if (string.IsNullOrEmpty(Demande.TD_ACTIF) && (Demande.clsObjetEnvoi.TYPEOPERATION == "0" || Demande.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsPartypedocument();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TD_ACTIF";
                    lstResultat.Add(Resultat);
                    return lstResultat[0];
                }
            }


            try
            {

                // All requests share this one transaction, which is closed in the finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Demande in Objets)
                {                   

                    boEnvoi = new clsObjetEnvoi();
                    var bllTypeDocument = new clsPartypedocumentWSBLL();
                    // The DTO is copied into the BOJ object expected by the WSBLL layer. Only the
                    // code, label, active flag and operation type are carried over.
                    var Objet = new Galdator.BOJ.clsPartypedocument();
                    Objet.TD_CODETYEDOCUMENT = Demande.TD_CODETYEDOCUMENT;
                    Objet.TD_LIBELLEDOCUMENT = Demande.TD_LIBELLEDOCUMENT;
                    Objet.TD_ACTIF = Demande.TD_ACTIF;                    
                    // The operation type moves from the request envelope onto the business object
                    // itself. The new boEnvoi passed beside it carries no parameters.
                    Objet.TYPEOPERATION = Demande.clsObjetEnvoi.TYPEOPERATION;                        

                    // pvgMiseajour receives the shared clsDonnee, so it runs inside the
                    // transaction opened above.
                    boRetour.SetValue(true, bllTypeDocument.pvgMiseajour(clsDonnee, Objet, boEnvoi), "Opération effectuée avec succès !!!");

                    // A success entry is added only when OR_BOOLEEN is true. Otherwise nothing is
                    // added for this request, which can leave the list empty and make the method
                    // return null.
                    if (boRetour.OR_BOOLEEN)
                    {
                        var Resultat = new clsPartypedocument();
                        Resultat.clsResultat = new clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Resultat.clsResultat.SL_RESULTAT = "TRUE";
                        Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstResultat.Add(Resultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Forcing the flag to false makes the finally block pass true to
                // pvgTerminerTransaction after any exception, whatever the earlier requests
                // returned.
                boRetour.OR_BOOLEEN = false;
                // Success entries from earlier requests are discarded, so the error entry is the
                // first item and is the one returned.
                lstResultat.Clear();
                var Resultat = new clsPartypedocument();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                lstResultat.Add(Resultat);
            }
            catch (Exception exc)
            {
                boRetour.OR_BOOLEEN = false;
                lstResultat.Clear();
                var Resultat = new clsPartypedocument();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = exc.Message;
                lstResultat.Add(Resultat);
            }
            finally
            {
                // On the normal path the argument is the negation of the last request's
                // OR_BOOLEEN. After an exception it is always true, because of the assignments in
                // the catch blocks.
                clsDonnee.pvgTerminerTransaction(!boRetour.OR_BOOLEEN);
            }
            // With several successful requests, only the first success entry is returned. An empty
            // Objets list, or no success at all, returns null.
            return lstResultat.Count > 0 ? lstResultat[0] : null;
        }

        /// <summary>
        /// Lists document types. Each request supplies its own OE_PARAM, and every row becomes an
        /// entry holding the code, the label and the active flag.
        /// </summary>
        public List<clsPartypedocument> pvgListeTypeDocument(List<clsObjetEnvoiListe> Objets)
        {

            /****
        DECLARATION DES VARIABLES
        ****/
            var boRetour = new clsObjetRetour();
            var boEnvoi = new clsObjetEnvoi();

            boEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            boEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = boEnvoi.OE_D;
            clsDonnee.vogUtilisateur = boEnvoi.OE_X;

            List<clsPartypedocument> lstResultat = new List<clsPartypedocument>();

            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // The same two required fields as the lot combo list apply. The first missing one
            // returns a single GNE0001 entry before any database call.
            foreach (var Demande in Objets)
            {
                if (Demande.clsObjetEnvoi == null)
                {
                    var Resultat = new clsPartypedocument();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }

                if (string.IsNullOrEmpty(Demande.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsPartypedocument();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(Resultat);
                    return lstResultat;
                }
            }


            try
            {

                clsDonnee.pvgDemarrerTransaction();
                foreach (var Demande in Objets)
                {

                    boEnvoi = new clsObjetEnvoi();
                    var bllTypeDocument = new clsPartypedocumentWSBLL();
                    // The caller's parameter array is handed to the data layer unchanged.
                    boEnvoi.OE_PARAM = Demande.OE_PARAM;
                    // The reused boRetour keeps only the last request's flag, which the finally
                    // block then reads.
                    boRetour.SetValue(true, bllTypeDocument.pvgChargerDansDataSet(clsDonnee, boEnvoi), "Opération effectuée avec succès !!!");

                    if (boRetour.OR_BOOLEEN)
                    {
                        if (boRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in boRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var Resultat = new clsPartypedocument();
                                Resultat.clsResultat = new clsResultat();
                                // Each value is read by column name and converted with ToString. A
                                // DBNull value becomes an empty string, and TD_ACTIF is returned
                                // as text.
                                Resultat.TD_CODETYEDOCUMENT = item["TD_CODETYEDOCUMENT"].ToString();
                                Resultat.TD_LIBELLEDOCUMENT = item["TD_LIBELLEDOCUMENT"].ToString();
                                Resultat.TD_ACTIF = item["TD_ACTIF"].ToString();
                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstResultat.Add(Resultat);
                            }
                        }
                        else
                        {
                            // An empty first table adds one GNE0280 entry for this request, and
                            // the loop moves on to the next request.
                            var Resultat = new clsPartypedocument();
                            Resultat.clsResultat = new clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstResultat.Add(Resultat);
                        }
                    }
                    else
                    {
                        var Resultat = new clsPartypedocument();
                        Resultat.clsResultat = new clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstResultat.Add(Resultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries already collected are kept, and the error entry is appended after them.
                // No message code is set on it.
                var Resultat = new clsPartypedocument();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                lstResultat.Add(Resultat);
            }
            catch (Exception exc)
            {
                var Resultat = new clsPartypedocument();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = exc.Message;
                lstResultat.Add(Resultat);
            }
            finally
            {
                // The transaction is closed on every exit from the try block, including after an
                // exception.
                clsDonnee.pvgTerminerTransaction(!boRetour.OR_BOOLEEN);
            }
            // The result list may mix data rows, GNE0280 entries and a trailing error entry, in
            // the order the requests were processed.
            return lstResultat;
        }
        #endregion
        #endregion
    }
}
