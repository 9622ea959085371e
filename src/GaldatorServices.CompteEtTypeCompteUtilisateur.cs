/*
 * Four service operations share one flow. Each validates every request item before any database
 * work, starts one transaction on the shared clsDonnee, calls a business object per item, and maps
 * the results into DTOs that each carry a clsResultat status. Three operations load a data set per
 * item and turn every row of its first table into one entry of the returned list:
 * pvgListeCompteComboSelonNatureTiers for clsCompte, and pvgListeTypeCompteUtilisateur and
 * pvgListeTypeCompteUtilisateurCombo for clsPartypecompteutilisateur. pvgMajTypeCompteUtilisateur
 * sends each item to pvgMiseajour and returns a single status object. Once the try block is
 * entered, a finally block ends the transaction with the negation of the last OR_BOOLEEN value.
 */
using Galdator.BOJ;
using Galdator.WSBLL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using Galdator.WSTOOLS;
using Galdator.DTO;
using Galdator.DTO.Common;
using System.Net.Mail;
using System.IO.Compression;
using System.Data.SqlTypes;
using clsCompte = Galdator.DTO.clsCompte;
using clsPartypecompteutilisateur = Galdator.DTO.clsPartypecompteutilisateur;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        ///  Liste Compte Combo Selon Nature Tiers
        /// </summary>
        /// <param name="Objets">List Objet</param>
        /// <returns>Objet retour</returns>
        public List<clsCompte> pvgListeCompteComboSelonNatureTiers(List<clsObjetEnvoiListe> Objets)
        {
            // returnObj is shared across all items, so its OR_BOOLEEN after the loop reflects only
            // the last SetValue call. That value decides the flag passed to pvgTerminerTransaction
            // in the finally block.
            clsObjetRetour returnObj = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            // The two app settings are copied onto clsDonnee before any validation or business
            // call. clsDonnee is used by every later call in this method, so these assignments
            // must come first.
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsCompte> listRet = new List<clsCompte>();
            // Setting the thread culture to fr-FR affects culture-sensitive conversions that run
            // later on this thread, such as the ToString calls on row values below.
            CultureInfo sl_culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = sl_culture;

            // Every item is checked in a first pass before the transaction starts, so one bad item
            // rejects the whole request without any database call. The first failing item stops
            // the check and yields a single-entry list with code GNE0001.
            foreach (clsObjetEnvoiListe objE in Objets)
            {
                #region Verif Champs

                if (objE.clsObjetEnvoi == null)
                {
                    clsCompte objRetourError = new clsCompte();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listRet.Add(objRetourError);
                    return listRet;
                }
                
                // objE.clsObjetEnvoi is known to be non-null here because the check above returns
                // otherwise. IsNullOrEmpty treats both null and "" as missing.
                if (string.IsNullOrEmpty(objE.clsObjetEnvoi.TYPEOPERATION) )
                {
                    clsCompte objRetourError = new clsCompte();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listRet.Add(objRetourError);
                    return listRet;
                }
            }

            #endregion Verif Champs

            try
            {
                // One transaction covers all items. If any item throws, the catch blocks below
                // run, and the remaining items are not processed.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objE in Objets)
                {
                    // A fresh clsObjetEnvoi is built for each item and carries only OE_PARAM. The
                    // OE_D and OE_X values set earlier on the first instance are not copied onto
                    // it.
                    objEnvoi = new clsObjetEnvoi();
                    clsCompteWSBLL objWSBLL = new clsCompteWSBLL();
                    objEnvoi.OE_PARAM = objE.OE_PARAM;
                    // SetValue receives the data set returned by the business layer. The code
                    // below reads OR_BOOLEEN and then OR_DATASET.Tables[0], so the call is
                    // expected to fill both.
                    returnObj.SetValue(true, objWSBLL.pvgChargerDansDataSetPourComboSelonNatureTiers(clsDonnee, objEnvoi), "Opération effectuée avec succès !!!");

                    if (returnObj.OR_BOOLEEN)
                    {
                        // Results from successive items are appended to the same list. For
                        // example, if the first item yields 3 rows and the second yields none, the
                        // list holds 3 SUCCESS entries followed by 1 GNE0280 entry.
                        if (returnObj.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in returnObj.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompte objRetour = new clsCompte();
                                objRetour.clsResultat = new clsResultat();

                                // Columns are read by name, so a renamed column throws and is
                                // turned into an error entry by the generic catch. A DBNull value
                                // becomes an empty string through ToString.
                                objRetour.CO_CODECOMPTE = ligne["CO_CODECOMPTE"].ToString();
                                objRetour.CO_LIBELLECOMPTE = ligne["CO_LIBELLECOMPTE"].ToString();
                                objRetour.CO_NUMEROCOMPTE = ligne["CO_NUMEROCOMPTE"].ToString();

                                objRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listRet.Add(objRetour);
                            }
                        }
                        else
                        {
                            #region Erreur
                            clsCompte objRetourError = new clsCompte();
                            objRetourError.clsResultat = new clsResultat();
                            objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                            objRetourError.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listRet.Add(objRetourError);
                            #endregion Erreur
                        }
                    }
                    else
                    {
                        #region Erreur
                        // A false OR_BOOLEEN yields the same GNE0280 "not found" entry as an empty
                        // table, so callers cannot tell the two cases apart from the code.
                        clsCompte objRetourError = new clsCompte();
                        objRetourError.clsResultat = new clsResultat();
                        objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                        objRetourError.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listRet.Add(objRetourError);
                        #endregion Erreur
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                #region Erreur
                // This error entry is appended after any entries already produced for earlier
                // items, and no SL_CODEMESSAGE is set. Callers must check SL_RESULTAT on each
                // entry instead of only the first.
                clsCompte objRetourError = new clsCompte();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = SqlEx.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            catch (Exception E)
            {
                #region Erreur
                clsCompte objRetourError = new clsCompte();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = E.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            finally
            {
                // The flag is the negation of OR_BOOLEEN as last set. The catch blocks in this
                // method do not change it, so after an exception the flag still reflects the last
                // completed SetValue.
                clsDonnee.pvgTerminerTransaction(!returnObj.OR_BOOLEEN);
            }

            // With an empty input list, both loops are skipped and an empty list is returned.
            return listRet;
        }

        /// <summary>
        ///  Maj Type Compte Utilisateur
        /// </summary>
        /// <param name="Objets">List Objet</param>
        /// <returns>Objet retour</returns>
        public clsPartypecompteutilisateur pvgMajTypeCompteUtilisateur(List<clsPartypecompteutilisateur> Objets)
        {
            // The method works on a list internally but returns only one element. The transaction
            // flag follows the same returnObj.OR_BOOLEEN rule as the list operations.
            clsObjetRetour returnObj = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsPartypecompteutilisateur> listRet = new List<clsPartypecompteutilisateur>();
            CultureInfo sl_culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = sl_culture;

            // Required fields depend on TYPEOPERATION. "1" and "2" require TU_CODETYPEUTILISATEUR,
            // while "0" and "1" require TU_LIBELLETYPEUTILISATEUR and TU_ACTIF. For example, "2"
            // with only a code passes, "0" with a label and TU_ACTIF but no code passes, and any
            // other non-empty value skips these three field checks.
            foreach (clsPartypecompteutilisateur objE in Objets)
            {
                #region Verif Champs

                if (objE.clsObjetEnvoi == null)
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listRet.Add(objRetourError);
                    // Because listRet is still empty before this Add, listRet[0] is the error
                    // entry just created.
                    return listRet[0];
                }
                
                if (string.IsNullOrEmpty(objE.clsObjetEnvoi.TYPEOPERATION) )
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listRet.Add(objRetourError);
                    return listRet[0];
                }
                // The operator precedence is explicit: the field must be empty AND the operation
                // must be "1" or "2" for this error to fire.
                if (string.IsNullOrEmpty(objE.TU_CODETYPEUTILISATEUR) && (objE.clsObjetEnvoi.TYPEOPERATION == "1" || objE.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TU_CODETYPEUTILISATEUR";
                    listRet.Add(objRetourError);
                    return listRet[0];
                }
                if (string.IsNullOrEmpty(objE.TU_LIBELLETYPEUTILISATEUR) && (objE.clsObjetEnvoi.TYPEOPERATION == "0" || objE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TU_LIBELLETYPEUTILISATEUR";
                    listRet.Add(objRetourError);
                    return listRet[0];
                }
                if (string.IsNullOrEmpty(objE.TU_ACTIF) && (objE.clsObjetEnvoi.TYPEOPERATION == "0" || objE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TU_ACTIF";
                    listRet.Add(objRetourError);
                    return listRet[0];
                }
            }

            #endregion Verif Champs

            try
            {
                // All item updates run inside one transaction. Its end is driven by
                // returnObj.OR_BOOLEEN, which the catch blocks force to false.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsPartypecompteutilisateur objE in Objets)
                {

                    objEnvoi = new clsObjetEnvoi();
                    // The unqualified clsPartypecompteutilisateur refers to the DTO type through
                    // the using alias. The business layer takes the BOJ type, so the fields are
                    // copied across one by one.
                    clsPartypecompteutilisateurWSBLL objWSBLL = new clsPartypecompteutilisateurWSBLL();
                    Galdator.BOJ.clsPartypecompteutilisateur objAEnvoyer = new Galdator.BOJ.clsPartypecompteutilisateur();

                    objAEnvoyer.TU_CODETYPEUTILISATEUR = objE.TU_CODETYPEUTILISATEUR;
                    objAEnvoyer.TU_LIBELLETYPEUTILISATEUR = objE.TU_LIBELLETYPEUTILISATEUR;
                    objAEnvoyer.TU_ACTIF = objE.TU_ACTIF;
                    // TYPEOPERATION travels on the BOJ object itself, while the objEnvoi passed
                    // alongside is a fresh instance with no fields set.
                    objAEnvoyer.TYPEOPERATION = objE.clsObjetEnvoi.TYPEOPERATION;
                    // pvgMiseajour runs once per item in input order. A later item sees the
                    // changes made by earlier ones within the same transaction.
                    returnObj.SetValue(true, objWSBLL.pvgMiseajour(clsDonnee, objAEnvoyer, objEnvoi), "Opération effectuée avec succès !!!");


                    // When OR_BOOLEEN is false after the call, nothing is appended for this item.
                    // If every item reports false, the list stays empty and the method returns
                    // null.
                    if (returnObj.OR_BOOLEEN)
                    {
                        clsPartypecompteutilisateur objRetour = new clsPartypecompteutilisateur();
                        objRetour.clsResultat = new clsResultat();
                        objRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objRetour.clsResultat.SL_RESULTAT = "TRUE";
                        objRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listRet.Add(objRetour);

                    }
                }
            }
            catch (SqlException SqlEx)
            {
                #region Erreur
                // Setting OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction. Clearing the list makes the error entry the one
                // returned, instead of a success entry from an earlier item.
                returnObj.OR_BOOLEEN = false;
                listRet.Clear();
                clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = SqlEx.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            catch (Exception E)
            {
                #region Erreur
                returnObj.OR_BOOLEEN = false;
                listRet.Clear();
                clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = E.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            finally
            {
                // After a normal pass, the flag is the negation of the last item's OR_BOOLEEN. For
                // example, if the first item succeeds and the second reports false,
                // pvgTerminerTransaction receives true.
                clsDonnee.pvgTerminerTransaction(!returnObj.OR_BOOLEEN);
            }

            // Only the first entry reaches the caller. With three successful items the caller sees
            // one SUCCESS entry, and an empty input list returns null.
            return listRet.Count > 0 ? listRet[0] : null;
        }

        /// <summary>
        ///  Liste Type Compte Utilisateur
        /// </summary>
        /// <param name="Objets">List Objet</param>
        /// <returns>Objet retour</returns>
        public List<clsPartypecompteutilisateur> pvgListeTypeCompteUtilisateur(List<clsObjetEnvoiListe> Objets)
        {
            // The shape matches pvgListeCompteComboSelonNatureTiers but uses pvgChargerDansDataSet
            // and maps three columns per row, including TU_ACTIF.
            clsObjetRetour returnObj = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsPartypecompteutilisateur> listRet = new List<clsPartypecompteutilisateur>();
            CultureInfo sl_culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = sl_culture;

            // Validation is a full first pass over all items. It stops on the first missing
            // clsObjetEnvoi or empty TYPEOPERATION and returns one GNE0001 entry without opening a
            // transaction.
            foreach (clsObjetEnvoiListe objE in Objets)
            {
                #region Verif Champs

                if (objE.clsObjetEnvoi == null)
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listRet.Add(objRetourError);
                    return listRet;
                }
                
                if (string.IsNullOrEmpty(objE.clsObjetEnvoi.TYPEOPERATION) )
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listRet.Add(objRetourError);
                    return listRet;
                }
            }

            #endregion Verif Champs

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objE in Objets)
                {
                    // Each item gets its own clsObjetEnvoi carrying only its OE_PARAM, and its own
                    // business object instance.
                    objEnvoi = new clsObjetEnvoi();
                    clsPartypecompteutilisateurWSBLL objWSBLL = new clsPartypecompteutilisateurWSBLL();
                    objEnvoi.OE_PARAM = objE.OE_PARAM;
                    returnObj.SetValue(true, objWSBLL.pvgChargerDansDataSet(clsDonnee, objEnvoi), "Opération effectuée avec succès !!!");

                    if (returnObj.OR_BOOLEEN)
                    {
                        // An empty first table produces one GNE0280 entry for that item, and
                        // processing continues with the next item.
                        if (returnObj.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in returnObj.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypecompteutilisateur objRetour = new clsPartypecompteutilisateur();
                                objRetour.clsResultat = new clsResultat();

                                // Columns are read by name, and a missing one throws into the
                                // generic catch. DBNull values become empty strings.
                                objRetour.TU_CODETYPEUTILISATEUR = ligne["TU_CODETYPEUTILISATEUR"].ToString();
                                objRetour.TU_LIBELLETYPEUTILISATEUR = ligne["TU_LIBELLETYPEUTILISATEUR"].ToString();
                                objRetour.TU_ACTIF = ligne["TU_ACTIF"].ToString();

                                objRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listRet.Add(objRetour);
                            }
                        }
                        else
                        {
                            #region Erreur
                            clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                            objRetourError.clsResultat = new clsResultat();
                            objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                            objRetourError.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listRet.Add(objRetourError);
                            #endregion Erreur
                        }
                    }
                    else
                    {
                        #region Erreur
                        clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                        objRetourError.clsResultat = new clsResultat();
                        objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                        objRetourError.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listRet.Add(objRetourError);
                        #endregion Erreur
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                #region Erreur
                // Entries built for earlier items are kept and this error entry is added at the
                // end, with no SL_CODEMESSAGE.
                clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = SqlEx.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            catch (Exception E)
            {
                #region Erreur
                clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = E.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            finally
            {
                // The catch blocks here leave OR_BOOLEEN unchanged, so the flag still comes from
                // the last completed SetValue call.
                clsDonnee.pvgTerminerTransaction(!returnObj.OR_BOOLEEN);
            }

            // The list can mix SUCCESS, GNE0280 and exception entries from different items, in the
            // order they were produced.
            return listRet;
        }


        /// <summary>
        ///  Liste Type Compte Utilisateur Combo
        /// </summary>
        /// <param name="Objets">List Objet</param>
        /// <returns>Objet retour</returns>
        public List<clsPartypecompteutilisateur> pvgListeTypeCompteUtilisateurCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Identical in flow to pvgListeTypeCompteUtilisateur, except that it calls
            // pvgChargerDansDataSetPourCombo and maps only the code and label columns.
            clsObjetRetour returnObj = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsPartypecompteutilisateur> listRet = new List<clsPartypecompteutilisateur>();
            CultureInfo sl_culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = sl_culture;

            // Validation rejects the whole request on the first item lacking clsObjetEnvoi or
            // TYPEOPERATION, before any database call.
            foreach (clsObjetEnvoiListe objE in Objets)
            {
                #region Verif Champs

                if (objE.clsObjetEnvoi == null)
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listRet.Add(objRetourError);
                    return listRet;
                }
                
                if (string.IsNullOrEmpty(objE.clsObjetEnvoi.TYPEOPERATION) )
                {
                    clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                    objRetourError.clsResultat = new clsResultat();
                    objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                    objRetourError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listRet.Add(objRetourError);
                    return listRet;
                }
            }

            #endregion Verif Champs

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objE in Objets)
                {
                    objEnvoi = new clsObjetEnvoi();
                    clsPartypecompteutilisateurWSBLL objWSBLL = new clsPartypecompteutilisateurWSBLL();
                    objEnvoi.OE_PARAM = objE.OE_PARAM;
                    // The per-item data set comes from pvgChargerDansDataSetPourCombo.
                    // OR_DATASET.Tables[0] is read below.
                    returnObj.SetValue(true, objWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objEnvoi), "Opération effectuée avec succès !!!");

                    if (returnObj.OR_BOOLEEN)
                    {
                        if (returnObj.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in returnObj.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypecompteutilisateur objRetour = new clsPartypecompteutilisateur();
                                objRetour.clsResultat = new clsResultat();

                                // Only two columns are read here, so TU_ACTIF stays unset on these
                                // entries. A DBNull value becomes an empty string.
                                objRetour.TU_CODETYPEUTILISATEUR = ligne["TU_CODETYPEUTILISATEUR"].ToString();
                                objRetour.TU_LIBELLETYPEUTILISATEUR = ligne["TU_LIBELLETYPEUTILISATEUR"].ToString();

                                objRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listRet.Add(objRetour);
                            }
                        }
                        else
                        {
                            #region Erreur
                            clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                            objRetourError.clsResultat = new clsResultat();
                            objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                            objRetourError.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listRet.Add(objRetourError);
                            #endregion Erreur
                        }
                    }
                    else
                    {
                        #region Erreur
                        // A false OR_BOOLEEN yields the same GNE0280 entry as an empty table.
                        clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                        objRetourError.clsResultat = new clsResultat();
                        objRetourError.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                        objRetourError.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listRet.Add(objRetourError);
                        #endregion Erreur
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                #region Erreur
                // The error entry is appended after any entries from earlier items and has no
                // SL_CODEMESSAGE.
                clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = SqlEx.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            catch (Exception E)
            {
                #region Erreur
                clsPartypecompteutilisateur objRetourError = new clsPartypecompteutilisateur();
                objRetourError.clsResultat = new clsResultat();
                objRetourError.clsResultat.SL_RESULTAT = "FALSE";
                objRetourError.clsResultat.SL_MESSAGE = E.Message;
                listRet.Add(objRetourError);
                #endregion Erreur
            }
            finally
            {
                // The flag passed is the negation of OR_BOOLEEN as last set by SetValue.
                clsDonnee.pvgTerminerTransaction(!returnObj.OR_BOOLEEN);
            }

            // An empty input list returns an empty list, since neither loop runs.
            return listRet;
        }
    }
}
