/*
 * Validates batches of request objects, then runs each item through a business-layer class inside
 * one transaction on the shared clsDonnee. There are two combo lookups, one for services and one
 * for user profiles, a list of main client dossier opening documents, and an update of those
 * documents. Every method follows the same path. It copies OE_D and OE_X from the application
 * settings into clsDonnee, switches the thread culture to fr-FR and checks every item before any
 * database work. It then processes the items between pvgDemarrerTransaction and a finally that
 * calls pvgTerminerTransaction. Results and failures both come back as DTOs whose clsResultat
 * carries SL_CODEMESSAGE, SL_RESULTAT ("TRUE"/"FALSE") and SL_MESSAGE, so callers must inspect
 * those fields rather than expect exceptions.
 */
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;
using clsServices = Galdator.DTO.clsServices;
using clsProfilutilisateur = Galdator.DTO.clsProfilutilisateur;
using clsDocumentouverturedossierclientprincipal = Galdator.DTO.clsDocumentouverturedossierclientprincipal;
using clsResultat = Galdator.DTO.Common.clsResultat;
using clsObjetEnvoiListe = Galdator.DTO.Common.clsObjetEnvoiListe;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Permet de Lister les services en combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsServices> pvgListeServiceCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Builds one clsServices entry per row returned for each request item. Validation
            // errors and exceptions come back as entries in the same list instead of being thrown.
            clsObjetRetour _objetRetour = new clsObjetRetour();
            clsObjetEnvoi _objetEnvoi = new clsObjetEnvoi();
            // OE_D and OE_X are read from the application settings and copied onto the shared
            // clsDonnee before the transaction starts. They are set only on this first
            // clsObjetEnvoi, which is replaced for each item inside the loop.
            _objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = _objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _objetEnvoi.OE_X;
            List<clsServices> lstRetour = new List<clsServices>();
            // Setting the culture on the current thread changes date and number parsing and
            // formatting for the rest of the call, and it stays in effect on that thread after the
            // method returns.
            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            // Every item is checked before the transaction opens. The first item with no
            // clsObjetEnvoi or an empty TYPEOPERATION makes the method return a one-entry GNE0001
            // list, so one bad item rejects the whole batch before the database is touched. A null
            // Objets list is not handled here: the foreach throws before the try is entered.
            foreach (clsObjetEnvoiListe _clsListObjet in Objets)
            {
                if (_clsListObjet.clsObjetEnvoi == null)
                {
                    clsServices Retour = new clsServices();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstRetour.Add(Retour);
                    return lstRetour;
                }

                if (string.IsNullOrEmpty(_clsListObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsServices Retour = new clsServices();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstRetour.Add(Retour);
                    return lstRetour;
                }
            }
            // An empty Objets list passes validation, starts and ends a transaction, and returns
            // an empty list.
            try
            {
                // One transaction covers every item in the batch, and the finally block below
                // always closes it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe _clsListObjet in Objets)
                {
                    // A fresh clsObjetEnvoi and business object are created per item. Only
                    // OE_PARAM is forwarded from the request, so each item's query depends on its
                    // own parameters alone.
                    _objetEnvoi = new clsObjetEnvoi();
                    clsServicesWSBLL metier = new clsServicesWSBLL();
                    _objetEnvoi.OE_PARAM = _clsListObjet.OE_PARAM;
                    // SetValue records true together with the DataSet from
                    // pvgChargerDansDataSetPourCombo. If that call throws, the remaining items are
                    // skipped and control goes to the catch blocks below.
                    _objetRetour.SetValue(true, metier.pvgChargerDansDataSetPourCombo(clsDonnee, _objetEnvoi), "Opération effectuée avec succès !!!");
                    if (_objetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. Each row becomes one
                        // success entry, and a request that finds no rows adds one GNE0280 entry.
                        // For example, with three requests where the second finds nothing, the
                        // list holds the first request's rows, one GNE0280 entry, then the third
                        // request's rows.
                        if (_objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dataRow in _objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsServices Retour = new clsServices();
                                Retour.clsResultat = new clsResultat();
                                // Column values go through ToString, so a database null arrives as
                                // an empty string. A missing column throws and is reported through
                                // the catch blocks.
                                Retour.SE_CODESERVICE = dataRow["SE_CODESERVICE"].ToString();
                                Retour.SE_LIBELLE = dataRow["SE_LIBELLE"].ToString();
                                Retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Retour.clsResultat.SL_RESULTAT = "TRUE";
                                Retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstRetour.Add(Retour);
                            }
                        }
                        else
                        {
                            clsServices Retour = new clsServices();
                            Retour.clsResultat = new clsResultat();
                            Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Retour.clsResultat.SL_RESULTAT = "FALSE";
                            Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstRetour.Add(Retour);
                        }
                    }
                    else
                    {
                        clsServices Retour = new clsServices();
                        Retour.clsResultat = new clsResultat();
                        Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Retour.clsResultat.SL_RESULTAT = "FALSE";
                        Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstRetour.Add(Retour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error entry is appended after any rows already collected. A failure part-way
                // through therefore returns the earlier successes, followed by one entry that
                // carries the exception message and has no SL_CODEMESSAGE.
                clsServices Retour = new clsServices();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing table or column, is reported the same way
                // as a SqlException.
                clsServices Retour = new clsServices();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            finally
            {
                // The argument is the negation of the last recorded OR_BOOLEEN. These catch blocks
                // do not change it, so after an exception it still reflects the last completed
                // SetValue, or whatever a new clsObjetRetour holds if none completed.
                clsDonnee.pvgTerminerTransaction(!_objetRetour.OR_BOOLEEN);
            }
            return lstRetour;
        }

        /// <summary>
        /// Permet de Lister les profils utilisateurs en combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsProfilutilisateur> pvgListeProfilCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Follows the same flow as the service combo, using clsProfilutilisateurWSBLL and
            // mapping PO_CODEPROFIL and PO_LIBELLEPROFIL into clsProfilutilisateur entries.
            clsObjetRetour _objetRetour = new clsObjetRetour();
            clsObjetEnvoi _objetEnvoi = new clsObjetEnvoi();
            _objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = _objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _objetEnvoi.OE_X;
            List<clsProfilutilisateur> lstRetour = new List<clsProfilutilisateur>();
            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            // Validation stops at the first invalid item and returns before any transaction is
            // begun, so pvgTerminerTransaction is not called on that path.
            foreach (clsObjetEnvoiListe _clsListObjet in Objets)
            {
                if (_clsListObjet.clsObjetEnvoi == null)
                {
                    clsProfilutilisateur Retour = new clsProfilutilisateur();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstRetour.Add(Retour);
                    return lstRetour;
                }

                if (string.IsNullOrEmpty(_clsListObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsProfilutilisateur Retour = new clsProfilutilisateur();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstRetour.Add(Retour);
                    return lstRetour;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe _clsListObjet in Objets)
                {
                    _objetEnvoi = new clsObjetEnvoi();
                    clsProfilutilisateurWSBLL metier = new clsProfilutilisateurWSBLL();
                    _objetEnvoi.OE_PARAM = _clsListObjet.OE_PARAM;
                    // Each request item runs its own combo query inside the shared transaction,
                    // and one entry per profile row is added in the order the rows come back.
                    _objetRetour.SetValue(true, metier.pvgChargerDansDataSetPourCombo(clsDonnee, _objetEnvoi), "Opération effectuée avec succès !!!");
                    if (_objetRetour.OR_BOOLEEN)
                    {
                        if (_objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dataRow in _objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsProfilutilisateur Retour = new clsProfilutilisateur();
                                Retour.clsResultat = new clsResultat();
                                Retour.PO_CODEPROFIL = dataRow["PO_CODEPROFIL"].ToString();
                                Retour.PO_LIBELLEPROFIL = dataRow["PO_LIBELLEPROFIL"].ToString();
                                Retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Retour.clsResultat.SL_RESULTAT = "TRUE";
                                Retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstRetour.Add(Retour);
                            }
                        }
                        else
                        {
                            // An empty result for one request does not stop the batch. It adds a
                            // GNE0280 entry and the loop moves on to the next request.
                            clsProfilutilisateur Retour = new clsProfilutilisateur();
                            Retour.clsResultat = new clsResultat();
                            Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Retour.clsResultat.SL_RESULTAT = "FALSE";
                            Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstRetour.Add(Retour);
                        }
                    }
                    else
                    {
                        clsProfilutilisateur Retour = new clsProfilutilisateur();
                        Retour.clsResultat = new clsResultat();
                        Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Retour.clsResultat.SL_RESULTAT = "FALSE";
                        Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstRetour.Add(Retour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the service combo, the exception entry follows any profiles already added,
                // so callers should check SL_RESULTAT on every entry, not only the first.
                clsProfilutilisateur Retour = new clsProfilutilisateur();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            catch (Exception ex)
            {
                clsProfilutilisateur Retour = new clsProfilutilisateur();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            finally
            {
                // Closes the transaction opened at the start of the try, whether the loop ended
                // normally or through an exception.
                clsDonnee.pvgTerminerTransaction(!_objetRetour.OR_BOOLEEN);
            }
            return lstRetour;
        }

        /// <summary>
        /// Permet de Gerer l'ouverture du dossier documentaire client principal
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsDocumentouverturedossierclientprincipal pvgMajOuvertureDossierClientPrincipal(List<clsDocumentouverturedossierclientprincipal> Objets)
        {
            // Applies pvgMiseajour to each item in one transaction and returns a single DTO: the
            // first validation error, the single exception entry, or the first success entry. When
            // several items all succeed, one entry is built per item but only the first is
            // returned.
            clsObjetRetour _objetRetour = new clsObjetRetour();
            clsObjetEnvoi _objetEnvoi = new clsObjetEnvoi();
            _objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = _objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _objetEnvoi.OE_X;
            List<clsDocumentouverturedossierclientprincipal> lstRetour = new List<clsDocumentouverturedossierclientprincipal>();
            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            // The culture matters here because DP_DATESAISIE strings are later parsed with
            // DateTime.Parse under fr-FR, which reads day-first input.
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            // Every item is validated before the transaction opens. Any failure returns
            // lstRetour[0], which is always the entry just added because the list is still empty
            // at that point.
            foreach (clsDocumentouverturedossierclientprincipal _clsListObjet in Objets)
            {
                if (_clsListObjet.clsObjetEnvoi == null)
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstRetour.Add(Retour);
                    return lstRetour[0];
                }

                if (string.IsNullOrEmpty(_clsListObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstRetour.Add(Retour);
                    return lstRetour[0];
                }

                // The required fields depend on TYPEOPERATION. "1" and "2" need
                // DP_CODEDOCUMMENTPRINCIPAL, while "0" and "1" need AN_CODEANTENNE, LT_CODELOT,
                // AG_CODEAGENT and DP_DATESAISIE. For example, "2" with only
                // DP_CODEDOCUMMENTPRINCIPAL set passes, and "1" must have all five. Any other
                // non-empty value passes these checks with no field required.
                if (string.IsNullOrEmpty(_clsListObjet.DP_CODEDOCUMMENTPRINCIPAL) && (_clsListObjet.clsObjetEnvoi.TYPEOPERATION == "1" || _clsListObjet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DP_CODEDOCUMMENTPRINCIPAL";
                    lstRetour.Add(Retour);
                    return lstRetour[0];
                }

                // The checks run in this order, so an item missing several fields is reported with
                // only the first missing one.
                if (string.IsNullOrEmpty(_clsListObjet.AN_CODEANTENNE) && (_clsListObjet.clsObjetEnvoi.TYPEOPERATION == "0" || _clsListObjet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    lstRetour.Add(Retour);
                    return lstRetour[0];
                }

                if (string.IsNullOrEmpty(_clsListObjet.LT_CODELOT) && (_clsListObjet.clsObjetEnvoi.TYPEOPERATION == "0" || _clsListObjet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_CODELOT";
                    lstRetour.Add(Retour);
                    return lstRetour[0];
                }

                if (string.IsNullOrEmpty(_clsListObjet.AG_CODEAGENT) && (_clsListObjet.clsObjetEnvoi.TYPEOPERATION == "0" || _clsListObjet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    lstRetour.Add(Retour);
                    return lstRetour[0];
                }

                if (string.IsNullOrEmpty(_clsListObjet.DP_DATESAISIE) && (_clsListObjet.clsObjetEnvoi.TYPEOPERATION == "0" || _clsListObjet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DP_DATESAISIE";
                    lstRetour.Add(Retour);
                    return lstRetour[0];
                }
            }

            try
            {
                // All updates share this transaction. An exception in any item sends control to
                // the catch blocks, which discard the success entries built for earlier items.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsDocumentouverturedossierclientprincipal _clsListObjet in Objets)
                {
                    _objetEnvoi = new clsObjetEnvoi();
                    clsDocumentouverturedossierclientprincipalWSBLL metier = new clsDocumentouverturedossierclientprincipalWSBLL();
                    // The request DTO fields are copied into the Galdator.BOJ business object that
                    // pvgMiseajour takes. AC_CODEACTEUR is copied although none of the checks
                    // above require it.
                    Galdator.BOJ.clsDocumentouverturedossierclientprincipal _clsDocumentouverturedossierclientprincipal = new Galdator.BOJ.clsDocumentouverturedossierclientprincipal();
                    _clsDocumentouverturedossierclientprincipal.DP_CODEDOCUMMENTPRINCIPAL = _clsListObjet.DP_CODEDOCUMMENTPRINCIPAL;
                    _clsDocumentouverturedossierclientprincipal.AN_CODEANTENNE = _clsListObjet.AN_CODEANTENNE;
                    _clsDocumentouverturedossierclientprincipal.AC_CODEACTEUR = _clsListObjet.AC_CODEACTEUR;
                    _clsDocumentouverturedossierclientprincipal.LT_CODELOT = _clsListObjet.LT_CODELOT;
                    _clsDocumentouverturedossierclientprincipal.AG_CODEAGENT = _clsListObjet.AG_CODEAGENT;
                    // An empty date becomes DateTime.MinValue; this can only get past validation
                    // when TYPEOPERATION is not "0" or "1". Otherwise DateTime.Parse reads the
                    // text under fr-FR, and text it cannot read throws a FormatException that the
                    // general catch turns into a single error result.
                    _clsDocumentouverturedossierclientprincipal.DP_DATESAISIE = string.IsNullOrEmpty(_clsListObjet.DP_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(_clsListObjet.DP_DATESAISIE);
                    _clsDocumentouverturedossierclientprincipal.TYPEOPERATION = _clsListObjet.clsObjetEnvoi.TYPEOPERATION;
                    // pvgMiseajour receives clsDonnee, the business object and a new clsObjetEnvoi
                    // that this code leaves unfilled.
                    _objetRetour.SetValue(true, metier.pvgMiseajour(clsDonnee, _clsDocumentouverturedossierclientprincipal, _objetEnvoi), "Opération effectuée avec succès !!!");
                    // Only a true OR_BOOLEEN adds an entry. If no item ever adds one, the method
                    // returns null.
                    if (_objetRetour.OR_BOOLEEN)
                    {

                        clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                        Retour.clsResultat = new clsResultat();
                        Retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Retour.clsResultat.SL_RESULTAT = "TRUE";
                        Retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstRetour.Add(Retour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Setting OR_BOOLEEN to false makes the finally pass true to
                // pvgTerminerTransaction. Clearing the list drops success entries from earlier
                // items, so the returned DTO is the error rather than an earlier success.
                _objetRetour.OR_BOOLEEN = false;
                lstRetour.Clear();
                clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            catch (Exception ex)
            {
                // Non-SQL failures, including date parsing errors, follow the same path: the flag
                // is forced to false and the list is cleared.
                _objetRetour.OR_BOOLEEN = false;
                lstRetour.Clear();
                clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            finally
            {
                // On the success path, the value passed here comes from the last item's SetValue.
                clsDonnee.pvgTerminerTransaction(!_objetRetour.OR_BOOLEEN);
            }
            // An empty Objets list, or a batch where no item added an entry, yields null rather
            // than a result object.
            return lstRetour.Count > 0 ? lstRetour[0] : null;
        }

        /// <summary>
        /// Permet de Gerer la liste de l'ouverture du dossier documentaire client principal
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsDocumentouverturedossierclientprincipal> pvgListeOuvertureDossierClientPrincipal(List<clsObjetEnvoiListe> Objets)
        {
            // Lists main client dossier opening documents. Each request item's OE_PARAM drives
            // pvgChargerDansDataSet rather than the combo variant, and each returned row becomes a
            // fully populated DTO.
            clsObjetRetour _objetRetour = new clsObjetRetour();
            clsObjetEnvoi _objetEnvoi = new clsObjetEnvoi();
            _objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = _objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _objetEnvoi.OE_X;
            List<clsDocumentouverturedossierclientprincipal> lstRetour = new List<clsDocumentouverturedossierclientprincipal>();
            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            // TYPEOPERATION is required on every item, although only OE_PARAM is forwarded to the
            // query below.
            foreach (clsObjetEnvoiListe _clsListObjet in Objets)
            {
                if (_clsListObjet.clsObjetEnvoi == null)
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstRetour.Add(Retour);
                    return lstRetour;
                }

                if (string.IsNullOrEmpty(_clsListObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                    Retour.clsResultat = new clsResultat();
                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstRetour.Add(Retour);
                    return lstRetour;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe _clsListObjet in Objets)
                {
                    _objetEnvoi = new clsObjetEnvoi();
                    clsDocumentouverturedossierclientprincipalWSBLL metier = new clsDocumentouverturedossierclientprincipalWSBLL();
                    _objetEnvoi.OE_PARAM = _clsListObjet.OE_PARAM;
                    // Every item is queried within the same transaction, and the results of all
                    // items are concatenated into one list in request order.
                    _objetRetour.SetValue(true, metier.pvgChargerDansDataSet(clsDonnee, _objetEnvoi), "Opération effectuée avec succès !!!");
                    if (_objetRetour.OR_BOOLEEN)
                    {
                        if (_objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dataRow in _objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                                Retour.clsResultat = new clsResultat();
                                // Fields are read by column name, and ToString turns database
                                // nulls into empty strings. A missing column throws and ends the
                                // batch through the catch blocks.
                                Retour.DP_CODEDOCUMMENTPRINCIPAL = dataRow["DP_CODEDOCUMMENTPRINCIPAL"].ToString();
                                Retour.AN_CODEANTENNE = dataRow["AN_CODEANTENNE"].ToString();
                                Retour.AC_CODEACTEUR = dataRow["AC_CODEACTEUR"].ToString();
                                Retour.LT_CODELOT = dataRow["LT_CODELOT"].ToString();
                                Retour.AG_CODEAGENT = dataRow["AG_CODEAGENT"].ToString();
                                // If the column holds a DateTime, ToString renders it under the
                                // fr-FR culture set above, and pvgFormaterDate then receives that
                                // text.
                                Retour.DP_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dataRow["DP_DATESAISIE"].ToString());
                                Retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Retour.clsResultat.SL_RESULTAT = "TRUE";
                                Retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstRetour.Add(Retour);
                            }
                        }
                        else
                        {
                            // A request with no rows adds one GNE0280 entry in its place, so
                            // callers must tell these apart from real rows by SL_RESULTAT.
                            clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                            Retour.clsResultat = new clsResultat();
                            Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Retour.clsResultat.SL_RESULTAT = "FALSE";
                            Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstRetour.Add(Retour);
                        }
                    }
                    else
                    {
                        clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                        Retour.clsResultat = new clsResultat();
                        Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Retour.clsResultat.SL_RESULTAT = "FALSE";
                        Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstRetour.Add(Retour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error entry is appended after rows already gathered. Unlike the update
                // method, the list is not cleared.
                clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            catch (Exception ex)
            {
                clsDocumentouverturedossierclientprincipal Retour = new clsDocumentouverturedossierclientprincipal();
                Retour.clsResultat = new clsResultat();
                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = ex.Message;
                lstRetour.Add(Retour);
            }
            finally
            {
                // OR_BOOLEEN is not reset in these catch blocks, so the value passed reflects the
                // last SetValue that completed.
                clsDonnee.pvgTerminerTransaction(!_objetRetour.OR_BOOLEEN);
            }
            return lstRetour;
        }
    }
}
