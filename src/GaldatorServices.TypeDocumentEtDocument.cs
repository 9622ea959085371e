/*
 * Lists document types and documents and saves changes to documents. Each request item becomes a
 * call on a WSBLL class, and each result row becomes a DTO carrying a clsResultat status. Every
 * method takes the same path: copy the OE_D and OE_X settings into the shared clsDonnee, switch
 * the thread to French culture, and check all items before touching the database. Then every item
 * runs inside one transaction, opened by pvgDemarrerTransaction and closed in finally by
 * pvgTerminerTransaction. Exceptions inside the try come back as an entry with SL_RESULTAT "FALSE"
 * and the exception text. The three list methods return one flat list, while pvgMajDocument
 * returns a single entry.
 */
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WCF;
using Galdator.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Web;

/// <summary>
/// Description résumée de GaldatorServices
/// </summary>
/// 
namespace Galdator.WCF

{

    public partial class GaldatorServices : IGaldatorServices
    {
        #region typedocument
        /// <summary>
        /// Returns the code and label of each document type found in the first table loaded for
        /// each request item. An empty Objets gives an empty list. A null Objets throws from the
        /// first foreach, before any transaction begins.
        /// </summary>
        public List<clsPartypedocument> pvgListeTypeDocumentCombo(List<clsObjetEnvoiListe> Objets)
        {
            // retour is reused across every loop pass, so OR_BOOLEEN and OR_DATASET hold the
            // outcome of the most recent SetValue, not of the request as a whole.
            var retour = new BOJ.clsObjetRetour();
            var Envoi = new BOJ.clsObjetEnvoi();
            // These settings are copied onto clsDonnee, a member shared by every method of this
            // partial class, so each call overwrites whatever the previous call left there before
            // any database work starts.
            Envoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            Envoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = Envoi.OE_D;
            clsDonnee.vogUtilisateur = Envoi.OE_X;
            List<clsPartypedocument> TypesDocument = new List<clsPartypedocument>();
            CultureInfo vlgCulture = new CultureInfo("fr-FR");
            // The fr-FR culture is set on the current thread and not restored afterwards, so it
            // stays in effect for anything that runs later on the same thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = vlgCulture;
            // All items are checked before the transaction starts. The first bad item anywhere in
            // the list stops the whole request with a single GNE0001 entry, and nothing reaches
            // the database, not even for the valid items before it.
            foreach (var oi in Objets)
            {
                if (oi.clsObjetEnvoi == null)
                {
                    clsPartypedocument TypeDocument = new clsPartypedocument();
                    TypeDocument.clsResultat = new clsResultat();
                    TypeDocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TypeDocument.clsResultat.SL_RESULTAT = "FALSE";
                    TypeDocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    TypesDocument.Add(TypeDocument);
                    return TypesDocument;
                }

                else
                {
                    // TYPEOPERATION only has to be non-empty here; its value is not read again
                    // anywhere in this method.
                    if (string.IsNullOrEmpty(oi.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsPartypedocument TypeDocument = new clsPartypedocument();
                        TypeDocument.clsResultat = new clsResultat();
                        TypeDocument.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TypeDocument.clsResultat.SL_RESULTAT = "FALSE";
                        TypeDocument.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        TypesDocument.Add(TypeDocument);
                        return TypesDocument;

                    }
                }
            }
            try
            {
                // One transaction spans every item, so the work of all loop passes is ended
                // together by the single call in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var oi in Objets)
                {
                    // A fresh Envoi is built per item and carries only OE_PARAM. The OE_D and OE_X
                    // read earlier reach the data layer through clsDonnee, not through this
                    // object.
                    Envoi = new BOJ.clsObjetEnvoi();
                    var TypeDocumentWSBLL = new WSBLL.clsPartypedocumentWSBLL();
                    Envoi.OE_PARAM = oi.OE_PARAM;
                    // The loaded DataSet is stored through SetValue. OR_BOOLEEN and OR_DATASET are
                    // then read back from retour to choose between copying rows and adding a
                    // not-found entry.
                    retour.SetValue(true, TypeDocumentWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, Envoi), "Opération effectuée avec succès !!!");

                    if (retour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read, and an empty table adds one
                        // GNE0280 entry instead of rows. Example: with two items, where the first
                        // gives three rows and the second none, the list has four entries and the
                        // last has SL_RESULTAT "FALSE".
                        if (retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            foreach (System.Data.DataRow dataRow in retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypedocument TypeDocument = new clsPartypedocument();
                                TypeDocument.clsResultat = new clsResultat();

                                // A database NULL becomes an empty string here, since
                                // DBNull.ToString returns the empty string. A column name missing
                                // from the table throws ArgumentException, which ends in the
                                // generic catch below.
                                TypeDocument.TD_CODETYEDOCUMENT = dataRow["TD_CODETYEDOCUMENT"].ToString();
                                TypeDocument.TD_LIBELLEDOCUMENT = dataRow["TD_LIBELLEDOCUMENT"].ToString();
                                TypeDocument.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                TypeDocument.clsResultat.SL_RESULTAT = "TRUE";
                                TypeDocument.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                TypesDocument.Add(TypeDocument);
                            }
                        }
                        else
                        {
                            clsPartypedocument TypeDocument = new clsPartypedocument();
                            TypeDocument.clsResultat = new clsResultat();
                            TypeDocument.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            TypeDocument.clsResultat.SL_RESULTAT = "FALSE";
                            TypeDocument.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            TypesDocument.Add(TypeDocument);
                        }
                    }
                    else
                    {
                        // This branch runs when OR_BOOLEEN is false after SetValue. It is reported
                        // exactly like an empty table, so a caller cannot tell the two cases apart
                        // by SL_CODEMESSAGE or SL_MESSAGE.
                        clsPartypedocument TypeDocument = new clsPartypedocument();
                        TypeDocument.clsResultat = new clsResultat();
                        TypeDocument.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        TypeDocument.clsResultat.SL_RESULTAT = "FALSE";
                        TypeDocument.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        TypesDocument.Add(TypeDocument);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The error entry is appended after any entries already built for earlier items,
                // so the list can mix successes with this failure. SL_CODEMESSAGE is left unset
                // here, unlike every other outcome.
                clsPartypedocument TypeDocument = new clsPartypedocument();
                TypeDocument.clsResultat = new clsResultat();
                TypeDocument.clsResultat.SL_RESULTAT = "FALSE";
                TypeDocument.clsResultat.SL_MESSAGE = ex.Message;
                TypesDocument.Add(TypeDocument);

            }
            catch (System.Exception ex)
            {
                // Any other exception is reported the same way, with its message as SL_MESSAGE and
                // no SL_CODEMESSAGE.
                clsPartypedocument TypeDocument = new clsPartypedocument();
                TypeDocument.clsResultat = new clsResultat();
                TypeDocument.clsResultat.SL_RESULTAT = "FALSE";
                TypeDocument.clsResultat.SL_MESSAGE = ex.Message;
                TypesDocument.Add(TypeDocument);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as the last SetValue left it. The
                // catch blocks above do not change it, so after an exception it comes from the
                // last call that completed.
                clsDonnee.pvgTerminerTransaction(!retour.OR_BOOLEEN);
            }
            // An empty Objets skips both loops but still opens and ends a transaction, then
            // returns an empty list.
            return TypesDocument;
        }
        #endregion typedocument

        #region document
        /// <summary>
        /// Saves each item through pvgMiseajour and answers with a single clsPardocument that holds
        /// only a status, not the saved field values.
        /// </summary>
        public clsPardocument pvgMajDocument(List<clsPardocument> Objets)
        {
            var retour = new BOJ.clsObjetRetour();
            var Envoi = new BOJ.clsObjetEnvoi();
            Envoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            Envoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = Envoi.OE_D;
            clsDonnee.vogUtilisateur = Envoi.OE_X;
            List<clsPardocument> Documents = new List<clsPardocument>();
            CultureInfo vlgCulture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = vlgCulture;
            // Checks run in a fixed order for each item, and the first one that fails returns a
            // GNE0001 entry naming the field. Later items are not checked, and no transaction is
            // opened.
            foreach (var oi in Objets)
            {
                if (oi.clsObjetEnvoi == null)
                {
                    clsPardocument Document = new clsPardocument();
                    Document.clsResultat = new clsResultat();
                    Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Document.clsResultat.SL_RESULTAT = "FALSE";
                    Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Documents.Add(Document);
                    return Documents[0];
                }

                else
                {
                    if (string.IsNullOrEmpty(oi.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsPardocument Document = new clsPardocument();
                        Document.clsResultat = new clsResultat();
                        Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        Document.clsResultat.SL_RESULTAT = "FALSE";
                        Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        Documents.Add(Document);
                        return Documents[0];

                    }
                    else
                    {
                        // DO_CODEDOCUMENT is required only when TYPEOPERATION is "1" or "2", while
                        // the three checks below apply only to "0" or "1". Example: "2" with only
                        // DO_CODEDOCUMENT filled passes every check, and "0" with an empty
                        // DO_CODEDOCUMENT passes if the other three fields are set.
                        if (string.IsNullOrEmpty(oi.DO_CODEDOCUMENT) && (oi.clsObjetEnvoi.TYPEOPERATION == "1" || oi.clsObjetEnvoi.TYPEOPERATION == "2"))
                        {
                            clsPardocument Document = new clsPardocument();
                            Document.clsResultat = new clsResultat();
                            Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                            Document.clsResultat.SL_RESULTAT = "FALSE";
                            Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DO_CODEDOCUMENT";
                            Documents.Add(Document);
                            return Documents[0];

                        }
                        else
                        {
                            if (string.IsNullOrEmpty(oi.TD_CODETYEDOCUMENT) && (oi.clsObjetEnvoi.TYPEOPERATION == "0" || oi.clsObjetEnvoi.TYPEOPERATION == "1"))
                            {
                                clsPardocument Document = new clsPardocument();
                                Document.clsResultat = new clsResultat();
                                Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                Document.clsResultat.SL_RESULTAT = "FALSE";
                                Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TD_CODETYEDOCUMENT";
                                Documents.Add(Document);
                                return Documents[0];

                            }
                            else
                            {
                                if (string.IsNullOrEmpty(oi.DO_LIBELLEDOCUMENT) && (oi.clsObjetEnvoi.TYPEOPERATION == "0" || oi.clsObjetEnvoi.TYPEOPERATION == "1"))
                                {
                                    clsPardocument Document = new clsPardocument();
                                    Document.clsResultat = new clsResultat();
                                    Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                    Document.clsResultat.SL_RESULTAT = "FALSE";
                                    Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DO_LIBELLEDOCUMENT";
                                    Documents.Add(Document);
                                    return Documents[0];

                                }
                                else
                                {
                                    // Any other non-empty TYPEOPERATION, such as "3", skips every
                                    // field check and is handed to pvgMiseajour unchanged.
                                    if (string.IsNullOrEmpty(oi.DO_ACTIF) && (oi.clsObjetEnvoi.TYPEOPERATION == "0" || oi.clsObjetEnvoi.TYPEOPERATION == "1"))
                                    {
                                        clsPardocument Document = new clsPardocument();
                                        Document.clsResultat = new clsResultat();
                                        Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                        Document.clsResultat.SL_RESULTAT = "FALSE";
                                        Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DO_ACTIF";
                                        Documents.Add(Document);
                                        return Documents[0];

                                    }
                                }
                            }
                        }
                    }
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var oi in Objets)
                {
                    // Envoi here is a new, empty object. The item's data travels in DocumentBOJ
                    // instead, with TYPEOPERATION copied from the request envelope.
                    Envoi = new BOJ.clsObjetEnvoi();
                    var DocumentWSBLL = new WSBLL.clsPardocumentWSBLL();
                    BOJ.clsPardocument DocumentBOJ = new BOJ.clsPardocument();
                    DocumentBOJ.DO_CODEDOCUMENT = oi.DO_CODEDOCUMENT;
                    DocumentBOJ.TD_CODETYEDOCUMENT = oi.TD_CODETYEDOCUMENT;
                    DocumentBOJ.DO_LIBELLEDOCUMENT = oi.DO_LIBELLEDOCUMENT;
                    DocumentBOJ.DO_ACTIF = oi.DO_ACTIF;
                    DocumentBOJ.TYPEOPERATION = oi.clsObjetEnvoi.TYPEOPERATION;
                    // A success item is added only when OR_BOOLEEN is true after the call. Because
                    // the caller receives Documents[0], it sees the status of the first entry, or the
                    // error once a catch has cleared the list, not a summary of all entries.
                    retour.SetValue(true, DocumentWSBLL.pvgMiseajour(clsDonnee, DocumentBOJ, Envoi), "Opération effectuée avec succès !!!");
                    // If every item leaves OR_BOOLEEN false and nothing throws, Documents stays
                    // empty, so the method returns null even though Objets had items.
                    if (retour.OR_BOOLEEN)
                    {
                        clsPardocument Document = new clsPardocument();
                        Document.clsResultat = new clsResultat();
                        Document.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Document.clsResultat.SL_RESULTAT = "TRUE";
                        Document.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Documents.Add(Document);
                    }
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes finally pass true to pvgTerminerTransaction,
                // whatever earlier items returned. Clearing the list drops earlier success entries
                // so that this error becomes Documents[0].
                retour.OR_BOOLEEN = false;
                Documents.Clear();
                clsPardocument Document = new clsPardocument();
                Document.clsResultat = new clsResultat();
                Document.clsResultat.SL_RESULTAT = "FALSE";
                Document.clsResultat.SL_MESSAGE = ex.Message;
                Documents.Add(Document);

            }
            catch (System.Exception ex)
            {
                // This is handled the same way as the SqlException case: only the exception type
                // differs, and the entry again carries no SL_CODEMESSAGE.
                retour.OR_BOOLEEN = false;
                Documents.Clear();
                clsPardocument Document = new clsPardocument();
                Document.clsResultat = new clsResultat();
                Document.clsResultat.SL_RESULTAT = "FALSE";
                Document.clsResultat.SL_MESSAGE = ex.Message;
                Documents.Add(Document);
            }
            finally
            {
                // Whether changes are committed depends on OR_BOOLEEN as last set by SetValue, or
                // false after a caught error.
                clsDonnee.pvgTerminerTransaction(!retour.OR_BOOLEEN);
            }
            // An empty Objets list adds no item, so the answer is then null.
            return Documents.Count > 0 ? Documents[0] : null;
        }
        /// <summary>
        /// Lists documents with all four fields for each row of the first table that
        /// pvgChargerDansDataSet loads for each request item. Validation, transaction and status
        /// entries follow the same path as pvgListeTypeDocumentCombo.
        /// </summary>
        public List<clsPardocument> pvgListeDocument(List<clsObjetEnvoiListe> Objets)
        {
            var retour = new BOJ.clsObjetRetour();
            var Envoi = new BOJ.clsObjetEnvoi();
            Envoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            Envoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = Envoi.OE_D;
            clsDonnee.vogUtilisateur = Envoi.OE_X;
            List<clsPardocument> Documents = new List<clsPardocument>();
            CultureInfo vlgCulture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = vlgCulture;
            // Only the presence of clsObjetEnvoi and a non-empty TYPEOPERATION are checked.
            // OE_PARAM is passed on without any check.
            foreach (var oi in Objets)
            {
                if (oi.clsObjetEnvoi == null)
                {
                    clsPardocument Document = new clsPardocument();
                    Document.clsResultat = new clsResultat();
                    Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Document.clsResultat.SL_RESULTAT = "FALSE";
                    Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Documents.Add(Document);
                    return Documents;
                }

                else
                {
                    if (string.IsNullOrEmpty(oi.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsPardocument Document = new clsPardocument();
                        Document.clsResultat = new clsResultat();
                        Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        Document.clsResultat.SL_RESULTAT = "FALSE";
                        Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        Documents.Add(Document);
                        return Documents;

                    }
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var oi in Objets)
                {
                    Envoi = new BOJ.clsObjetEnvoi();
                    var DocumentWSBLL = new WSBLL.clsPardocumentWSBLL();
                    // OE_PARAM is the only request value handed to pvgChargerDansDataSet, besides
                    // the shared clsDonnee.
                    Envoi.OE_PARAM = oi.OE_PARAM;
                    retour.SetValue(true, DocumentWSBLL.pvgChargerDansDataSet(clsDonnee, Envoi), "Opération effectuée avec succès !!!");
                    if (retour.OR_BOOLEEN)
                    {
                        if (retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            foreach (System.Data.DataRow dataRow in retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPardocument Document = new clsPardocument();
                                Document.clsResultat = new clsResultat();
                                Document.DO_CODEDOCUMENT = dataRow["DO_CODEDOCUMENT"].ToString();
                                Document.TD_CODETYEDOCUMENT = dataRow["TD_CODETYEDOCUMENT"].ToString();
                                Document.DO_LIBELLEDOCUMENT = dataRow["DO_LIBELLEDOCUMENT"].ToString();
                                // DO_ACTIF is read as text like the other columns, so whatever
                                // type the column holds reaches the caller in its ToString form,
                                // with NULL as an empty string.
                                Document.DO_ACTIF = dataRow["DO_ACTIF"].ToString();
                                Document.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Document.clsResultat.SL_RESULTAT = "TRUE";
                                Document.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Documents.Add(Document);
                            }
                        }
                        else
                        {
                            clsPardocument Document = new clsPardocument();
                            Document.clsResultat = new clsResultat();
                            Document.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Document.clsResultat.SL_RESULTAT = "FALSE";
                            Document.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Documents.Add(Document);
                        }
                    }
                    else
                    {
                        clsPardocument Document = new clsPardocument();
                        Document.clsResultat = new clsResultat();
                        Document.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Document.clsResultat.SL_RESULTAT = "FALSE";
                        Document.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Documents.Add(Document);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // As in the other list methods, the error entry is appended to rows already
                // gathered and OR_BOOLEEN is left untouched. The value passed in finally therefore
                // comes from the last completed SetValue.
                clsPardocument Document = new clsPardocument();
                Document.clsResultat = new clsResultat();
                Document.clsResultat.SL_RESULTAT = "FALSE";
                Document.clsResultat.SL_MESSAGE = ex.Message;
                Documents.Add(Document);

            }
            catch (System.Exception ex)
            {
                clsPardocument Document = new clsPardocument();
                Document.clsResultat = new clsResultat();
                Document.clsResultat.SL_RESULTAT = "FALSE";
                Document.clsResultat.SL_MESSAGE = ex.Message;
                Documents.Add(Document);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!retour.OR_BOOLEEN);
            }
            return Documents;
        }
        /// <summary>
        /// Follows the same flow as pvgListeDocument but calls pvgChargerDansDataSetPourCombo. It
        /// fills only DO_CODEDOCUMENT and DO_LIBELLEDOCUMENT, leaving the type and active fields
        /// unset on each entry.
        /// </summary>
        public List<clsPardocument> pvgListeDocumentCombo(List<clsObjetEnvoiListe> Objets)
        {
            var retour = new BOJ.clsObjetRetour();
            var Envoi = new BOJ.clsObjetEnvoi();
            Envoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            Envoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = Envoi.OE_D;
            clsDonnee.vogUtilisateur = Envoi.OE_X;
            List<clsPardocument> Documents = new List<clsPardocument>();
            CultureInfo vlgCulture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = vlgCulture;
            foreach (var oi in Objets)
            {
                if (oi.clsObjetEnvoi == null)
                {
                    clsPardocument Document = new clsPardocument();
                    Document.clsResultat = new clsResultat();
                    Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Document.clsResultat.SL_RESULTAT = "FALSE";
                    Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Documents.Add(Document);
                    return Documents;
                }

                else
                {
                    if (string.IsNullOrEmpty(oi.clsObjetEnvoi.TYPEOPERATION))
                    {
                        clsPardocument Document = new clsPardocument();
                        Document.clsResultat = new clsResultat();
                        Document.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        Document.clsResultat.SL_RESULTAT = "FALSE";
                        Document.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        Documents.Add(Document);
                        return Documents;

                    }
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var oi in Objets)
                {
                    Envoi = new BOJ.clsObjetEnvoi();
                    var DocumentWSBLL = new WSBLL.clsPardocumentWSBLL();
                    Envoi.OE_PARAM = oi.OE_PARAM;
                    retour.SetValue(true, DocumentWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, Envoi), "Opération effectuée avec succès !!!");
                    if (retour.OR_BOOLEEN)
                    {
                        if (retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            foreach (System.Data.DataRow dataRow in retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPardocument Document = new clsPardocument();
                                Document.clsResultat = new clsResultat();
                                // Only the code and label columns are copied, so any other columns
                                // the combo query returns are ignored.
                                Document.DO_CODEDOCUMENT = dataRow["DO_CODEDOCUMENT"].ToString();
                                Document.DO_LIBELLEDOCUMENT = dataRow["DO_LIBELLEDOCUMENT"].ToString();
                                Document.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Document.clsResultat.SL_RESULTAT = "TRUE";
                                Document.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Documents.Add(Document);
                            }
                        }
                        else
                        {
                            clsPardocument Document = new clsPardocument();
                            Document.clsResultat = new clsResultat();
                            Document.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Document.clsResultat.SL_RESULTAT = "FALSE";
                            Document.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Documents.Add(Document);
                        }
                    }
                    else
                    {
                        clsPardocument Document = new clsPardocument();
                        Document.clsResultat = new clsResultat();
                        Document.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Document.clsResultat.SL_RESULTAT = "FALSE";
                        Document.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Documents.Add(Document);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The error entry joins any combo rows already added, with SL_RESULTAT "FALSE" and
                // the exception text as its message.
                clsPardocument Document = new clsPardocument();
                Document.clsResultat = new clsResultat();
                Document.clsResultat.SL_RESULTAT = "FALSE";
                Document.clsResultat.SL_MESSAGE = ex.Message;
                Documents.Add(Document);

            }
            catch (System.Exception ex)
            {
                clsPardocument Document = new clsPardocument();
                Document.clsResultat = new clsResultat();
                Document.clsResultat.SL_RESULTAT = "FALSE";
                Document.clsResultat.SL_MESSAGE = ex.Message;
                Documents.Add(Document);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!retour.OR_BOOLEEN);
            }
            // An empty Objets skips both loops, ends the transaction it opened without any work,
            // and returns an empty list.
            return Documents;
        }

        #endregion document
    }
}
