/*
 * Serves the listing of collective accounts and accounts, in full or reduced form, and applies a
 * batch of account changes. Each request item becomes a business-layer call, and each outcome
 * becomes a DTO carrying a clsResultat status. Every operation runs the same sequence: copy the
 * OE_D and OE_X settings into the shared clsDonnee, switch the thread culture to fr-FR, check all
 * items up front, then open one transaction on clsDonnee, process the items in order and end that
 * transaction in a finally block. A failed check returns at once with a single GNE0001 entry,
 * before any transaction starts, and exceptions during processing become a FALSE entry instead of
 * reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.Configuration;
using System.Threading;

using Galdator.BOJ;
using Galdator.WSTOOLS;
using Galdator.WSBLL;
using Galdator.DTO.Common;

using Galdator.DTO; 
using System.Globalization; 

using clsCompte = Galdator.DTO.clsCompte;
using clsComptecollectif = Galdator.DTO.clsComptecollectif;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;
using clsResultat = Galdator.DTO.Common.clsResultat;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {

        #region clsComptecollectif

        /// <summary>
        /// Lists collective accounts for a batch of requests: each item's OE_PARAM goes to the
        /// business layer's pvgChargerDansDataSet, and every row of the first table becomes a DTO
        /// with a SUCCESS status. Results of all items go into one flat list in request order, and
        /// an item with no rows adds one GNE0280 entry instead. A null Objets makes the first
        /// foreach throw NullReferenceException, which nothing here catches; an empty Objets skips
        /// both loops and returns an empty list.
        /// </summary>
        public List<clsComptecollectif> pvgListeCompteCollectif(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetResultat = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();
            // A missing key gives null here, and that null is then copied unchanged onto
            // clsDonnee.
            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is shared by every operation of this partial class, so these assignments
            // must come before pvgDemarrerTransaction below; each operation overwrites them with
            // the same configuration values.
            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsComptecollectif> lstComptecollectif = new List<clsComptecollectif>();

            //Pour les séparateur de decimal et de millier
            CultureInfo ci = new CultureInfo("fr-FR");
            // The culture is assigned to the current thread and not restored, so it remains on
            // that thread after the call returns. It decides how dr[...].ToString() renders
            // non-text columns: a decimal 1234.5 comes back as "1234,5".
            Thread.CurrentThread.CurrentCulture = ci;

            // All items are checked before anything is loaded, so one bad item anywhere in the
            // batch stops the whole request, and only the first failure found is reported. No
            // transaction is open yet, so returning from inside this loop leaves nothing to end. A
            // null element in Objets throws here, outside the try.
            foreach (clsObjetEnvoiListe ObjetEnvoi in Objets)
            {
                if (ObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsComptecollectif clsComptecollectif = new clsComptecollectif();
                    clsComptecollectif.clsResultat = new clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstComptecollectif.Add(clsComptecollectif);
                    return lstComptecollectif;
                }
                // IsNullOrEmpty lets whitespace through, so a TYPEOPERATION of " " passes; this
                // listing operation does not use the value any further.
                if (string.IsNullOrEmpty(ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsComptecollectif clsComptecollectif = new clsComptecollectif();
                    clsComptecollectif.clsResultat = new clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstComptecollectif.Add(clsComptecollectif);
                    return lstComptecollectif;
                }
            }
            // début des l'opérations pour tous ce qui sont liste
            try
            {
                // One transaction spans every item of the batch. It is opened inside the try so
                // that the finally below calls pvgTerminerTransaction even when
                // pvgDemarrerTransaction itself throws.
                clsDonnee.pvgDemarrerTransaction();

                //pour les autres opérations y compris pour consultation
                foreach (clsObjetEnvoiListe Objet in Objets)
                {
                    // A fresh clsObjetEnvoi is built per item and carries only that item's
                    // OE_PARAM; the OE_D and OE_X values reach the business layer only through
                    // clsDonnee.
                    objObjetEnvoi = new clsObjetEnvoi();
                    Galdator.WSBLL.clsComptecollectifWSBLL clsComptecollectifWSBLL = new Galdator.WSBLL.clsComptecollectifWSBLL();
                    objObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    // The DataSet is handed to objObjetResultat through SetValue and read back
                    // from OR_DATASET below. Because one objObjetResultat serves every item, its
                    // OR_BOOLEEN after the loop reflects the last SetValue call, which the finally
                    // uses.
                    objObjetResultat.SetValue(true, clsComptecollectifWSBLL.pvgChargerDansDataSet(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetResultat.OR_BOOLEEN == true)
                    {
                        // Only the first table is read. A null OR_DATASET or an empty table
                        // collection throws here, and the general catch below reports it.
                        if (objObjetResultat.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row maps to one DTO. DBNull columns become empty strings
                            // through ToString, and a column absent from the table throws
                            // ArgumentException; the general catch handles it, and the rows mapped
                            // so far stay in the list.
                            foreach (DataRow dr in objObjetResultat.OR_DATASET.Tables[0].Rows)
                            {
                                clsComptecollectif clsComptecollectif = new clsComptecollectif();
                                clsComptecollectif.clsResultat = new clsResultat();
                                clsComptecollectif.CL_CODECOMPTECOLLECTIF = dr["CL_CODECOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.ET_CODEETABLISSEMENT = dr["ET_CODEETABLISSEMENT"].ToString();
                                clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF = dr["CL_LIBELLECOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF = dr["CL_NUMEROCOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsComptecollectif.clsResultat.SL_RESULTAT = "TRUE";
                                clsComptecollectif.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstComptecollectif.Add(clsComptecollectif);
                            }
                        }
                        else
                        {
                            // An item whose query returns no rows still adds one entry, so GNE0280
                            // entries can sit between the success rows of other items.
                            clsComptecollectif clsComptecollectif = new clsComptecollectif();
                            clsComptecollectif.clsResultat = new clsResultat();
                            clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                            clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstComptecollectif.Add(clsComptecollectif);
                        }
                    }
                    else
                    {
                        
                        // This branch adds the same GNE0280 entry as an empty table, so the caller
                        // cannot tell a negative OR_BOOLEEN from a query with no rows.
                        clsComptecollectif clsComptecollectif = new clsComptecollectif();
                        clsComptecollectif.clsResultat = new clsResultat();
                        clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                        clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstComptecollectif.Add(clsComptecollectif);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The error entry is appended after whatever earlier items already added, so the
                // caller may get success rows followed by this FALSE entry. The entry carries the
                // exception text but no SL_CODEMESSAGE, and items after the failing one are not
                // attempted.
                clsComptecollectif clsComptecollectif = new clsComptecollectif();
                clsComptecollectif.clsResultat = new clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                lstComptecollectif.Add(clsComptecollectif);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing column or table, is reported in the same
                // way as a SQL error.
                clsComptecollectif clsComptecollectif = new clsComptecollectif();
                clsComptecollectif.clsResultat = new clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                lstComptecollectif.Add(clsComptecollectif);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as the last SetValue left it. These
                // catches do not change it, and if the first business call threw, it still holds
                // the value of the newly built clsObjetRetour.
                clsDonnee.pvgTerminerTransaction(!objObjetResultat.OR_BOOLEEN);
            }

            // The list holds rows and GNE0280 entries, and after an exception one error entry as
            // its last element.
            return lstComptecollectif;
        }

        /// <summary>
        /// Reduced version of pvgListeCompteCollectif for selection lists, with the same
        /// configuration, checks, transaction and error handling. It calls
        /// pvgChargerDansDataSetPourCombo and copies only CL_CODECOMPTECOLLECTIF and
        /// CL_NUMEROCOMPTECOLLECTIF from each row, so ET_CODEETABLISSEMENT and the label stay at
        /// their defaults in every returned DTO.
        /// </summary>
        public List<clsComptecollectif> pvgListeCompteCollectifCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetResultat = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();
            // These settings reach clsDonnee in the same way as in the full listing and must be in
            // place before the transaction opens.
            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsComptecollectif> lstComptecollectif = new List<clsComptecollectif>();

            //Pour les séparateur de decimal et de millier
            CultureInfo ci = new CultureInfo("fr-FR");
            // Set for the same ToString rendering of row values; the thread keeps fr-FR after the
            // call.
            Thread.CurrentThread.CurrentCulture = ci;

            // The batch is rejected before any transaction if any item lacks clsObjetEnvoi or
            // TYPEOPERATION, and only the first item that fails is reported.
            foreach (clsObjetEnvoiListe ObjetEnvoi in Objets)
            {
                if (ObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsComptecollectif clsComptecollectif = new clsComptecollectif();
                    clsComptecollectif.clsResultat = new clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstComptecollectif.Add(clsComptecollectif);
                    return lstComptecollectif;
                }
                if (string.IsNullOrEmpty(ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsComptecollectif clsComptecollectif = new clsComptecollectif();
                    clsComptecollectif.clsResultat = new clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstComptecollectif.Add(clsComptecollectif);
                    return lstComptecollectif;
                }
            }
            // début des l'opérations pour tous ce qui sont liste
            try
            {
                // One transaction covers the whole batch, and the finally ends it whatever happens
                // inside the try.
                clsDonnee.pvgDemarrerTransaction();

                //pour les autres opérations y compris pour consultation
                foreach (clsObjetEnvoiListe Objet in Objets)
                {
                    objObjetEnvoi = new clsObjetEnvoi();
                    Galdator.WSBLL.clsComptecollectifWSBLL clsComptecollectifWSBLL = new Galdator.WSBLL.clsComptecollectifWSBLL();
                    objObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    // Only the two columns read below must exist in the first table returned by
                    // pvgChargerDansDataSetPourCombo. A missing one raises ArgumentException,
                    // which the general catch reports.
                    objObjetResultat.SetValue(true, clsComptecollectifWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetResultat.OR_BOOLEEN == true)
                    {
                        if (objObjetResultat.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in objObjetResultat.OR_DATASET.Tables[0].Rows)
                            {
                                clsComptecollectif clsComptecollectif = new clsComptecollectif();
                                clsComptecollectif.clsResultat = new clsResultat();
                                clsComptecollectif.CL_CODECOMPTECOLLECTIF = dr["CL_CODECOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF = dr["CL_NUMEROCOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsComptecollectif.clsResultat.SL_RESULTAT = "TRUE";
                                clsComptecollectif.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstComptecollectif.Add(clsComptecollectif);
                            }
                        }
                        else
                        {
                            // An empty result adds one GNE0280 entry for this item, and the loop
                            // goes on with the next item.
                            clsComptecollectif clsComptecollectif = new clsComptecollectif();
                            clsComptecollectif.clsResultat = new clsResultat();
                            clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                            clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstComptecollectif.Add(clsComptecollectif);
                        }
                    }
                    else
                    {
                        // This is the same GNE0280 entry as in the empty-table case.
                        clsComptecollectif clsComptecollectif = new clsComptecollectif();
                        clsComptecollectif.clsResultat = new clsResultat();
                        clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                        clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstComptecollectif.Add(clsComptecollectif);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The entry is appended after any rows already produced, and items after the
                // failing one are skipped.
                clsComptecollectif clsComptecollectif = new clsComptecollectif();
                clsComptecollectif.clsResultat = new clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                lstComptecollectif.Add(clsComptecollectif);
            }
            catch (Exception ex)
            {
                clsComptecollectif clsComptecollectif = new clsComptecollectif();
                clsComptecollectif.clsResultat = new clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                lstComptecollectif.Add(clsComptecollectif);
            }
            finally
            {
                // The catches here do not reset OR_BOOLEEN, so the value passed reflects the last
                // SetValue.
                clsDonnee.pvgTerminerTransaction(!objObjetResultat.OR_BOOLEEN);
            }

            return lstComptecollectif;
        }
        #endregion

        #region Cls Compte

        /// <summary>
        /// Applies a batch of account changes through the business layer's pvgMiseajour, each item
        /// with its own TYPEOPERATION, and answers with one clsCompte status. The fields required
        /// depend on TYPEOPERATION: "1" and "2" need CO_CODECOMPTE, while "0" and "1" need
        /// CL_CODECOMPTECOLLECTIF, CO_LIBELLECOMPTE and CO_NUMEROCOMPTE, and any other non-empty
        /// value passes with no field check. For example, an item with "0", a collective code, a
        /// label and a number but no CO_CODECOMPTE passes, while the same item with "1" is rejected
        /// with the CO_CODECOMPTE message.
        /// </summary>
        public clsCompte pvgMajCompte(List<clsCompte> Objets)
        {
            clsObjetRetour objObjetResultat = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();
            // This is the same configuration copy into clsDonnee as in the listing operations, and
            // it must come before pvgDemarrerTransaction.
            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            // Collects status entries; each return reads either the first element or, when the
            // list is empty at the end, null.
            List<clsCompte> lstCompte = new List<clsCompte>();

            //Pour les séparateur de decimal et de millier
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The whole batch is checked before the transaction opens, so one invalid item rejects
            // every item, and each early return hands back the single entry it just added.
            foreach (clsCompte ObjetEnvoi in Objets)
            {
                if (ObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstCompte.Add(clsCompte);
                    return lstCompte[0];
                }
                if (string.IsNullOrEmpty(ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstCompte.Add(clsCompte);
                    return lstCompte[0];
                }

                // The checks run in this order, so an item with TYPEOPERATION "1" that lacks both
                // CO_CODECOMPTE and CL_CODECOMPTECOLLECTIF is reported for CO_CODECOMPTE only. The
                // comparison is exact and ordinal, so " 1" matches none of the codes and skips
                // every field check.
                if (string.IsNullOrEmpty(ObjetEnvoi.CO_CODECOMPTE) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_CODECOMPTE";
                    lstCompte.Add(clsCompte);
                    return lstCompte[0];
                }

                // Codes "0" and "1" require the collective account code but "2" does not, so with
                // "2" only CO_CODECOMPTE is mandatory.
                if (string.IsNullOrEmpty(ObjetEnvoi.CL_CODECOMPTECOLLECTIF) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_CODECOMPTECOLLECTIF";
                    lstCompte.Add(clsCompte);
                    return lstCompte[0];
                }
                if (string.IsNullOrEmpty(ObjetEnvoi.CO_LIBELLECOMPTE) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_LIBELLECOMPTE";
                    lstCompte.Add(clsCompte);
                    return lstCompte[0];
                }
                if (string.IsNullOrEmpty(ObjetEnvoi.CO_NUMEROCOMPTE) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_NUMEROCOMPTE";
                    lstCompte.Add(clsCompte);
                    return lstCompte[0];
                }
            }
            // début des l'opérations pour tous ce qui sont liste
            try
            {
                // The transaction opens only after the whole batch has passed the checks above.
                clsDonnee.pvgDemarrerTransaction();

                //pour les autres opérations y compris pour consultation
                foreach (clsCompte Objet in Objets)
                {
                    // The per-item clsObjetEnvoi is new and left empty; pvgMiseajour receives the
                    // data through the business object built next and through clsDonnee.
                    objObjetEnvoi = new clsObjetEnvoi();
                    Galdator.WSBLL.clsCompteWSBLL clsCompteWSBLL = new Galdator.WSBLL.clsCompteWSBLL();
                    // This is the business-layer clsCompte, distinct from the DTO type aliased as
                    // clsCompte at the top of the file. Only the four account fields and
                    // TYPEOPERATION are copied across, with TYPEOPERATION taken from the nested
                    // clsObjetEnvoi, which the checks guarantee is non-null.
                    Galdator.BOJ.clsCompte clsCompte = new Galdator.BOJ.clsCompte();
                    clsCompte.CO_CODECOMPTE = Objet.CO_CODECOMPTE;
                    clsCompte.CL_CODECOMPTECOLLECTIF = Objet.CL_CODECOMPTECOLLECTIF;
                    clsCompte.CO_LIBELLECOMPTE = Objet.CO_LIBELLECOMPTE;
                    clsCompte.CO_NUMEROCOMPTE = Objet.CO_NUMEROCOMPTE;
                    clsCompte.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;
                    // OR_BOOLEEN after this call feeds both the success check below and, for the
                    // last item, the argument passed in the finally.
                    objObjetResultat.SetValue(true, clsCompteWSBLL.pvgMiseajour(clsDonnee, clsCompte, objObjetEnvoi), "Opération effectuée avec succès !!!");

                    // A successful item adds a bare status entry with no account fields echoed
                    // back. When OR_BOOLEEN is not true nothing is added for that item, and if no
                    // item adds anything the method returns null.
                    if (objObjetResultat.OR_BOOLEEN == true)
                    {
                        clsCompte clsOCompte = new clsCompte();
                        clsOCompte.clsResultat = new clsResultat();
                        clsOCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsOCompte.clsResultat.SL_RESULTAT = "TRUE";
                        clsOCompte.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstCompte.Add(clsOCompte);
                    }
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The flag is forced to false before the list is cleared, so the finally's
                // argument reflects this failure even when an earlier item had set it true. The
                // single remaining entry carries the exception text without SL_CODEMESSAGE.
                objObjetResultat.OR_BOOLEEN = false;
                lstCompte.Clear();
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                lstCompte.Add(clsCompte);
            }
            catch (Exception ex)
            {
                // Other failures, for example one thrown from pvgMiseajour, follow the same path:
                // the flag is set to false and the list is reduced to one error entry.
                objObjetResultat.OR_BOOLEEN = false;
                lstCompte.Clear();
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                lstCompte.Add(clsCompte);
            }
            finally
            {
                // As in the listing methods, one call closes the single transaction opened for the
                // whole batch. The catches set its flag to false, so an exception on any item rolls
                // back all items of the request together.
                clsDonnee.pvgTerminerTransaction(!objObjetResultat.OR_BOOLEEN);
            }

            // With several items, only the first entry is returned: after an exception the catches
            // have dropped the rolled-back successes, so it is the error; an empty request gets null.
            return lstCompte.Count > 0 ? lstCompte[0] : null;
        }

        /// <summary>
        /// Lists accounts: each item's OE_PARAM goes to clsCompteWSBLL.pvgChargerDansDataSet, and
        /// every row of the first table becomes a DTO with the code, collective code, label, number
        /// and a SUCCESS status. The flow matches pvgListeCompteCollectif: checks up front with an
        /// early single-entry return, one transaction over the batch, a GNE0280 entry for each item
        /// without rows, and one trailing FALSE entry if an exception stops the loop.
        /// </summary>
        public List<clsCompte> pvgListeCompte(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetResultat = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();
            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsCompte> lstCompte = new List<clsCompte>();

            //Pour les séparateur de decimal et de millier
            CultureInfo ci = new CultureInfo("fr-FR");
            // The culture stays on the thread after the call and shapes how numeric or date
            // columns read below are turned into strings.
            Thread.CurrentThread.CurrentCulture = ci;

            // Unlike pvgMajCompte, only clsObjetEnvoi and TYPEOPERATION are checked, because
            // listing uses no account fields from the request.
            foreach (clsObjetEnvoiListe ObjetEnvoi in Objets)
            {
                if (ObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstCompte.Add(clsCompte);
                    return lstCompte;
                }
                if (string.IsNullOrEmpty(ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstCompte.Add(clsCompte);
                    return lstCompte;
                }
            }
            // début des l'opérations pour tous ce qui sont liste
            try
            {
                // One transaction over all the queries; the finally below ends it on every path
                // out of the try.
                clsDonnee.pvgDemarrerTransaction();

                //pour les autres opérations y compris pour consultation
                foreach (clsObjetEnvoiListe Objet in Objets)
                {
                    // Only OE_PARAM is forwarded per item, so two items with the same OE_PARAM add
                    // their rows twice to the returned list.
                    objObjetEnvoi = new clsObjetEnvoi();
                    Galdator.WSBLL.clsCompteWSBLL clsCompteWSBLL = new Galdator.WSBLL.clsCompteWSBLL();
                    objObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    objObjetResultat.SetValue(true, clsCompteWSBLL.pvgChargerDansDataSet(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetResultat.OR_BOOLEEN == true)
                    {
                        if (objObjetResultat.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Row values are rendered with the fr-FR culture set above, and a
                            // DBNull column yields an empty string rather than null.
                            foreach (DataRow dr in objObjetResultat.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompte clsCompte = new clsCompte();
                                clsCompte.clsResultat = new clsResultat();
                                clsCompte.CO_CODECOMPTE = dr["CO_CODECOMPTE"].ToString();
                                clsCompte.CL_CODECOMPTECOLLECTIF = dr["CL_CODECOMPTECOLLECTIF"].ToString();
                                clsCompte.CO_LIBELLECOMPTE = dr["CO_LIBELLECOMPTE"].ToString();
                                clsCompte.CO_NUMEROCOMPTE = dr["CO_NUMEROCOMPTE"].ToString();
                                clsCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCompte.clsResultat.SL_RESULTAT = "TRUE";
                                clsCompte.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstCompte.Add(clsCompte);
                            }
                        }
                        else
                        {
                            // An empty first table adds one GNE0280 entry for this item, and
                            // processing continues with the next item.
                            clsCompte clsCompte = new clsCompte();
                            clsCompte.clsResultat = new clsResultat();
                            clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                            clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstCompte.Add(clsCompte);
                        }
                    }
                    else
                    {
                        clsCompte clsCompte = new clsCompte();
                        clsCompte.clsResultat = new clsResultat();
                        clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                        clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstCompte.Add(clsCompte);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Rows from earlier items stay in the list ahead of this error entry, unlike
                // pvgMajCompte, which clears its list.
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                lstCompte.Add(clsCompte);
            }
            catch (Exception ex)
            {
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                lstCompte.Add(clsCompte);
            }
            finally
            {
                // The catches leave OR_BOOLEEN untouched here, so the argument follows the last
                // SetValue or the state of the newly built clsObjetRetour.
                clsDonnee.pvgTerminerTransaction(!objObjetResultat.OR_BOOLEEN);
            }

            // The list can be empty only when Objets is empty, since every processed item adds at
            // least one entry or the catch adds one.
            return lstCompte;
        }

        /// <summary>
        /// Reduced account listing for selection lists, with the same flow as pvgListeCompte. It
        /// calls pvgChargerDansDataSetPourCombo and copies only CO_CODECOMPTE, CO_LIBELLECOMPTE and
        /// CO_NUMEROCOMPTE, so CL_CODECOMPTECOLLECTIF stays at its default in each returned DTO.
        /// </summary>
        public List<clsCompte> pvgListeCompteCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetResultat = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();
            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsCompte> lstCompte = new List<clsCompte>();

            //Pour les séparateur de decimal et de millier
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Any item that fails the two checks ends the call here with one GNE0001 entry, before
            // the transaction opens.
            foreach (clsObjetEnvoiListe ObjetEnvoi in Objets)
            {
                if (ObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstCompte.Add(clsCompte);
                    return lstCompte;
                }
                if (string.IsNullOrEmpty(ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstCompte.Add(clsCompte);
                    return lstCompte;
                }
            }
            // début des l'opérations pour tous ce qui sont liste
            try
            {
                // The transaction is opened inside the try, so the finally ends it even when
                // opening throws.
                clsDonnee.pvgDemarrerTransaction();

                //pour les autres opérations y compris pour consultation
                foreach (clsObjetEnvoiListe Objet in Objets)
                {
                    objObjetEnvoi = new clsObjetEnvoi();
                    Galdator.WSBLL.clsCompteWSBLL clsCompteWSBLL = new Galdator.WSBLL.clsCompteWSBLL();
                    // Each item is queried separately with its own OE_PARAM, and the results of
                    // all items are joined in request order.
                    objObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    objObjetResultat.SetValue(true, clsCompteWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetResultat.OR_BOOLEEN == true)
                    {
                        if (objObjetResultat.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in objObjetResultat.OR_DATASET.Tables[0].Rows)
                            {
                                // A row that lacks one of the three columns read here raises
                                // ArgumentException, which the general catch turns into a trailing
                                // error entry.
                                clsCompte clsCompte = new clsCompte();
                                clsCompte.clsResultat = new clsResultat();
                                clsCompte.CO_CODECOMPTE = dr["CO_CODECOMPTE"].ToString();
                                clsCompte.CO_LIBELLECOMPTE = dr["CO_LIBELLECOMPTE"].ToString();
                                clsCompte.CO_NUMEROCOMPTE = dr["CO_NUMEROCOMPTE"].ToString();
                                clsCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCompte.clsResultat.SL_RESULTAT = "TRUE";
                                clsCompte.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstCompte.Add(clsCompte);
                            }
                        }
                        else
                        {
                            clsCompte clsCompte = new clsCompte();
                            clsCompte.clsResultat = new clsResultat();
                            clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                            clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstCompte.Add(clsCompte);
                        }
                    }
                    else
                    {
                        clsCompte clsCompte = new clsCompte();
                        clsCompte.clsResultat = new clsResultat();
                        clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                        clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstCompte.Add(clsCompte);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The error entry follows rows from earlier items, and items after the failing one
                // are not queried.
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                lstCompte.Add(clsCompte);
            }
            catch (Exception ex)
            {
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                lstCompte.Add(clsCompte);
            }
            finally
            {
                // This single call ends the transaction opened before the loop, whether the loop
                // finished or was interrupted.
                clsDonnee.pvgTerminerTransaction(!objObjetResultat.OR_BOOLEEN);
            }

            // Every processed item adds at least one entry, so a non-empty request always gets a
            // non-empty list back.
            return lstCompte;
        }

        #endregion

    }
}
