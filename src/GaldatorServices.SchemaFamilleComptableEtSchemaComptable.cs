/*
 * Reads accounting schema data and passes schema entries to a save call, turning each outcome into
 * DTOs that carry a clsResultat status. Every method follows the same path. It copies the OE_D and
 * OE_X app settings into clsDonnee, switches the thread culture to fr-FR and validates every
 * request item, returning one GNE0001 entry at the first failure. It then opens a transaction,
 * hands each item to a WSBLL object and maps the returned rows or status. The transaction is ended
 * in a finally block with the negation of the method's clsObjetRetour.OR_BOOLEEN, so that flag
 * must reflect the last outcome when the method leaves. The three listings return a flat list; the
 * save returns one entry.
 */
using Galdator.BOJ;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Galdator.DTO.Common;
using Galdator.WSTOOLS;
using Galdator.WSBLL;
using System.Globalization;
using System.Threading;

using Galdator.DTO;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;
using clsParschamacomptable = Galdator.DTO.clsParschamacomptable;
using clsParschamacomptablefamille = Galdator.DTO.clsParschamacomptablefamille;
using clsResultat = Galdator.DTO.Common.clsResultat;
namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region schemacomptablefamille

        /// <summary>
        /// Returns one flat list for all request items. Each item's OE_PARAM goes to
        /// pvgChargerDansDataSetFamilleComptableSelonNature, and each row of the first returned
        /// table becomes one entry with six NF_ and FO_ string fields and a SUCCESS status. An item
        /// with no rows adds one GNE0280 entry instead, so two items returning 3 and 0 rows give
        /// four entries: three SUCCESS and one GNE0280.
        /// </summary>
        public  List<clsParschamacomptablefamille> pvgListeSchemaFamilleComptableSelonNature(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // Both settings are read on every call; a missing key gives null from AppSettings, and
            // that null is copied into clsDonnee below unchanged.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is not local to this method, so these values outlive the call and stay set
            // for whatever uses clsDonnee next, including the transaction calls below.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsParschamacomptablefamille> _clsParschamacomptablefamille = new List<clsParschamacomptablefamille>();
            /*************CHANGER LES SEPARATEURS NECESSAIRE*****************/
            CultureInfo ci = new CultureInfo("fr-FR");
            // The culture is set on the current thread and never restored, so fr-FR formatting and
            // parsing stay in force on this thread after the method returns; the row values below
            // are turned into strings under it.
            Thread.CurrentThread.CurrentCulture = ci; 
            // Validation covers the whole list before any transaction starts, so one bad item
            // anywhere means nothing is read. An empty list skips this loop and the one below,
            // giving an empty result.
            foreach (clsObjetEnvoiListe o in Objets)
            {
                // The early returns leave the list holding only this entry; the try, catch and
                // finally below are never reached, so no transaction is opened or ended.
                if (o.clsObjetEnvoi == null)
                {
                    clsParschamacomptablefamille oSchemaComptableFamille = new clsParschamacomptablefamille();
                    oSchemaComptableFamille.clsResultat = new clsResultat();
                    oSchemaComptableFamille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptableFamille.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptableFamille.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    _clsParschamacomptablefamille.Add(oSchemaComptableFamille);
                    return _clsParschamacomptablefamille;
                }
                // An empty string fails here just as null does; the value itself is not checked
                // against any set of codes.
                if (string.IsNullOrEmpty(o.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParschamacomptablefamille oSchemaComptableFamille = new clsParschamacomptablefamille();
                    oSchemaComptableFamille.clsResultat = new clsResultat();
                    oSchemaComptableFamille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptableFamille.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptableFamille.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    _clsParschamacomptablefamille.Add(oSchemaComptableFamille);
                    return _clsParschamacomptablefamille;
                }
            }
            // Everything from the transaction start to the last item sits inside this try, so the
            // finally ends the transaction even if pvgDemarrerTransaction itself throws.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe o in Objets)
                {
                    // A fresh clsObjetEnvoi per item carries only OE_PARAM; the OE_D and OE_X
                    // values put on the first object are not copied to it and remain only in
                    // clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();

                    /**************************ParschamacomptablefamilleWSBLL*************/
                    clsParschamacomptablefamilleWSBLL _clsParschamacomptablefamilleWSBLL = new clsParschamacomptablefamilleWSBLL();

                    // Only OE_PARAM crosses from the request item to the BLL call; TYPEOPERATION,
                    // though required above, is not forwarded.
                    clsObjetEnvoi.OE_PARAM = o.OE_PARAM;
                    // SetValue stores the true it is given in OR_BOOLEEN, whatever it
                    // does with the returned data; the else branch below is reached only if it
                    // ends up false.
                    clsObjetRetour.SetValue(true, _clsParschamacomptablefamilleWSBLL.pvgChargerDansDataSetFamilleComptableSelonNature(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read; further tables are
                        // ignored. A null OR_DATASET or one with no tables throws here, and the
                        // general catch records the message.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParschamacomptablefamille oSchemaComptableFamille = new clsParschamacomptablefamille();
                                oSchemaComptableFamille.clsResultat = new clsResultat();
                                // DataRow's string indexer throws ArgumentException when a column
                                // is missing, and the general catch turns that into an error entry
                                // appended after any rows already added; a DBNull value becomes an
                                // empty string through ToString.
                                oSchemaComptableFamille.NF_CODENATUREFAMILLESCHEMACOMPTABLE = oRow["NF_CODENATUREFAMILLESCHEMACOMPTABLE"].ToString();
                                oSchemaComptableFamille.NF_LIBELLENATUREFAMILLESCHEMACOMPTABLE = oRow["NF_LIBELLENATUREFAMILLESCHEMACOMPTABLE"].ToString();
                                oSchemaComptableFamille.FO_CODEFAMILLESCHEMACOMPTABLE = oRow["FO_CODEFAMILLESCHEMACOMPTABLE"].ToString();
                                oSchemaComptableFamille.FO_LIBELLESCHEMACOMPTABLE = oRow["FO_LIBELLESCHEMACOMPTABLE"].ToString();
                                oSchemaComptableFamille.FO_ACTIF = oRow["FO_ACTIF"].ToString();
                                oSchemaComptableFamille.FO_NUMEROORDRE = oRow["FO_NUMEROORDRE"].ToString();

                                // Every row gets its own status block with the same SUCCESS
                                // values, so each entry can be read on its own.
                                oSchemaComptableFamille.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                oSchemaComptableFamille.clsResultat.SL_RESULTAT = "TRUE";
                                oSchemaComptableFamille.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                _clsParschamacomptablefamille.Add(oSchemaComptableFamille);
                            }
                        }
                        else
                        {
                            // An empty table is reported as one GNE0280 entry rather than adding
                            // nothing, so callers must check SL_RESULTAT, not the list count, to
                            // tell no data from data.
                            clsParschamacomptablefamille oSchemaComptableFamille = new clsParschamacomptablefamille();
                            oSchemaComptableFamille.clsResultat = new clsResultat();
                            oSchemaComptableFamille.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            oSchemaComptableFamille.clsResultat.SL_RESULTAT = "FALSE";
                            oSchemaComptableFamille.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            _clsParschamacomptablefamille.Add(oSchemaComptableFamille);
                        }
                    }
                    else
                    {
                        // Given the same GNE0280 code and message as an empty table, so the two
                        // cases look alike to the caller.
                        clsParschamacomptablefamille oSchemaComptableFamille = new clsParschamacomptablefamille();
                        oSchemaComptableFamille.clsResultat = new clsResultat();
                        oSchemaComptableFamille.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        oSchemaComptableFamille.clsResultat.SL_RESULTAT = "FALSE";
                        oSchemaComptableFamille.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        _clsParschamacomptablefamille.Add(oSchemaComptableFamille);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error entry is appended without clearing the list, so rows from items
                // handled before the failure stay ahead of it, and SL_CODEMESSAGE is left unset.
                // OR_BOOLEEN is not reset, so the finally gets the value from the last completed
                // SetValue, or the constructed value if none completed.
                clsParschamacomptablefamille oSchemaComptableFamille = new clsParschamacomptablefamille();
                oSchemaComptableFamille.clsResultat = new clsResultat();
                oSchemaComptableFamille.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptableFamille.clsResultat.SL_MESSAGE = ex.Message;
                _clsParschamacomptablefamille.Add(oSchemaComptableFamille);
            }
            catch (Exception ex)
            {
                // This catch must stay after the SqlException one, because C# rejects a specific
                // catch placed after a general one; it takes every other failure, such as a
                // missing column.
                clsParschamacomptablefamille oSchemaComptableFamille = new clsParschamacomptablefamille();
                oSchemaComptableFamille.clsResultat = new clsResultat();
                oSchemaComptableFamille.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptableFamille.clsResultat.SL_MESSAGE = ex.Message;
                _clsParschamacomptablefamille.Add(oSchemaComptableFamille);
            }
            finally
            {
                // Called once per request after all items, so every item's read shares one
                // transaction; the argument is the negation of whatever OR_BOOLEEN holds at this
                // point.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);

            }
            // Holds, in item order, mapped rows and GNE0280 entries, plus at most one trailing
            // error entry, since the first exception ends the loop.
            return _clsParschamacomptablefamille;
        }
        #endregion schemacomptablefamille


        #region schemacomptable

        /// <summary>
        /// Checks each template's fields against rules chosen by its TYPEOPERATION, then sends
        /// every template to pvgMiseajour inside one transaction and returns a single
        /// clsParschamacomptable carrying the status. The checks run item by item in a fixed order,
        /// and the first failing field returns at once with a GNE0001 entry naming that field.
        /// </summary>
        public  clsParschamacomptable pvgMajSchemaComptable(List<clsParschamacomptable> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsParschamacomptable> _TAB_clsParschamacomptable = new List<clsParschamacomptable>();
            /*************CHANGER LES SEPARATEURS NECESSAIRE*****************/
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci; 
            // All items are checked before anything is saved, so a fault in the last item also
            // blocks saving the earlier ones.
            foreach (clsParschamacomptable o in Objets)
            {
                if (o.clsObjetEnvoi == null)
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    // Index 0 is this entry, because the list is still empty until a check fails.
                    return _TAB_clsParschamacomptable[0];
                }
                if (string.IsNullOrEmpty(o.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    return _TAB_clsParschamacomptable[0];
                }
                // TY_CODETYPEOPERATIONDETAIL is required only when TYPEOPERATION is "1" or "2",
                // while the five checks below apply to "0" or "1". So "1" needs all six fields,
                // "2" needs only this one, "0" needs the other five, and any other value, such as
                // "3", passes with none of them.
                if (string.IsNullOrEmpty(o.TY_CODETYPEOPERATIONDETAIL) && (o.clsObjetEnvoi.TYPEOPERATION == "1" || o.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TY_CODETYPEOPERATIONDETAIL";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    return _TAB_clsParschamacomptable[0];
                }
                // The codes are compared as exact strings, so a value such as " 1" or "01" matches
                // none of them and skips every field rule.
                if (string.IsNullOrEmpty(o.CO_CODECOMPTE) && (o.clsObjetEnvoi.TYPEOPERATION == "0" || o.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_CODECOMPTE ";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    return _TAB_clsParschamacomptable[0];
                }
                // Same rule as the account code: required only for TYPEOPERATION "0" or "1".
                if (string.IsNullOrEmpty(o.TO_CODETYPESCHEMACOMPTABLE) && (o.clsObjetEnvoi.TYPEOPERATION == "0" || o.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TO_CODETYPESCHEMACOMPTABLE";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    return _TAB_clsParschamacomptable[0];
                }
                // Same rule again for the label: required only for TYPEOPERATION "0" or "1".
                if (string.IsNullOrEmpty(o.TY_LIBELLEOPERATIONDETAIL) && (o.clsObjetEnvoi.TYPEOPERATION == "0" || o.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TY_LIBELLEOPERATIONDETAIL";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    return _TAB_clsParschamacomptable[0];
                }
                // TY_SENS is checked only for presence; any non-empty text passes, whatever it
                // holds.
                if (string.IsNullOrEmpty(o.TY_SENS) && (o.clsObjetEnvoi.TYPEOPERATION == "0" || o.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TY_SENS";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    return _TAB_clsParschamacomptable[0];
                }
                // TY_NUMEROORDRE is checked only for presence; any non-empty text passes, numeric
                // or not.
                if (string.IsNullOrEmpty(o.TY_NUMEROORDRE) && (o.clsObjetEnvoi.TYPEOPERATION == "0" || o.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TY_NUMEROORDRE";
                    _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    return _TAB_clsParschamacomptable[0];
                }
            }
            try
            {
                // The finally below calls pvgTerminerTransaction once, whether this start, any
                // save or the loop itself throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsParschamacomptable o in Objets)
                {
                    // The new clsObjetEnvoi passed to pvgMiseajour has none of the fields set on
                    // the first one, not even OE_D or OE_X; the item's own clsObjetEnvoi is used
                    // only for its TYPEOPERATION.
                    clsObjetEnvoi = new clsObjetEnvoi();

                    /**************************ParschamacomptableWSBLL*************/
                    clsParschamacomptableWSBLL _ClsParschamacomptableWSBLL = new clsParschamacomptableWSBLL();

                    // Only these seven values move from the request DTO to the BOJ object; any
                    // other field the DTO carries is not passed to pvgMiseajour.
                    BOJ.clsParschamacomptable _BOJ_clsParschamacomptable = new BOJ.clsParschamacomptable();
                    _BOJ_clsParschamacomptable.TY_CODETYPEOPERATIONDETAIL = o.TY_CODETYPEOPERATIONDETAIL;
                    _BOJ_clsParschamacomptable.CO_CODECOMPTE = o.CO_CODECOMPTE;
                    _BOJ_clsParschamacomptable.TO_CODETYPESCHEMACOMPTABLE = o.TO_CODETYPESCHEMACOMPTABLE;
                    _BOJ_clsParschamacomptable.TY_LIBELLEOPERATIONDETAIL = o.TY_LIBELLEOPERATIONDETAIL;
                   
                    _BOJ_clsParschamacomptable.TY_SENS = o.TY_SENS;
                    _BOJ_clsParschamacomptable.TY_NUMEROORDRE = o.TY_NUMEROORDRE;

                    // The same TYPEOPERATION that chose the validation rules above goes with the
                    // entry to pvgMiseajour.
                    _BOJ_clsParschamacomptable.TYPEOPERATION = o.clsObjetEnvoi.TYPEOPERATION;

                    // Each SetValue overwrites the shared clsObjetRetour; an exception sets it to
                    // false in the catches, and that is what the finally block uses to end the
                    // transaction.
                    clsObjetRetour.SetValue(true, _ClsParschamacomptableWSBLL.pvgMiseajour(clsDonnee, _BOJ_clsParschamacomptable, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Nothing is added when a save reports false, so the result list can hold
                    // fewer entries than Objets; if no entry is added at all, null is returned.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // The entry carries status only, with no field values from the saved item.
                        clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                        oSchemaComptable.clsResultat = new clsResultat();
                        oSchemaComptable.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        oSchemaComptable.clsResultat.SL_RESULTAT = "TRUE";
                        oSchemaComptable.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        _TAB_clsParschamacomptable.Add(oSchemaComptable);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The list is cleared right after, so the error entry lands at index 0, the one
                // returned.
                clsObjetRetour.OR_BOOLEEN = false;
                _TAB_clsParschamacomptable.Clear();
                // The returned error entry has the exception message but no SL_CODEMESSAGE, unlike
                // validation failures, which carry GNE0001; callers must read SL_RESULTAT to catch
                // both.
                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                oSchemaComptable.clsResultat = new clsResultat();
                oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptable.clsResultat.SL_MESSAGE = ex.Message;
                _TAB_clsParschamacomptable.Add(oSchemaComptable);
            }
            catch (Exception ex)
            {
                // Handles every exception that is not a SqlException the same way: flag false,
                // list cleared, one error entry.
                clsObjetRetour.OR_BOOLEEN = false;
                _TAB_clsParschamacomptable.Clear();
                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                oSchemaComptable.clsResultat = new clsResultat();
                oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptable.clsResultat.SL_MESSAGE = ex.Message;
                _TAB_clsParschamacomptable.Add(oSchemaComptable);
            }
            finally
            {
                // Commit or rollback depends on OR_BOOLEEN, false after any exception, so one
                // transaction covers every template in the request and ends once, after the loop.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Only the first entry is returned, even when several templates were saved; if an
            // exception happened after earlier successes, the catches dropped them, so the caller
            // sees the error; an empty request gets null.
            return _TAB_clsParschamacomptable.Count > 0 ? _TAB_clsParschamacomptable[0] : null;
        }

        /// <summary>
        /// Works like the family listing above but calls pvgChargerDansDataSet and maps six schema
        /// columns per row. Each item's OE_PARAM selects its rows, and the results of all items are
        /// joined into one list in item order.
        /// </summary>
        public  List<clsParschamacomptable> pvgListeSchemaComptable(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsParschamacomptable> _clsParschamacomptable = new List<clsParschamacomptable>();
            /*************CHANGER LES SEPARATEURS NECESSAIRE*****************/
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci; 
            // As in the other methods, an item with a null clsObjetEnvoi or an empty TYPEOPERATION
            // stops the whole request before any read.
            foreach (clsObjetEnvoiListe o in Objets)
            {
                if (o.clsObjetEnvoi == null)
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    _clsParschamacomptable.Add(oSchemaComptable);
                    return _clsParschamacomptable;
                }
                if (string.IsNullOrEmpty(o.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    _clsParschamacomptable.Add(oSchemaComptable);
                    return _clsParschamacomptable;
                }
            }
            try
            {
                // One transaction spans the reads of all items and is ended once, in the finally
                // below.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe o in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();

                    /**************************ParschamacomptableWSBLL*************/
                    clsParschamacomptableWSBLL _ClsParschamacomptableWSBLL = new clsParschamacomptableWSBLL();

                    // Only OE_PARAM is forwarded; the item's TYPEOPERATION is validated above but
                    // not passed on.
                    clsObjetEnvoi.OE_PARAM = o.OE_PARAM;
                    clsObjetRetour.SetValue(true, _ClsParschamacomptableWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read. A null OR_DATASET or an empty Tables
                        // collection throws here, and the general catch records the message.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                                oSchemaComptable.clsResultat = new clsResultat();
                                // Six columns are copied; CO_CODECOMPTECONTREPARTIE and the totals
                                // filled by the family-based listing below stay unset on these
                                // entries.
                                oSchemaComptable.TY_CODETYPEOPERATIONDETAIL = oRow["TY_CODETYPEOPERATIONDETAIL"].ToString();
                                oSchemaComptable.CO_CODECOMPTE = oRow["CO_CODECOMPTE"].ToString();
                                oSchemaComptable.TO_CODETYPESCHEMACOMPTABLE = oRow["TO_CODETYPESCHEMACOMPTABLE"].ToString();
                                oSchemaComptable.TY_LIBELLEOPERATIONDETAIL = oRow["TY_LIBELLEOPERATIONDETAIL"].ToString();
                                oSchemaComptable.TY_NUMEROORDRE = oRow["TY_NUMEROORDRE"].ToString();
                                oSchemaComptable.TY_SENS = oRow["TY_SENS"].ToString();
                                oSchemaComptable.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                oSchemaComptable.clsResultat.SL_RESULTAT = "TRUE";
                                oSchemaComptable.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                _clsParschamacomptable.Add(oSchemaComptable);
                            }
                        }
                        else
                        {
                            // An item whose query finds nothing still adds one GNE0280 entry, so
                            // the list is never empty for a non-empty, valid request unless an
                            // exception stops the loop first.
                            clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                            oSchemaComptable.clsResultat = new clsResultat();
                            oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                            oSchemaComptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            _clsParschamacomptable.Add(oSchemaComptable);
                        }
                    }
                    else
                    {
                        // Uses the same GNE0280 entry as an empty table, so a false flag and a
                        // table with no rows look alike to the caller.
                        clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                        oSchemaComptable.clsResultat = new clsResultat();
                        oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                        oSchemaComptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        _clsParschamacomptable.Add(oSchemaComptable);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after any rows already collected, with SL_CODEMESSAGE unset; OR_BOOLEEN
                // keeps the value from the last completed SetValue.
                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                oSchemaComptable.clsResultat = new clsResultat();
                oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptable.clsResultat.SL_MESSAGE = ex.Message;
                _clsParschamacomptable.Add(oSchemaComptable);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing column in a row, is reported the same way
                // and also ends the loop.
                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                oSchemaComptable.clsResultat = new clsResultat();
                oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptable.clsResultat.SL_MESSAGE = ex.Message;
                _clsParschamacomptable.Add(oSchemaComptable);
            }
            finally
            {
                // Receives the negation of OR_BOOLEEN as left by the loop or the constructor,
                // since neither catch changes it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);

            }
            // Mixed list: mapped rows, GNE0280 entries and at most one trailing error entry.
            return _clsParschamacomptable;
        }

        /// <summary>
        /// Same flow as pvgListeSchemaComptable but calls pvgChargerDansDataSetSelonFamille and
        /// copies thirteen columns per row. It adds CO_CODECOMPTECONTREPARTIE, TOTALFACTURE,
        /// TOTALVERSEMENT, TOTALVERSER, FA_CODEFACTURATION, NA_CODENATURE and AC_CODEACTEUR to the
        /// six columns of the plain listing. All thirteen columns must be present in the returned
        /// table, or the first row throws and the general catch records it.
        /// </summary>
        public  List<clsParschamacomptable> pvgListeSchemaComptableSelonFamille(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsParschamacomptable> _clsParschamacomptable = new List<clsParschamacomptable>();
            /*************CHANGER LES SEPARATEURS NECESSAIRE*****************/
            CultureInfo ci = new CultureInfo("fr-FR");
            // The culture set here governs how the totals below are turned into text.
            Thread.CurrentThread.CurrentCulture = ci; 
            foreach (clsObjetEnvoiListe o in Objets)
            {
                if (o.clsObjetEnvoi == null)
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    _clsParschamacomptable.Add(oSchemaComptable);
                    return _clsParschamacomptable;
                }
                if (string.IsNullOrEmpty(o.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                    oSchemaComptable.clsResultat = new clsResultat();
                    oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                    oSchemaComptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    _clsParschamacomptable.Add(oSchemaComptable);
                    return _clsParschamacomptable;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe o in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();

                    /**************************ParschamacomptableWSBLL*************/
                    clsParschamacomptableWSBLL _ClsParschamacomptableWSBLL = new clsParschamacomptableWSBLL();

                    // Only OE_PARAM is forwarded to the family-based query.
                    clsObjetEnvoi.OE_PARAM = o.OE_PARAM;
                    clsObjetRetour.SetValue(true, _ClsParschamacomptableWSBLL.pvgChargerDansDataSetSelonFamille(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Same first-table rule as the other listings: further tables are ignored,
                        // and a missing table throws into the general catch.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                                oSchemaComptable.clsResultat = new clsResultat();
                                oSchemaComptable.TY_CODETYPEOPERATIONDETAIL = oRow["TY_CODETYPEOPERATIONDETAIL"].ToString();
                                oSchemaComptable.CO_CODECOMPTE = oRow["CO_CODECOMPTE"].ToString();
                                // Filled only by this listing; entries from
                                // pvgListeSchemaComptable leave it unset.
                                oSchemaComptable.CO_CODECOMPTECONTREPARTIE= oRow["CO_CODECOMPTECONTREPARTIE"].ToString();
                                oSchemaComptable.TO_CODETYPESCHEMACOMPTABLE = oRow["TO_CODETYPESCHEMACOMPTABLE"].ToString();
                                oSchemaComptable.TY_LIBELLEOPERATIONDETAIL = oRow["TY_LIBELLEOPERATIONDETAIL"].ToString();
                                oSchemaComptable.TY_NUMEROORDRE = oRow["TY_NUMEROORDRE"].ToString();
                                oSchemaComptable.TY_SENS = oRow["TY_SENS"].ToString();
                                // The totals are kept as text made by ToString under the fr-FR
                                // culture set above. If a column holds the decimal 1234.5, it
                                // comes out as "1234,5", so callers parsing these totals must
                                // expect a comma decimal separator.
                                oSchemaComptable.TOTALFACTURE = oRow["TOTALFACTURE"].ToString();
                                oSchemaComptable.TOTALVERSEMENT = oRow["TOTALVERSEMENT"].ToString();
                                oSchemaComptable.TOTALVERSER = oRow["TOTALVERSER"].ToString();
                                // These three codes are copied as text, each row on its own, so
                                // repeated codes across rows are not merged.
                                oSchemaComptable.FA_CODEFACTURATION = oRow["FA_CODEFACTURATION"].ToString();
                                oSchemaComptable.NA_CODENATURE = oRow["NA_CODENATURE"].ToString();
                                oSchemaComptable.AC_CODEACTEUR = oRow["AC_CODEACTEUR"].ToString();
                                oSchemaComptable.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                oSchemaComptable.clsResultat.SL_RESULTAT = "TRUE";
                                oSchemaComptable.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                _clsParschamacomptable.Add(oSchemaComptable);
                            }
                        }
                        else
                        {
                            // An empty table for an item adds one GNE0280 entry and the loop moves
                            // on to the next item.
                            clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                            oSchemaComptable.clsResultat = new clsResultat();
                            oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                            oSchemaComptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            _clsParschamacomptable.Add(oSchemaComptable);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN gives the same GNE0280 entry as an empty table.
                        clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                        oSchemaComptable.clsResultat = new clsResultat();
                        oSchemaComptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                        oSchemaComptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        _clsParschamacomptable.Add(oSchemaComptable);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after rows already mapped, so a failure partway through the items still
                // returns the earlier rows, followed by this entry without SL_CODEMESSAGE.
                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                oSchemaComptable.clsResultat = new clsResultat();
                oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptable.clsResultat.SL_MESSAGE = ex.Message;
                _clsParschamacomptable.Add(oSchemaComptable);
            }
            catch (Exception ex)
            {
                // Catches any other exception, including a missing column among the thirteen read
                // above.
                clsParschamacomptable oSchemaComptable = new clsParschamacomptable();
                oSchemaComptable.clsResultat = new clsResultat();
                oSchemaComptable.clsResultat.SL_RESULTAT = "FALSE";
                oSchemaComptable.clsResultat.SL_MESSAGE = ex.Message;
                _clsParschamacomptable.Add(oSchemaComptable);
            }
            finally
            {
                // Ends the single transaction with the negation of the last OR_BOOLEEN; the
                // catches do not change that flag.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);

            }
            // Returns rows, GNE0280 entries and at most one trailing error entry, in item order.
            return _clsParschamacomptable;
        }
        #endregion schemacomptable

    }

}
