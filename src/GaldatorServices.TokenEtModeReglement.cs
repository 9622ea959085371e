/*
 * Exposes service operations that validate and write user-account token records and payment-mode
 * records, and that read token lists, each through a business-layer object inside one transaction
 * on the shared clsDonnee member. Every operation first copies the OE_D and OE_X application
 * settings into clsDonnee and sets the thread culture to French. It then checks each input item
 * and returns a single GNE0001 error result on the first missing field, before any database work
 * starts. Valid batches are processed item by item between pvgDemarrerTransaction and
 * pvgTerminerTransaction, which receives the negation of OBJ_RETOUR.OR_BOOLEEN. Results go back as
 * DTOs whose clsResultat carries a message code, a TRUE/FALSE flag and a message text.
 */
using Galdator.WSBLL;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsToken = Galdator.DTO.clsToken;
using clsParmodereglement = Galdator.DTO.clsParmodereglement;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region TOKEN DU COMPTE UTILISATEUR

        /// <summary>
        /// Validates every token item, then writes them one by one through
        /// clsTokenWSBLL.pvgMiseajour in a single transaction, and returns only the first entry of
        /// the result list. When every write reports success, that is one SUCCESS entry even for a
        /// batch of three items. If any write throws, the list is cleared and the single error
        /// entry is returned. An empty input list skips both loops and returns null.
        /// </summary>
        public clsToken pvgMajToken(List<clsToken> Objets)
        {
            clsObjetRetour OBJ_RETOUR = new clsObjetRetour();
            // OE here only carries the OE_D and OE_X settings into clsDonnee; the loop below
            // replaces it with a fresh object per item, so these values do not reach pvgMiseajour
            // through OE.
            clsObjetEnvoi OE = new clsObjetEnvoi
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"]
            };
            // clsDonnee is not a local: every operation in this class sets these same two values
            // on it before opening its transaction, so each call overwrites what the previous one
            // left.
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;
            List<clsToken> Result = new List<clsToken>();
            // The French culture on the current thread governs how DateTime.Parse reads
            // TK_DATESAISIE and TK_DATECLOTURE below, day before month, and it stays set on the
            // thread after the call returns.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Validation pass over all items before the transaction opens, so one bad item
            // anywhere in the batch means no item is written. Checks run in a fixed order and only
            // the first missing field of the first failing item is reported. For TYPEOPERATION "1"
            // every field is required, "0" needs all but TK_CODETOKEN, and "2" needs only
            // TK_CODETOKEN.
            foreach (var Item in Objets)
            {
                // A missing clsObjetEnvoi is checked first because every later test reads its
                // TYPEOPERATION; without this check those tests would throw NullReferenceException
                // outside the try block.
                if (Item.clsObjetEnvoi == null)
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Result.Add(clsToken);
                    return Result[0];
                }
                else if (string.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Result.Add(clsToken);
                    return Result[0];
                }

                else if (string.IsNullOrEmpty(Item.TK_CODETOKEN) && (Item.clsObjetEnvoi.TYPEOPERATION == "1" || Item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    // Reached only when TYPEOPERATION is "1" or "2". Example: an item with
                    // TYPEOPERATION "2", a TK_CODETOKEN and nothing else passes every check, since
                    // all field checks after this one apply only to "0" and "1".
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TK_CODETOKEN";
                    Result.Add(clsToken);
                    return Result[0];
                }

                else if (string.IsNullOrEmpty(Item.CU_CODECOMPTEUTULISATEUR) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    // From here on the fields are required only for TYPEOPERATION "0" and "1". A
                    // value such as "3" passes every check because no rule names it, and it
                    // reaches pvgMiseajour unchanged.
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_CODECOMPTEUTULISATEUR";
                    Result.Add(clsToken);
                    return Result[0];
                }
                else if (string.IsNullOrEmpty(Item.TK_TOKEN) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TK_TOKEN";
                    Result.Add(clsToken);
                    return Result[0];
                }
                else if (string.IsNullOrEmpty(Item.TK_DATESAISIE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TK_DATESAISIE";
                    Result.Add(clsToken);
                    return Result[0];
                }
                else if (string.IsNullOrEmpty(Item.TK_DATECLOTURE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TK_DATECLOTURE";
                    Result.Add(clsToken);
                    return Result[0];
                }
                else if (string.IsNullOrEmpty(Item.TK_DUREETOKEN) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    // TK_DUREETOKEN is only checked for presence; it is passed on as text with no
                    // numeric parsing in this method.
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TK_DUREETOKEN";
                    Result.Add(clsToken);
                    return Result[0];
                }
            }

            try
            {
                // The transaction spans the whole batch, and the finally block ends it on every
                // path out of the try, including exceptions.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Item in Objets)
                {
                    // A fresh clsObjetEnvoi for each item, without the OE_D and OE_X values that
                    // were set on the first one.
                    OE = new clsObjetEnvoi();
                    clsTokenWSBLL BLL = new clsTokenWSBLL();
                    // Maps the transport DTO, where dates are strings, to the business object,
                    // where they are DateTime. Empty date text becomes DateTime.MinValue, which
                    // can only happen for TYPEOPERATION values other than "0" and "1", since
                    // validation requires both dates for those two. Unparseable text makes
                    // DateTime.Parse throw FormatException, which the general catch handles.
                    Galdator.BOJ.clsToken OBJ_TOKEN = new Galdator.BOJ.clsToken()
                    {
                        TK_CODETOKEN = Item.TK_CODETOKEN,
                        CU_CODECOMPTEUTULISATEUR = Item.CU_CODECOMPTEUTULISATEUR,
                        TK_TOKEN = Item.TK_TOKEN,
                        TK_DATESAISIE = string.IsNullOrEmpty(Item.TK_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(Item.TK_DATESAISIE),
                        TK_DATECLOTURE = string.IsNullOrEmpty(Item.TK_DATECLOTURE) ? DateTime.MinValue : DateTime.Parse(Item.TK_DATECLOTURE),
                        TK_DUREETOKEN = Item.TK_DUREETOKEN,
                        TYPEOPERATION = Item.clsObjetEnvoi.TYPEOPERATION,
                    };
                    // The result of pvgMiseajour is handed to OBJ_RETOUR through SetValue.
                    // OR_BOOLEEN, read next, decides whether a success entry is added and, at the
                    // end, what pvgTerminerTransaction receives.
                    OBJ_RETOUR.SetValue(true, BLL.pvgMiseajour(clsDonnee, OBJ_TOKEN, OE), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, nothing is added for this item and the loop moves
                    // on. OBJ_RETOUR is reused, so the value left by the last item is the one the
                    // finally block passes on.
                    if (OBJ_RETOUR.OR_BOOLEEN)
                    {
                        clsToken clsToken = new clsToken();
                        clsToken.clsResultat = new clsResultat();
                        clsToken.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsToken.clsResultat.SL_RESULTAT = "TRUE";
                        clsToken.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Result.Add(clsToken);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Forcing OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction. Clearing the list drops the success entries of items
                // already written, so the caller sees only this error. No SL_CODEMESSAGE is set on
                // this entry.
                OBJ_RETOUR.OR_BOOLEEN = false;
                Result.Clear();
                clsToken clsToken = new clsToken();
                clsToken.clsResultat = new clsResultat();
                clsToken.clsResultat.SL_RESULTAT = "FALSE";
                clsToken.clsResultat.SL_MESSAGE = sqlEx.Message;
                Result.Add(clsToken);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a FormatException from DateTime.Parse, is reported
                // the same way.
                OBJ_RETOUR.OR_BOOLEEN = false;
                Result.Clear();
                clsToken clsToken = new clsToken();
                clsToken.clsResultat = new clsResultat();
                clsToken.clsResultat.SL_RESULTAT = "FALSE";
                clsToken.clsResultat.SL_MESSAGE = ex.Message;
                Result.Add(clsToken);
            }
            finally
            {
                // Receives the negation of OR_BOOLEEN: true after an exception or when the last
                // item's write did not report success.
                clsDonnee.pvgTerminerTransaction(!OBJ_RETOUR.OR_BOOLEEN);
            }
            // Only the first entry leaves the method. When the list is empty, as after an empty
            // input or when no write reported success, the caller gets null.
            return Result.Count > 0 ? Result[0] : null;
        }

        /// <summary>
        /// Reads token rows for each query item by passing the item's OE_PARAM to
        /// clsTokenWSBLL.pvgChargerDansDataSet. It returns one list holding the entries of every
        /// item in input order. Validation only demands clsObjetEnvoi and its TYPEOPERATION, and
        /// TYPEOPERATION is not used after that check.
        /// </summary>
        public List<clsToken> pvgListeToken(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OBJ_RETOUR = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"]
            };
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;
            List<clsToken> Result = new List<clsToken>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Same first two checks as the write method, but the failure is returned as a
            // one-entry list instead of a single object.
            foreach (var Item in Objets)
            {
                if (Item.clsObjetEnvoi == null)
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Result.Add(clsToken);
                    return Result;
                }
                else if (string.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Result.Add(clsToken);
                    return Result;
                }
            }

            try
            {
                // The reads run inside a transaction. The finally block ends it with the negation
                // of OR_BOOLEEN as left by the last SetValue.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Item in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsTokenWSBLL BLL = new clsTokenWSBLL();
                    // Only OE_PARAM is copied from the query item; the item's clsObjetEnvoi is
                    // used for validation alone.
                    OE.OE_PARAM = Item.OE_PARAM;
                    OBJ_RETOUR.SetValue(true, BLL.pvgChargerDansDataSet(clsDonnee, OE), "Opération effectuée avec succès !!!");

                    if (OBJ_RETOUR.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read. An item whose
                        // table is empty adds one GNE0280 entry instead of rows. For example, two
                        // items where the first finds three rows and the second none return four
                        // entries: three SUCCESS and one GNE0280.
                        if (OBJ_RETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in OBJ_RETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                clsToken clsToken = new clsToken();
                                clsToken.clsResultat = new clsResultat();
                                // Columns are read by name with ToString, so a DBNull value
                                // becomes an empty string, while a missing column throws and is
                                // caught below.
                                clsToken.TK_CODETOKEN = row["TK_CODETOKEN"].ToString();
                                clsToken.CU_CODECOMPTEUTULISATEUR = row["CU_CODECOMPTEUTULISATEUR"].ToString();
                                clsToken.TK_TOKEN = row["TK_TOKEN"].ToString();
                                // Both dates go out as text that pvgFormaterDate produces from the
                                // row value's string form, which itself follows the fr-FR culture
                                // set above.
                                clsToken.TK_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(row["TK_DATESAISIE"].ToString());
                                clsToken.TK_DATECLOTURE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(row["TK_DATECLOTURE"].ToString());
                                clsToken.TK_DUREETOKEN = row["TK_DUREETOKEN"].ToString();
                                clsToken.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsToken.clsResultat.SL_RESULTAT = "TRUE";
                                clsToken.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Result.Add(clsToken);
                            }
                        }
                        else
                        {
                            clsToken clsToken = new clsToken();
                            clsToken.clsResultat = new clsResultat();
                            clsToken.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsToken.clsResultat.SL_RESULTAT = "FALSE";
                            clsToken.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Result.Add(clsToken);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN after SetValue gives the same GNE0280 entry as an
                        // empty table, so the caller cannot tell the two cases apart.
                        clsToken clsToken = new clsToken();
                        clsToken.clsResultat = new clsResultat();
                        clsToken.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsToken.clsResultat.SL_RESULTAT = "FALSE";
                        clsToken.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Result.Add(clsToken);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Unlike in the write methods, entries built before the exception are kept and the
                // error entry is appended after them. The caller must therefore check every
                // entry's SL_RESULTAT, not just the first.
                clsToken clsToken = new clsToken();
                clsToken.clsResultat = new clsResultat();
                clsToken.clsResultat.SL_RESULTAT = "FALSE";
                clsToken.clsResultat.SL_MESSAGE = sqlEx.Message;
                Result.Add(clsToken);
            }
            catch (Exception ex)
            {
                clsToken clsToken = new clsToken();
                clsToken.clsResultat = new clsResultat();
                clsToken.clsResultat.SL_RESULTAT = "FALSE";
                clsToken.clsResultat.SL_MESSAGE = ex.Message;
                Result.Add(clsToken);
            }
            finally
            {
                // The catch blocks here leave OR_BOOLEEN as it was, so after an exception this
                // receives the negation of whatever the last completed SetValue left, or of the
                // initial value of the new clsObjetRetour if none ran.
                clsDonnee.pvgTerminerTransaction(!OBJ_RETOUR.OR_BOOLEEN);
            }
            // An empty input list returns an empty list, since neither loop adds anything.
            return Result;
        }

        /// <summary>
        /// Same flow as pvgListeToken, but reads through pvgChargerDansDataSetPourCombo and fills
        /// only TK_CODETOKEN and TK_TOKEN on each entry.
        /// </summary>
        public List<clsToken> pvgListeTokenCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OBJ_RETOUR = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"]
            };
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;
            List<clsToken> Result = new List<clsToken>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            foreach (var Item in Objets)
            {
                if (Item.clsObjetEnvoi == null)
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Result.Add(clsToken);
                    return Result;
                }
                else if (string.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsToken clsToken = new clsToken();
                    clsToken.clsResultat = new clsResultat();
                    clsToken.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsToken.clsResultat.SL_RESULTAT = "FALSE";
                    clsToken.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Result.Add(clsToken);
                    return Result;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Item in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsTokenWSBLL BLL = new clsTokenWSBLL();
                    OE.OE_PARAM = Item.OE_PARAM;
                    // The combo result set must carry TK_CODETOKEN and TK_TOKEN columns; a missing
                    // one throws inside the row loop, and any other columns are ignored.
                    OBJ_RETOUR.SetValue(true, BLL.pvgChargerDansDataSetPourCombo(clsDonnee, OE), "Opération effectuée avec succès !!!");

                    if (OBJ_RETOUR.OR_BOOLEEN)
                    {
                        if (OBJ_RETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in OBJ_RETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                clsToken clsToken = new clsToken();
                                clsToken.clsResultat = new clsResultat();
                                clsToken.TK_CODETOKEN = row["TK_CODETOKEN"].ToString();
                                clsToken.TK_TOKEN = row["TK_TOKEN"].ToString();
                                clsToken.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsToken.clsResultat.SL_RESULTAT = "TRUE";
                                clsToken.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Result.Add(clsToken);
                            }
                        }
                        else
                        {
                            clsToken clsToken = new clsToken();
                            clsToken.clsResultat = new clsResultat();
                            clsToken.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsToken.clsResultat.SL_RESULTAT = "FALSE";
                            clsToken.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Result.Add(clsToken);
                        }
                    }
                    else
                    {
                        clsToken clsToken = new clsToken();
                        clsToken.clsResultat = new clsResultat();
                        clsToken.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsToken.clsResultat.SL_RESULTAT = "FALSE";
                        clsToken.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Result.Add(clsToken);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Entries added before the exception stay in the list, and this error is appended
                // at the end.
                clsToken clsToken = new clsToken();
                clsToken.clsResultat = new clsResultat();
                clsToken.clsResultat.SL_RESULTAT = "FALSE";
                clsToken.clsResultat.SL_MESSAGE = sqlEx.Message;
                Result.Add(clsToken);
            }
            catch (Exception ex)
            {
                clsToken clsToken = new clsToken();
                clsToken.clsResultat = new clsResultat();
                clsToken.clsResultat.SL_RESULTAT = "FALSE";
                clsToken.clsResultat.SL_MESSAGE = ex.Message;
                Result.Add(clsToken);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OBJ_RETOUR.OR_BOOLEEN);
            }
            return Result;
        }

        #endregion TOKEN DU COMPTE UTILISATEUR

        #region PARAMODEREGLEMENT

        /// <summary>
        /// Validates every payment-mode item, then writes them one by one through
        /// clsParmodereglementWSBLL.pvgMiseajour in a single transaction. It follows the same steps
        /// and return rules as pvgMajToken: null for an empty input, the first SUCCESS entry when
        /// writes report success, or one error entry after an exception.
        /// </summary>
        public clsParmodereglement pvgMajModeReglement(List<clsParmodereglement> Objets)
        {
            clsObjetRetour OBJ_RETOUR = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"]
            };
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;
            List<clsParmodereglement> Result = new List<clsParmodereglement>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // MR_CODEMODEREGLEMENT is required for TYPEOPERATION "1" and "2";
            // MR_LIBELLEMODEREGLEMENT and MR_ACTIF are required for "0" and "1". So "1" needs all
            // three fields, "0" needs the label and MR_ACTIF but no code, and "2" needs only the
            // code.
            foreach (var Item in Objets)
            {
                if (Item.clsObjetEnvoi == null)
                {
                    clsParmodereglement clsParmodereglement = new clsParmodereglement();
                    clsParmodereglement.clsResultat = new clsResultat();
                    clsParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    clsParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Result.Add(clsParmodereglement);
                    return Result[0];
                }
                else if (string.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParmodereglement clsParmodereglement = new clsParmodereglement();
                    clsParmodereglement.clsResultat = new clsResultat();
                    clsParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    clsParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Result.Add(clsParmodereglement);
                    return Result[0];
                }

                else if (string.IsNullOrEmpty(Item.MR_CODEMODEREGLEMENT) && (Item.clsObjetEnvoi.TYPEOPERATION == "1" || Item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsParmodereglement clsParmodereglement = new clsParmodereglement();
                    clsParmodereglement.clsResultat = new clsResultat();
                    clsParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    clsParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! MR_CODEMODEREGLEMENT";
                    Result.Add(clsParmodereglement);
                    return Result[0];
                }

                else if (string.IsNullOrEmpty(Item.MR_LIBELLEMODEREGLEMENT) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsParmodereglement clsParmodereglement = new clsParmodereglement();
                    clsParmodereglement.clsResultat = new clsResultat();
                    clsParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    clsParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! MR_LIBELLEMODEREGLEMENT";
                    Result.Add(clsParmodereglement);
                    return Result[0];
                }
                else if (string.IsNullOrEmpty(Item.MR_ACTIF) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsParmodereglement clsParmodereglement = new clsParmodereglement();
                    clsParmodereglement.clsResultat = new clsResultat();
                    clsParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    clsParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! MR_ACTIF";
                    Result.Add(clsParmodereglement);
                    return Result[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Item in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsParmodereglementWSBLL BLL = new clsParmodereglementWSBLL();
                    // This record has no date fields, so no parsing happens here; the three fields
                    // and TYPEOPERATION are copied as they are.
                    Galdator.BOJ.clsParmodereglement OBJ_MODEREGLEMENT = new Galdator.BOJ.clsParmodereglement()
                    {
                        MR_CODEMODEREGLEMENT = Item.MR_CODEMODEREGLEMENT,
                        MR_LIBELLEMODEREGLEMENT = Item.MR_LIBELLEMODEREGLEMENT,
                        MR_ACTIF = Item.MR_ACTIF,
                        TYPEOPERATION = Item.clsObjetEnvoi.TYPEOPERATION,
                    };
                    OBJ_RETOUR.SetValue(true, BLL.pvgMiseajour(clsDonnee, OBJ_MODEREGLEMENT, OE), "Opération effectuée avec succès !!!");

                    // As in the token write, a false OR_BOOLEEN adds nothing for the item, and the
                    // last item's value decides what the finally block passes on.
                    if (OBJ_RETOUR.OR_BOOLEEN)
                    {
                        clsParmodereglement clsParmodereglement = new clsParmodereglement();
                        clsParmodereglement.clsResultat = new clsResultat();
                        clsParmodereglement.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsParmodereglement.clsResultat.SL_RESULTAT = "TRUE";
                        clsParmodereglement.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Result.Add(clsParmodereglement);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Clearing the list and forcing OR_BOOLEEN to false make this error the only entry
                // returned and have the finally block pass true to pvgTerminerTransaction.
                OBJ_RETOUR.OR_BOOLEEN = false;
                Result.Clear();
                clsParmodereglement clsParmodereglement = new clsParmodereglement();
                clsParmodereglement.clsResultat = new clsResultat();
                clsParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                clsParmodereglement.clsResultat.SL_MESSAGE = sqlEx.Message;
                Result.Add(clsParmodereglement);
            }
            catch (Exception ex)
            {
                OBJ_RETOUR.OR_BOOLEEN = false;
                Result.Clear();
                clsParmodereglement clsParmodereglement = new clsParmodereglement();
                clsParmodereglement.clsResultat = new clsResultat();
                clsParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                clsParmodereglement.clsResultat.SL_MESSAGE = ex.Message;
                Result.Add(clsParmodereglement);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OBJ_RETOUR.OR_BOOLEEN);
            }
            // Returns the first entry, or null when no entry was added.
            return Result.Count > 0 ? Result[0] : null;
        }

        #endregion PARAMODEREGLEMENT
    }
}
