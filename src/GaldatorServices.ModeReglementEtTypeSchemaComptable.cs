/*
 * Reads PARMODEREGLEMENT and accounting-scheme-type rows through the WSBLL classes and writes
 * accounting-scheme types, turning each result into a DTO that carries a clsResultat status. All
 * five operations follow the same order: copy the OE_D and OE_X settings onto the shared clsDonnee
 * member, set the thread culture to fr-FR, validate every entry, then open one transaction with
 * pvgDemarrerTransaction, handle each entry in turn and close the transaction in finally with
 * pvgTerminerTransaction. Validation is a separate pass before the transaction, so a rejected
 * request returns one error item without opening a transaction. Failures come back as items in the
 * result, not as exceptions, except that a null input list throws in the validation loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using GaldatorDTO = Galdator.DTO;
using GaldatorWSBLL = Galdator.WSBLL;
using Galdator.WSTOOLS;
using Galdator.BOJ;
using System.Configuration;
using System.Threading;
using System.Globalization;
using Galdator.DTO.Common;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region "GALDATOR.PARMODEREGLEMENT"
        /// <summary>
        /// Returns one flat list for all entries, in input order. Each entry adds one SUCCESS item
        /// per row, or one GNE0280 item when it finds nothing. For example, two entries where the
        /// first loads three rows and the second loads none give four items: three successes
        /// followed by one GNE0280.
        /// </summary>
        public List<GaldatorDTO.clsParmodereglement> pvgListeModeReglement(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();


            // These two values reach the data layer only through the clsDonnee assignments below.
            // objetEnvoi is replaced with a fresh instance for each entry, so the per-entry
            // objects never carry them.
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a member of the partial class, shared by every operation in it, so each
            // call writes these two values again before it opens a transaction.
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<GaldatorDTO.clsParmodereglement> vValeurRetour = new List<GaldatorDTO.clsParmodereglement>();

            // The culture is set on the current thread and stays set after the call returns. It
            // governs how ToString formats the DataRow values copied below, for example a comma as
            // the decimal separator.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The first pass only checks entries and calls no database code. The first bad entry
            // ends the call with a single error item, and entries after it are never looked at. An
            // empty list passes this loop and then produces an empty result.
            foreach (clsObjetEnvoiListe v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                    vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    vParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vValeurRetour.Add(vParmodereglement);
                    // The early return is outside the try, so the finally never runs and no
                    // transaction is started or ended.
                    return vValeurRetour;
                }

                // Only presence is checked here. The TYPEOPERATION value is not forwarded below;
                // only OE_PARAM is.
                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                    vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    vParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vValeurRetour.Add(vParmodereglement);
                    return vValeurRetour;
                }
            }

            try
            {
                // A single transaction covers every entry, so all the loads in one call share it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe v in Objets)
                {
                    // Each entry gets a new clsObjetEnvoi that carries only its OE_PARAM, so
                    // nothing from the previous entry reaches the next call.
                    objetEnvoi = new clsObjetEnvoi();
                    GaldatorWSBLL.clsParmodereglementWSBLL vParmodereglementWSBLL = new GaldatorWSBLL.clsParmodereglementWSBLL();
                    objetEnvoi.OE_PARAM = v.OE_PARAM;
                    // The DataSet from pvgChargerDansDataSet is stored through SetValue and read
                    // back as OR_DATASET. The branch below depends on the OR_BOOLEEN value left
                    // after this call.
                    objetRetour.SetValue(true, vParmodereglementWSBLL.pvgChargerDansDataSet(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    if (objetRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read. A DataSet with no tables throws here, and
                        // the Exception catch reports it.
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                                vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                                #region Champs Table
                                // ToString turns a DBNull column into an empty string, so a NULL
                                // in the database arrives as "" and not as null.
                                vParmodereglement.MR_CODEMODEREGLEMENT = row["MR_CODEMODEREGLEMENT"].ToString();
                                vParmodereglement.MR_LIBELLEMODEREGLEMENT = row["MR_LIBELLEMODEREGLEMENT"].ToString();
                                vParmodereglement.MR_ACTIF = row["MR_ACTIF"].ToString();
                                #endregion Champs Table

                                #region resultat 
                                vParmodereglement.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vParmodereglement.clsResultat.SL_RESULTAT = "TRUE";
                                vParmodereglement.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                #endregion resultat

                                //renvoi l'objet libellé
                                vValeurRetour.Add(vParmodereglement);
                            }

                        }
                        else
                        {
                            // An empty table still adds one item, so the caller can tell this
                            // entry apart from entries that returned rows.
                            GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                            vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                            vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                            vParmodereglement.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vValeurRetour.Add(vParmodereglement);
                        }
                    }
                    else
                    {
                        GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                        vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                        vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                        vParmodereglement.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vValeurRetour.Add(vParmodereglement);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error item has no SL_CODEMESSAGE and is appended after any items already
                // added, so a partial list can end in an error item. Entries after the failing one
                // are not processed.
                GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                vParmodereglement.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vParmodereglement);
            }
            catch (Exception ex)
            {
                // This catch handles anything other than SqlException, including a missing column
                // name in the row indexer. It builds the same item as the SqlException branch.
                GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                vParmodereglement.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vParmodereglement);
            }
            finally
            {
                // The argument is the negation of the last OR_BOOLEEN value. These catch blocks
                // leave that value unchanged, so after an exception it is whatever the last
                // SetValue produced, or the initial clsObjetRetour value if no entry got that far.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            return vValeurRetour;

        }


        /// <summary>
        /// Same flow as pvgListeModeReglement, but it loads through pvgChargerDansDataSetPourCombo
        /// and maps only the code and label columns.
        /// </summary>
        public List<GaldatorDTO.clsParmodereglement> pvgListeModeReglementCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();


            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<GaldatorDTO.clsParmodereglement> vValeurRetour = new List<GaldatorDTO.clsParmodereglement>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The same two checks as pvgListeModeReglement, again before any transaction is
            // opened.
            foreach (clsObjetEnvoiListe v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                    vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    vParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vValeurRetour.Add(vParmodereglement);
                    return vValeurRetour;
                }

                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION) )
                {
                    GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                    vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                    vParmodereglement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vValeurRetour.Add(vParmodereglement);
                    return vValeurRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe v in Objets)
                {
                    objetEnvoi = new clsObjetEnvoi();
                    GaldatorWSBLL.clsParmodereglementWSBLL vParmodereglementWSBLL = new GaldatorWSBLL.clsParmodereglementWSBLL();
                    objetEnvoi.OE_PARAM = v.OE_PARAM;
                    // A result from pvgChargerDansDataSetPourCombo only needs the two columns
                    // mapped below. Reading MR_ACTIF here would throw if that column were absent
                    // from the DataSet.
                    objetRetour.SetValue(true, vParmodereglementWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    if (objetRetour.OR_BOOLEEN)
                    {
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                                vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                                #region Champs Table
                                // MR_ACTIF is left at the DTO's default value in these items.
                                vParmodereglement.MR_CODEMODEREGLEMENT = row["MR_CODEMODEREGLEMENT"].ToString();
                                vParmodereglement.MR_LIBELLEMODEREGLEMENT = row["MR_LIBELLEMODEREGLEMENT"].ToString();
                                #endregion Champs Table

                                #region resultat 
                                vParmodereglement.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vParmodereglement.clsResultat.SL_RESULTAT = "TRUE";
                                vParmodereglement.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                #endregion resultat

                                //renvoi l'objet libellé
                                vValeurRetour.Add(vParmodereglement);
                            }

                        }
                        else
                        {
                            // Same GNE0280 item as in the full list, so callers handle both
                            // methods the same way.
                            GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                            vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                            vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                            vParmodereglement.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vValeurRetour.Add(vParmodereglement);
                        }
                    }
                    else
                    {
                        GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                        vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                        vParmodereglement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                        vParmodereglement.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vValeurRetour.Add(vParmodereglement);
                    }
                }
            }
            catch (SqlException ex)
            {
                GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                vParmodereglement.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vParmodereglement);
            }
            catch (Exception ex)
            {
                GaldatorDTO.clsParmodereglement vParmodereglement = new GaldatorDTO.clsParmodereglement();
                vParmodereglement.clsResultat = new GaldatorDTO.Common.clsResultat();
                vParmodereglement.clsResultat.SL_RESULTAT = "FALSE";
                vParmodereglement.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vParmodereglement);
            }
            finally
            {
                // Uses the same rule for the argument as the other list methods.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            return vValeurRetour;

        }
        #endregion "GALDATOR.PARMODEREGLEMENT"

        #region "GALDATOR.PARTYPESCHAMACOMPTABLE"
        /// <summary>
        /// Creates, updates or deletes accounting-scheme types. Every entry is applied in one
        /// transaction, but only the first item of the internal list is returned. With several
        /// entries, the caller sees the first entry's result, or the error item if validation
        /// fails or an entry throws.
        /// </summary>
        public GaldatorDTO.clsPartypeschamacomptable pvgMajTypeSchemaComptable(List<GaldatorDTO.clsPartypeschamacomptable> Objets)
        {
            // objetRetour is shared by every entry in the loop, so the finally block sees only the
            // state left by the last pvgMiseajour call or by a catch.
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();


            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            // Items collect here, but only element 0 is returned. A single-entry call therefore
            // gets exactly its own outcome.
            List<GaldatorDTO.clsPartypeschamacomptable> vValeurRetour = new List<GaldatorDTO.clsPartypeschamacomptable>();


            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation stops at the first failing entry. For example, with three entries where
            // the second has an empty TO_ABREVIATION under TYPEOPERATION "0", the call returns
            // that error and no entry is written.
            foreach (GaldatorDTO.clsPartypeschamacomptable v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vValeurRetour.Add(vPartypeschamacomptable);

                    return vValeurRetour[0];
                }

                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vValeurRetour.Add(vPartypeschamacomptable);

                    return vValeurRetour[0];
                }

                // The code is required only when TYPEOPERATION is "1" or "2". An entry with
                // TYPEOPERATION "0" and an empty code passes this check.
                if (string.IsNullOrEmpty(v.TO_CODETYPESCHEMACOMPTABLE) && (v.clsObjetEnvoi.TYPEOPERATION == "1" || v.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TO_CODETYPESCHEMACOMPTABLE";
                    vValeurRetour.Add(vPartypeschamacomptable);

                    return vValeurRetour[0];
                }

                // Label, abbreviation and TO_ACTIF are required only for "0" and "1". With "2", an
                // entry carrying just TO_CODETYPESCHEMACOMPTABLE passes every check, because none
                // of these three fields is tested.
                if (string.IsNullOrEmpty(v.TO_LIBELLETYPEOPERATION) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TO_LIBELLETYPEOPERATION";
                    vValeurRetour.Add(vPartypeschamacomptable);

                    return vValeurRetour[0];
                }

                // Same condition as the label check, applied to TO_ABREVIATION.
                if (string.IsNullOrEmpty(v.TO_ABREVIATION) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TO_ABREVIATION";
                    vValeurRetour.Add(vPartypeschamacomptable);

                    return vValeurRetour[0];
                }

                // Emptiness is the only test on TO_ACTIF. Any non-empty string passes.
                if (string.IsNullOrEmpty(v.TO_ACTIF) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TO_ACTIF";
                    vValeurRetour.Add(vPartypeschamacomptable);

                    return vValeurRetour[0];
                }

            }

            // Each entry is copied into a Galdator.BOJ object and passed to pvgMiseajour under the
            // same transaction. The finally block decides on the last OR_BOOLEEN value, which the
            // catches set to false.
            try
            {

                // Every entry's write runs inside this single transaction.
                clsDonnee.pvgDemarrerTransaction();
                foreach (GaldatorDTO.clsPartypeschamacomptable v in Objets)
                {
                    // This objetEnvoi is new and empty. Everything pvgMiseajour needs comes from
                    // clsDonnee and from the BOJ object built below.
                    objetEnvoi = new clsObjetEnvoi();
                    GaldatorWSBLL.clsPartypeschamacomptableWSBLL vPartypeschamacomptableWSBLL = new GaldatorWSBLL.clsPartypeschamacomptableWSBLL();
                    // The DTO fields are copied one by one into the Galdator.BOJ type that
                    // pvgMiseajour takes. A field added to the DTO must also be copied here, or it
                    // never reaches the write.
                    Galdator.BOJ.clsPartypeschamacomptable vPartypeschamacomptable = new Galdator.BOJ.clsPartypeschamacomptable();
                    vPartypeschamacomptable.TO_CODETYPESCHEMACOMPTABLE = v.TO_CODETYPESCHEMACOMPTABLE;
                    vPartypeschamacomptable.TO_LIBELLETYPEOPERATION = v.TO_LIBELLETYPEOPERATION;
                    vPartypeschamacomptable.TO_ABREVIATION = v.TO_ABREVIATION;
                    vPartypeschamacomptable.TO_ACTIF = v.TO_ACTIF;
                    // TYPEOPERATION moves from the request envelope onto the BOJ object itself, so
                    // pvgMiseajour reads it there and not from objetEnvoi.
                    vPartypeschamacomptable.TYPEOPERATION = v.clsObjetEnvoi.TYPEOPERATION;
                    objetRetour.SetValue(true, vPartypeschamacomptableWSBLL.pvgMiseajour(clsDonnee, vPartypeschamacomptable, objetEnvoi), "Opération effectuée avec succès !!!");
                    // When OR_BOOLEEN comes back false for an entry, no item is added for it and
                    // the loop goes on to the next entry.
                    if (objetRetour.OR_BOOLEEN)
                    {
                        // The success item carries only the status. The TO_ fields are not copied
                        // back into it.
                        GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptableRetour = new GaldatorDTO.clsPartypeschamacomptable();
                        vPartypeschamacomptableRetour.clsResultat = new GaldatorDTO.Common.clsResultat();

                        vPartypeschamacomptableRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vPartypeschamacomptableRetour.clsResultat.SL_RESULTAT = "TRUE";
                        vPartypeschamacomptableRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        //renvoi l'objet libellé
                        vValeurRetour.Add(vPartypeschamacomptableRetour);
                    }

                }

            }
            catch (SqlException ex)
            {
                // Setting OR_BOOLEEN to false here fixes the argument passed in finally, whatever
                // earlier entries returned.
                objetRetour.OR_BOOLEEN = false;
                // Clearing first puts the error item at index 0, so the caller receives it instead
                // of an earlier entry's success item.
                vValeurRetour.Clear();
                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                vPartypeschamacomptable.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vPartypeschamacomptable);
            }
            catch (Exception ex)
            {
                objetRetour.OR_BOOLEEN = false;
                vValeurRetour.Clear();
                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                vPartypeschamacomptable.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vPartypeschamacomptable);
            }
            finally
            {
                // The argument is true when the last OR_BOOLEEN is false, as after any exception.
                // This covers every entry written in this call.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            // Returns null when no item was added, for example on an empty input list or when
            // every entry's OR_BOOLEEN came back false. Otherwise it returns the first item only.
            return vValeurRetour.Count > 0 ? vValeurRetour[0] : null;

        }

        /// <summary>
        /// Lists accounting-scheme types through pvgChargerDansDataSet, one load per entry, with
        /// all results in one flat list. It follows the same pattern as pvgListeModeReglement, with
        /// the TO_ columns in place of the MR_ ones.
        /// </summary>
        public List<GaldatorDTO.clsPartypeschamacomptable> pvgListeTypeSchemaComptable(List<GaldatorDTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();


            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<GaldatorDTO.clsPartypeschamacomptable> vValeurRetour = new List<GaldatorDTO.clsPartypeschamacomptable>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Only clsObjetEnvoi and TYPEOPERATION are checked. OE_PARAM is forwarded even when
            // empty.
            foreach (GaldatorDTO.Common.clsObjetEnvoiListe v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vValeurRetour.Add(vPartypeschamacomptable);
                    return vValeurRetour;
                }

                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vValeurRetour.Add(vPartypeschamacomptable);
                    return vValeurRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (GaldatorDTO.Common.clsObjetEnvoiListe v in Objets)
                {
                    objetEnvoi = new clsObjetEnvoi();
                    GaldatorWSBLL.clsPartypeschamacomptableWSBLL vPartypeschamacomptableWSBLL = new GaldatorWSBLL.clsPartypeschamacomptableWSBLL();
                    objetEnvoi.OE_PARAM = v.OE_PARAM;
                    // The result is read the same way as in the payment-mode list: the first
                    // table, and the OR_BOOLEEN left by SetValue.
                    objetRetour.SetValue(true, vPartypeschamacomptableWSBLL.pvgChargerDansDataSet(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    if (objetRetour.OR_BOOLEEN)
                    {
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                                #region Champs Table
                                // All four TO_ columns must be in the first table; a missing one
                                // throws and the Exception catch reports it.
                                vPartypeschamacomptable.TO_CODETYPESCHEMACOMPTABLE = row["TO_CODETYPESCHEMACOMPTABLE"].ToString();
                                vPartypeschamacomptable.TO_LIBELLETYPEOPERATION = row["TO_LIBELLETYPEOPERATION"].ToString();
                                vPartypeschamacomptable.TO_ABREVIATION = row["TO_ABREVIATION"].ToString();
                                vPartypeschamacomptable.TO_ACTIF = row["TO_ACTIF"].ToString();
                                #endregion Champs Table

                                #region resultat 
                                vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "TRUE";
                                vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                #endregion resultat

                                //renvoi l'objet libellé
                                vValeurRetour.Add(vPartypeschamacomptable);
                            }

                        }
                        else
                        {
                            // One GNE0280 item stands for an entry whose table has no rows.
                            GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                            vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                            vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                            vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vValeurRetour.Add(vPartypeschamacomptable);

                        }
                    }
                    else
                    {
                        GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                        vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                        vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                        vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vValeurRetour.Add(vPartypeschamacomptable);

                    }
                }
            }
            catch (SqlException ex)
            {
                // Unlike pvgMajTypeSchemaComptable, this catch neither clears the list nor changes
                // OR_BOOLEEN.
                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                vPartypeschamacomptable.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vPartypeschamacomptable);
            }
            catch (Exception ex)
            {
                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                vPartypeschamacomptable.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vPartypeschamacomptable);
            }
            finally
            {
                // The argument depends only on the last OR_BOOLEEN value, as in the other list
                // methods.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            // The caller must check each item's clsResultat, since one list can mix SUCCESS,
            // GNE0280 and error items.
            return vValeurRetour;

        }

        /// <summary>
        /// Combo variant: it loads through pvgChargerDansDataSetPourCombo and fills only the code
        /// and the TO_LIBELLETYPEOPERATION label on each item.
        /// </summary>
        public List<GaldatorDTO.clsPartypeschamacomptable> pvgListeTypeSchemaComptableCombo(List<GaldatorDTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();

            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<GaldatorDTO.clsPartypeschamacomptable> vValeurRetour = new List<GaldatorDTO.clsPartypeschamacomptable>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The same pre-transaction validation as the full list, with the same single-item
            // early return.
            foreach (GaldatorDTO.Common.clsObjetEnvoiListe v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vValeurRetour.Add(vPartypeschamacomptable);
                    return vValeurRetour;
                }

                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                    vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                    vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                    vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vValeurRetour.Add(vPartypeschamacomptable);
                    return vValeurRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (GaldatorDTO.Common.clsObjetEnvoiListe v in Objets)
                {
                    objetEnvoi = new clsObjetEnvoi();
                    GaldatorWSBLL.clsPartypeschamacomptableWSBLL vPartypeschamacomptableWSBLL = new GaldatorWSBLL.clsPartypeschamacomptableWSBLL();
                    objetEnvoi.OE_PARAM = v.OE_PARAM;
                    // This loader only needs to return the two columns read below.
                    objetRetour.SetValue(true, vPartypeschamacomptableWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    if (objetRetour.OR_BOOLEEN)
                    {
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                                #region Champs Table
                                // TO_ABREVIATION and TO_ACTIF stay at the DTO's defaults in combo
                                // items.
                                vPartypeschamacomptable.TO_CODETYPESCHEMACOMPTABLE = row["TO_CODETYPESCHEMACOMPTABLE"].ToString();
                                vPartypeschamacomptable.TO_LIBELLETYPEOPERATION = row["TO_LIBELLETYPEOPERATION"].ToString();
                                #endregion Champs Table

                                #region resultat 
                                vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "TRUE";
                                vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                #endregion resultat

                                //renvoi l'objet libellé
                                vValeurRetour.Add(vPartypeschamacomptable);
                            }

                        }
                        else
                        {
                            // The empty-table case still yields one GNE0280 item for this entry.
                            GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                            vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                            vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                            vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vValeurRetour.Add(vPartypeschamacomptable);

                        }
                    }
                    else
                    {
                        GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                        vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                        vPartypeschamacomptable.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                        vPartypeschamacomptable.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vValeurRetour.Add(vPartypeschamacomptable);

                    }
                }
            }
            catch (SqlException ex)
            {
                // The error item has SL_RESULTAT "FALSE" and the exception message but no code,
                // and it follows any items already added.
                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                vPartypeschamacomptable.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vPartypeschamacomptable);
            }
            catch (Exception ex)
            {
                GaldatorDTO.clsPartypeschamacomptable vPartypeschamacomptable = new GaldatorDTO.clsPartypeschamacomptable();
                vPartypeschamacomptable.clsResultat = new GaldatorDTO.Common.clsResultat();
                vPartypeschamacomptable.clsResultat.SL_RESULTAT = "FALSE";
                vPartypeschamacomptable.clsResultat.SL_MESSAGE = ex.Message;
                vValeurRetour.Add(vPartypeschamacomptable);
            }
            finally
            {
                // The transaction ends here on every path that got past validation, including
                // after an exception.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            // Items appear in input order, and each entry's rows keep the order of the first
            // table.
            return vValeurRetour;

        }
        #endregion "GALDATOR.PARTYPESCHAMACOMPTABLE"

    }
}
