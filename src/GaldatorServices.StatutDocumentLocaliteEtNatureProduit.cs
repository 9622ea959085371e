/*
 * Reads and writes document status, locality and product nature records through web service
 * methods. Each method takes a list of request items and answers with response objects whose
 * clsResultat holds a message code, a "TRUE"/"FALSE" flag and a French message. Every method
 * follows the same path: it copies the OE_D and OE_X app settings onto the shared clsDonnee and
 * sets the thread culture to fr-FR. It then validates all items in a first pass, which returns a
 * single GNE0001 error at the first failure, and opens one transaction around a second pass that
 * calls the matching WSBLL class for each item. The list methods turn the rows of the first
 * returned table into responses, while the two Maj methods build BOJ objects from the DTO fields
 * and return only the first response.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.WSBLL;
using Galdator.DTO.Common;
using Galdator.WSTOOLS;
using clsParstatutdocuments = Galdator.DTO.clsParstatutdocuments;
using clsParlocalite = Galdator.DTO.clsParlocalite;
using clsParnatureproduit = Galdator.DTO.clsParnatureproduit;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;
using clsResultat = Galdator.DTO.Common.clsResultat;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Returns code and label pairs for document statuses, one response per row, across all
        /// request items in request order. Failures are reported as entries in the list rather than
        /// thrown. The exception is a null Objets, which throws at the first foreach before any try
        /// is entered.
        /// </summary>
        public List<clsParstatutdocuments> pvgListeStatutDocumentCombo(List<clsObjetEnvoiListe> Objets)
        {
            // This object is shared by all items, and the finally block reads its OR_BOOLEEN, so
            // how the transaction ends depends on the outcome of the last item processed.
            var pclsObjetRetour = new clsObjetRetour();
            var pclsObjetEnvoi = new clsObjetEnvoi();
            // Both settings are read from the application configuration on every call and copied
            // onto clsDonnee, which the transaction and data calls below use; a missing key yields
            // null.
            pclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = pclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = pclsObjetEnvoi.OE_X;
            var v_List = new List<clsParstatutdocuments>();
            // Setting fr-FR on the current thread makes the later ToString calls on DataRow values
            // format numbers and dates the French way, so a decimal 1234.5 becomes "1234,5". The
            // culture stays on the thread after the method returns.
            var vCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCultureInfo;
            // First pass: every item is checked before any transaction starts, so one invalid item
            // anywhere in the list stops the whole request and nothing is loaded. The returned
            // list then holds just that one GNE0001 entry.
            foreach (var v_item in Objets)
            {
                if (v_item.clsObjetEnvoi == null)
                {
                    var v_Reponse = new clsParstatutdocuments();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    v_List.Add(v_Reponse);
                    return v_List;
                }
                // IsNullOrEmpty treats both null and "" as missing, but a value made only of
                // spaces passes.
                if (string.IsNullOrEmpty(v_item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var v_Reponse = new clsParstatutdocuments();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    v_List.Add(v_Reponse);
                    return v_List;
                }                
            }
            // Second pass, reached only when every item passed validation.
            try
            {
                // The transaction is started inside the try, so an exception from
                // pvgDemarrerTransaction itself becomes an error entry, and the finally still
                // calls pvgTerminerTransaction.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var v_item in Objets)
                {
                    pclsObjetEnvoi = new clsObjetEnvoi();
                    var pclsParstatutdocumentsWSBLL = new clsParstatutdocumentsWSBLL();
                    // Only OE_PARAM is copied from the item; it is not validated and is passed to
                    // the load call as it is, null included.
                    pclsObjetEnvoi.OE_PARAM = v_item.OE_PARAM;
                    // The load result goes through SetValue, and the code then reads OR_BOOLEEN
                    // and OR_DATASET from the same object, so each iteration overwrites what the
                    // previous item left there.
                    pclsObjetRetour.SetValue(true, pclsParstatutdocumentsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, pclsObjetEnvoi), "Opération effectuée avec succès !!!");              
                    if (pclsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the data set is read; any further tables are
                        // ignored.
                        if (pclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one SUCCESS entry. For example, two items returning
                            // 3 rows and then 0 rows produce 4 entries: three SUCCESS followed by
                            // one GNE0280.
                            foreach (DataRow v_row in pclsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var v_Reponse = new clsParstatutdocuments();
                                v_Reponse.clsResultat = new clsResultat();
                                // Column names must match the result set exactly. A missing column
                                // throws ArgumentException, which the general catch turns into a
                                // FALSE entry after the rows already added. A DBNull value becomes
                                // "".
                                v_Reponse.ST_CODESTATUTDOCUMENT = v_row["ST_CODESTATUTDOCUMENT"].ToString();
                                v_Reponse.ST_LIBELLESTATUTDOCUMENT = v_row["ST_LIBELLESTATUTDOCUMENT"].ToString();

                                v_Reponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                v_Reponse.clsResultat.SL_RESULTAT = "TRUE";
                                v_Reponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                v_List.Add(v_Reponse);
                            }
                        }
                        else
                        {
                            // An empty first table still adds one GNE0280 entry for this item, so
                            // every item that gets this far contributes at least one entry to the
                            // list.
                            var v_Reponse = new clsParstatutdocuments();
                            v_Reponse.clsResultat = new clsResultat();
                            v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                            v_Reponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            v_List.Add(v_Reponse);
                        }

                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 code and message as
                        // an empty table, so the caller cannot tell the two cases apart from the
                        // entry.
                        var v_Reponse = new clsParstatutdocuments();
                        v_Reponse.clsResultat = new clsResultat();
                        v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                        v_Reponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        v_List.Add(v_Reponse);
                    }
                }
                
            }
            catch (SqlException ex)
            {
                // Database errors append a FALSE entry holding the exception message and no
                // SL_CODEMESSAGE. It comes after the entries already built for earlier items,
                // which are kept, and the remaining items are not processed.
                var v_Reponse = new clsParstatutdocuments();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing column, is reported exactly like a
                // SqlException.
                var v_Reponse = new clsParstatutdocuments();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!pclsObjetRetour.OR_BOOLEEN);
            }

            // Holds the concatenated entries of all items, plus a trailing error entry if an
            // exception occurred; an empty Objets gives an empty list.
            return v_List;
        }

           /// <summary>
           /// Writes locality records, one per request item, inside a single transaction and
           /// returns only the first response. Which fields are required depends on each item's
           /// TYPEOPERATION.
           /// </summary>
           public clsParlocalite pvgMajLocalite(List<clsParlocalite> Objets)
        {
            var pclsObjetRetour = new clsObjetRetour();
            var pclsObjetEnvoi = new clsObjetEnvoi();
            pclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = pclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = pclsObjetEnvoi.OE_X;
            // Collects the responses, but the method returns only the first element, or null when
            // the list is empty, so the entries of later items are built but not handed back.
            var v_List = new List<clsParlocalite>();
            var vCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCultureInfo;
            // Every item is validated before the transaction starts, and the first failure returns
            // one GNE0001 response with nothing written, even when earlier items were valid.
            foreach (var v_item in Objets)
            {
                if (v_item.clsObjetEnvoi == null)
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
                if (string.IsNullOrEmpty(v_item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }                
                // TYPEOPERATION decides which fields are required: "0" needs ET_CODEETABLISSEMENT
                // and LO_LIBELLELOCALITE, "1" needs all three fields, and "2" needs only
                // LO_CODELOCALITE. Any other non-empty value passes every check here and reaches
                // pvgMiseajour unchanged.
                if (string.IsNullOrEmpty(v_item.LO_CODELOCALITE) && (v_item.clsObjetEnvoi.TYPEOPERATION == "1" || v_item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LO_CODELOCALITE";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
                // Example: an item with TYPEOPERATION "0", LO_CODELOCALITE "" and
                // ET_CODEETABLISSEMENT "" passes the code check above, which applies only to "1"
                // and "2", and stops here with the ET_CODEETABLISSEMENT message.
                if (string.IsNullOrEmpty(v_item.ET_CODEETABLISSEMENT) && (v_item.clsObjetEnvoi.TYPEOPERATION == "0" || v_item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
                // This check runs after the establishment check, so an item missing both fields
                // reports only the establishment message.
                if (string.IsNullOrEmpty(v_item.LO_LIBELLELOCALITE) && (v_item.clsObjetEnvoi.TYPEOPERATION == "0" || v_item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LO_LIBELLELOCALITE";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
            }
            try
            {
                // One transaction covers every item, so the catch blocks below report a single
                // failure for the whole batch.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var v_item in Objets)
                {
                    pclsObjetEnvoi = new clsObjetEnvoi();
                    var pclsParlocaliteWSBLL = new clsParlocaliteWSBLL();
                    // The write goes through the BOJ type rather than the DTO received. Only the
                    // three locality fields and TYPEOPERATION are copied across, so no other DTO
                    // field reaches pvgMiseajour.
                    var pclsParlocalite = new Galdator.BOJ.clsParlocalite();

                    pclsParlocalite.LO_CODELOCALITE = v_item.LO_CODELOCALITE;
                    pclsParlocalite.ET_CODEETABLISSEMENT = v_item.ET_CODEETABLISSEMENT;
                    pclsParlocalite.LO_LIBELLELOCALITE = v_item.LO_LIBELLELOCALITE;
                    pclsParlocalite.TYPEOPERATION = v_item.clsObjetEnvoi.TYPEOPERATION;

                    // pvgMiseajour receives the shared clsDonnee, the BOJ object and the new send
                    // object; its result is stored through SetValue and then read back as
                    // OR_BOOLEEN.
                    pclsObjetRetour.SetValue(true, pclsParlocaliteWSBLL.pvgMiseajour(clsDonnee, pclsParlocalite, pclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only a true flag adds an entry; when an item's flag is false, no entry is
                    // added and the loop moves on to the next item.
                    if (pclsObjetRetour.OR_BOOLEEN)
                    {
                        var v_Reponse = new clsParlocalite();
                        v_Reponse.clsResultat = new clsResultat();

                        v_Reponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        v_Reponse.clsResultat.SL_RESULTAT = "TRUE";
                        v_Reponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        v_List.Add(v_Reponse);
                        
                    }
                }

            }
            catch (SqlException ex)
            {
                // Forcing the flag to false means the finally block passes true to
                // pvgTerminerTransaction, whatever the last item reported.
                pclsObjetRetour.OR_BOOLEEN = false;
                v_List.Clear();
                // The entries of earlier items, rolled back, were cleared above, so the caller
                // receives this error at index 0.
                var v_Reponse = new clsParlocalite();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            catch (Exception ex)
            {
                // Non-SQL exceptions are handled the same way: the flag is forced to false, the
                // earlier entries are discarded, and one FALSE entry with the exception message
                // and no SL_CODEMESSAGE is left.
                pclsObjetRetour.OR_BOOLEEN = false;
                v_List.Clear();
                var v_Reponse = new clsParlocalite();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!pclsObjetRetour.OR_BOOLEEN);
            }

            // Null is returned when no entry was added, for example with an empty Objets or when
            // every item's write reported false. Three successful items give three SUCCESS
            // entries, and the caller receives the first.
            return v_List.Count > 0 ? v_List[0] : null;
        }


        /// <summary>
        /// Lists localities with code, establishment and label for each row returned by
        /// pvgChargerDansDataSet, flattened across all items in request order. Validation, the
        /// transaction and error entries behave as in pvgListeStatutDocumentCombo.
        /// </summary>
        public List<clsParlocalite> pvgListeLocalite(List<clsObjetEnvoiListe> Objets)
        {
            var pclsObjetRetour = new clsObjetRetour();
            var pclsObjetEnvoi = new clsObjetEnvoi();
            pclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = pclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = pclsObjetEnvoi.OE_X;
            var v_List = new List<clsParlocalite>();
            var vCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCultureInfo;
            // Only clsObjetEnvoi and its TYPEOPERATION are checked here; the item's OE_PARAM is
            // passed through without any check.
            foreach (var v_item in Objets)
            {
                if (v_item.clsObjetEnvoi == null)
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    v_List.Add(v_Reponse);
                    return v_List;
                }
                if (string.IsNullOrEmpty(v_item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    v_List.Add(v_Reponse);
                    return v_List;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var v_item in Objets)
                {
                    pclsObjetEnvoi = new clsObjetEnvoi();
                    var pclsParlocaliteWSBLL = new clsParlocaliteWSBLL();
                    pclsObjetEnvoi.OE_PARAM = v_item.OE_PARAM;
                    // This call uses pvgChargerDansDataSet, whose rows are read for three columns
                    // including ET_CODEETABLISSEMENT; the combo variant below reads only two.
                    pclsObjetRetour.SetValue(true, pclsParlocaliteWSBLL.pvgChargerDansDataSet(clsDonnee, pclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (pclsObjetRetour.OR_BOOLEEN)
                    {
                        // As in the other list methods, only the first table counts, and an empty
                        // table yields a single GNE0280 entry for this item.
                        if (pclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow v_row in pclsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var v_Reponse = new clsParlocalite();
                                v_Reponse.clsResultat = new clsResultat();
                                // Each of the three column names must be present in the first
                                // table, or the general catch adds a FALSE entry after the rows
                                // already built.
                                v_Reponse.LO_CODELOCALITE = v_row["LO_CODELOCALITE"].ToString();
                                v_Reponse.ET_CODEETABLISSEMENT = v_row["ET_CODEETABLISSEMENT"].ToString();
                                v_Reponse.LO_LIBELLELOCALITE = v_row["LO_LIBELLELOCALITE"].ToString();

                                v_Reponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                v_Reponse.clsResultat.SL_RESULTAT = "TRUE";
                                v_Reponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                v_List.Add(v_Reponse);
                            }
                        }
                        else
                        {
                            var v_Reponse = new clsParlocalite();
                            v_Reponse.clsResultat = new clsResultat();
                            v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                            v_Reponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            v_List.Add(v_Reponse);
                        }

                    }
                    else
                    {
                        // A false flag gives the same GNE0280 entry as an empty result.
                        var v_Reponse = new clsParlocalite();
                        v_Reponse.clsResultat = new clsResultat();
                        v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                        v_Reponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        v_List.Add(v_Reponse);
                    }
                }
                
            }
            catch (SqlException ex)
            {
                // Earlier entries are kept here, unlike in pvgMajLocalite, which clears them, so
                // the caller sees the partial results followed by this FALSE entry.
                var v_Reponse = new clsParlocalite();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            catch (Exception ex)
            {
                var v_Reponse = new clsParlocalite();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!pclsObjetRetour.OR_BOOLEEN);
            }

            return v_List;
        }
        /// <summary>
        /// Combo variant of pvgListeLocalite. It calls pvgChargerDansDataSetPourCombo and fills
        /// only the code and label, leaving ET_CODEETABLISSEMENT unset on each response.
        /// </summary>
        public List<clsParlocalite> pvgListeLocaliteCombo(List<clsObjetEnvoiListe> Objets)
        {
            var pclsObjetRetour = new clsObjetRetour();
            var pclsObjetEnvoi = new clsObjetEnvoi();
            pclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = pclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = pclsObjetEnvoi.OE_X;
            var v_List = new List<clsParlocalite>();
            var vCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCultureInfo;
            // Same first pass as the other list methods: a null clsObjetEnvoi or an empty
            // TYPEOPERATION on any item returns one GNE0001 entry without opening a transaction.
            foreach (var v_item in Objets)
            {
                if (v_item.clsObjetEnvoi == null)
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    v_List.Add(v_Reponse);
                    return v_List;
                }
                if (string.IsNullOrEmpty(v_item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var v_Reponse = new clsParlocalite();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    v_List.Add(v_Reponse);
                    return v_List;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var v_item in Objets)
                {
                    pclsObjetEnvoi = new clsObjetEnvoi();
                    var pclsParlocaliteWSBLL = new clsParlocaliteWSBLL();
                    pclsObjetEnvoi.OE_PARAM = v_item.OE_PARAM;
                    // The combo load receives only the item's OE_PARAM; its result is read back
                    // through OR_BOOLEEN and OR_DATASET, as in the other list methods.
                    pclsObjetRetour.SetValue(true, pclsParlocaliteWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, pclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (pclsObjetRetour.OR_BOOLEEN)
                    {
                        if (pclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow v_row in pclsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var v_Reponse = new clsParlocalite();
                                v_Reponse.clsResultat = new clsResultat();
                                // Only LO_CODELOCALITE and LO_LIBELLELOCALITE are read, so the
                                // combo result set must contain those two columns; any other
                                // columns are ignored.
                                v_Reponse.LO_CODELOCALITE = v_row["LO_CODELOCALITE"].ToString();
                                v_Reponse.LO_LIBELLELOCALITE = v_row["LO_LIBELLELOCALITE"].ToString();

                                v_Reponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                v_Reponse.clsResultat.SL_RESULTAT = "TRUE";
                                v_Reponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                v_List.Add(v_Reponse);
                            }
                        }
                        else
                        {
                            var v_Reponse = new clsParlocalite();
                            v_Reponse.clsResultat = new clsResultat();
                            v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                            v_Reponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            v_List.Add(v_Reponse);
                        }

                    }
                    else
                    {
                        // A false flag is reported with the same GNE0280 code and message as an
                        // empty table.
                        var v_Reponse = new clsParlocalite();
                        v_Reponse.clsResultat = new clsResultat();
                        v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                        v_Reponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        v_List.Add(v_Reponse);
                    }
                }
                
            }
            catch (SqlException ex)
            {
                // Entries already built are kept, and this FALSE entry, with the exception message
                // and no SL_CODEMESSAGE, is appended after them.
                var v_Reponse = new clsParlocalite();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            catch (Exception ex)
            {
                var v_Reponse = new clsParlocalite();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!pclsObjetRetour.OR_BOOLEEN);
            }

            return v_List;
        }

        /// <summary>
        /// Writes product nature records with the same batch rules as pvgMajLocalite: every item is
        /// validated first, all writes share one transaction, and only the first response is
        /// returned.
        /// </summary>
        public clsParnatureproduit pvgMajNatureProduit(List<clsParnatureproduit> Objets)
        {
            var pclsObjetRetour = new clsObjetRetour();
            var pclsObjetEnvoi = new clsObjetEnvoi();
            pclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = pclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = pclsObjetEnvoi.OE_X;
            var v_List = new List<clsParnatureproduit>();
            var vCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCultureInfo;
            // A failure on any item returns a single GNE0001 response before the transaction
            // opens, so nothing is written for any item.
            foreach (var v_item in Objets)
            {
                if (v_item.clsObjetEnvoi == null)
                {
                    var v_Reponse = new clsParnatureproduit();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
                if (string.IsNullOrEmpty(v_item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var v_Reponse = new clsParnatureproduit();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }                
                // Required fields by TYPEOPERATION: "0" needs the label and NP_ACTIF, "1" needs
                // the code, the label and NP_ACTIF, and "2" needs only the code. The checks run in
                // that order, so an item missing several fields reports only the first one.
                if (string.IsNullOrEmpty(v_item.NP_CODENATUREPRODUIT) && (v_item.clsObjetEnvoi.TYPEOPERATION == "1" || v_item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var v_Reponse = new clsParnatureproduit();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NP_CODENATUREPRODUIT";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
                if (string.IsNullOrEmpty(v_item.NP_LIBELLENATUREPRODUIT) && (v_item.clsObjetEnvoi.TYPEOPERATION == "0" || v_item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var v_Reponse = new clsParnatureproduit();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NP_LIBELLENATUREPRODUIT";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
                // NP_ACTIF is checked only for being non-empty; any non-empty string passes and is
                // copied to the BOJ object as it is.
                if (string.IsNullOrEmpty(v_item.NP_ACTIF) && (v_item.clsObjetEnvoi.TYPEOPERATION == "0" || v_item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var v_Reponse = new clsParnatureproduit();
                    v_Reponse.clsResultat = new clsResultat();
                    v_Reponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                    v_Reponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NP_ACTIF";
                    v_List.Add(v_Reponse);
                    return v_List[0];
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var v_item in Objets)
                {
                    pclsObjetEnvoi = new clsObjetEnvoi();
                    var pclsParnatureproduitWSBLL = new clsParnatureproduitWSBLL();
                    // Only the code, the label, NP_ACTIF and TYPEOPERATION are copied onto the BOJ
                    // object passed to pvgMiseajour.
                    var pclsParnatureproduit = new Galdator.BOJ.clsParnatureproduit();

                    pclsParnatureproduit.NP_CODENATUREPRODUIT = v_item.NP_CODENATUREPRODUIT;
                    pclsParnatureproduit.NP_LIBELLENATUREPRODUIT = v_item.NP_LIBELLENATUREPRODUIT;
                    pclsParnatureproduit.NP_ACTIF = v_item.NP_ACTIF;
                    pclsParnatureproduit.TYPEOPERATION = v_item.clsObjetEnvoi.TYPEOPERATION;

                    // The write result is stored through SetValue and read back as OR_BOOLEEN,
                    // which also decides how the finally block ends the transaction when no
                    // exception occurs.
                    pclsObjetRetour.SetValue(true, pclsParnatureproduitWSBLL.pvgMiseajour(clsDonnee, pclsParnatureproduit, pclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only a true flag adds a SUCCESS entry; when an item's flag is false, no
                    // entry is added.
                    if (pclsObjetRetour.OR_BOOLEEN)
                    {
                        var v_Reponse = new clsParnatureproduit();
                        v_Reponse.clsResultat = new clsResultat();

                        v_Reponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        v_Reponse.clsResultat.SL_RESULTAT = "TRUE";
                        v_Reponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        v_List.Add(v_Reponse);
                        
                    }
                }

            }
            catch (SqlException ex)
            {
                // Clearing the list and forcing the flag to false make a failure on any item
                // report only the exception and end the transaction with true passed to
                // pvgTerminerTransaction.
                pclsObjetRetour.OR_BOOLEEN = false;
                v_List.Clear();
                // The entries of earlier items, rolled back, were cleared above, so the caller
                // receives this error at index 0.
                var v_Reponse = new clsParnatureproduit();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            catch (Exception ex)
            {
                // Non-SQL exceptions clear the list and force the flag the same way, leaving one
                // FALSE entry with the exception message.
                pclsObjetRetour.OR_BOOLEEN = false;
                v_List.Clear();
                var v_Reponse = new clsParnatureproduit();
                v_Reponse.clsResultat = new clsResultat();
                v_Reponse.clsResultat.SL_RESULTAT = "FALSE";
                v_Reponse.clsResultat.SL_MESSAGE = ex.Message;
                v_List.Add(v_Reponse);
            }
            finally
            {
                // Commit or rollback follows the flag from the last SetValue call, or false after
                // a caught error.
                clsDonnee.pvgTerminerTransaction(!pclsObjetRetour.OR_BOOLEEN);
            }

            // An empty Objets, or items whose writes all reported false, give null; otherwise the
            // caller receives the first item's SUCCESS entry or the single error entry left by a
            // catch.
            return v_List.Count > 0 ? v_List[0] : null;
        }	
    }
}
