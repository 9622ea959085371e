/*
 * Web-service methods that check, save and list clsIlot records, all on one path. Each method
 * copies the OE_D and OE_X application settings into the shared clsDonnee and switches the thread
 * to French culture. It then checks every incoming item before any database work. Last, it runs
 * all items inside one transaction, opened with pvgDemarrerTransaction and closed in finally with
 * pvgTerminerTransaction. Each item becomes a BOJ.clsIlot or BOJ.clsObjetEnvoi passed to a
 * WSBLL.clsIlotWSBLL call, and the clsObjetRetour's OR_BOOLEEN then picks both the reply entries
 * and commit or rollback. Replies carry their status in clsResultat: GNE0001 for a missing field,
 * SUCCESS, GNE0280 for no rows, or an exception message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using Galdator.DTO;
using WEB.WSTOOLS;
using clsDate = WEB.WSTOOLS.clsDate;
using System.Globalization;
using System.Threading;
using System.Data.OleDb;
using Galdator.DTO.Common;

namespace Galdator.WCF {
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Checks every item before any database work and stops at the first missing field, so one
        /// bad item anywhere in the list means no item is saved. Which fields are required depends
        /// on TYPEOPERATION: IL_CODEILOT for "1" and "2", the other fields for "0" and "1". Only
        /// results[0] is returned, so the caller gets one status for the whole batch; three items
        /// that all succeed produce three SUCCESS entries, but only the first goes back.
        /// </summary>
        public clsIlot pvgMajIlot(List<clsIlot> Objets)
        {
            // One clsObjetRetour serves every item, so after the loop its OR_BOOLEEN holds the
            // outcome of the last service call or of a catch block, and finally reads that value.
            Galdator.BOJ.clsObjetRetour _OBJ_RETOUR = new Galdator.BOJ.clsObjetRetour();

            BOJ.clsObjetEnvoi _OBJ_ENVOI = new BOJ.clsObjetEnvoi();
            // The two settings are read once per call and passed on through clsDonnee below, not
            // through the per-item objects.
            _OBJ_ENVOI.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            _OBJ_ENVOI.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a member shared by every method of this class, so these values stay on
            // it after the call returns, and the transaction and service calls below receive that
            // same object.
            clsDonnee.vogCleCryptage = _OBJ_ENVOI.OE_D;
            clsDonnee.vogUtilisateur = _OBJ_ENVOI.OE_X;

            List<clsIlot> results = new List<clsIlot>();
            // The culture is set before any parsing, so double.Parse and DateTime.Parse below read
            // a comma as the decimal separator ("12,5" gives 12.5) and read dates day first. The
            // thread culture is not restored afterwards.
            CultureInfo _CULTURE = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = _CULTURE;

            // First pass, validation only: each failure builds one entry and returns it at once,
            // before pvgDemarrerTransaction, so nothing is written and no transaction is left
            // open.
            foreach (var item in Objets)
            {
                // A null clsObjetEnvoi is tested first because every later check reads its
                // TYPEOPERATION.
                if (item.clsObjetEnvoi == null)
                {
                    clsIlot _ILOT = new clsIlot();
                    _ILOT.clsResultat = new clsResultat();
                    // GNE0001 marks a missing required field, and the message names that field.
                    _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                    _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    results.Add(_ILOT);
                    return results[0];
                }
                else
                {
                    if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                // IL_CODEILOT is required for TYPEOPERATION "1" and "2" but not for "0", so an
                // item with "0" may arrive without a code.
                if (string.IsNullOrEmpty(item.IL_CODEILOT))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_CODEILOT";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                // This check and the ones below apply only to "0" and "1". Any other non-empty
                // value, such as "9", passes them all even with every field empty.
                if (string.IsNullOrEmpty(item.AN_CODEANTENNE))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                if (string.IsNullOrEmpty(item.SI_CODESITE))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_CODESITE";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                if (string.IsNullOrEmpty(item.IL_LIBELLEILOT))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_LIBELLEILOT";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                if (string.IsNullOrEmpty(item.IL_NUMEROILOT))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_NUMEROILOT";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                if (string.IsNullOrEmpty(item.IL_DATESAISIE))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_DATESAISIE";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                // The bounds are only checked for being non-empty here; their numeric format is
                // first tested by double.Parse in the second pass, where a bad value such as "abc"
                // throws inside the try and rolls everything back.
                if (string.IsNullOrEmpty(item.IL_PLAGELOTDEBUT))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_PLAGELOTDEBUT";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                if (string.IsNullOrEmpty(item.IL_PLAGELOTFIN))
                {
                    if (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_PLAGELOTFIN";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }
            }

            // Second pass: all items run in one transaction, so the finally block commits or rolls
            // back the whole batch together.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // A new clsObjetEnvoi is made for each item, so the OE_D and OE_X values set
                    // above stay only in clsDonnee and are not on the object handed to the
                    // service.
                    _OBJ_ENVOI = new BOJ.clsObjetEnvoi();

                    WSBLL.clsIlotWSBLL _OBJ_SERVICE = new WSBLL.clsIlotWSBLL();
                    BOJ.clsIlot _OBJ_ILOT = new BOJ.clsIlot();

                    // Text fields are copied as they are; only the bounds and the date are
                    // converted, using the fr-FR culture set above.
                    _OBJ_ILOT.IL_CODEILOT = item.IL_CODEILOT;
                    _OBJ_ILOT.AN_CODEANTENNE = item.AN_CODEANTENNE;
                    _OBJ_ILOT.SI_CODESITE = item.SI_CODESITE;
                    _OBJ_ILOT.IL_LIBELLEILOT = item.IL_LIBELLEILOT;
                    _OBJ_ILOT.IL_NUMEROILOT = item.IL_NUMEROILOT;
                    // With TYPEOPERATION "2" the bounds and date are not validated: an empty one
                    // stands as 0 or DateTime.MinValue, since a delete needs only the block code.
                    _OBJ_ILOT.IL_PLAGELOTDEBUT = string.IsNullOrEmpty(item.IL_PLAGELOTDEBUT) ? 0 : double.Parse(item.IL_PLAGELOTDEBUT);
                    _OBJ_ILOT.IL_PLAGELOTFIN = string.IsNullOrEmpty(item.IL_PLAGELOTFIN) ? 0 : double.Parse(item.IL_PLAGELOTFIN);
                    _OBJ_ILOT.IL_DATESAISIE = string.IsNullOrEmpty(item.IL_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(item.IL_DATESAISIE);

                    // The operation kind travels on the business object, so pvgMiseajour gets it
                    // together with the data.
                    _OBJ_ILOT.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // SetValue sets OR_BOOLEEN to true and keeps the result in OR_STRING. That flag
                    // decides the success entry below and the commit or rollback in finally.
                    _OBJ_RETOUR.SetValue(true, _OBJ_SERVICE.pvgMiseajour(clsDonnee, _OBJ_ILOT, _OBJ_ENVOI), "Opération effectuée avec succès !!!");

                    // One SUCCESS entry is added per item saved, but the caller only ever sees the
                    // first of them.
                    if (_OBJ_RETOUR.OR_BOOLEEN)
                    {
                        clsIlot _ILOT_RESULT = new clsIlot();
                        _ILOT_RESULT.clsResultat = new clsResultat();
                        _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        _ILOT_RESULT.clsResultat.SL_RESULTAT = "TRUE";
                        _ILOT_RESULT.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        results.Add(_ILOT_RESULT);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                // An exception from any item clears every earlier SUCCESS entry, so the reply is
                // only this error, and the rollback in finally also undoes the items already saved
                // in this call. This entry has no SL_CODEMESSAGE.
                _OBJ_RETOUR.OR_BOOLEEN = false;
                results.Clear();
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            catch (Exception err)
            {
                // Any other exception, such as a FormatException from double.Parse or
                // DateTime.Parse, takes the same path as a SqlException.
                _OBJ_RETOUR.OR_BOOLEEN = false;
                results.Clear();
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            finally
            {
                // The argument is the rollback flag: false commits, true rolls back. It reflects
                // the last value stored in OR_BOOLEEN, which the catch blocks set to false when
                // an item threw.
                clsDonnee.pvgTerminerTransaction(!_OBJ_RETOUR.OR_BOOLEEN);
            }

            // With an empty input list no entry is ever added, so null is returned.
            return results.Count > 0 ? results[0] : null;
        }

        /// <summary>
        /// Same two-pass flow as pvgMajIlot, but each item goes to the service's pvgGenererIlot.
        /// Validation does not depend on TYPEOPERATION's value: AN_CODEANTENNE, SI_CODESITE and
        /// IL_DATESAISIE are required for every item, while IL_CODEILOT, IL_LIBELLEILOT,
        /// IL_NUMEROILOT and both bounds are not checked. As with pvgMajIlot, only the first result
        /// entry is returned.
        /// </summary>
        public clsIlot pvgGenererIlot(List<clsIlot> Objets)
        {
            Galdator.BOJ.clsObjetRetour _OBJ_RETOUR = new Galdator.BOJ.clsObjetRetour();

            BOJ.clsObjetEnvoi _OBJ_ENVOI = new BOJ.clsObjetEnvoi();
            _OBJ_ENVOI.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            _OBJ_ENVOI.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = _OBJ_ENVOI.OE_D;
            clsDonnee.vogUtilisateur = _OBJ_ENVOI.OE_X;

            List<clsIlot> results = new List<clsIlot>();
            CultureInfo _CULTURE = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = _CULTURE;

            foreach (var item in Objets)
            {
                // A null envelope is rejected before TYPEOPERATION is read from it.
                if (item.clsObjetEnvoi == null)
                {
                    clsIlot _ILOT = new clsIlot();
                    _ILOT.clsResultat = new clsResultat();
                    _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                    _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    results.Add(_ILOT);
                    return results[0];
                }
                else
                {
                    if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        results.Add(_ILOT);
                        return results[0];
                    }
                }

                // These three checks apply whatever non-empty TYPEOPERATION the item carries.
                if (string.IsNullOrEmpty(item.AN_CODEANTENNE))
                {
                    clsIlot _ILOT = new clsIlot();
                    _ILOT.clsResultat = new clsResultat();
                    _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                    _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    results.Add(_ILOT);
                    return results[0];
                }

                if (string.IsNullOrEmpty(item.SI_CODESITE))
                {
                    clsIlot _ILOT = new clsIlot();
                    _ILOT.clsResultat = new clsResultat();
                    _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                    _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_CODESITE";
                    results.Add(_ILOT);
                    return results[0];
                }

                if (string.IsNullOrEmpty(item.IL_DATESAISIE))
                {
                    clsIlot _ILOT = new clsIlot();
                    _ILOT.clsResultat = new clsResultat();
                    _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                    _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_DATESAISIE";
                    results.Add(_ILOT);
                    return results[0];
                }
            }

            // All items are generated inside one transaction that finally commits or rolls back as
            // a whole.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // As in pvgMajIlot, the per-item clsObjetEnvoi carries no OE_D or OE_X; those
                    // stay in clsDonnee.
                    _OBJ_ENVOI = new BOJ.clsObjetEnvoi();

                    WSBLL.clsIlotWSBLL _OBJ_SERVICE = new WSBLL.clsIlotWSBLL();
                    BOJ.clsIlot _OBJ_ILOT = new BOJ.clsIlot();

                    _OBJ_ILOT.IL_CODEILOT = item.IL_CODEILOT;
                    _OBJ_ILOT.AN_CODEANTENNE = item.AN_CODEANTENNE;
                    _OBJ_ILOT.SI_CODESITE = item.SI_CODESITE;
                    _OBJ_ILOT.IL_LIBELLEILOT = item.IL_LIBELLEILOT;
                    _OBJ_ILOT.IL_NUMEROILOT = item.IL_NUMEROILOT;
                    // The bounds are parsed with no empty-string guard and were not validated
                    // above. A null bound throws ArgumentNullException and an empty one throws
                    // FormatException, both inside the try, so the method takes the catch path and
                    // rolls back.
                    _OBJ_ILOT.IL_PLAGELOTDEBUT = double.Parse(item.IL_PLAGELOTDEBUT);
                    _OBJ_ILOT.IL_PLAGELOTFIN = double.Parse(item.IL_PLAGELOTFIN);
                    // IL_DATESAISIE was checked as non-empty above, but text the fr-FR culture
                    // cannot read still throws here.
                    _OBJ_ILOT.IL_DATESAISIE = DateTime.Parse(item.IL_DATESAISIE);

                    _OBJ_ILOT.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // As in pvgMajIlot, the flag set by SetValue decides both the SUCCESS entry
                    // and the commit in finally.
                    _OBJ_RETOUR.SetValue(true, _OBJ_SERVICE.pvgGenererIlot(clsDonnee, _OBJ_ILOT, _OBJ_ENVOI), "Opération effectuée avec succès !!!");

                    if (_OBJ_RETOUR.OR_BOOLEEN)
                    {
                        clsIlot _ILOT_RESULT = new clsIlot();
                        _ILOT_RESULT.clsResultat = new clsResultat();
                        _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        _ILOT_RESULT.clsResultat.SL_RESULTAT = "TRUE";
                        _ILOT_RESULT.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        results.Add(_ILOT_RESULT);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                // Earlier successes are cleared and a single error entry is returned; the false
                // flag makes finally roll back every item in the call.
                _OBJ_RETOUR.OR_BOOLEEN = false;
                results.Clear();
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            catch (Exception err)
            {
                // Parsing errors from the bounds or date end here as well, with their message as
                // SL_MESSAGE.
                _OBJ_RETOUR.OR_BOOLEEN = false;
                results.Clear();
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!_OBJ_RETOUR.OR_BOOLEEN);
            }

            // Returns the first SUCCESS entry, or the lone error entry after a catch.
            return results.Count > 0 ? results[0] : null;
        }

        /// <summary>
        /// Returns a whole list rather than one entry. Each input item is a query whose OE_PARAM
        /// goes to pvgChargerDansDataSet, and the rows of the first table of each result are added
        /// in input order. Two items matching 3 rows and 0 rows give 4 entries: three records, then
        /// one GNE0280 entry. Validation needs only a clsObjetEnvoi with a non-empty TYPEOPERATION;
        /// the value itself is not read again.
        /// </summary>
        public List<clsIlot> pvgListeIlot(List<clsObjetEnvoiListe> Objets)
        {
            Galdator.BOJ.clsObjetRetour _OBJ_RETOUR = new Galdator.BOJ.clsObjetRetour();

            BOJ.clsObjetEnvoi _OBJ_ENVOI = new BOJ.clsObjetEnvoi();
            _OBJ_ENVOI.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            _OBJ_ENVOI.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = _OBJ_ENVOI.OE_D;
            clsDonnee.vogUtilisateur = _OBJ_ENVOI.OE_X;

            List<clsIlot> results = new List<clsIlot>();
            CultureInfo _CULTURE = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = _CULTURE;

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsIlot _ILOT = new clsIlot();
                    _ILOT.clsResultat = new clsResultat();
                    _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                    _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    results.Add(_ILOT);
                    // A validation failure returns a one-entry list before any transaction is
                    // opened.
                    return results;
                }
                else
                {
                    if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        results.Add(_ILOT);
                        return results;
                    }
                }
            }

            // The reads run inside a transaction, which is ended in finally with the same flag
            // logic as the write methods.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    _OBJ_ENVOI = new BOJ.clsObjetEnvoi();

                    WSBLL.clsIlotWSBLL _OBJ_SERVICE = new WSBLL.clsIlotWSBLL();

                    // Only OE_PARAM is copied onto the envelope; its contents are passed on
                    // without being inspected here.
                    _OBJ_ENVOI.OE_PARAM = item.OE_PARAM;

                    // The DataSet from the service is read back through OR_DATASET. Only Tables[0]
                    // is used, and a result with no tables makes Tables[0] throw inside the try.
                    _OBJ_RETOUR.SetValue(true, _OBJ_SERVICE.pvgChargerDansDataSet(clsDonnee, _OBJ_ENVOI), "Opération effectuée avec succès !!!");

                    if (_OBJ_RETOUR.OR_BOOLEEN)
                    {
                        if (_OBJ_RETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Every row becomes its own SUCCESS entry carrying all record fields
                            // as strings.
                            foreach (DataRow _LIGNE in _OBJ_RETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                clsIlot _ILOT_RESULT = new clsIlot();
                                _ILOT_RESULT.clsResultat = new clsResultat();
                                _ILOT_RESULT.IL_CODEILOT = _LIGNE["IL_CODEILOT"].ToString();
                                _ILOT_RESULT.AN_CODEANTENNE = _LIGNE["AN_CODEANTENNE"].ToString();
                                _ILOT_RESULT.SI_CODESITE = _LIGNE["SI_CODESITE"].ToString();
                                _ILOT_RESULT.IL_LIBELLEILOT = _LIGNE["IL_LIBELLEILOT"].ToString();
                                _ILOT_RESULT.IL_NUMEROILOT = _LIGNE["IL_NUMEROILOT"].ToString();
                                // The bounds are parsed and formatted again under fr-FR, so a
                                // value printed as "12,50" comes back as "12,5". A null column
                                // prints as an empty string, which double.Parse rejects with a
                                // FormatException, so the method goes to its catch.
                                _ILOT_RESULT.IL_PLAGELOTDEBUT = double.Parse(_LIGNE["IL_PLAGELOTDEBUT"].ToString()).ToString();
                                _ILOT_RESULT.IL_PLAGELOTFIN = double.Parse(_LIGNE["IL_PLAGELOTFIN"].ToString()).ToString();
                                // The raw date text goes through pvgFormaterDate before it is
                                // returned.
                                _ILOT_RESULT.IL_DATESAISIE = clsDate.ClasseDate.pvgFormaterDate(_LIGNE["IL_DATESAISIE"].ToString());
                                _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _ILOT_RESULT.clsResultat.SL_RESULTAT = "TRUE";
                                _ILOT_RESULT.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                results.Add(_ILOT_RESULT);
                            }
                        }
                        else
                        {
                            // An empty table still adds one GNE0280 entry marked FALSE for this
                            // item, and the loop goes on to the next item.
                            clsIlot _ILOT_RESULT = new clsIlot();
                            _ILOT_RESULT.clsResultat = new clsResultat();
                            _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                            _ILOT_RESULT.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            results.Add(_ILOT_RESULT);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue, and reported the same
                        // way as an empty table.
                        clsIlot _ILOT_RESULT = new clsIlot();
                        _ILOT_RESULT.clsResultat = new clsResultat();
                        _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT_RESULT.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        results.Add(_ILOT_RESULT);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                // Unlike the write methods, results are not cleared here: records from earlier
                // items stay and the error entry is added after them. OR_BOOLEEN is also left as
                // the last SetValue set it, and finally passes that value.
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            catch (Exception err)
            {
                // Other exceptions, such as the FormatException from a null bound column, are
                // reported the same way.
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            finally
            {
                // With an empty input list no SetValue call happens, so the flag passed here is
                // whatever a new clsObjetRetour starts with.
                clsDonnee.pvgTerminerTransaction(!_OBJ_RETOUR.OR_BOOLEEN);
            }

            // Never null: empty input gives an empty list, and a failure gives at least one entry.
            return results;
        }

        /// <summary>
        /// Same flow as pvgListeIlot, but it calls pvgChargerDansDataSetPourCombo and fills only
        /// IL_CODEILOT and IL_LIBELLEILOT on each entry; the other record fields stay unset.
        /// </summary>
        public List<clsIlot> pvgListeIlotCombo(List<clsObjetEnvoiListe> Objets)
        {
            Galdator.BOJ.clsObjetRetour _OBJ_RETOUR = new Galdator.BOJ.clsObjetRetour();

            BOJ.clsObjetEnvoi _OBJ_ENVOI = new BOJ.clsObjetEnvoi();
            _OBJ_ENVOI.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            _OBJ_ENVOI.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = _OBJ_ENVOI.OE_D;
            clsDonnee.vogUtilisateur = _OBJ_ENVOI.OE_X;

            List<clsIlot> results = new List<clsIlot>();
            CultureInfo _CULTURE = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = _CULTURE;

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsIlot _ILOT = new clsIlot();
                    _ILOT.clsResultat = new clsResultat();
                    _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                    _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    results.Add(_ILOT);
                    // As in pvgListeIlot, a validation failure returns a one-entry list before any
                    // transaction starts.
                    return results;
                }
                else
                {
                    if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsIlot _ILOT = new clsIlot();
                        _ILOT.clsResultat = new clsResultat();
                        _ILOT.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        _ILOT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        results.Add(_ILOT);
                        return results;
                    }
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    _OBJ_ENVOI = new BOJ.clsObjetEnvoi();

                    WSBLL.clsIlotWSBLL _OBJ_SERVICE = new WSBLL.clsIlotWSBLL();

                    // Each item's OE_PARAM is the only input passed on to the combo query.
                    _OBJ_ENVOI.OE_PARAM = item.OE_PARAM;

                    _OBJ_RETOUR.SetValue(true, _OBJ_SERVICE.pvgChargerDansDataSetPourCombo(clsDonnee, _OBJ_ENVOI), "Opération effectuée avec succès !!!");

                    if (_OBJ_RETOUR.OR_BOOLEEN)
                    {
                        if (_OBJ_RETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow _LIGNE in _OBJ_RETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                clsIlot _ILOT_RESULT = new clsIlot();
                                _ILOT_RESULT.clsResultat = new clsResultat();
                                // Only the code and label columns are read, so the bound and date
                                // columns are never parsed here, and a null in them cannot make
                                // this loop throw.
                                _ILOT_RESULT.IL_CODEILOT = _LIGNE["IL_CODEILOT"].ToString();
                                _ILOT_RESULT.IL_LIBELLEILOT = _LIGNE["IL_LIBELLEILOT"].ToString();
                                _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _ILOT_RESULT.clsResultat.SL_RESULTAT = "TRUE";
                                _ILOT_RESULT.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                results.Add(_ILOT_RESULT);
                            }
                        }
                        else
                        {
                            // A query with no rows still adds one GNE0280 entry for that item.
                            clsIlot _ILOT_RESULT = new clsIlot();
                            _ILOT_RESULT.clsResultat = new clsResultat();
                            _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                            _ILOT_RESULT.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            results.Add(_ILOT_RESULT);
                        }
                    }
                    else
                    {
                        clsIlot _ILOT_RESULT = new clsIlot();
                        _ILOT_RESULT.clsResultat = new clsResultat();
                        _ILOT_RESULT.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                        _ILOT_RESULT.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        results.Add(_ILOT_RESULT);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                // As in pvgListeIlot, entries from earlier items are kept and the error is added
                // after them.
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            catch (Exception err)
            {
                clsIlot _ILOT_RESULT = new clsIlot();
                _ILOT_RESULT.clsResultat = new clsResultat();
                _ILOT_RESULT.clsResultat.SL_RESULTAT = "FALSE";
                _ILOT_RESULT.clsResultat.SL_MESSAGE = err.Message;
                results.Add(_ILOT_RESULT);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!_OBJ_RETOUR.OR_BOOLEEN);
            }

            // The list holds entries from every item in input order, or a failure entry added
            // after a catch.
            return results;
        }
    }
}
