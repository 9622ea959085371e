/*
 * Exposes three per-call service operations on establishment records: one validates and writes a
 * batch, and two read either full records or code/label pairs. Each call first copies two
 * application settings onto the shared _clsDonnee and sets the thread culture to fr-FR. It then
 * checks every input item before touching data, and only if all pass does it open a transaction.
 * Inside it, each item goes to a fresh clsEtablissementWSBLL, and the transaction is ended in
 * finally. Outcomes, including errors, come back as DTOs whose clsResultat holds a message code, a
 * TRUE/FALSE string and a message text, rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Configuration;
using Galdator.WSTOOLS;
using Galdator.DTO;
using Galdator.WSBLL;
using Galdator.BOJ;
using Galdator.DTO.Common;
using System.Threading;
using System.Globalization;
using clsEtablissement = Galdator.DTO.clsEtablissement;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;


namespace Galdator.WCF
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class GaldatorServices : IGaldatorServices
    {
        #region propriete
        /// <summary>
        /// Exposes the same data-access object that every method below configures and passes to the
        /// business layer, so assigning a new one changes what those methods use for settings and
        /// for starting and ending transactions.
        /// </summary>
        public clsDonnee clsDonnee { get => _clsDonnee; set => _clsDonnee = value; }
        #endregion

        #region ETABLISSEMENT


        /// <summary>
        /// Runs in two passes: first it checks every item and returns the first failure alone, then
        /// it opens one transaction for the whole batch and writes the items in order. Only
        /// clslist[0] is returned, so a batch of several items reports a single result: the first
        /// success, the single exception entry, or null.
        /// </summary>
        public clsEtablissement pvgMajEtablissement(List<clsEtablissement> Objets)
        {
            // One vReponse is reused across all items, so its OR_BOOLEEN after the last SetValue
            // (or after a catch) is what the finally block turns into the argument for ending the
            // transaction.
            clsObjetRetour vReponse = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();
            //sdt contrôle
            ObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // These two settings are written onto _clsDonnee before any validation, so they are in
            // place for every later business-layer call; AppSettings returns null for a missing
            // key, and that null is stored as is.
            _clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            _clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;
            //fin controle

            List<clsEtablissement> clslist = new List<clsEtablissement>();
            //clsEtablissement

            //pour la date
            CultureInfo ci = new CultureInfo("fr-FR");
            // DateTime.Parse further down reads with the current culture, so date strings must
            // come in French day-before-month order. The culture is changed on the running thread,
            // not restored, and also affects how DateTime cells are turned into text in the
            // listing methods.
            Thread.CurrentThread.CurrentCulture = ci;

            //objet controle  
            foreach (clsEtablissement objets in Objets)
            {
                // Validation runs over all items before any data access, and any failure returns
                // immediately, so a bad item anywhere in the batch means nothing is written, even
                // for valid items before it.
                if (objets.clsObjetEnvoi == null)
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clslist.Add(str);
                    return clslist[0];
                }
                // Every later check reads clsObjetEnvoi.TYPEOPERATION, which is why a null
                // clsObjetEnvoi must be rejected first to avoid a NullReferenceException here.
                if (string.IsNullOrEmpty(objets.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clslist.Add(str);
                    return clslist[0];
                }

                // The field rules depend on TYPEOPERATION: "1" and "2" need the code, and "0" and
                // "1" need the label, contact, email, email password, address and both dates. For
                // example, "2" with only a code passes every check, "0" with an empty code passes,
                // and a value such as "3" skips all field checks.
                if (string.IsNullOrEmpty(objets.ET_CODEETABLISSEMENT) && (objets.clsObjetEnvoi.TYPEOPERATION == "1" || objets.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";
                    clslist.Add(str);
                    return clslist[0];
                }


                if (string.IsNullOrEmpty(objets.ET_LIBELLEETABLISSEMENT) && (objets.clsObjetEnvoi.TYPEOPERATION == "0" || objets.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_LIBELLEETABLISSEMENT";
                    clslist.Add(str);
                    return clslist[0];
                }


                if (string.IsNullOrEmpty(objets.ET_CONTACT) && (objets.clsObjetEnvoi.TYPEOPERATION == "0" || objets.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CONTACT";
                    clslist.Add(str);
                    return clslist[0];
                }


                if (string.IsNullOrEmpty(objets.ET_EMAIL) && (objets.clsObjetEnvoi.TYPEOPERATION == "0" || objets.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_EMAIL";
                    clslist.Add(str);
                    return clslist[0];
                }


                if (string.IsNullOrEmpty(objets.ET_MOTDEPASSEEMAIL) && (objets.clsObjetEnvoi.TYPEOPERATION == "0" || objets.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_MOTDEPASSEEMAIL";
                    clslist.Add(str);
                    return clslist[0];
                }


                if (string.IsNullOrEmpty(objets.ET_ADRESSEGEOGRAPHIQUE) && (objets.clsObjetEnvoi.TYPEOPERATION == "0" || objets.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_ADRESSEGEOGRAPHIQUE";
                    clslist.Add(str);
                    return clslist[0];
                }


                // Dates are checked for presence only. A string that is not a valid French-culture
                // date passes here and then throws in DateTime.Parse inside the try, which lands
                // in the general catch and rolls the batch into one error result.
                if (string.IsNullOrEmpty(objets.ET_DATECREATION) && (objets.clsObjetEnvoi.TYPEOPERATION == "0" || objets.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_DATECREATION";
                    clslist.Add(str);
                    return clslist[0];
                }


                if (string.IsNullOrEmpty(objets.ET_DATESAISIE) && (objets.clsObjetEnvoi.TYPEOPERATION == "0" || objets.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_DATESAISIE";
                    clslist.Add(str);
                    return clslist[0];
                }

            }
            //fin objet controle

            try
            {
                // The transaction is opened only after the whole batch has passed validation; from
                // here on any exception is caught below and the transaction is ended in finally.
                _clsDonnee.pvgDemarrerTransaction();
                foreach (clsEtablissement Objets_ in Objets)
                {
                    // Each item gets a new, empty clsObjetEnvoi; the configured values set earlier
                    // reach the business layer through _clsDonnee, not through this object.
                    ObjetEnvoi = new clsObjetEnvoi();
                    #region Logique


                    clsEtablissementWSBLL _clsEtablissementWSBLL = new clsEtablissementWSBLL();
                    // The DTO carries dates as strings, while the business object needs DateTime
                    // values, so the fields are copied across and the two dates are converted
                    // below.
                    Galdator.BOJ.clsEtablissement _objetClsEtablissement = new Galdator.BOJ.clsEtablissement();

                    _objetClsEtablissement.ET_CODEETABLISSEMENT = Objets_.ET_CODEETABLISSEMENT;
                    _objetClsEtablissement.ET_LIBELLEETABLISSEMENT = Objets_.ET_LIBELLEETABLISSEMENT;
                    _objetClsEtablissement.ET_CONTACT = Objets_.ET_CONTACT;
                    _objetClsEtablissement.ET_EMAIL = Objets_.ET_EMAIL;
                    _objetClsEtablissement.ET_MOTDEPASSEEMAIL = Objets_.ET_MOTDEPASSEEMAIL;
                    _objetClsEtablissement.ET_ADRESSEGEOGRAPHIQUE = Objets_.ET_ADRESSEGEOGRAPHIQUE;
                    // An empty date becomes DateTime.MinValue; with the checks above this can only
                    // happen for TYPEOPERATION values other than "0" and "1".
                    _objetClsEtablissement.ET_DATECREATION = string.IsNullOrEmpty(Objets_.ET_DATECREATION) ? DateTime.MinValue : DateTime.Parse(Objets_.ET_DATECREATION);
                    _objetClsEtablissement.ET_DATESAISIE = string.IsNullOrEmpty(Objets_.ET_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(Objets_.ET_DATESAISIE);
                    // TYPEOPERATION travels with the business object into pvgMiseajour, so the
                    // same mapping serves every operation type that passed validation.
                    _objetClsEtablissement.TYPEOPERATION = Objets_.clsObjetEnvoi.TYPEOPERATION;
                    // The business-layer result is stored into vReponse through SetValue, and the
                    // next line reads OR_BOOLEEN from it to decide whether a success entry is
                    // added.
                    vReponse.SetValue(true, _clsEtablissementWSBLL.pvgMiseajour(_clsDonnee, _objetClsEtablissement, ObjetEnvoi), "Opération effectuée avec succès !!!");

                    // Only successful items add an entry; because the method returns clslist[0],
                    // the caller sees the first success even when the batch has many items.
                    if (vReponse.OR_BOOLEEN)
                    {
                        clsEtablissement str = new clsEtablissement();
                        str.clsResultat = new clsResultat();
                        str.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        str.clsResultat.SL_RESULTAT = "TRUE";
                        str.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clslist.Add(str);
                    }
                    #endregion
                }
            }
            catch (SqlException ex)
            {
                vReponse.OR_BOOLEEN = false;
                // Clearing drops the success entries of items already written, so the error is the
                // only entry and ends up at index 0. Setting OR_BOOLEEN false makes the finally
                // block pass true to pvgTerminerTransaction.
                clslist.Clear();
                clsEtablissement str = new clsEtablissement();
                str.clsResultat = new clsResultat();
                str.clsResultat.SL_RESULTAT = "FALSE";
                // SL_CODEMESSAGE is left unset on exception results, unlike the validation errors,
                // which carry GNE0001.
                str.clsResultat.SL_MESSAGE = ex.Message;
                clslist.Add(str);
            }
            catch (Exception ex)
            {
                vReponse.OR_BOOLEEN = false;
                clslist.Clear();
                clsEtablissement str = new clsEtablissement();
                str.clsResultat = new clsResultat();
                str.clsResultat.SL_RESULTAT = "FALSE";
                str.clsResultat.SL_MESSAGE = ex.Message;
                clslist.Add(str);
            }
            finally
            {
                // Runs after success and after either catch; the argument is the negation of the
                // last OR_BOOLEEN, so true follows a caught exception.
                _clsDonnee.pvgTerminerTransaction(!vReponse.OR_BOOLEEN);
            }
            // Null comes back when nothing was added, for example for an empty input list, or when
            // no item's SetValue left OR_BOOLEEN true.
            return clslist.Count > 0 ? clslist[0] : null;
        }

        //def:liste

        public List<clsEtablissement> pvgListeEtablissement(List<clsObjetEnvoiListe> Objets)
        {

            // Lists establishments for each filter item in order and returns the whole combined
            // list, not just its first entry. Rows from all items are concatenated, and each item
            // that yields no rows adds one GNE0280 entry in its place.
            clsObjetRetour vReponse = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();
            //sdt contrôle
            ObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            _clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            // Same setup as the write method: the two settings go onto _clsDonnee before
            // validation, so they are in place when the data sets are loaded.
            _clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;
            
            //fin controle

            List<clsEtablissement> clslist = new List<clsEtablissement>();
            //clsEtablissement

            //pour la date
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // All items are checked before any data access; the first failure returns a one-entry
            // list, so no rows are loaded even for valid items.
            foreach (var item in Objets)
            {
                #region objetcontrole
                if (item.clsObjetEnvoi == null)
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clslist.Add(str);
                    return clslist;
                }

                // Only the presence of TYPEOPERATION is required; its value is not used anywhere
                // else in this method.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clslist.Add(str);
                    return clslist;
                }


                #endregion
            }

            try
            {
                // The reads for all filter items share one transaction, ended in finally with the
                // negation of the last OR_BOOLEEN.
                _clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                ObjetEnvoi = new clsObjetEnvoi();
                
                #region Logique
                clsEtablissementWSBLL _clsEtablissementWSBLL = new clsEtablissementWSBLL();
               
                    // Only OE_PARAM from the caller's item reaches the business layer; the
                    // caller's clsObjetEnvoi is used for validation only.
                    ObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    vReponse.SetValue(true, _clsEtablissementWSBLL.pvgChargerDansDataSet(_clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");
               

                if (vReponse.OR_BOOLEEN)
                {
                    // Tables[0] is read directly, so a data set without tables would throw here
                    // and end up as an exception entry in the list.
                    if (vReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow item_ in vReponse.OR_DATASET.Tables[0].Rows)
                        {
                            clsEtablissement str = new clsEtablissement();
                            str.clsResultat = new clsResultat();
                            str.ET_CODEETABLISSEMENT = item_["ET_CODEETABLISSEMENT"].ToString();
                            str.ET_LIBELLEETABLISSEMENT = item_["ET_LIBELLEETABLISSEMENT"].ToString();
                            str.ET_CONTACT = item_["ET_CONTACT"].ToString();
                            str.ET_EMAIL = item_["ET_EMAIL"].ToString();
                            // The email password is not copied from the row; listed records always
                            // carry an empty string for it.
                            str.ET_MOTDEPASSEEMAIL = "";
                            str.ET_ADRESSEGEOGRAPHIQUE = item_["ET_ADRESSEGEOGRAPHIQUE"].ToString();
                            // Each date cell is turned into text with ToString, which for DateTime
                            // values follows the fr-FR culture set above, and that text is then
                            // passed to pvgFormaterDate.
                            str.ET_DATECREATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(item_["ET_DATECREATION"].ToString());
                            str.ET_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(item_["ET_DATESAISIE"].ToString());
                            str.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            str.clsResultat.SL_RESULTAT = "TRUE";
                            str.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            clslist.Add(str);
                        }
                    }
                    else
                    {
                        // An empty result becomes a marker entry inside the list rather than an
                        // empty list. For example, with two filters where the first matches three
                        // rows and the second none, the caller gets four entries, the last being
                        // GNE0280.
                        clsEtablissement str = new clsEtablissement();
                        str.clsResultat = new clsResultat();
                        str.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        str.clsResultat.SL_RESULTAT = "FALSE";
                        str.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clslist.Add(str);
                    }
                }
                else
                {
                    // A false OR_BOOLEEN gives the same GNE0280 marker as an empty table, so
                    // callers cannot tell the two cases apart by code.
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0280";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                    clslist.Add(str);
                }
                #endregion
                }
            }
            catch (SqlException ex)
            {
                // Unlike the write method, the list is not cleared, so the exception entry is
                // appended after any rows already collected from earlier filter items.
                clsEtablissement str = new clsEtablissement();
                str.clsResultat = new clsResultat();
                str.clsResultat.SL_RESULTAT = "FALSE";
                str.clsResultat.SL_MESSAGE = ex.Message;
                clslist.Add(str);
            }
            catch (Exception ex)
            {
                clsEtablissement str = new clsEtablissement();
                str.clsResultat = new clsResultat();
                str.clsResultat.SL_RESULTAT = "FALSE";
                str.clsResultat.SL_MESSAGE = ex.Message;
                clslist.Add(str);
            }
            finally
            {
                // OR_BOOLEEN is not changed in the catch blocks here, so the argument reflects the
                // last SetValue, or vReponse's initial state if the exception came before any
                // SetValue.
                _clsDonnee.pvgTerminerTransaction(!vReponse.OR_BOOLEEN);
            }
            // Callers must check each entry's clsResultat, since the list can mix data rows,
            // no-result markers and a trailing exception entry.
            return clslist;

        }

        //def:liste combo

        public List<clsEtablissement> pvgListeEtablissementCombo(List<clsObjetEnvoiListe> Objets)
        {

            // Follows the same validation, transaction and marker flow as pvgListeEtablissement,
            // but loads through pvgChargerDansDataSetPourCombo and fills only the code and label
            // of each entry, leaving the other fields unset.
            clsObjetRetour vReponse = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();
            //sdt contrôle
            ObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            _clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            // The settings are placed on _clsDonnee before validation, exactly as in the two
            // methods above.
            _clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;
            //fin controle

            List<clsEtablissement> clslist = new List<clsEtablissement>();
            //clsEtablissement


            //pour la date
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation covers every item before the transaction; a missing clsObjetEnvoi or
            // TYPEOPERATION returns a one-entry list and nothing is loaded.
            foreach (var item in Objets)
            {
                #region objetcontrole
                if (item.clsObjetEnvoi == null)
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clslist.Add(str);
                    return clslist;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtablissement str = new clsEtablissement();
                    str.clsResultat = new clsResultat();
                    str.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    str.clsResultat.SL_RESULTAT = "FALSE";
                    str.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clslist.Add(str);
                    return clslist;
                }


                #endregion
            }

            try
            {
                _clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    ObjetEnvoi = new clsObjetEnvoi();

                    #region Logique
                    clsEtablissementWSBLL _clsEtablissementWSBLL = new clsEtablissementWSBLL();
                    // As in the full listing, only OE_PARAM is forwarded to the business layer for
                    // each filter item.
                    ObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    vReponse.SetValue(true, _clsEtablissementWSBLL.pvgChargerDansDataSetPourCombo(_clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vReponse.OR_BOOLEEN)
                    {
                        // Tables[0] is read without checking that it exists; a failure here is
                        // caught below and appended as an exception entry.
                        if (vReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item_ in vReponse.OR_DATASET.Tables[0].Rows)
                            {
                                clsEtablissement str = new clsEtablissement();
                                str.clsResultat = new clsResultat();
                                // Only the two columns needed for a code/label pair are read, so
                                // the data set returned for combos needs no other columns.
                                str.ET_CODEETABLISSEMENT = item_["ET_CODEETABLISSEMENT"].ToString();
                                str.ET_LIBELLEETABLISSEMENT = item_["ET_LIBELLEETABLISSEMENT"].ToString();
                                str.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                str.clsResultat.SL_RESULTAT = "TRUE";
                                str.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clslist.Add(str);
                            }
                        }
                        else
                        {
                            // Each filter with no rows contributes one GNE0280 entry, keeping one
                            // marker per empty filter in the combined list.
                            clsEtablissement str = new clsEtablissement();
                            str.clsResultat = new clsResultat();
                            str.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            str.clsResultat.SL_RESULTAT = "FALSE";
                            str.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clslist.Add(str);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN also yields GNE0280, the same code as an empty table.
                        clsEtablissement str = new clsEtablissement();
                        str.clsResultat = new clsResultat();
                        str.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        str.clsResultat.SL_RESULTAT = "FALSE";
                        str.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clslist.Add(str);
                    }
                    #endregion
                }
            }

            catch (SqlException ex)
            {
                // Entries collected from earlier filter items are kept, and the exception entry
                // without a message code is appended after them.
                clsEtablissement str = new clsEtablissement();
                str.clsResultat = new clsResultat();
                str.clsResultat.SL_RESULTAT = "FALSE";
                str.clsResultat.SL_MESSAGE = ex.Message;
                clslist.Add(str);
            }
            catch (Exception ex)
            {
                clsEtablissement str = new clsEtablissement();
                str.clsResultat = new clsResultat();
                str.clsResultat.SL_RESULTAT = "FALSE";
                str.clsResultat.SL_MESSAGE = ex.Message;
                clslist.Add(str);
            }
            finally
            {
                // Ends the shared transaction with the negation of the last OR_BOOLEEN, which the
                // catch blocks here leave unchanged.
                _clsDonnee.pvgTerminerTransaction(!vReponse.OR_BOOLEEN);
            }
            // Returns every entry gathered, so the list can hold pairs, no-result markers and at
            // most one exception entry at the end.
            return clslist;

        }
        #endregion
    }
}
