/*
 * Exposes four service operations that each take a list of requests: a combo list of
 * accounting-scheme operation details, a full list and a combo list of site documents, and an
 * add-or-update of site documents. Every operation follows the same path. It copies the OE_D and
 * OE_X settings onto the shared clsDonnee member and switches the thread culture to fr-FR. It then
 * checks every request before any database work and stops at the first bad one. After that it
 * starts a transaction on clsDonnee, calls a WSBLL object once per request, turns the returned
 * rows or outcome into DTOs carrying a clsResultat, and ends the transaction in a finally block.
 * The flag passed when ending the transaction is the negation of OR_BOOLEEN on the single
 * clsObjetRetour shared by the whole call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Web;
using System.Configuration;
using System.Globalization;
using System.Threading;

using Galdator.DTO;
using Galdator.WSTOOLS;
using bol = Galdator.BOJ;
using bus = Galdator.WSBLL;
using Common = Galdator.DTO.Common;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Permet de liste de clsParschamacomptable
        /// </summary>
        /// <returns>liste de clsParschamacomptable</returns>
        public List<clsParschamacomptable> pvgListeSchemaComptableCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            // A single clsObjetRetour serves every request in the call, so after the loop
            // OR_BOOLEEN holds the outcome of the last SetValue only, and that value decides the
            // argument of pvgTerminerTransaction in the finally block.
            bol.clsObjetRetour vlObjetRetour = new bol.clsObjetRetour();
            bol.clsObjetEnvoi vlObjetEnvoi = new bol.clsObjetEnvoi();

            // AppSettings yields null for a missing key. These two values are used only to
            // configure clsDonnee below. The per-request objects built later are fresh instances
            // and do not carry them.
            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Initialiser la source des données
            clsDonnee.vogCleCryptage = vlObjetEnvoi.OE_D;
            // clsDonnee is a member shared by every method of this partial class, and each
            // operation overwrites these two properties on entry before it starts a transaction on
            // it.
            clsDonnee.vogUtilisateur = vlObjetEnvoi.OE_X;

            List<clsParschamacomptable> vlstParschamacomptable = new List<clsParschamacomptable>();

            //SPECIFIER LA CULTURE
            CultureInfo vlCultureInfo = new CultureInfo("fr-FR");
            // The culture stays set on the current thread after the method returns, so later
            // parsing and formatting on the same thread is also fr-FR.
            Thread.CurrentThread.CurrentCulture = vlCultureInfo;

            // This first pass only validates and changes no data. The first request that fails
            // ends the call with a list holding one error item. A null Objets list throws here,
            // outside the try block, so the caller receives an exception rather than a result
            // item.
            foreach (Common.clsObjetEnvoiListe vlItemObjetEnvoi in Objets)
            {
                if (vlItemObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsParschamacomptable vpESchemaeComptable = new clsParschamacomptable();
                    vpESchemaeComptable.clsResultat = new Common.clsResultat();
                    vpESchemaeComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESchemaeComptable.clsResultat.SL_RESULTAT = "FALSE";
                    vpESchemaeComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlstParschamacomptable.Add(vpESchemaeComptable);

                    // The return happens before pvgDemarrerTransaction, so no transaction is open
                    // and the finally block further down is never entered.
                    return vlstParschamacomptable;
                }

                // TYPEOPERATION is only required to be non-empty. The loading loop below does not
                // pass it on, and only OE_PARAM reaches the business layer.
                if (string.IsNullOrEmpty(vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParschamacomptable vpESchemaeComptable = new clsParschamacomptable();
                    vpESchemaeComptable.clsResultat = new Common.clsResultat();
                    vpESchemaeComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESchemaeComptable.clsResultat.SL_RESULTAT = "FALSE";
                    vpESchemaeComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlstParschamacomptable.Add(vpESchemaeComptable);

                    return vlstParschamacomptable;
                }
            }

            try
            {
                //Démarrer la transaction de données
                clsDonnee.pvgDemarrerTransaction();

                // Results from all requests are appended to one list. For example, a first request
                // yielding 3 rows and a second yielding none give 4 items, and the last one
                // carries GNE0280.
                foreach (Common.clsObjetEnvoiListe objRequest in Objets)
                {
                    //Initialiser l'objet d'envoi pour l'insertOrUpdate du modèle objet en cours
                    vlObjetEnvoi = new bol.clsObjetEnvoi();
                    // A new business object is created for each request, and every one of them
                    // shares the clsDonnee transaction opened above.
                    bus.clsParschamacomptableWSBLL vuwsBLL = new bus.clsParschamacomptableWSBLL();

                    // OE_PARAM is the only request field forwarded, so any filtering depends
                    // entirely on what the caller put there.
                    vlObjetEnvoi.OE_PARAM = objRequest.OE_PARAM;

                    // SetValue always receives true as its first argument here, so whether the
                    // else branch further down can run depends on how SetValue sets OR_BOOLEEN.
                    vlObjetRetour.SetValue(true, vuwsBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vlObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlObjetRetour.OR_BOOLEEN)
                    {
                        // The code assumes the returned DataSet has at least one table. If it has
                        // none, indexing Tables[0] throws and the generic catch below handles it.
                        if (vlObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlItem in vlObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParschamacomptable vpESchemaeComptable = new clsParschamacomptable();
                                vpESchemaeComptable.clsResultat = new Common.clsResultat();

                                // A DBNull column value becomes an empty string through ToString,
                                // while a missing column throws and ends the loop through the
                                // catch below.
                                vpESchemaeComptable.TY_CODETYPEOPERATIONDETAIL = vlItem["TY_CODETYPEOPERATIONDETAIL"].ToString();
                                vpESchemaeComptable.TY_LIBELLEOPERATIONDETAIL = vlItem["TY_LIBELLEOPERATIONDETAIL"].ToString();

                                vpESchemaeComptable.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vpESchemaeComptable.clsResultat.SL_RESULTAT = "TRUE";
                                vpESchemaeComptable.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vlstParschamacomptable.Add(vpESchemaeComptable);
                            }
                        }
                        else
                        {
                            // An empty result still produces one item, so the caller can tell
                            // "nothing found" for this request apart from an empty response.
                            clsParschamacomptable vpESchemaeComptable = new clsParschamacomptable();
                            vpESchemaeComptable.clsResultat = new Common.clsResultat();
                            vpESchemaeComptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vpESchemaeComptable.clsResultat.SL_RESULTAT = "FALSE";
                            vpESchemaeComptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vlstParschamacomptable.Add(vpESchemaeComptable);
                        }
                    }
                    else
                    {
                        clsParschamacomptable vpESchemaeComptable = new clsParschamacomptable();
                        vpESchemaeComptable.clsResultat = new Common.clsResultat();
                        vpESchemaeComptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vpESchemaeComptable.clsResultat.SL_RESULTAT = "FALSE";
                        vpESchemaeComptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vlstParschamacomptable.Add(vpESchemaeComptable);
                    }
                }
            }
            catch (SqlException ex)
            {
                // This item is appended after whatever the loop already added, so the caller may
                // receive success items followed by this error. SL_CODEMESSAGE is left unset in
                // both catch blocks.
                clsParschamacomptable vpESchemaeComptable = new clsParschamacomptable();
                vpESchemaeComptable.clsResultat = new Common.clsResultat();
                vpESchemaeComptable.clsResultat.SL_RESULTAT = "FALSE";
                vpESchemaeComptable.clsResultat.SL_MESSAGE = ex.Message;
                vlstParschamacomptable.Add(vpESchemaeComptable);
            }
            catch (Exception ex)
            {
                clsParschamacomptable vpESchemaeComptable = new clsParschamacomptable();
                vpESchemaeComptable.clsResultat = new Common.clsResultat();
                vpESchemaeComptable.clsResultat.SL_RESULTAT = "FALSE";
                vpESchemaeComptable.clsResultat.SL_MESSAGE = ex.Message;
                vlstParschamacomptable.Add(vpESchemaeComptable);
            }
            finally
            {
                // The flag is not updated in these catch blocks, so after an exception the
                // argument reflects the last value SetValue left in OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!vlObjetRetour.OR_BOOLEEN);
            }

            // An empty Objets list skips both loops and returns an empty list after opening and
            // ending a transaction.
            return vlstParschamacomptable;
        }
        /// <summary>
        /// Permet d'ajouter ou de mettre à jour un objet clsSitedocument
        /// </summary>
        public clsSitedocument pvgMajSiteDocument(List<clsSitedocument> Objets)
        {
            // As in the other operations, this one object records every update's outcome, and its
            // final OR_BOOLEEN, or false from a catch, drives how the transaction ends.
            bol.clsObjetRetour vlObjetRetour = new bol.clsObjetRetour();
            bol.clsObjetEnvoi vlObjetEnvoi = new bol.clsObjetEnvoi();

            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Initialiser la source des données
            clsDonnee.vogCleCryptage = vlObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlObjetEnvoi.OE_X;

            // Items are collected in a list, but the method only ever returns its first element.
            List<clsSitedocument> vlstSitedocument = new List<clsSitedocument>();

            //SPECIFIER LA CULTURE
            CultureInfo vlCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCultureInfo;

            // The required fields depend on TYPEOPERATION: SI_CODESITE for "1" and "2", the document
            // fields for "0" and "1". Any other non-empty value skips all field checks.
            foreach (clsSitedocument vlItemObjetEnvoi in Objets)
            {
                // Each early return hands back element 0, which is the error item just added,
                // because nothing else has been added to the list during validation.
                if (vlItemObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }

                if (string.IsNullOrEmpty(vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }

                // For example, a request of type "2" with an empty SI_CODESITE is rejected here,
                // while the same request with a site code passes every later check.
                if (string.IsNullOrEmpty(vlItemObjetEnvoi.SI_CODESITE) && (vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1" ||
                    vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_CODESITE";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }

                // Checks run in this fixed order and only the first missing field is reported. For
                // type "1" with both SI_CODESITE and DO_CODEDOCUMENT empty, the message names
                // SI_CODESITE.
                if (string.IsNullOrEmpty(vlItemObjetEnvoi.DO_CODEDOCUMENT) && (vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DO_CODEDOCUMENT";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }

                if (string.IsNullOrEmpty(vlItemObjetEnvoi.ST_CODESTATUTDOCUMENT) && (vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ST_CODESTATUTDOCUMENT";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }

                if (string.IsNullOrEmpty(vlItemObjetEnvoi.AG_CODEAGENT) && (vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }

                if (string.IsNullOrEmpty(vlItemObjetEnvoi.SD_DATESAISIE) && (vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SD_DATESAISIE";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }
                if (string.IsNullOrEmpty(vlItemObjetEnvoi.SD_NOMDOCUMENT) && (vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SD_NOMDOCUMENT";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }

                // SD_OBSERVATION is mandatory for types "0" and "1", so an empty observation
                // blocks the whole batch, not only this item.
                if (string.IsNullOrEmpty(vlItemObjetEnvoi.SD_OBSERVATION) && (vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SD_OBSERVATION";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument[0];
                }
            }

            try
            {
                //Démarrer la transaction de données
                clsDonnee.pvgDemarrerTransaction();

                // Every update runs inside the one transaction opened above, so all items share a
                // single call to pvgTerminerTransaction at the end.
                foreach (clsSitedocument objRequest in Objets)
                {
                    //Initialiser l'objet d'envoi pour l'insertOrUpdate du modèle objet en cours
                    vlObjetEnvoi = new bol.clsObjetEnvoi();
                    bus.clsSitedocumentWSBLL vuwsBLL = new bus.clsSitedocumentWSBLL();

                    // The DTO's string fields are copied onto a business entity, and TYPEOPERATION
                    // travels on the entity itself, not on vlObjetEnvoi.
                    bol.clsSitedocument vpESitedocument = new bol.clsSitedocument();
                    vpESitedocument.SI_CODESITE = objRequest.SI_CODESITE;
                    vpESitedocument.DO_CODEDOCUMENT = objRequest.DO_CODEDOCUMENT;
                    vpESitedocument.ST_CODESTATUTDOCUMENT = objRequest.ST_CODESTATUTDOCUMENT;
                    vpESitedocument.AG_CODEAGENT = objRequest.AG_CODEAGENT;
                    // Parsing uses the fr-FR culture set above, so a value such as "03/04/2020" is
                    // read day first, as the 3rd of April. For type "2" an empty date passes
                    // validation and is not parsed.
                    vpESitedocument.SD_DATESAISIE = string.IsNullOrEmpty(objRequest.SD_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(objRequest.SD_DATESAISIE);
                    vpESitedocument.SD_NOMDOCUMENT = objRequest.SD_NOMDOCUMENT;
                    vpESitedocument.SD_OBSERVATION = objRequest.SD_OBSERVATION;
                    vpESitedocument.TYPEOPERATION = objRequest.clsObjetEnvoi.TYPEOPERATION;


                    // vlObjetEnvoi is a fresh, empty object here. Unlike the list operations, no
                    // OE_PARAM is set, so only the entity and clsDonnee carry data to
                    // pvgMiseajour.
                    vlObjetRetour.SetValue(true, vuwsBLL.pvgMiseajour(clsDonnee, vpESitedocument, vlObjetEnvoi), "Opération effectuée avec succès !!!");

                    // A success item is added only when OR_BOOLEEN is true, and nothing is added
                    // otherwise. With three successful updates the list holds three identical
                    // items and the caller sees the first.
                    if (vlObjetRetour.OR_BOOLEEN)
                    {
                        clsSitedocument vpSitedocument = new clsSitedocument();
                        vpSitedocument.clsResultat = new Common.clsResultat();

                        vpSitedocument.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vpSitedocument.clsResultat.SL_RESULTAT = "TRUE";
                        vpSitedocument.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        vlstSitedocument.Add(vpSitedocument);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Forcing the flag to false makes the finally block pass true. Clearing the list
                // ensures the returned element 0 is this error rather than an earlier success
                // item.
                vlObjetRetour.OR_BOOLEEN = false;
                vlstSitedocument.Clear();
                clsSitedocument vpSitedocument = new clsSitedocument();
                vpSitedocument.clsResultat = new Common.clsResultat();
                vpSitedocument.clsResultat.SL_RESULTAT = "FALSE";
                vpSitedocument.clsResultat.SL_MESSAGE = ex.Message;
                vlstSitedocument.Add(vpSitedocument);
            }
            catch (Exception ex)
            {
                // A FormatException from DateTime.Parse on SD_DATESAISIE lands here, after any
                // earlier items in the batch have already gone through pvgMiseajour.
                vlObjetRetour.OR_BOOLEEN = false;
                vlstSitedocument.Clear();
                clsSitedocument vpSitedocument = new clsSitedocument();
                vpSitedocument.clsResultat = new Common.clsResultat();
                vpSitedocument.clsResultat.SL_RESULTAT = "FALSE";
                vpSitedocument.clsResultat.SL_MESSAGE = ex.Message;
                vlstSitedocument.Add(vpSitedocument);
            }
            finally
            {
                // The argument is true whenever a catch ran, or when the last update left
                // OR_BOOLEEN false.
                clsDonnee.pvgTerminerTransaction(!vlObjetRetour.OR_BOOLEEN);
            }

            // An empty Objets list reaches here with no items, and the answer is then null.
            return vlstSitedocument.Count > 0 ? vlstSitedocument[0] : null;
        }
        /// <summary>
        /// Permet de liste de clsSitedocument
        /// </summary>
        /// <returns>liste de clsSitedocument</returns>
        public List<clsSitedocument> pvgListeSiteDocument(List<Common.clsObjetEnvoiListe> Objets)
        {
            // The shared outcome object plays the same role as in the other operations, and its
            // last state decides how the transaction ends.
            bol.clsObjetRetour vlObjetRetour = new bol.clsObjetRetour();
            bol.clsObjetEnvoi vlObjetEnvoi = new bol.clsObjetEnvoi();

            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Initialiser la source des données
            clsDonnee.vogCleCryptage = vlObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlObjetEnvoi.OE_X;

            List<clsSitedocument> vlstSitedocument = new List<clsSitedocument>();

            //SPECIFIER LA CULTURE
            CultureInfo vlCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCultureInfo;

            // The same two checks as the scheme combo run here, and one failing request cancels
            // the whole call before any data is read.
            foreach (Common.clsObjetEnvoiListe vlItemObjetEnvoi in Objets)
            {
                if (vlItemObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument;
                }

                if (string.IsNullOrEmpty(vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument;
                }
            }

            try
            {
                //Démarrer la transaction de données
                clsDonnee.pvgDemarrerTransaction();

                // Each request produces either one item per returned row or a single GNE0280 item,
                // and all of them are appended to the same list.
                foreach (Common.clsObjetEnvoiListe objRequest in Objets)
                {
                    //Initialiser l'objet d'envoi pour l'insertOrUpdate du modèle objet en cours
                    vlObjetEnvoi = new bol.clsObjetEnvoi();
                    bus.clsSitedocumentWSBLL vuwsBLL = new bus.clsSitedocumentWSBLL();

                    // Only OE_PARAM is forwarded to pvgChargerDansDataSet, the full-column load,
                    // unlike the combo variant that calls pvgChargerDansDataSetPourCombo.
                    vlObjetEnvoi.OE_PARAM = objRequest.OE_PARAM;

                    vlObjetRetour.SetValue(true, vuwsBLL.pvgChargerDansDataSet(clsDonnee, vlObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlObjetRetour.OR_BOOLEEN)
                    {
                        if (vlObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlItem in vlObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSitedocument vpESitedocument = new clsSitedocument();
                                vpESitedocument.clsResultat = new Common.clsResultat();

                                // All seven site-document columns are copied, so the result set
                                // must contain each of them or the catch below takes over.
                                vpESitedocument.SI_CODESITE = vlItem["SI_CODESITE"].ToString();
                                vpESitedocument.DO_CODEDOCUMENT = vlItem["DO_CODEDOCUMENT"].ToString();
                                vpESitedocument.ST_CODESTATUTDOCUMENT = vlItem["ST_CODESTATUTDOCUMENT"].ToString();
                                vpESitedocument.AG_CODEAGENT = vlItem["AG_CODEAGENT"].ToString();
                                // The raw column text is passed through the shared date formatter
                                // before it reaches the DTO, while every other field keeps its
                                // ToString value.
                                vpESitedocument.SD_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(vlItem["SD_DATESAISIE"].ToString());
                                vpESitedocument.SD_NOMDOCUMENT = vlItem["SD_NOMDOCUMENT"].ToString();
                                vpESitedocument.SD_OBSERVATION = vlItem["SD_OBSERVATION"].ToString();

                                vpESitedocument.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vpESitedocument.clsResultat.SL_RESULTAT = "TRUE";
                                vpESitedocument.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vlstSitedocument.Add(vpESitedocument);
                            }
                        }
                        else
                        {
                            // No matching rows still gives one GNE0280 item for this request, so a
                            // batch can mix rows from some requests with not-found markers from
                            // others.
                            clsSitedocument vpESitedocument = new clsSitedocument();
                            vpESitedocument.clsResultat = new Common.clsResultat();
                            vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                            vpESitedocument.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vlstSitedocument.Add(vpESitedocument);
                        }
                    }
                    else
                    {
                        clsSitedocument vpESitedocument = new clsSitedocument();
                        vpESitedocument.clsResultat = new Common.clsResultat();
                        vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                        vpESitedocument.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vlstSitedocument.Add(vpESitedocument);
                    }
                }
            }
            catch (SqlException ex)
            {
                // This error item is appended after any items already produced, and SL_CODEMESSAGE
                // stays unset.
                clsSitedocument vpESitedocument = new clsSitedocument();
                vpESitedocument.clsResultat = new Common.clsResultat();
                vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                vpESitedocument.clsResultat.SL_MESSAGE = ex.Message;
                vlstSitedocument.Add(vpESitedocument);
            }
            catch (Exception ex)
            {
                clsSitedocument vpESitedocument = new clsSitedocument();
                vpESitedocument.clsResultat = new Common.clsResultat();
                vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                vpESitedocument.clsResultat.SL_MESSAGE = ex.Message;
                vlstSitedocument.Add(vpESitedocument);
            }
            finally
            {
                // OR_BOOLEEN is not reset in the catch blocks above, so the argument depends on
                // the last SetValue that ran.
                clsDonnee.pvgTerminerTransaction(!vlObjetRetour.OR_BOOLEEN);
            }

            // With an empty Objets list the returned list is empty. Otherwise it holds at least
            // one item per processed request, or one error item.
            return vlstSitedocument;
        }
        /// <summary>
        /// Permet de liste de clsSitedocument
        /// </summary>
        /// <returns>liste de clsSitedocument</returns>
        public List<clsSitedocument> pvgListeSiteDocumentCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            bol.clsObjetRetour vlObjetRetour = new bol.clsObjetRetour();
            bol.clsObjetEnvoi vlObjetEnvoi = new bol.clsObjetEnvoi();

            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Initialiser la source des données
            clsDonnee.vogCleCryptage = vlObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlObjetEnvoi.OE_X;

            List<clsSitedocument> vlstSitedocument = new List<clsSitedocument>();

            //SPECIFIER LA CULTURE
            CultureInfo vlCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCultureInfo;

            // Validation matches the other list operations: a null clsObjetEnvoi or empty
            // TYPEOPERATION returns a single GNE0001 item before any transaction starts.
            foreach (Common.clsObjetEnvoiListe vlItemObjetEnvoi in Objets)
            {
                if (vlItemObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument;
                }

                if (string.IsNullOrEmpty(vlItemObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSitedocument vpESitedocument = new clsSitedocument();
                    vpESitedocument.clsResultat = new Common.clsResultat();
                    vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                    vpESitedocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlstSitedocument.Add(vpESitedocument);

                    return vlstSitedocument;
                }
            }

            try
            {
                //Démarrer la transaction de données
                clsDonnee.pvgDemarrerTransaction();

                foreach (Common.clsObjetEnvoiListe objRequest in Objets)
                {
                    //Initialiser l'objet d'envoi pour l'insertOrUpdate du modèle objet en cours
                    vlObjetEnvoi = new bol.clsObjetEnvoi();
                    bus.clsSitedocumentWSBLL vuwsBLL = new bus.clsSitedocumentWSBLL();

                    // OE_PARAM alone drives the combo query, and TYPEOPERATION is validated above
                    // but not forwarded.
                    vlObjetEnvoi.OE_PARAM = objRequest.OE_PARAM;

                    // pvgChargerDansDataSetPourCombo returns the lighter result used for selection
                    // lists, which this method reads as two columns per row.
                    vlObjetRetour.SetValue(true, vuwsBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vlObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlObjetRetour.OR_BOOLEEN)
                    {
                        if (vlObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlItem in vlObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSitedocument vpESitedocument = new clsSitedocument();
                                vpESitedocument.clsResultat = new Common.clsResultat();

                                // Only the document code and name are filled, and the other DTO
                                // fields stay at their defaults. A row with a DBNull name gives an
                                // empty string.
                                vpESitedocument.DO_CODEDOCUMENT = vlItem["DO_CODEDOCUMENT"].ToString();
                                vpESitedocument.SD_NOMDOCUMENT = vlItem["SD_NOMDOCUMENT"].ToString();

                                vpESitedocument.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vpESitedocument.clsResultat.SL_RESULTAT = "TRUE";
                                vpESitedocument.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vlstSitedocument.Add(vpESitedocument);
                            }
                        }
                        else
                        {
                            // When a request matches nothing, a single GNE0280 item takes the
                            // place of the rows.
                            clsSitedocument vpESitedocument = new clsSitedocument();
                            vpESitedocument.clsResultat = new Common.clsResultat();
                            vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                            vpESitedocument.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vlstSitedocument.Add(vpESitedocument);
                        }
                    }
                    else
                    {
                        clsSitedocument vpESitedocument = new clsSitedocument();
                        vpESitedocument.clsResultat = new Common.clsResultat();
                        vpESitedocument.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                        vpESitedocument.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vlstSitedocument.Add(vpESitedocument);
                    }
                }
            }
            catch (SqlException ex)
            {
                // An exception stops processing of the remaining requests, and this error item
                // follows any items already added.
                clsSitedocument vpESitedocument = new clsSitedocument();
                vpESitedocument.clsResultat = new Common.clsResultat();
                vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                vpESitedocument.clsResultat.SL_MESSAGE = ex.Message;
                vlstSitedocument.Add(vpESitedocument);
            }
            catch (Exception ex)
            {
                clsSitedocument vpESitedocument = new clsSitedocument();
                vpESitedocument.clsResultat = new Common.clsResultat();
                vpESitedocument.clsResultat.SL_RESULTAT = "FALSE";
                vpESitedocument.clsResultat.SL_MESSAGE = ex.Message;
                vlstSitedocument.Add(vpESitedocument);
            }
            finally
            {
                // The transaction ends here in every path past validation, including after a
                // caught exception.
                clsDonnee.pvgTerminerTransaction(!vlObjetRetour.OR_BOOLEEN);
            }

            // The returned list mixes per-row success items, not-found items and at most one
            // exception item, so callers must check each item's SL_RESULTAT.
            return vlstSitedocument;
        }
    }
}
