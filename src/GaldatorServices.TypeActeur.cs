/*
 * Provides three service operations on clsPartypeacteur records: one writes a batch, and two read
 * them, either with all columns or as TA_TYPEACTEUR/label pairs. Each operation first copies the
 * OE_D and OE_X settings onto the shared clsDonnee and switches the thread to the fr-FR culture.
 * It then validates every request before opening a transaction and walks the requests, calling one
 * clsPartypeacteurWSBLL method per item. Outcomes go back as clsPartypeacteur DTOs whose
 * clsResultat carries a code, a TRUE/FALSE string and a message, for errors as well as for data.
 * Every path that opens a transaction closes it in finally, passing the negation of OR_BOOLEEN.
 */
using System;
using System.Collections.Generic;
using Galdator.BOJ;
using System.Configuration;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using System.Threading;
using Galdator.DTO.Common;
using WEB.WSTOOLS.clsDate;
using Galdator.DTO;
using clsPartypeacteur = Galdator.DTO.clsPartypeacteur;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;


namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Validates every item in Objets, then writes them all inside one transaction, and returns
        /// a single result DTO rather than one per item. Validation returns the first error it
        /// finds, before any database call. The write loop converts each DTO into its Galdator.BOJ
        /// counterpart and hands it, with its TYPEOPERATION, to pvgMiseajour. Which fields are
        /// required depends on TYPEOPERATION, as checked below.
        /// </summary>
        public clsPartypeacteur pvgMajTypeActeur(List<clsPartypeacteur> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();

            // Read from application settings on every call; a missing key gives null.
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a member of this partial class, so these values carry into the
            // transaction and into the clsPartypeacteurWSBLL calls that receive it later.
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            ///initialisation
            List<clsPartypeacteur> vgaPartypeacteur = new List<clsPartypeacteur>();

            //initialisé la langue
            CultureInfo vlpCultureInfo = new CultureInfo("fr-FR");
            // DateTime.Parse of TA_DATESAISIE further down uses this culture, so the text is read
            // in French day/month/year order.
            Thread.CurrentThread.CurrentCulture = vlpCultureInfo;

            //Verification et controle de saisie
            foreach (clsPartypeacteur ObjetsPartypeacteur in Objets)
            {
                // This loop completes before the transaction starts, so one bad item rejects the
                // whole batch with no database work. A null Objets throws here, outside the try,
                // and reaches the caller as an exception.
                if (ObjetsPartypeacteur.clsObjetEnvoi == null)
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    // The list is new and still empty at this point, so index 0 is the error just
                    // added.
                    return vgaPartypeacteur[0];
                }
                // Checked after the null test because every later condition reads TYPEOPERATION.
                if (string.IsNullOrEmpty(ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur[0];
                }

                // Required fields by TYPEOPERATION: 0 needs NA_CODENATURE, TA_LIBELLETYPEACTEUR,
                // TA_DATESAISIE and TA_ACTIF; 1 needs those four plus TA_TYPEACTEUR; 2 needs only
                // TA_TYPEACTEUR; any other non-empty value passes with no field checks. For
                // example, an item with TYPEOPERATION 2 and an empty label gets through.
                if (string.IsNullOrEmpty(ObjetsPartypeacteur.TA_TYPEACTEUR) && (ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "1" || ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TA_TYPEACTEUR";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur[0];
                }

                // Same GNE0001 shape as the checks above; only the field name appended to the
                // message differs.
                if (string.IsNullOrEmpty(ObjetsPartypeacteur.NA_CODENATURE) && (ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "NA_CODENATURE";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur[0];
                }

                if (string.IsNullOrEmpty(ObjetsPartypeacteur.TA_LIBELLETYPEACTEUR) && (ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TA_LIBELLETYPEACTEUR";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur[0];
                }

                // Only emptiness is tested here; text that is not a valid date passes validation
                // and fails later in DateTime.Parse, inside the try.
                if (string.IsNullOrEmpty(ObjetsPartypeacteur.TA_DATESAISIE) && (ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TA_DATESAISIE";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur[0];
                }

                if (string.IsNullOrEmpty(ObjetsPartypeacteur.TA_ACTIF) && (ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TA_ACTIF";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur[0];
                }
            }

            // Both catch blocks and the finally block depend on OR_BOOLEEN, which the loop updates
            // on each item.
            try
            {
                //start transaction
                clsDonnee.pvgDemarrerTransaction();

                // Items are written in input order on the same transaction; an exception on any
                // one stops the loop and skips the rest.
                foreach (clsPartypeacteur ObjetsPartypeacteur in Objets)
                {
                    // A fresh envelope per item, without OE_D and OE_X; those values already
                    // reached clsDonnee above.
                    vlpObjetEnvoi = new clsObjetEnvoi();


                    //Named the class
                    clsPartypeacteurWSBLL Requetes = new clsPartypeacteurWSBLL();

                    //Instanciate
                    Galdator.BOJ.clsPartypeacteur vlp_Objs = new Galdator.BOJ.clsPartypeacteur();

                    vlp_Objs.TA_TYPEACTEUR = ObjetsPartypeacteur.TA_TYPEACTEUR;
                    vlp_Objs.NA_CODENATURE = ObjetsPartypeacteur.NA_CODENATURE;
                    // An empty value becomes DateTime.MinValue. Validation allows that only for a
                    // TYPEOPERATION other than 0 or 1, so an item with operation 2 and no date
                    // reaches the write with MinValue.
                    vlp_Objs.TA_DATESAISIE = string.IsNullOrEmpty(ObjetsPartypeacteur.TA_DATESAISIE) ? System.DateTime.MinValue : System.DateTime.Parse(ObjetsPartypeacteur.TA_DATESAISIE);
                    vlp_Objs.TA_ACTIF = ObjetsPartypeacteur.TA_ACTIF;
                    vlp_Objs.TA_LIBELLETYPEACTEUR = ObjetsPartypeacteur.TA_LIBELLETYPEACTEUR;
                    // The operation code travels on the business object itself, next to the fields
                    // it governs.
                    vlp_Objs.TYPEOPERATION = ObjetsPartypeacteur.clsObjetEnvoi.TYPEOPERATION;
                    // SetValue receives true and the pvgMiseajour result; OR_BOOLEEN, tested next,
                    // decides whether a success entry is added.
                    vlpObjetRetour.SetValue(true, Requetes.pvgMiseajour(clsDonnee, vlp_Objs, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    // One SUCCESS entry per written item, in input order, though only the first
                    // one is returned.
                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();

                        vll_Partypeacteur.clsResultat = new clsResultat();

                        vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vll_Partypeacteur.clsResultat.SL_RESULTAT = "TRUE";
                        vll_Partypeacteur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        vgaPartypeacteur.Add(vll_Partypeacteur);

                    }


                }
            }
            catch (SqlException ex)
            {
                // Setting the flag to false is what the finally block reads. Clearing the list
                // removes any success entries already added, so the error entry lands at index 0.
                vlpObjetRetour.OR_BOOLEEN = false;
                vgaPartypeacteur.Clear();

                // Exception entries carry no SL_CODEMESSAGE, unlike the GNE0001 validation
                // entries.
                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                vll_Partypeacteur.clsResultat = new clsResultat();
                vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                vll_Partypeacteur.clsResultat.SL_MESSAGE = ex.Message;
                vgaPartypeacteur.Add(vll_Partypeacteur);
            }
            catch (Exception ex)
            {
                // Same handling as the SqlException branch, which must come first because
                // SqlException derives from Exception. This branch takes everything else, such as
                // a FormatException from DateTime.Parse.
                vlpObjetRetour.OR_BOOLEEN = false;
                vgaPartypeacteur.Clear();
                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                vll_Partypeacteur.clsResultat = new clsResultat();
                vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                vll_Partypeacteur.clsResultat.SL_MESSAGE = ex.Message;
                vgaPartypeacteur.Add(vll_Partypeacteur);
            }
            finally
            {
                // The flag passed is the opposite of the last outcome stored in vlpObjetRetour. The
                // catches set it to false, so an exception on any item rolls back the whole batch.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }

            // Success entries are added in processing order, and the catches drop them before adding
            // the error entry. Index 0 is therefore the first item's success, or the error if any
            // item failed; an empty request gets null.
            return vgaPartypeacteur.Count > 0 ? vgaPartypeacteur[0] : null;
        }


        /// <summary>
        /// Runs one load per request in Objets and returns every resulting DTO in one flat list.
        /// Each request's OE_PARAM goes to pvgChargerDansDataSet. Each row of its first table
        /// becomes a SUCCESS DTO, while a failed or empty load adds one GNE0280 entry instead.
        /// Because the entries from all requests are concatenated, nothing in a DTO records which
        /// request produced it.
        /// </summary>
        public List<clsPartypeacteur> pvgListeTypeActeur(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();

            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // Same configuration step as in pvgMajTypeActeur, needed before the transaction is
            // opened on clsDonnee.
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            ///initialisation
            List<clsPartypeacteur> vgaPartypeacteur = new List<clsPartypeacteur>();

            //initialisé la langue
            CultureInfo vlpCultureInfo = new CultureInfo("fr-FR");
            // Here the culture affects the DataRow ToString calls, so a date column is turned into
            // fr-FR text before pvgFormaterDate sees it.
            Thread.CurrentThread.CurrentCulture = vlpCultureInfo;

            //Verification et controle de saisie
            foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
            {
                // Only the envelope and a non-empty TYPEOPERATION are checked. The operation value
                // is not used afterwards, and OE_PARAM is not checked at all.
                if (ObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    // Returns a one-element list holding the error; nothing has been loaded yet.
                    return vgaPartypeacteur;
                }
                if (string.IsNullOrEmpty(ObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur;
                }
            }

            try
            {
                //start transaction
                clsDonnee.pvgDemarrerTransaction();

                // Even this read opens a transaction on clsDonnee, so every load in the batch runs
                // inside it.
                foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
                {
                    // Only OE_PARAM is set on the fresh envelope; the key and user values are
                    // already on clsDonnee.
                    vlpObjetEnvoi = new clsObjetEnvoi();


                    //Named the class
                    clsPartypeacteurWSBLL Requetes = new clsPartypeacteurWSBLL();

                    vlpObjetEnvoi.OE_PARAM = ObjetEnvoiListe.OE_PARAM;
                    vlpObjetRetour.SetValue(true, Requetes.pvgChargerDansDataSet(clsDonnee, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read. A dataset with no tables throws on this index,
                        // and the exception lands in the generic catch.
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlpRow in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                                vll_Partypeacteur.clsResultat = new clsResultat();

                                // DBNull.ToString() yields an empty string, so a null column
                                // becomes an empty string rather than null.
                                vll_Partypeacteur.TA_TYPEACTEUR = vlpRow["TA_TYPEACTEUR"].ToString();
                                vll_Partypeacteur.NA_CODENATURE = vlpRow["NA_CODENATURE"].ToString();
                                vll_Partypeacteur.TA_LIBELLETYPEACTEUR = vlpRow["TA_LIBELLETYPEACTEUR"].ToString();
                                // The row value is first turned into text under fr-FR, then
                                // reshaped by ClasseDate.pvgFormaterDate.
                                vll_Partypeacteur.TA_DATESAISIE = ClasseDate.pvgFormaterDate(vlpRow["TA_DATESAISIE"].ToString());
                                vll_Partypeacteur.TA_ACTIF = vlpRow["TA_ACTIF"].ToString();
                                vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vll_Partypeacteur.clsResultat.SL_RESULTAT = "TRUE";
                                vll_Partypeacteur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";


                                vgaPartypeacteur.Add(vll_Partypeacteur);
                            }


                        }
                        else
                        {
                            // An empty result still adds one entry. With two requests, where the
                            // first finds three rows and the second none, the caller gets four
                            // entries, the last being GNE0280.
                            clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                            vll_Partypeacteur.clsResultat = new clsResultat();
                            vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                            vll_Partypeacteur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            vgaPartypeacteur.Add(vll_Partypeacteur);
                        }
                    }
                    else
                    {
                        // Same GNE0280 entry when OR_BOOLEEN is false, so a failed load and an
                        // empty one look alike to the caller.
                        clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                        vll_Partypeacteur.clsResultat = new clsResultat();
                        vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                        vll_Partypeacteur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        vgaPartypeacteur.Add(vll_Partypeacteur);
                    }
                }
            }
            catch (SqlException ex)
            {

                // Unlike pvgMajTypeActeur, the list is not cleared here. Rows gathered before the
                // exception stay, and this error entry, with no SL_CODEMESSAGE, is appended after
                // them.
                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                vll_Partypeacteur.clsResultat = new clsResultat();
                vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                vll_Partypeacteur.clsResultat.SL_MESSAGE = ex.Message;
                vgaPartypeacteur.Add(vll_Partypeacteur);
            }
            catch (Exception ex)
            {
                // Same as the SqlException branch; a column missing from the row, for instance,
                // throws from the DataRow indexer and arrives here.
                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                vll_Partypeacteur.clsResultat = new clsResultat();
                vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                vll_Partypeacteur.clsResultat.SL_MESSAGE = ex.Message;
                vgaPartypeacteur.Add(vll_Partypeacteur);
            }
            finally
            {
                // The catches here leave OR_BOOLEEN untouched, so the flag passed is whatever the
                // last completed SetValue left, or its value from construction if none ran.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }

            // Empty only when Objets is empty; otherwise each request that completes, and any
            // exception, adds at least one entry.
            return vgaPartypeacteur;
        }



        /// <summary>
        /// Same flow as pvgListeTypeActeur, but it calls pvgChargerDansDataSetPourCombo and keeps
        /// only TA_TYPEACTEUR and TA_LIBELLETYPEACTEUR per row. The other DTO fields stay at their
        /// defaults.
        /// </summary>
        public List<clsPartypeacteur> pvgListeTypeActeurCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();

            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // Must run before pvgDemarrerTransaction, which uses the clsDonnee these values are
            // stored on.
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            ///initialisation
            List<clsPartypeacteur> vgaPartypeacteur = new List<clsPartypeacteur>();

            //initialisé la langue
            CultureInfo vlpCultureInfo = new CultureInfo("fr-FR");
            // Set for consistency with the other operations; the two columns copied below are read
            // as plain text.
            Thread.CurrentThread.CurrentCulture = vlpCultureInfo;

            //Verification et controle de saisie
            foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
            {
                // Same two checks as the full listing; the first failing request returns a
                // one-element error list before any transaction.
                if (ObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur;
                }
                if (string.IsNullOrEmpty(ObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                    vll_Partypeacteur.clsResultat = new clsResultat();
                    vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                    vll_Partypeacteur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    vgaPartypeacteur.Add(vll_Partypeacteur);
                    return vgaPartypeacteur;
                }
            }

            try
            {
                //start transaction
                clsDonnee.pvgDemarrerTransaction();

                // Requests are loaded in input order, and their rows are appended one after
                // another to the same list.
                foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    //Named the class
                    clsPartypeacteurWSBLL Requetes = new clsPartypeacteurWSBLL();           

                    // OE_PARAM is the only request field handed on to the combo query.
                    vlpObjetEnvoi.OE_PARAM = ObjetEnvoiListe.OE_PARAM;
                    vlpObjetRetour.SetValue(true, Requetes.pvgChargerDansDataSetPourCombo(clsDonnee, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        // Reads only the first table; each row needs just the two columns read
                        // below, and a missing one throws into the generic catch.
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlpRow in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                                vll_Partypeacteur.clsResultat = new clsResultat();

                                vll_Partypeacteur.TA_TYPEACTEUR = vlpRow["TA_TYPEACTEUR"].ToString();
                                vll_Partypeacteur.TA_LIBELLETYPEACTEUR = vlpRow["TA_LIBELLETYPEACTEUR"].ToString();
                                vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vll_Partypeacteur.clsResultat.SL_RESULTAT = "TRUE";
                                vll_Partypeacteur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";


                                vgaPartypeacteur.Add(vll_Partypeacteur);
                            }


                        }
                        else
                        {
                            // Empty and failed loads both produce a GNE0280 entry, so every
                            // request that completes adds at least one entry.
                            clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                            vll_Partypeacteur.clsResultat = new clsResultat();
                            vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                            vll_Partypeacteur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            vgaPartypeacteur.Add(vll_Partypeacteur);
                        }
                    }
                    else
                    {
                        clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                        vll_Partypeacteur.clsResultat = new clsResultat();
                        vll_Partypeacteur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                        vll_Partypeacteur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        vgaPartypeacteur.Add(vll_Partypeacteur);
                    }
                }
            }
            catch (SqlException ex)
            {

                // Rows already added stay in the list, and the error entry goes after them.
                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                vll_Partypeacteur.clsResultat = new clsResultat();
                vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                vll_Partypeacteur.clsResultat.SL_MESSAGE = ex.Message;
                vgaPartypeacteur.Add(vll_Partypeacteur);
            }
            catch (Exception ex)
            {
                clsPartypeacteur vll_Partypeacteur = new clsPartypeacteur();
                vll_Partypeacteur.clsResultat = new clsResultat();
                vll_Partypeacteur.clsResultat.SL_RESULTAT = "FALSE";
                vll_Partypeacteur.clsResultat.SL_MESSAGE = ex.Message;
                vgaPartypeacteur.Add(vll_Partypeacteur);
            }
            finally
            {
                // As in the full listing, the catches leave OR_BOOLEEN as it was, so this flag
                // comes from the last completed SetValue.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }

            // Contains the code/label rows and any GNE0280 or exception entries, in the order they
            // were produced.
            return vgaPartypeacteur;
        }
    }


    
}
