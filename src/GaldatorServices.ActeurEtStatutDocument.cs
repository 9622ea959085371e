/*
 * Serves four operations of the partial GaldatorServices class: listing actors filtered by tiers
 * nature, listing actors as code and name pairs, writing document statuses, and listing document
 * statuses. Each copies the OE_D and OE_X settings onto the shared clsDonnee, forces the thread
 * culture to fr-FR, validates every input item and stops at the first bad one, then opens a
 * transaction and calls a WSBLL class once per item. Query results come back as a DataSet whose
 * first table is mapped row by row into DTOs, each tagged with a clsResultat. Each finally block
 * passes the negated OR_BOOLEEN to pvgTerminerTransaction.
 */
using Galdator.WSBLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Configuration;
using WEB.WSTOOLS.clsDate;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Returns one DTO per matching row across all input items. A validation failure yields a
        /// single-entry list with code GNE0001, and an item whose query finds no rows adds one
        /// GNE0280 entry. Example: items A (two rows) and B (no rows) give three entries: two
        /// SUCCESS, then one GNE0280.
        /// </summary>
        public List<DTO.clsActeur> pvgListeActeurSelonNatureTiers(List<DTO.clsActeur> Objets)
        {
            // Shared by every loop iteration. Each SetValue overwrites it, so after the loop it
            // reflects the last item only, and the finally block reads it in that state.
            BOJ.clsObjetRetour objReturn = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi objParam = new BOJ.clsObjetEnvoi();

            // Both values are copied onto clsDonnee just below. objParam itself is replaced by a
            // fresh object inside the loop, so these settings travel on only through clsDonnee.
            objParam.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objParam.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objParam.OE_D;
            clsDonnee.vogUtilisateur = objParam.OE_X;

            List<DTO.clsActeur> Liste = new List<DTO.clsActeur>();

            // Setting CurrentCulture changes how this thread formats and parses dates and numbers
            // for the rest of the call and afterward, because the thread keeps the culture until
            // something changes it. The date strings built from rows below depend on it.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation runs over every item before any database work. A bad item anywhere in the
            // list therefore stops the call before a transaction is started and before any rows
            // are returned for earlier items.
            foreach (DTO.clsActeur Objet in Objets)
            {


                // The null check must come first, because every later branch dereferences
                // clsObjetEnvoi.
                if (Objet.clsObjetEnvoi == null)
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objResultat);
                    // Returning here means only the first failure is reported; later items are not
                    // examined.
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objResultat);
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.DATEDEBUT))
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    Liste.Add(objResultat);
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.DATEFIN))
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    Liste.Add(objResultat);
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.AG_CODEAGENT))
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    Liste.Add(objResultat);
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.AN_CODEANTENNE))
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    Liste.Add(objResultat);
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.NA_CODENATURE))
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NA_CODENATURE";
                    Liste.Add(objResultat);
                    return Liste;
                }

            }

            // If an exception escapes the loop, the results already added for earlier items stay
            // in Liste and the error entry is appended after them.
            try
            {
                // Started only after all items have passed validation. The matching
                // pvgTerminerTransaction call sits in the finally block, so it runs both on
                // success and on exception.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.clsActeur Objet in Objets)
                {
                    // A fresh parameter object is created for each item, so the OE_PARAM of one
                    // item never carries over into the next.
                    objParam = new BOJ.clsObjetEnvoi();

                    WSBLL.clsActeurWSBLL objActeurBLL = new WSBLL.clsActeurWSBLL();

                    // The array is positional, with nine slots in this order: antenne, actor
                    // number, actor name, start date, end date, agent, nature, actor type and
                    // operation type. Reordering or inserting an entry moves every later value
                    // into a different slot as seen by pvgChargerDansDataSetSelonNatureTiers.
                    objParam.OE_PARAM = new string[] { Objet.AN_CODEANTENNE, Objet.AC_NUMEROACTEUR, Objet.AC_NOMACTEUR, Objet.clsObjetEnvoi.DATEDEBUT, Objet.clsObjetEnvoi.DATEFIN
                                , Objet.AG_CODEAGENT,Objet.NA_CODENATURE, Objet.TA_TYPEACTEUR, Objet.clsObjetEnvoi.TYPEOPERATION};

                    // The DataSet returned by the BLL call is stored through SetValue. The code
                    // below reads OR_BOOLEEN and OR_DATASET from objReturn rather than using the
                    // call's return value directly.
                    objReturn.SetValue(true, objActeurBLL.pvgChargerDansDataSetSelonNatureTiers(clsDonnee, objParam), "Opération effectuée avec succès !!!");

                    if (objReturn.OR_BOOLEEN)
                    {

                        // Only the first table of the DataSet is read; any further tables are
                        // ignored.
                        if (objReturn.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objReturn.OR_DATASET.Tables[0].Rows)
                            {

                                DTO.clsActeur objResultat = new DTO.clsActeur();
                                objResultat.clsResultat = new DTO.Common.clsResultat();
                                // Indexing a DataRow by a column name the table lacks throws; the
                                // general catch turns that into a FALSE entry carrying the
                                // exception message. A DBNull value becomes an empty string
                                // through ToString.
                                objResultat.AC_CODEACTEUR = row["AC_CODEACTEUR"].ToString();
                                objResultat.AC_NUMEROACTEUR = row["AC_NUMEROACTEUR"].ToString();
                                objResultat.AN_CODEANTENNE = row["AN_CODEANTENNE"].ToString();
                                objResultat.CO_CODECOMPTE = row["CO_CODECOMPTE"].ToString();
                                objResultat.AG_CODEAGENT = row["AG_CODEAGENT"].ToString();
                                objResultat.TA_TYPEACTEUR = row["TA_TYPEACTEUR"].ToString();
                                objResultat.AC_NOMACTEUR = row["AC_NOMACTEUR"].ToString();
                                objResultat.AC_CONTACT = row["AC_CONTACT"].ToString();
                                objResultat.AC_EMAIL = row["AC_EMAIL"].ToString();
                                // Each date column is turned into text with ToString under the
                                // fr-FR culture set above before it is formatted. A DateTime value
                                // therefore reaches pvgFormaterDate with the day before the month.
                                objResultat.AC_DATESAISIE = ClasseDate.pvgFormaterDate(row["AC_DATESAISIE"].ToString());
                                objResultat.AC_DATECLOTURE = ClasseDate.pvgFormaterDate(row["AC_DATECLOTURE"].ToString());
                                objResultat.AC_ADRESSEGEOGRAPHIQUEACTEUR = row["AC_ADRESSEGEOGRAPHIQUEACTEUR"].ToString();
                                // These column names are read exactly as the query returns them
                                // and differ from the DTO property names, so both sides must be
                                // kept in step when either one changes.
                                objResultat.CU_CODECOMPTEUTILISATEUR = row["CU_CODECOMPTEUTULISATEUR"].ToString();
                                objResultat.TU_CODETYPECOMPTEUTILISATEUR = row["TU_CODETYPEUTILISATEUR"].ToString();
                                objResultat.CU_LOGIN = row["CU_LOGIN"].ToString();
                                // The password and token are set to empty strings instead of being
                                // read from the row, so this operation never returns them.
                                objResultat.CU_PWD = "";
                                objResultat.PO_CODEPROFIL = row["PO_CODEPROFIL"].ToString();
                                objResultat.PO_LIBELLEPROFIL = row["PO_LIBELLEPROFIL"].ToString();
                                objResultat.TA_LIBELLETYPEACTEUR = row["TA_LIBELLETYPEACTEUR"].ToString();
                                objResultat.NA_CODENATURE = row["NA_CODENATURE"].ToString();
                                objResultat.NA_LIBELLENATURE = row["NA_LIBELLENATURE"].ToString();
                                objResultat.CU_TOKEN = "";

                                // Each returned row carries its own SUCCESS result, so callers
                                // must check clsResultat on each entry rather than once per
                                // response.
                                objResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResultat.clsResultat.SL_RESULTAT = "TRUE";
                                objResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(objResultat);
                            }
                        }
                        else
                        {
                            // One GNE0280 entry is added for each item that returned no rows. With
                            // several items, the list can mix these markers with SUCCESS entries.
                            DTO.clsActeur objResultat = new DTO.clsActeur();
                            objResultat.clsResultat = new DTO.Common.clsResultat();
                            objResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objResultat.clsResultat.SL_RESULTAT = "FALSE";
                            objResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(objResultat);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue. The entry is identical
                        // to the one for an empty result, so callers cannot tell the two cases
                        // apart.
                        DTO.clsActeur objResultat = new DTO.clsActeur();
                        objResultat.clsResultat = new DTO.Common.clsResultat();
                        objResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objResultat.clsResultat.SL_RESULTAT = "FALSE";
                        objResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(objResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // SqlException is caught before the general Exception handler because it is the
                // more specific type. Both handlers build the same entry: no SL_CODEMESSAGE, only
                // FALSE and the exception text.
                DTO.clsActeur objResultat = new DTO.clsActeur();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            catch (Exception ex)
            {
                DTO.clsActeur objResultat = new DTO.clsActeur();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as last set by SetValue in the loop.
                // Unlike the handlers in pvgMajStatutDocument, the catch blocks above leave it
                // untouched.
                clsDonnee.pvgTerminerTransaction(!objReturn.OR_BOOLEEN);
            }
            // Reached after validation has passed, whether or not an exception occurred. An empty
            // Objets list returns an empty list.
            return Liste;
        }

        /// <summary>
        /// Follows the same flow as pvgListeActeurSelonNatureTiers, but each item supplies OE_PARAM
        /// directly. Only the actor code and name are mapped, giving one entry per row.
        /// </summary>
        public List<DTO.clsActeur> pvgListeActeurCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour objReturn = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi objParam = new BOJ.clsObjetEnvoi();

            objParam.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objParam.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objParam.OE_D;
            clsDonnee.vogUtilisateur = objParam.OE_X;

            List<DTO.clsActeur> Liste = new List<DTO.clsActeur>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Only clsObjetEnvoi and TYPEOPERATION are checked. OE_PARAM is passed on unchecked
            // and may be null.
            foreach (DTO.Common.clsObjetEnvoiListe Objet in Objets)
            {


                if (Objet.clsObjetEnvoi == null)
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objResultat);
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsActeur objResultat = new DTO.clsActeur();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objResultat);
                    return Liste;
                }
                
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe Objet in Objets)
                {
                    objParam = new BOJ.clsObjetEnvoi();

                    WSBLL.clsActeurWSBLL objActeurBLL = new WSBLL.clsActeurWSBLL();

                    // The caller's array is handed over as is, so its slot order must match what
                    // pvgChargerDansDataSetPourCombo expects; nothing here rebuilds or reorders
                    // it.
                    objParam.OE_PARAM = Objet.OE_PARAM;

                    objReturn.SetValue(true, objActeurBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objParam), "Opération effectuée avec succès !!!");

                    if (objReturn.OR_BOOLEEN)
                    {

                        // As in the method above, only the first table is read, and an empty table
                        // yields a single GNE0280 entry for this item.
                        if (objReturn.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objReturn.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsActeur objResultat = new DTO.clsActeur();
                                objResultat.clsResultat = new DTO.Common.clsResultat();
                                // Only these two columns are read; every other field of the DTO
                                // keeps its default value.
                                objResultat.AC_CODEACTEUR = row["AC_CODEACTEUR"].ToString();
                                objResultat.AC_NOMACTEUR = row["AC_NOMACTEUR"].ToString();

                                objResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResultat.clsResultat.SL_RESULTAT = "TRUE";
                                objResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(objResultat);
                            }
                        }
                        else
                        {
                            DTO.clsActeur objResultat = new DTO.clsActeur();
                            objResultat.clsResultat = new DTO.Common.clsResultat();
                            objResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objResultat.clsResultat.SL_RESULTAT = "FALSE";
                            objResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(objResultat);
                        }
                    }
                    else
                    {
                        DTO.clsActeur objResultat = new DTO.clsActeur();
                        objResultat.clsResultat = new DTO.Common.clsResultat();
                        objResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objResultat.clsResultat.SL_RESULTAT = "FALSE";
                        objResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(objResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Error entries are placed after any rows already produced for earlier items.
                DTO.clsActeur objResultat = new DTO.clsActeur();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            catch (Exception ex)
            {
                DTO.clsActeur objResultat = new DTO.clsActeur();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            finally
            {
                // Driven by the OR_BOOLEEN of the last loop item, as in the other listing methods.
                clsDonnee.pvgTerminerTransaction(!objReturn.OR_BOOLEEN);
            }
            return Liste;
        }

        /// <summary>
        /// Writes each status item through pvgMiseajour inside one transaction but returns a single
        /// DTO, the first entry of the internal list. Example: three items that all succeed produce
        /// three SUCCESS entries, of which only the first is returned. An exception replaces all of
        /// them with one FALSE entry.
        /// </summary>
        public DTO.clsParstatutdocuments pvgMajStatutDocument(List<DTO.clsParstatutdocuments> Objets)
        {
            BOJ.clsObjetRetour objReturn = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi objParam = new BOJ.clsObjetEnvoi();

            objParam.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objParam.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objParam.OE_D;
            clsDonnee.vogUtilisateur = objParam.OE_X;

            List<DTO.clsParstatutdocuments> Liste = new List<DTO.clsParstatutdocuments>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Every item is validated before the transaction starts. A failure returns Liste[0],
            // which is the entry just added, since the list is empty until then.
            foreach (DTO.clsParstatutdocuments Objet in Objets)
            {


                if (Objet.clsObjetEnvoi == null)
                {
                    DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objResultat);
                    return Liste[0];
                }
                else if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objResultat);
                    return Liste[0];
                }
                else if (string.IsNullOrEmpty(Objet.ST_CODESTATUTDOCUMENT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ST_CODESTATUTDOCUMENT";
                    Liste.Add(objResultat);
                    return Liste[0];
                }
                else if(string.IsNullOrEmpty(Objet.ST_LIBELLESTATUTDOCUMENT) && (Objet.clsObjetEnvoi.TYPEOPERATION=="0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ST_LIBELLESTATUTDOCUMENT";
                    Liste.Add(objResultat);
                    return Liste[0];
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.clsParstatutdocuments Objet in Objets)
                {
                    // The fresh objParam is passed to pvgMiseajour with no fields set here; the
                    // values to write travel in objBOJ instead.
                    objParam = new BOJ.clsObjetEnvoi();

                    WSBLL.clsParstatutdocumentsWSBLL objBLL = new WSBLL.clsParstatutdocumentsWSBLL();

                    // The DTO fields are copied onto a BOJ object together with the operation
                    // type. This is how pvgMiseajour receives both the values and the
                    // TYPEOPERATION chosen by the caller.
                    BOJ.clsParstatutdocuments objBOJ = new BOJ.clsParstatutdocuments();
                    objBOJ.ST_CODESTATUTDOCUMENT = Objet.ST_CODESTATUTDOCUMENT;
                    objBOJ.ST_LIBELLESTATUTDOCUMENT = Objet.ST_LIBELLESTATUTDOCUMENT;
                    objBOJ.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;

                    objReturn.SetValue(true, objBLL.pvgMiseajour(clsDonnee, objBOJ, objParam), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, no entry is added for that item. A failed item
                    // therefore leaves no trace in the result unless an exception follows.
                    if (objReturn.OR_BOOLEEN)
                    {

                        
                                DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                                objResultat.clsResultat = new DTO.Common.clsResultat();

                                objResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResultat.clsResultat.SL_RESULTAT = "TRUE";
                                objResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                // Adds one SUCCESS entry per written item. Nothing from the result
                                // of pvgMiseajour beyond OR_BOOLEEN is copied into it.
                                Liste.Add(objResultat);


                    }
                }
            }
            catch (SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction. Clearing Liste ensures the returned first entry is this
                // error rather than an earlier SUCCESS.
                objReturn.OR_BOOLEEN = false;
                Liste.Clear();
                DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            catch (Exception ex)
            {
                objReturn.OR_BOOLEEN = false;
                Liste.Clear();
                DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            finally
            {
                // After a caught exception the argument is true; otherwise it depends on the
                // OR_BOOLEEN of the last item.
                clsDonnee.pvgTerminerTransaction(!objReturn.OR_BOOLEEN);
            }
            // Returns null when Objets is empty or when no item produced an entry. Otherwise only
            // the first entry is returned, so the results of later items are not visible to the
            // caller.
            return Liste.Count > 0 ? Liste[0] : null;
        }
        /// <summary>
        /// Lists document statuses. Each item's OE_PARAM goes unchanged to pvgChargerDansDataSet,
        /// and every row of the first table becomes a DTO holding a code and a label with a SUCCESS
        /// result.
        /// </summary>
        public List<DTO.clsParstatutdocuments> pvgListeStatutDocument(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour objReturn = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi objParam = new BOJ.clsObjetEnvoi();

            objParam.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objParam.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objParam.OE_D;
            clsDonnee.vogUtilisateur = objParam.OE_X;

            List<DTO.clsParstatutdocuments> Liste = new List<DTO.clsParstatutdocuments>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Applies the same two checks as pvgListeActeurCombo; the first failing item ends the
            // call with a one-entry GNE0001 list.
            foreach (DTO.Common.clsObjetEnvoiListe Objet in Objets)
            {


                if (Objet.clsObjetEnvoi == null)
                {
                    DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objResultat);
                    return Liste;
                }
                else if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                    objResultat.clsResultat = new DTO.Common.clsResultat();
                    objResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResultat.clsResultat.SL_RESULTAT = "FALSE";
                    objResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objResultat);
                    return Liste;
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe Objet in Objets)
                {
                    objParam = new BOJ.clsObjetEnvoi();

                    WSBLL.clsParstatutdocumentsWSBLL objBLL = new WSBLL.clsParstatutdocumentsWSBLL();

                    // Passed through as received, so an item with a null OE_PARAM is not rejected
                    // here.
                    objParam.OE_PARAM = Objet.OE_PARAM;

                    // The query filter comes entirely from the caller's OE_PARAM; this method adds
                    // no values of its own.
                    objReturn.SetValue(true, objBLL.pvgChargerDansDataSet(clsDonnee, objParam), "Opération effectuée avec succès !!!");

                    if (objReturn.OR_BOOLEEN)
                    {

                        if (objReturn.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objReturn.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                                objResultat.clsResultat = new DTO.Common.clsResultat();
                                // The code and the label are the only columns mapped. A missing
                                // column throws and is reported by the general catch.
                                objResultat.ST_CODESTATUTDOCUMENT = row["ST_CODESTATUTDOCUMENT"].ToString();
                                objResultat.ST_LIBELLESTATUTDOCUMENT = row["ST_LIBELLESTATUTDOCUMENT"].ToString();                               

                                objResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResultat.clsResultat.SL_RESULTAT = "TRUE";
                                objResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(objResultat);
                            }
                        }
                        else
                        {
                            // A query with no rows contributes one GNE0280 entry for that item.
                            DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                            objResultat.clsResultat = new DTO.Common.clsResultat();
                            objResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objResultat.clsResultat.SL_RESULTAT = "FALSE";
                            objResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(objResultat);
                        }
                    }
                    else
                    {
                        DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                        objResultat.clsResultat = new DTO.Common.clsResultat();
                        objResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objResultat.clsResultat.SL_RESULTAT = "FALSE";
                        objResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(objResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the actor listings, this catch keeps earlier entries and leaves OR_BOOLEEN
                // as the loop left it.
                DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            catch (Exception ex)
            {
                DTO.clsParstatutdocuments objResultat = new DTO.clsParstatutdocuments();
                objResultat.clsResultat = new DTO.Common.clsResultat();
                objResultat.clsResultat.SL_RESULTAT = "FALSE";
                objResultat.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(objResultat);
            }
            finally
            {
                // Receives the negation of the last OR_BOOLEEN set in the loop.
                clsDonnee.pvgTerminerTransaction(!objReturn.OR_BOOLEEN);
            }
            // An empty Objets list yields an empty list.
            return Liste;
        }


    }
}
