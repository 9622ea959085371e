/*
 * Exposes service operations of the partial GaldatorServices class that list agents, list actor
 * natures and update actor natures, each taking a list of request objects. Every operation takes
 * the same path: copy two app settings onto the shared clsDonnee object, force the fr-FR culture
 * on the thread, validate every request item, then open a transaction, call a business-layer
 * object once per item and turn each outcome into DTO entries carrying a clsResultat status. The
 * transaction is closed in a finally block with an argument derived from OR_BOOLEEN. The list
 * operations return every collected entry, while the update returns at most the first one.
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
using System.Data.SqlClient;
using clsAgent = Galdator.DTO.clsAgent;
using clsParnatureacteur = Galdator.DTO.clsParnatureacteur;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region AGENT

        /// <summary>
        /// Liste agent combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsAgent> pvgListeAgentCombo(List<clsObjetEnvoiListe> Objets)
        {
            // One clsObjetRetour serves the whole request: each item's SetValue call overwrites
            // it, and the finally block reads its OR_BOOLEEN to close the transaction.
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            // The two settings go onto the shared clsDonnee before any validation, so an early
            // return still leaves clsDonnee carrying these values.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsAgent> lstAgent = new List<clsAgent>();

            // The thread culture is fr-FR for the rest of the call, which governs how the row
            // values below are turned into strings by ToString.
            System.Globalization.CultureInfo NewCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = NewCulture;

            // Every item is checked before the transaction opens, so one bad item rejects the
            // whole request and nothing is sent to the business layer. For example, with three
            // items where the second has a null clsObjetEnvoi, the result is one GNE0001 entry and
            // the other items are never read.
            foreach (var item in Objets)
            {

                if (item.clsObjetEnvoi == null)
                {
                    var retour = new clsAgent();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstAgent.Add(retour);
                    // The returned list holds only this error entry because nothing has been added
                    // to it before this point.
                    return lstAgent;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var retour = new clsAgent();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstAgent.Add(retour);
                    return lstAgent;
                }

            }

            try
            {



                // The transaction is started inside the try, so the finally block calls
                // pvgTerminerTransaction even when starting it throws.
                clsDonnee.pvgDemarrerTransaction();


                foreach (var item in Objets)
                {
                    // A fresh clsObjetEnvoi is built for each item, so the object passed down
                    // carries only that item's OE_PARAM and not the OE_D and OE_X values set at
                    // the top.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    #region actions

                    var BoAgent = new clsAgentWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The business call fills the result set that SetValue stores on
                    // clsObjetRetour; the code below reads rows from table 0 of OR_DATASET.
                    clsObjetRetour.SetValue(true, BoAgent.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        /* recupération dataset*/
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one success entry. With two items, where the first
                            // yields three rows and the second yields none, the list ends as three
                            // SUCCESS entries followed by one GNE0280 entry, in item order. A
                            // DBNull column gives an empty string through ToString.
                            foreach (DataRow ligne in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var retour = new clsAgent();
                                retour.clsResultat = new clsResultat();
                                retour.AG_CODEAGENT = ligne["AG_CODEAGENT"].ToString();
                                retour.AG_NOMAGENT = ligne["AG_NOMAGENT"].ToString();
                                retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                retour.clsResultat.SL_RESULTAT = "TRUE";
                                retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstAgent.Add(retour);
                            }
                        }
                        else
                        {
                            // An item with no rows still adds one entry, so each item is
                            // represented in the output even when it matched nothing.
                            var retour = new clsAgent();
                            retour.clsResultat = new clsResultat();
                            retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            retour.clsResultat.SL_RESULTAT = "FALSE";
                            retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstAgent.Add(retour);
                        }

                    }
                    else
                    {
                        // This branch gives the same GNE0280 entry as an empty result, so a caller
                        // cannot tell the two cases apart from the code alone.
                        var retour = new clsAgent();
                        retour.clsResultat = new clsResultat();
                        retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        retour.clsResultat.SL_RESULTAT = "FALSE";
                        retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstAgent.Add(retour);
                    }
                    #endregion
                }

            }
            catch (SqlException ex)
            {
                // The error entry is appended after whatever entries the earlier items produced,
                // and it has no SL_CODEMESSAGE. Items after the failing one are not processed.
                var retour = new clsAgent();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstAgent.Add(retour);
            }
            catch (Exception ex)
            {
                var retour = new clsAgent();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstAgent.Add(retour);
            }
            finally
            {
                // The catch blocks here leave OR_BOOLEEN as the last SetValue left it, so the
                // transaction is closed with that value negated.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // An empty request list skips both loops and returns an empty list after opening and
            // closing a transaction.
            return lstAgent;
        }

        #endregion

        #region NATURE ACTEUR
        /// <summary>
        /// Maj nature d'acteur
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsParnatureacteur pvgMajNatureActeur(List<clsParnatureacteur> Objets)
        {
            // Works like the agent listing up to the transaction, but writes one actor nature per
            // item and hands back a single clsParnatureacteur instead of a list.
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsParnatureacteur> lstNatureActeur = new List<clsParnatureacteur>();

            System.Globalization.CultureInfo NewCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = NewCulture;

            // The checks form an else-if chain, so only the first missing field of the first bad
            // item is reported. TYPEOPERATION "0" needs NA_LIBELLENATURE and NA_ACTIF, "1" needs
            // those and NA_CODENATURE, and "2" needs only NA_CODENATURE. Any other non-empty value
            // passes with no field checks.
            foreach (var item in Objets)
            {

                if (item.clsObjetEnvoi == null)
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstNatureActeur.Add(retour);
                    // The list is empty until now, so index 0 is this error entry.
                    return lstNatureActeur[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur[0];
                }
                else if (string.IsNullOrEmpty(item.NA_CODENATURE) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NA_CODENATURE";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur[0];
                }
                else if (string.IsNullOrEmpty(item.NA_LIBELLENATURE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NA_LIBELLENATURE";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur[0];
                }
                else if (string.IsNullOrEmpty(item.NA_ACTIF) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NA_ACTIF";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur[0];
                }
            }


            try
            {



                // Every item in the request is written inside this one transaction, so they are
                // committed or rolled back together.
                clsDonnee.pvgDemarrerTransaction();


                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    #region actions

                    var BoNature = new clsParnatureacteurWSBLL();
                    // The request DTO is copied field by field onto the business-object type,
                    // which is what pvgMiseajour receives.
                    var EntiteNature = new BOJ.clsParnatureacteur();

                    EntiteNature.NA_CODENATURE = item.NA_CODENATURE;
                    EntiteNature.NA_LIBELLENATURE = item.NA_LIBELLENATURE;
                    EntiteNature.NA_ACTIF = item.NA_ACTIF;
                    // TYPEOPERATION travels from the item's clsObjetEnvoi onto the entity; this is
                    // the value the validation chain above checked.
                    EntiteNature.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // SetValue is passed true together with the call's return value. Its own flag
                    // handling stores that true in OR_BOOLEEN, whatever the call returned.
                    clsObjetRetour.SetValue(true, BoNature.pvgMiseajour(clsDonnee, EntiteNature, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // One success entry is added per item, but only the first can reach the
                        // caller through the return below.
                        var retour = new clsParnatureacteur();
                        retour.clsResultat = new clsResultat();
                        retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        retour.clsResultat.SL_RESULTAT = "TRUE";
                        retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstNatureActeur.Add(retour);
                    }

                    #endregion
                }

            }
            catch (SqlException ex)
            {
                // Forcing OR_BOOLEEN to false is what makes the finally block roll back. Clearing
                // the list puts the error entry at index 0.
                clsObjetRetour.OR_BOOLEEN = false;
                lstNatureActeur.Clear();
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            catch (Exception ex)
            {
                // Same handling as the SQL case: the flag is forced to false, entries gathered
                // from earlier items are dropped, and the error becomes the only entry.
                clsObjetRetour.OR_BOOLEEN = false;
                lstNatureActeur.Clear();
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN. The catches set it to false, so an
                // exception on any item rolls back the whole batch.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // Only the first result goes back to the caller. After an exception the catches have
            // dropped the rolled-back successes, so it is the error; an empty request gets null.
            return lstNatureActeur.Count > 0 ? lstNatureActeur[0] : null;
        }

        /// <summary>
        /// Liste nature d'acteur
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsParnatureacteur> pvgListeNatureActeur(List<clsObjetEnvoiListe> Objets)
        {
            // Full listing of actor natures. Unlike the combo variants it maps NA_ACTIF as well as
            // the code and libellé.
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsParnatureacteur> lstNatureActeur = new List<clsParnatureacteur>();

            System.Globalization.CultureInfo NewCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = NewCulture;

            // The same two checks as the agent listing: each item needs a clsObjetEnvoi with a
            // non-empty TYPEOPERATION. Only the value's presence is checked here, not what it is.
            foreach (var item in Objets)
            {

                if (item.clsObjetEnvoi == null)
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur;
                }

            }

            try
            {



                clsDonnee.pvgDemarrerTransaction();


                // Each item is an independent query with its own OE_PARAM, and its rows are
                // appended in order to the one result list.
                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    #region actions

                    var BoNature = new clsParnatureacteurWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // pvgChargerDansDataSet is the non-combo loader; the rows read below must have
                    // the NA_CODENATURE, NA_LIBELLENATURE and NA_ACTIF columns, or the indexer
                    // throws and the catch below handles it.
                    clsObjetRetour.SetValue(true, BoNature.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");


                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        /* recupération dataset*/
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var retour = new clsParnatureacteur();
                                retour.clsResultat = new clsResultat();
                                // The three column values are copied as strings under the fr-FR
                                // culture set above.
                                retour.NA_CODENATURE = ligne["NA_CODENATURE"].ToString();
                                retour.NA_LIBELLENATURE = ligne["NA_LIBELLENATURE"].ToString();
                                retour.NA_ACTIF = ligne["NA_ACTIF"].ToString();
                                retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                retour.clsResultat.SL_RESULTAT = "TRUE";
                                retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstNatureActeur.Add(retour);
                            }
                        }
                        else
                        {
                            // An item matching nothing gives one GNE0280 entry, so a request of
                            // two items can return a mix of SUCCESS and GNE0280 entries.
                            var retour = new clsParnatureacteur();
                            retour.clsResultat = new clsResultat();
                            retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            retour.clsResultat.SL_RESULTAT = "FALSE";
                            retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstNatureActeur.Add(retour);
                        }

                    }
                    else
                    {
                        var retour = new clsParnatureacteur();
                        retour.clsResultat = new clsResultat();
                        retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        retour.clsResultat.SL_RESULTAT = "FALSE";
                        retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstNatureActeur.Add(retour);
                    }
                    #endregion
                }

            }
            catch (SqlException ex)
            {
                // The error is appended after entries from items already processed, and those
                // entries stay in the list.
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            catch (Exception ex)
            {
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            finally
            {
                // Neither catch above changes OR_BOOLEEN, so the argument is the negation of the
                // value left by the last SetValue.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // Callers should check each entry's SL_RESULTAT, since errors and successes can share
            // one list.
            return lstNatureActeur;
        }

        /// <summary>
        /// Liste nature d'acteur combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsParnatureacteur> pvgListeNatureActeurCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Combo variant of the nature listing: same validation and transaction handling, but
            // it uses the combo loader and maps only code and libellé.
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsParnatureacteur> lstNatureActeur = new List<clsParnatureacteur>();

            System.Globalization.CultureInfo NewCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = NewCulture;

            // Same presence checks on clsObjetEnvoi and TYPEOPERATION as the other list
            // operations; the first failure ends the call.
            foreach (var item in Objets)
            {

                if (item.clsObjetEnvoi == null)
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur;
                }

            }

            try
            {



                clsDonnee.pvgDemarrerTransaction();


                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    #region actions

                    var BoNature = new clsParnatureacteurWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo has to return NA_CODENATURE and
                    // NA_LIBELLENATURE in table 0, the only columns read below.
                    clsObjetRetour.SetValue(true, BoNature.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");


                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        /* recupération dataset*/
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var retour = new clsParnatureacteur();
                                retour.clsResultat = new clsResultat();
                                // NA_ACTIF is not mapped here, so combo entries leave it at
                                // whatever value the DTO starts with.
                                retour.NA_CODENATURE = ligne["NA_CODENATURE"].ToString();
                                retour.NA_LIBELLENATURE = ligne["NA_LIBELLENATURE"].ToString();
                                retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                retour.clsResultat.SL_RESULTAT = "TRUE";
                                retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstNatureActeur.Add(retour);
                            }
                        }
                        else
                        {
                            // An item with no rows still gets one GNE0280 entry.
                            var retour = new clsParnatureacteur();
                            retour.clsResultat = new clsResultat();
                            retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            retour.clsResultat.SL_RESULTAT = "FALSE";
                            retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstNatureActeur.Add(retour);
                        }

                    }
                    else
                    {
                        var retour = new clsParnatureacteur();
                        retour.clsResultat = new clsResultat();
                        retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        retour.clsResultat.SL_RESULTAT = "FALSE";
                        retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstNatureActeur.Add(retour);
                    }
                    #endregion
                }

            }
            catch (SqlException ex)
            {
                // Exceptions add an entry with SL_RESULTAT "FALSE" and no SL_CODEMESSAGE after any
                // entries already built.
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            catch (Exception ex)
            {
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            finally
            {
                // The argument is the negated OR_BOOLEEN from the last SetValue, which the catches
                // leave unchanged.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // An empty request returns an empty list; a rejected one returns a single GNE0001
            // entry.
            return lstNatureActeur;
        }

        /// <summary>
        /// Liste nature d'acteur selon nature
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsParnatureacteur> pvgListeNatureActeurComboSelonNature(List<clsObjetEnvoiListe> Objets)
        {
            // Same flow as the nature combo listing, with the rows coming from
            // pvgChargerDansDataSetPourComboSelonNature.
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsParnatureacteur> lstNatureActeur = new List<clsParnatureacteur>();

            System.Globalization.CultureInfo NewCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = NewCulture;

            // Each item must carry a clsObjetEnvoi with a non-empty TYPEOPERATION before any query
            // runs.
            foreach (var item in Objets)
            {

                if (item.clsObjetEnvoi == null)
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var retour = new clsParnatureacteur();
                    retour.clsResultat = new clsResultat();
                    retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retour.clsResultat.SL_RESULTAT = "FALSE";
                    retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstNatureActeur.Add(retour);
                    return lstNatureActeur;
                }

            }

            try
            {



                clsDonnee.pvgDemarrerTransaction();


                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    #region actions

                    var BoNature = new clsParnatureacteurWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The item's OE_PARAM is the only request data passed to the loader; the other
                    // clsObjetEnvoiListe fields are not forwarded.
                    clsObjetRetour.SetValue(true, BoNature.pvgChargerDansDataSetPourComboSelonNature(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");


                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        /* recupération dataset*/
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var retour = new clsParnatureacteur();
                                retour.clsResultat = new clsResultat();
                                // Only code and libellé are mapped, as in the plain combo listing.
                                retour.NA_CODENATURE = ligne["NA_CODENATURE"].ToString();
                                retour.NA_LIBELLENATURE = ligne["NA_LIBELLENATURE"].ToString();
                                retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                retour.clsResultat.SL_RESULTAT = "TRUE";
                                retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstNatureActeur.Add(retour);
                            }
                        }
                        else
                        {
                            // An empty result for this item adds one GNE0280 entry, and the loop
                            // continues with the next item.
                            var retour = new clsParnatureacteur();
                            retour.clsResultat = new clsResultat();
                            retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            retour.clsResultat.SL_RESULTAT = "FALSE";
                            retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstNatureActeur.Add(retour);
                        }

                    }
                    else
                    {
                        var retour = new clsParnatureacteur();
                        retour.clsResultat = new clsResultat();
                        retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        retour.clsResultat.SL_RESULTAT = "FALSE";
                        retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstNatureActeur.Add(retour);
                    }
                    #endregion
                }

            }
            catch (SqlException ex)
            {
                // The exception entry follows any entries already built for earlier items; later
                // items are skipped.
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            catch (Exception ex)
            {
                var retour = new clsParnatureacteur();
                retour.clsResultat = new clsResultat();
                retour.clsResultat.SL_RESULTAT = "FALSE";
                retour.clsResultat.SL_MESSAGE = ex.Message;
                lstNatureActeur.Add(retour);
            }
            finally
            {
                // The negated OR_BOOLEEN from the last SetValue decides how the transaction is
                // closed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // Entries come back in item order, with one or more entries for each processed item.
            return lstNatureActeur;
        }

        #endregion


    }
}
