/*
 * Exposes four service operations that each check a batch of request objects, run the batch
 * through a business-layer call inside one database transaction, and turn the results into
 * response objects. Two operations load billing data: a full row set and a code/label pair list.
 * One operation posts a reversal for each settlement-detail entry and returns a single result. One
 * runs a two-step password-recovery exchange whose stage is chosen by TYPEOPERATION. Every
 * operation first copies two app settings into the shared clsDonnee state and switches the thread
 * culture to fr-FR, then validates, then opens the transaction, and closes it in finally.
 */
using Galdator.BOJ;
using System;
using System.Collections.Generic;
using Galdator.WSBLL;
using Galdator.DTO;
using System.Configuration;
using System.Data.SqlClient;
using Galdator.WSTOOLS;
using WEB.WSTOOLS;
using clsDate = WEB.WSTOOLS.clsDate;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Returns one billing DTO per row of the first table that the business layer loads for
        /// each request item. The results of all items are appended to one list in input order. An
        /// item that yields no rows adds a single GNE0280 entry instead, so the caller can tell
        /// such items apart only by the result fields.
        /// </summary>
        public List<Galdator.DTO.clsFacturation> pvgFacturatipnListe(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            var vvMsgRetour = new clsObjetRetour();
            var vObjEnvoi = new BOJ.clsObjetEnvoi();
            // These two settings are copied into clsDonnee before any validation. clsDonnee is
            // class-level state rather than a local, so the values stay set for every later call
            // that uses it, even when this call returns early with a validation error.
            vObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vObjEnvoi.OE_X;
            var RetourListe = new List<Galdator.DTO.clsFacturation>();
            // fr-FR governs every culture-sensitive conversion below: ToString on numbers and
            // dates read from rows, and the double.Parse calls. With this culture a decimal
            // separator is a comma.
            System.Globalization.CultureInfo pavDefaultCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = pavDefaultCulture;

            #region Vérifier Saisie obligatoire

            // Every item is validated before the transaction starts. The first invalid item ends
            // the call with a one-entry list, so no database work is done at all. A null Objets
            // throws here, outside the try, and reaches the caller. An empty list passes and
            // simply opens and closes an empty transaction.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var obj = new Galdator.DTO.clsFacturation();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
                // TYPEOPERATION must be non-empty for each item, although only OE_PARAM is passed
                // on to the business layer below.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var obj = new Galdator.DTO.clsFacturation();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
            }

            #endregion Vérifier Saisie obligatoire

            try
            {
                // One transaction covers the whole batch. Every item's query runs inside it, and
                // it is closed once, in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    #region Remplissage variables

                    // A new object is created for each item, so it carries only OE_PARAM. The
                    // OE_D/OE_X values set on the first instance reach the business layer only
                    // through clsDonnee.
                    vObjEnvoi = new BOJ.clsObjetEnvoi();
                    var cls = new clsFacturationWSBLL();

                    #endregion Remplissage variables

                    #region Accès BLL

                    vObjEnvoi.OE_PARAM = item.OE_PARAM;
                    // The business-layer dataset is wrapped together with a true flag and a
                    // success message. The branches below then read OR_BOOLEEN and OR_DATASET from
                    // this wrapper.
                    vvMsgRetour.SetValue(true, cls.pvgChargerDansDataSetFacturatipnListe(clsDonnee, vObjEnvoi), "Opération effectuée avec succès !!!");

                    #endregion Accès BLL

                    #region Retour

                    if (vvMsgRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read. Any further tables in the returned dataset are
                        // ignored.
                        if (vvMsgRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr in vvMsgRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var obj = new Galdator.DTO.clsFacturation();
                                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                                obj.AN_CODEANTENNE= dr["AN_CODEANTENNE"].ToString();
                                obj.NUMEROFACTURE= dr["NUMEROFACTURE"].ToString();
                                obj.FA_CODEFACTURATION= dr["FA_CODEFACTURATION"].ToString();
                                obj.AC_CODEACTEUR= dr["AC_CODEACTEUR"].ToString();
                                obj.AC_NUMEROACTEUR= dr["AC_NUMEROACTEUR"].ToString();
                                obj.AC_NOMACTEUR= dr["AC_NOMACTEUR"].ToString();
                                obj.SI_CODESITE= dr["SI_CODESITE"].ToString();
                                obj.LT_CODELOT= dr["LT_CODELOT"].ToString();
                                obj.FA_DATEFACTURATION= clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEFACTURATION"].ToString());
                                // The value goes through a culture round trip. A decimal 1500.00
                                // prints as "1500,00" under fr-FR, parses back to 1500, and
                                // renders as "1500", which drops trailing zeros. A DBNull gives
                                // "", which makes double.Parse throw, and the call then ends in
                                // the Exception catch.
                                obj.TOTALFACTURE= double.Parse(dr["TOTALFACTURE"].ToString()).ToString();
                                obj.TOTALVERSEMENT= double.Parse(dr["TOTALVERSEMENT"].ToString()).ToString();
                                obj.FA_REFERENCEFACTURE= dr["FA_REFERENCEFACTURE"].ToString();
                                obj.TOTALVERSER= double.Parse(dr["TOTALVERSER"].ToString()).ToString();
                                obj.AG_CODEAGENT= dr["AG_CODEAGENT"].ToString();
                                obj.FA_STATUT= dr["FA_STATUT"].ToString();
                                // Each mapped row carries its own success status, so a caller can
                                // check rows individually.
                                obj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                obj.clsResultat.SL_RESULTAT = "TRUE";
                                obj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                RetourListe.Add(obj);
                            }

                        }
                        else
                        {
                            // An item with an empty first table still contributes one placeholder
                            // entry, which keeps one marker per item that produced nothing.
                            var obj = new Galdator.DTO.clsFacturation();
                            obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                            obj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            obj.clsResultat.SL_RESULTAT = "FALSE";
                            obj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            RetourListe.Add(obj);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same code and message as an
                        // empty result, so the two cases look identical to the caller.
                        var obj = new Galdator.DTO.clsFacturation();
                        obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                        obj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        obj.clsResultat.SL_RESULTAT = "FALSE";
                        obj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        RetourListe.Add(obj);
                    }

                    #endregion Retour
                }
            }
            catch (SqlException regE)
            {
                // The error entry is appended after any rows already produced by earlier items,
                // and the remaining items are not processed. SL_CODEMESSAGE is left unset here,
                // unlike the validation and empty-result entries.
                var obj = new Galdator.DTO.clsFacturation();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = regE.Message;
                RetourListe.Add(obj);
            }
            catch (Exception paramE)
            {
                // Any other exception is handled like a SqlException: one entry carrying the
                // exception message is added at the end of the list.
                var obj = new Galdator.DTO.clsFacturation();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = paramE.Message;
                RetourListe.Add(obj);
            }
            finally
            {
                // The flag passed here is the negation of OR_BOOLEEN. The catches above do not
                // change OR_BOOLEEN, so after an exception the flag reflects whatever state the
                // last completed SetValue left.
                clsDonnee.pvgTerminerTransaction(!vvMsgRetour.OR_BOOLEEN);
            }
            // The list is never null here. It holds mapped rows, placeholders and possibly a
            // trailing error entry.
            return RetourListe;
        }
        /// <summary>
        /// Follows the same validation, transaction and mapping flow as pvgFacturatipnListe. The
        /// difference is that it calls the combo loader and fills only the code and label of each
        /// DTO.
        /// </summary>
        public List<Galdator.DTO.clsFacturation> pvgListeFacturationCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            var vvMsgRetour = new clsObjetRetour();
            var vObjEnvoi = new BOJ.clsObjetEnvoi();
            vObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vObjEnvoi.OE_X;
            var RetourListe = new List<Galdator.DTO.clsFacturation>();
            System.Globalization.CultureInfo pavDefaultCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = pavDefaultCulture;

            #region Vérifier Saisie obligatoire

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var obj = new Galdator.DTO.clsFacturation();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var obj = new Galdator.DTO.clsFacturation();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
            }

            #endregion Vérifier Saisie obligatoire

            try
            {
                // As in the list method, a single transaction spans all items and is closed in
                // finally whatever happens.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    #region Remplissage variables

                    vObjEnvoi = new BOJ.clsObjetEnvoi();
                    var cls = new clsFacturationWSBLL();

                    #endregion Remplissage variables

                    #region Accès BLL

                    vObjEnvoi.OE_PARAM = item.OE_PARAM;
                    // The business-layer method differs from pvgFacturatipnListe. The request
                    // parameters are still taken only from the item's OE_PARAM.
                    vvMsgRetour.SetValue(true, cls.pvgChargerDansDataSetPourCombo(clsDonnee, vObjEnvoi), "Opération effectuée avec succès !!!");

                    #endregion Accès BLL

                    #region Retour

                    if (vvMsgRetour.OR_BOOLEEN)
                    {
                        if (vvMsgRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr in vvMsgRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var obj = new Galdator.DTO.clsFacturation();
                                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                                // Only the two columns needed for a code/label pair are read. The
                                // other DTO fields keep their defaults.
                                obj.FA_CODEFACTURATION = dr["FA_CODEFACTURATION"].ToString();
                                obj.FA_LIBELLEFACTURATION= dr["FA_LIBELLEFACTURATION"].ToString();
                                obj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                obj.clsResultat.SL_RESULTAT = "TRUE";
                                obj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                RetourListe.Add(obj);
                            }

                        }
                        else
                        {
                            // An empty first table yields one GNE0280 placeholder for that item,
                            // and the loop moves on to the next item.
                            var obj = new Galdator.DTO.clsFacturation();
                            obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                            obj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            obj.clsResultat.SL_RESULTAT = "FALSE";
                            obj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            RetourListe.Add(obj);
                        }
                    }
                    else
                    {
                        var obj = new Galdator.DTO.clsFacturation();
                        obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                        obj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        obj.clsResultat.SL_RESULTAT = "FALSE";
                        obj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        RetourListe.Add(obj);
                    }

                    #endregion Retour
                }
            }
            catch (SqlException regE)
            {
                // Rows from items already processed remain in the list ahead of this error entry,
                // and SL_CODEMESSAGE stays unset.
                var obj = new Galdator.DTO.clsFacturation();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = regE.Message;
                RetourListe.Add(obj);
            }
            catch (Exception paramE)
            {
                var obj = new Galdator.DTO.clsFacturation();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = paramE.Message;
                RetourListe.Add(obj);
            }
            finally
            {
                // The flag is negated as in the list method, and the catches leave OR_BOOLEEN
                // untouched.
                clsDonnee.pvgTerminerTransaction(!vvMsgRetour.OR_BOOLEEN);
            }
            return RetourListe;
        }

        /// <summary>
        /// Posts a reversal for each settlement-detail entry in one transaction and returns a
        /// single result object rather than a list. After validation, each item is converted into a
        /// BOJ object with parsed dates and passed to the business-layer pvgExtourne. The returned
        /// object is the first list entry: a validation error, the error from a catch, or the
        /// shared success object.
        /// </summary>
        public Galdator.DTO.clsFacturationreglementdetail pvgExtourne(List<Galdator.DTO.clsFacturationreglementdetail> Objets)
        {
            var vvMsgRetour = new clsObjetRetour();
            var vObjEnvoi = new BOJ.clsObjetEnvoi();
            vObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vObjEnvoi.OE_X;
            var RetourListe = new List<Galdator.DTO.clsFacturationreglementdetail>();
            // This one instance is reused for every successful item. Each success replaces its
            // clsResultat and adds the same reference to the list again.
            var obj = new Galdator.DTO.clsFacturationreglementdetail();
            System.Globalization.CultureInfo pavDefaultCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = pavDefaultCulture;

            #region Vérifier Saisie obligatoire

            // Validation covers every item before any reversal runs, so one bad entry rejects the
            // whole batch without touching the database.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {

                    obj = new Galdator.DTO.clsFacturationreglementdetail();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    RetourListe.Add(obj);
                    // Validation failures are returned as the lone list entry, never as null.
                    return RetourListe[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {

                    obj = new Galdator.DTO.clsFacturationreglementdetail();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    RetourListe.Add(obj);
                    return RetourListe[0];
                }

                // The antenna code, both dates, the piece number and the agent code are all
                // required. The two dates must also parse later, and this check only guarantees
                // that they are non-empty.
                if (string.IsNullOrEmpty(item.AN_CODEANTENNE))
                {

                    obj = new Galdator.DTO.clsFacturationreglementdetail();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    RetourListe.Add(obj);
                    return RetourListe[0];
                }
                if (string.IsNullOrEmpty(item.FR_DATEPIECE))
                {

                    obj = new Galdator.DTO.clsFacturationreglementdetail();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_DATEPIECE";
                    RetourListe.Add(obj);
                    return RetourListe[0];
                }
                if (string.IsNullOrEmpty(item.FR_NUMEROPIECE))
                {

                    obj = new Galdator.DTO.clsFacturationreglementdetail();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_NUMEROPIECE";
                    RetourListe.Add(obj);
                    return RetourListe[0];
                }

                if (string.IsNullOrEmpty(item.AG_CODEAGENT))
                {

                    obj = new Galdator.DTO.clsFacturationreglementdetail();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    RetourListe.Add(obj);
                    return RetourListe[0];
                }
               
                if (string.IsNullOrEmpty(item.FR_DATESAISIE))
                {

                    obj = new Galdator.DTO.clsFacturationreglementdetail();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_DATESAISIE";
                    RetourListe.Add(obj);
                    return RetourListe[0];
                }
            }

            #endregion Vérifier Saisie obligatoire

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    #region Remplissage variables

                    vObjEnvoi = new BOJ.clsObjetEnvoi();
                    // Création objet
                    var pmObjFacturationreglementdetail = new Galdator.BOJ.clsFacturationreglementdetail();
                    // Remplissage objet avec param
                    pmObjFacturationreglementdetail.AN_CODEANTENNE = item.AN_CODEANTENNE;
                    // The date strings are parsed under fr-FR, so they are read in day/month
                    // order. An unparsable value throws FormatException, which the Exception catch
                    // turns into the single failure entry.
                    pmObjFacturationreglementdetail.FR_DATEPIECE = DateTime.Parse(item.FR_DATEPIECE);
                    pmObjFacturationreglementdetail.FR_NUMEROPIECE = item.FR_NUMEROPIECE;
                    pmObjFacturationreglementdetail.AG_CODEAGENT = item.AG_CODEAGENT;
                    pmObjFacturationreglementdetail.FR_DATESAISIE = DateTime.Parse(item.FR_DATESAISIE);
                    // Unlike the billing list methods, this operation passes TYPEOPERATION on to
                    // the business layer, inside the BOJ object.
                    pmObjFacturationreglementdetail.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;


                    #endregion Remplissage variables

                    #region Accès BLL
                    var cls = new clsFacturationreglementdetailWSBLL();
                    // The reversal is executed inside the batch transaction through the shared
                    // clsDonnee. Its return value is wrapped with a true flag for the check below.
                    vvMsgRetour.SetValue(true, cls.pvgExtourne(clsDonnee,pmObjFacturationreglementdetail), "Opération effectuée avec succès !!!");

                    #endregion Accès BLL

                    #region Retour

                    // There is no else branch. When OR_BOOLEEN is false, nothing is added for this
                    // item, and the list may stay empty.
                    if (vvMsgRetour.OR_BOOLEEN)

                    {
                        // Because obj is shared, every entry added here points to the same object.
                        // After the loop they all show the status written for the last successful
                        // item.
                        obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                        obj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        obj.clsResultat.SL_RESULTAT = "TRUE";
                        obj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        RetourListe.Add(obj);
                    }




                    #endregion Retour
                }
            }
            catch (SqlException regE)
            {
                // OR_BOOLEEN is forced to false and the list is cleared, so the error becomes
                // entry zero. That entry is what the finally check and the return read.
                vvMsgRetour.OR_BOOLEEN = false;
                RetourListe.Clear();
                obj = new Galdator.DTO.clsFacturationreglementdetail();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = regE.Message;
                RetourListe.Add(obj);
            }
            catch (Exception paramE)
            {
                // A non-SQL exception is handled the same way: the flag is cleared, the list is
                // emptied, and a GNE0001 entry carrying the exception message is added.
                vvMsgRetour.OR_BOOLEEN = false;
                RetourListe.Clear();
                obj = new Galdator.DTO.clsFacturationreglementdetail();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = paramE.Message;
                RetourListe.Add(obj);
            }
            finally
            {
                // The whole batch is closed according to the first entry of the list: the failure,
                // which the catch leaves alone in the list, or the first success if none failed. A
                // FALSE there forces OR_BOOLEEN to false before the transaction is closed.
                if (RetourListe.Count > 0 && RetourListe[0].clsResultat.SL_RESULTAT == "FALSE") vvMsgRetour.OR_BOOLEEN = false;
                // With OR_BOOLEEN false after any caught exception or FALSE first entry, the
                // transaction is closed with true. Otherwise it is closed with false.
                clsDonnee.pvgTerminerTransaction(!vvMsgRetour.OR_BOOLEEN);
            }
            // Null is returned when the list is empty. That happens for an empty Objets, or when
            // every item's OR_BOOLEEN stayed false without an exception.
            return RetourListe.Count > 0 ? RetourListe[0] : null;
        }
        
        /// <summary>
        /// Runs the two password-recovery stages chosen by TYPEOPERATION. Stage "0" needs a contact
        /// and a user type and gets a freshly generated validation code. Stage "1" also needs that
        /// code, the account code and the new password. Each item's parameters go to the business
        /// layer as a positional array, and the status of each returned row comes from the
        /// database, not from fixed values.
        /// </summary>
        public List<Galdator.DTO.clsMotdepasseoublier> pvgForgotPassword(List<Galdator.DTO.clsMotdepasseoublier> Objets)
        {
            var vvMsgRetour = new clsObjetRetour();
            var vObjEnvoi = new BOJ.clsObjetEnvoi();
            vObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vObjEnvoi.OE_X;
            var RetourListe = new List<Galdator.DTO.clsMotdepasseoublier>();
            System.Globalization.CultureInfo pavDefaultCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = pavDefaultCulture;

            #region Vérifier Saisie obligatoire

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
                // Any TYPEOPERATION other than "0" or "1" is rejected here. The type tests in the
                // next two checks are therefore always true, which makes MO_CONTACT and
                // TU_CODETYPEUTILISATEUR required for both stages.
                if (item.clsObjetEnvoi.TYPEOPERATION != "0" && item.clsObjetEnvoi.TYPEOPERATION != "1")
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Type opération incorrect !!! TYPEOPERATION";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
                if (string.IsNullOrEmpty(item.MO_CONTACT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! MO_CONTACT";
                    RetourListe.Add(obj);
                    return RetourListe;
                }

                if (string.IsNullOrEmpty(item.TU_CODETYPEUTILISATEUR) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TU_CODETYPEUTILISATEUR";
                    RetourListe.Add(obj);
                    return RetourListe;
                }

                // The validation code, the account code and the password are required only for
                // stage "1". Stage "0" may leave them empty.
                if (string.IsNullOrEmpty(item.MO_CODEVALIDATION) && item.clsObjetEnvoi.TYPEOPERATION == "1")
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! MO_CODEVALIDATION";
                    RetourListe.Add(obj);
                    return RetourListe;
                }

                // The account code identifies the account whose password stage "1" sets, so it is
                // checked only when TYPEOPERATION is "1".
                if (string.IsNullOrEmpty(item.CU_CODECOMPTEUTILISATEUR) && item.clsObjetEnvoi.TYPEOPERATION == "1")
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_CODECOMPTEUTILISATEUR";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
                if (string.IsNullOrEmpty(item.CU_MOTDEPASSE) && item.clsObjetEnvoi.TYPEOPERATION == "1")
                {
                    var obj = new Galdator.DTO.clsMotdepasseoublier();
                    obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                    obj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    obj.clsResultat.SL_RESULTAT = "FALSE";
                    obj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_MOTDEPASSE";
                    RetourListe.Add(obj);
                    return RetourListe;
                }
            }

            #endregion Vérifier Saisie obligatoire

            try
            {
                // The transaction opens only after every item has passed validation. All stages in
                // the batch then share it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    #region Remplissage variables

                    vObjEnvoi = new BOJ.clsObjetEnvoi();
                    var cls = new clsMotdepasseoublierWSBLL();
                    // For stage "0", any validation code sent by the caller is replaced by a
                    // generated one. The item is changed in place before its values are copied
                    // into OE_PARAM.
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0") item.MO_CODEVALIDATION = clsChaineCaractere.GetRandomAlphaNumeric();
                    // Ajout paramètres à la liste
                    vObjEnvoi.OE_PARAM = new string[] { item.MO_CONTACT, item.MO_CODEVALIDATION, item.TU_CODETYPEUTILISATEUR,item.CU_CODECOMPTEUTILISATEUR,item.CU_MOTDEPASSE,item.clsObjetEnvoi.TYPEOPERATION };

                    #endregion Remplissage variables

                    #region Accès BLL

                    // OE_PARAM is positional: contact, validation code, user type, account code,
                    // password, then TYPEOPERATION. The business layer reads these by index, so
                    // reordering the array changes meaning without a compile error.
                    vvMsgRetour.SetValue(true, cls.pvgForgotPassword(clsDonnee, vObjEnvoi), "Opération effectuée avec succès !!!");

                    #endregion Accès BLL

                    #region Retour

                    if (vvMsgRetour.OR_BOOLEEN)
                    {
                        // Every row of the first table becomes one DTO, and the status fields are
                        // copied from the row itself.
                        if (vvMsgRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr in vvMsgRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var obj = new Galdator.DTO.clsMotdepasseoublier();
                                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                                obj.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                obj.MO_DATE = clsDate.ClasseDate.pvgFormaterDate(dr["MO_DATE"].ToString());
                                obj.MO_NUMEROSEQUENCE = dr["MO_NUMEROSEQUENCE"].ToString();
                                // The column is read as CU_CODECOMPTEUTULISATEUR, spelled unlike
                                // the property. The name must match the result set exactly,
                                // because the DataRow indexer throws for an unknown column.
                                obj.CU_CODECOMPTEUTILISATEUR = dr["CU_CODECOMPTEUTULISATEUR"].ToString();
                                obj.MO_CONTACT = dr["MO_CONTACT"].ToString();
                                // The time is reparsed under fr-FR and shortened to hours and
                                // minutes. For example, a value at 14:05:30 becomes "14:05". An
                                // empty value throws, and the call ends in the Exception catch.
                                obj.MO_HEURE = Convert.ToDateTime(dr["MO_HEURE"].ToString()).ToShortTimeString();
                                obj.MO_DATEVALIDATION = clsDate.ClasseDate.pvgFormaterDate(dr["MO_DATEVALIDATION"].ToString());
                                // The database decides the outcome of each row, so a row can
                                // report FALSE even though OR_BOOLEEN was true.
                                obj.clsResultat.SL_CODEMESSAGE = dr["SL_CODEMESSAGE"].ToString();
                                obj.clsResultat.SL_RESULTAT = dr["SL_RESULTAT"].ToString();
                                obj.clsResultat.SL_MESSAGE = dr["SL_MESSAGE"].ToString();
                                RetourListe.Add(obj);
                            }

                        }
                        else
                        {
                            // An empty first table adds one GNE0280 placeholder for the item and
                            // does not stop later items.
                            var obj = new Galdator.DTO.clsMotdepasseoublier();
                            obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                            obj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            obj.clsResultat.SL_RESULTAT = "FALSE";
                            obj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            RetourListe.Add(obj);
                        }
                    }
                    else
                    {
                        var obj = new Galdator.DTO.clsMotdepasseoublier();
                        obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                        obj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        obj.clsResultat.SL_RESULTAT = "FALSE";
                        obj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        RetourListe.Add(obj);
                    }

                    #endregion Retour
                }
            }
            catch (SqlException regE)
            {
                // Entries from earlier items stay in the list, and this error entry is appended
                // without a SL_CODEMESSAGE.
                var obj = new Galdator.DTO.clsMotdepasseoublier();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = regE.Message;
                RetourListe.Add(obj);
            }
            catch (Exception paramE)
            {
                var obj = new Galdator.DTO.clsMotdepasseoublier();
                obj.clsResultat = new Galdator.DTO.Common.clsResultat();
                obj.clsResultat.SL_RESULTAT = "FALSE";
                obj.clsResultat.SL_MESSAGE = paramE.Message;
                RetourListe.Add(obj);
            }
            finally
            {
                // The flag is the negation of OR_BOOLEEN, which the catches do not change.
                // Row-level FALSE results read from SL_RESULTAT have no effect on how the
                // transaction is closed.
                clsDonnee.pvgTerminerTransaction(!vvMsgRetour.OR_BOOLEEN);
            }
            // The list holds one or more entries per processed item, plus a trailing error entry
            // if an exception stopped the loop.
            return RetourListe;
        }
    }
}
