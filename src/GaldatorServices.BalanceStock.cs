/*
 * Exposes stock-balance operations on the service: one write method and two read methods, each
 * returning entries that carry a clsResultat with a code, a TRUE/FALSE flag and a message. Every
 * method first copies the OE_D and OE_X application settings onto the shared clsDonnee and sets
 * the thread culture to fr-FR. It then checks all request objects before any database call, and a
 * failed check returns one error entry at once. Only after that does it open a transaction on
 * clsDonnee, call the clsBalancestockWSBLL layer once per request object and close the transaction
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data.SqlClient;
using Galdator.WSTOOLS;
using Galdator.WSBLL;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Threading;
using clsBalancestock = Galdator.DTO.clsBalancestock;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {

        #region BALANCESTOCK

        /// <summary>
        /// Writes each stock-balance object in one transaction and answers with a single entry: the
        /// first success entry, a validation error, or the error from an exception. For example,
        /// two valid objects produce two SUCCESS entries, and only the first is returned. If no
        /// entry was added, as with an empty input list, the method returns null.
        /// </summary>
        public clsBalancestock pvgMajBalanceStock(List<clsBalancestock> Objets)
        {

            clsObjetRetour lvrRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // These settings are written onto clsDonnee, which the other methods in this class
            // also use, so each call sets them again before using it.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsBalancestock> Liste = new List<clsBalancestock>();

            // The later int.Parse and DateTime.Parse calls use the current culture, so quantities
            // and dates are read by French rules, with day before month in dates.
            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // All objects are checked before the transaction starts, so a missing field in any
            // object stops the call before anything is written. The first failing check ends the
            // method with that single error entry.
            foreach (clsBalancestock objet in Objets)
            {

                if (objet.clsObjetEnvoi == null)
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }
                // The TYPEOPERATION value chooses which of the checks below apply: "1" and "2"
                // need the balance code, and "0" and "1" need the agent, product, both quantities
                // and the entry date. Any other non-empty value skips all of these checks.
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }


                // With TYPEOPERATION "2" only the code is required here, so the quantities and
                // date may arrive empty and are replaced by the defaults set when the object is
                // built below.
                if (string.IsNullOrEmpty(objet.BS_CODEBALANCESTOCK) && (objet.clsObjetEnvoi.TYPEOPERATION == "1" || objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! BS_CODEBALANCESTOCK";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }


                if (string.IsNullOrEmpty(objet.AG_CODEAGENT) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }

                if (string.IsNullOrEmpty(objet.PR_CODEPRODUIT) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PR_CODEPRODUIT";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }

                // Only emptiness is checked here. A value that is not a whole number passes this
                // check and fails later in int.Parse, inside the try block.
                if (string.IsNullOrEmpty(objet.BS_QUANTITEENTREE) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! BS_QUANTITEENTREE";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }

                if (string.IsNullOrEmpty(objet.BS_QUANTITESORTIE) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! BS_QUANTITESORTIE";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }

                if (string.IsNullOrEmpty(objet.BS_DATESAISIE) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! BS_DATESAISIE";
                    Liste.Add(clsBalancestock);
                    return Liste[0];
                }
            }

            // From here on, an exception from parsing or from the data layer is turned into a
            // single FALSE entry instead of leaving the method.
            try
            {

                clsDonnee.pvgDemarrerTransaction();

                // Objects are written in input order inside the same transaction, and an exception
                // on one object stops the loop for all later ones.
                foreach (clsBalancestock objet in Objets)
                {
                    // A fresh clsObjetEnvoi with no fields set is passed to pvgMiseajour. The
                    // operation type reaches the data layer through the TYPEOPERATION property of
                    // the BOJ object instead.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsBalancestockWSBLL clsBalancestockWSBLL = new clsBalancestockWSBLL();
                    // Empty quantities become 0 and an empty date becomes DateTime.MinValue. For
                    // example, "12" becomes 12 and "" becomes 0, while "abc" throws a
                    // FormatException, which the general catch below reports with its message.
                    Galdator.BOJ.clsBalancestock cltBalancestock = new Galdator.BOJ.clsBalancestock()
                    {

                        BS_CODEBALANCESTOCK = objet.BS_CODEBALANCESTOCK,
                        AG_CODEAGENT = objet.AG_CODEAGENT,
                        PR_CODEPRODUIT = objet.PR_CODEPRODUIT,
                        BS_QUANTITEENTREE = string.IsNullOrEmpty(objet.BS_QUANTITEENTREE) ? 0 : int.Parse(objet.BS_QUANTITEENTREE),
                        BS_QUANTITESORTIE = string.IsNullOrEmpty(objet.BS_QUANTITESORTIE) ? 0 : int.Parse(objet.BS_QUANTITESORTIE),
                        BS_DATESAISIE = string.IsNullOrEmpty(objet.BS_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(objet.BS_DATESAISIE),
                        TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION

                    };
                    // The success flag is set to true: a pvgMiseajour that fails throws, and the
                    // catch answers its error.
                    lvrRetour.SetValue(true, clsBalancestockWSBLL.pvgMiseajour(clsDonnee, cltBalancestock, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // Because SetValue is always given true, this branch runs for every object
                    // that did not throw, adding one SUCCESS entry per object.
                    if (lvrRetour.OR_BOOLEEN)
                    {
                        clsBalancestock Balancestock = new clsBalancestock();
                        Balancestock.clsResultat = new clsResultat();
                        Balancestock.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Balancestock.clsResultat.SL_RESULTAT = "TRUE";
                        Balancestock.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Liste.Add(Balancestock);

                    }
                }

            }
            catch (SqlException ex)
            {
                lvrRetour.OR_BOOLEEN = false;
                // Success entries from objects already written are discarded, so the caller sees
                // only the error. Setting OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction.
                Liste.Clear();
                clsBalancestock Balancestock = new clsBalancestock();
                Balancestock.clsResultat = new clsResultat();
                Balancestock.clsResultat.SL_RESULTAT = "FALSE";
                Balancestock.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(Balancestock);
            }
            catch (Exception ex)
            {
                lvrRetour.OR_BOOLEEN = false;
                Liste.Clear();
                clsBalancestock Balancestock = new clsBalancestock();
                Balancestock.clsResultat = new clsResultat();
                Balancestock.clsResultat.SL_RESULTAT = "FALSE";
                Balancestock.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(Balancestock);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as left by the last SetValue call, or
                // by a catch, which sets it to false.
                clsDonnee.pvgTerminerTransaction(!lvrRetour.OR_BOOLEEN);
            }

            // Only the first entry is returned. After a catch that is the error entry, because the
            // list was cleared just before it.
            return Liste.Count > 0 ? Liste[0] : null;
        }

        /// <summary>
        /// Loads stock-balance rows for each request object and returns all of them in one list.
        /// Results for each request object are appended in order. For example, a first request
        /// returning three rows and a second returning none gives three SUCCESS entries followed by
        /// one GNE0280 entry.
        /// </summary>
        public List<clsBalancestock> pvgListeBalanceStock(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lvrRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsBalancestock> Liste = new List<clsBalancestock>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Only the presence of clsObjetEnvoi and of its TYPEOPERATION is checked. The first
            // request object that fails ends the call with a one-entry list, before any database
            // access.
            foreach (clsObjetEnvoiListe objet in Objets)
            {

                if (objet.clsObjetEnvoi == null)
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(clsBalancestock);
                    return Liste;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(clsBalancestock);
                    return Liste;
                }
            }


            try
            {

                // A transaction is opened even though this method only reads, so that the finally
                // block can close it in the same way as the write method.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objet in Objets)
                {
                    // Only OE_PARAM is carried over from the request object into the fresh
                    // clsObjetEnvoi given to the data layer.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsBalancestockWSBLL clsBalancestockWSBLL = new clsBalancestockWSBLL();

                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // The result of pvgChargerDansDataSet is stored through SetValue, and the rows
                    // are then read from lvrRetour.OR_DATASET. If the dataset holds no table,
                    // reading Tables[0] throws and the catch below reports it.
                    lvrRetour.SetValue(true, clsBalancestockWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (lvrRetour.OR_BOOLEEN)
                    {
                        // An empty first table gives one GNE0280 "not found" entry for this
                        // request object instead of no entry, so each request object adds at least
                        // one entry.
                        if (lvrRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in lvrRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsBalancestock Balancestock = new clsBalancestock();
                                Balancestock.clsResultat = new clsResultat();
                                Balancestock.BS_CODEBALANCESTOCK = row["BS_CODEBALANCESTOCK"].ToString();
                                Balancestock.AG_CODEAGENT = row["AG_CODEAGENT"].ToString();
                                Balancestock.PR_CODEPRODUIT = row["PR_CODEPRODUIT"].ToString();
                                Balancestock.BS_QUANTITEENTREE = row["BS_QUANTITEENTREE"].ToString();
                                Balancestock.BS_QUANTITESORTIE = row["BS_QUANTITESORTIE"].ToString();
                                // The date column is converted to text and reformatted by
                                // pvgFormaterDate. The other columns are copied with ToString, so
                                // quantities are returned as text.
                                Balancestock.BS_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(row["BS_DATESAISIE"].ToString());
                                Balancestock.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Balancestock.clsResultat.SL_RESULTAT = "TRUE";
                                Balancestock.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(Balancestock);
                            }
                        }
                        else
                        {
                            clsBalancestock clsBalancestock = new clsBalancestock();
                            clsBalancestock.clsResultat = new clsResultat();
                            clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                            clsBalancestock.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(clsBalancestock);
                        }
                    }
                    else
                    {
                        // This branch is reached only if OR_BOOLEEN is false after SetValue. It
                        // gives the same GNE0280 entry as an empty result.
                        clsBalancestock clsBalancestock = new clsBalancestock();
                        clsBalancestock.clsResultat = new clsResultat();
                        clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                        clsBalancestock.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(clsBalancestock);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Unlike the write method, the list is not cleared here, so rows already loaded
                // for earlier request objects stay in the result, followed by this error entry.
                clsBalancestock Balancestock = new clsBalancestock();
                Balancestock.clsResultat = new clsResultat();
                Balancestock.clsResultat.SL_RESULTAT = "FALSE";
                Balancestock.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(Balancestock);
            }
            catch (Exception ex)
            {
                clsBalancestock Balancestock = new clsBalancestock();
                Balancestock.clsResultat = new clsResultat();
                Balancestock.clsResultat.SL_RESULTAT = "FALSE";
                Balancestock.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(Balancestock);
            }
            finally
            {
                // Neither catch in this method sets OR_BOOLEEN, so the argument depends on the
                // last SetValue call, or on the initial value of OR_BOOLEEN if the exception came
                // before any SetValue call.
                clsDonnee.pvgTerminerTransaction(!lvrRetour.OR_BOOLEEN);
            }

            // The whole list is returned, so the caller must check each entry's clsResultat to
            // tell data rows from "not found" or error entries.
            return Liste;
        }

        #endregion

        #region Balancestock Combo Liste

        /// <summary>
        /// Works like pvgListeBalanceStock, but calls pvgChargerDansDataSetPourCombo and fills only
        /// the balance code and product code of each entry. It has the same validation, the same
        /// "not found" entry per empty request and the same error handling, which keeps rows loaded
        /// before an exception.
        /// </summary>
        public List<clsBalancestock> pvgListeBalanceStockCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lvrRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsBalancestock> Liste = new List<clsBalancestock>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            foreach (clsObjetEnvoiListe objet in Objets)
            {

                if (objet.clsObjetEnvoi == null)
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(clsBalancestock);
                    return Liste;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsBalancestock clsBalancestock = new clsBalancestock();
                    clsBalancestock.clsResultat = new clsResultat();
                    clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                    clsBalancestock.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(clsBalancestock);
                    return Liste;
                }
            }


            try
            {

                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsBalancestockWSBLL clsBalancestockWSBLL = new clsBalancestockWSBLL();

                    // Only OE_PARAM is passed on. The TYPEOPERATION checked above is not copied
                    // into the object sent to the data layer.
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    lvrRetour.SetValue(true, clsBalancestockWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (lvrRetour.OR_BOOLEEN)
                    {
                        if (lvrRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in lvrRetour.OR_DATASET.Tables[0].Rows)
                            {

                                // Each entry carries only BS_CODEBALANCESTOCK and PR_CODEPRODUIT,
                                // and its other data fields are left at their defaults.
                                clsBalancestock Balancestock = new clsBalancestock();
                                Balancestock.clsResultat = new clsResultat();
                                Balancestock.BS_CODEBALANCESTOCK = row["BS_CODEBALANCESTOCK"].ToString();
                                Balancestock.PR_CODEPRODUIT = row["PR_CODEPRODUIT"].ToString();
                                Balancestock.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Balancestock.clsResultat.SL_RESULTAT = "TRUE";
                                Balancestock.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(Balancestock);
                            }
                        }
                        else
                        {
                            clsBalancestock clsBalancestock = new clsBalancestock();
                            clsBalancestock.clsResultat = new clsResultat();
                            clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                            clsBalancestock.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(clsBalancestock);
                        }
                    }
                    else
                    {
                        clsBalancestock clsBalancestock = new clsBalancestock();
                        clsBalancestock.clsResultat = new clsResultat();
                        clsBalancestock.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsBalancestock.clsResultat.SL_RESULTAT = "FALSE";
                        clsBalancestock.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(clsBalancestock);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error entry is appended after any entries already built for earlier request
                // objects.
                clsBalancestock Balancestock = new clsBalancestock();
                Balancestock.clsResultat = new clsResultat();
                Balancestock.clsResultat.SL_RESULTAT = "FALSE";
                Balancestock.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(Balancestock);
            }
            catch (Exception ex)
            {
                clsBalancestock Balancestock = new clsBalancestock();
                Balancestock.clsResultat = new clsResultat();
                Balancestock.clsResultat.SL_RESULTAT = "FALSE";
                Balancestock.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(Balancestock);
            }
            finally
            {
                // As in the list method, the catches do not change OR_BOOLEEN, so this flag
                // reflects the last SetValue call.
                clsDonnee.pvgTerminerTransaction(!lvrRetour.OR_BOOLEEN);
            }

            return Liste;
        }



        #endregion


    }
}
