/*
 * Exposes three service operations on lots. Each one copies request DTOs into business objects,
 * calls a clsLotWSBLL method inside one transaction on clsDonnee, and turns the outcome into
 * clsLot entries that carry a clsResultat. Every operation first loads two app settings into
 * clsDonnee and switches the current thread to fr-FR. It then checks all request items before any
 * database work, so one invalid item stops the whole call with a GNE0001 entry. pvgMajLot and
 * pvgGenererLot send each item in turn and return a single clsLot, while pvgListeLot runs one
 * query per parameter set and returns every row it maps.
 */
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WSBLL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using WEB.WSTOOLS;
using clsDate = WEB.WSTOOLS.clsDate;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// **************************************************************************
        ///     Nom       : pvgMajLot
        ///     Objet     : GnLot
        ///     Tâche     :
        ///     Résultat  : 
        ///     Paramètre : 
        /// **************************************************************************
        /// </summary>
        public clsLot pvgMajLot(List<clsLot> Objets)
        {
            // loc_clsObjetRetour is reused for every lot in the loop below: each SetValue call
            // overwrites it, and its OR_BOOLEEN flag at the end decides the argument passed to
            // pvgTerminerTransaction.
            Galdator.BOJ.clsObjetRetour loc_clsObjetRetour = new Galdator.BOJ.clsObjetRetour();
            Galdator.BOJ.clsObjetEnvoi loc_clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();

            loc_clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loc_clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // These values are written onto clsDonnee before validation runs, so even a request
            // rejected below has already updated them.
            clsDonnee.vogCleCryptage = loc_clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loc_clsObjetEnvoi.OE_X;

            //Fin
            List<clsLot> clsL = new List<clsLot>();

            //Gestion du problème coté thread dans le service
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            // fr-FR governs the Double.Parse and DateTime.Parse calls further down, so dates are
            // read day first. The culture is not restored before returning, so the thread keeps
            // fr-FR afterwards.
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            ///Vérifie les données obligatoires
            foreach (clsLot Objet in Objets)
            {
                // Validation covers every lot before the transaction starts, so one bad lot
                // anywhere in the list blocks all writes. The first failing check wins and its
                // single entry is returned. Objets must not be null, since this loop runs outside
                // the try.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                // TYPEOPERATION only has to be non-empty here. The checks below key on "0", "1"
                // and "2", so any other value skips them all and reaches pvgMiseajour with
                // whatever fields it carries.
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                // LT_CODELOT is required for types "1" and "2" but not "0", while the field checks
                // that follow apply to "0" and "1" only. Type "0" therefore needs every field but
                // the code, "1" needs all of them, and "2" needs only the code.
                if (string.IsNullOrEmpty(Objet.LT_CODELOT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_CODELOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.TL_CODETYPELOT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TL_CODETYPELOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.IL_CODEILOT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_CODEILOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.AC_CODEACTEUR) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_CODEACTEUR";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.LT_PRIXACHATLOT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_PRIXACHATLOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.LT_PRIXVENTELOT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_PRIXVENTELOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.LT_SUPERFICIELOT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_SUPERFICIELOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.LT_DATESAISIE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_DATESAISIE";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.LT_NUMEROLOT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_NUMEROLOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.LT_LONGITUDE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_LONGITUDE";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.LT_LATITUDE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_LATITUDE";
                    clsL.Add(clsLot);
                    return clsL[0];
                }
            }

            try
            {
                // Because the transaction starts inside the try, a throw from
                // pvgDemarrerTransaction itself still produces an error entry and still reaches
                // pvgTerminerTransaction in finally.
                clsDonnee.pvgDemarrerTransaction();
                //Début traitement
                foreach (clsLot Objet in Objets)
                {
                    // A fresh clsObjetEnvoi is created for each lot, so the OE_D and OE_X values
                    // set at the top are not in the instance handed to pvgMiseajour; they remain
                    // only on clsDonnee.
                    loc_clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();
                    clsLotWSBLL loc_clsLotWSBLL = new clsLotWSBLL();
                    Galdator.BOJ.clsLot clsEnvoiWCF = new Galdator.BOJ.clsLot();
                    clsEnvoiWCF.LT_CODELOT = Objet.LT_CODELOT;
                    clsEnvoiWCF.TL_CODETYPELOT = Objet.TL_CODETYPELOT;
                    clsEnvoiWCF.IL_CODEILOT = Objet.IL_CODEILOT;
                    clsEnvoiWCF.AC_CODEACTEUR = Objet.AC_CODEACTEUR;
                    clsEnvoiWCF.LT_NUMEROLOT = Objet.LT_NUMEROLOT;
                    clsEnvoiWCF.LT_LONGITUDE = Objet.LT_LONGITUDE;
                    clsEnvoiWCF.LT_LATITUDE = Objet.LT_LATITUDE;
                    clsEnvoiWCF.LT_SUPERFICIELOT = Objet.LT_SUPERFICIELOT;
                    // Both prices and the date are not checked above for type "2": an empty one
                    // stands as 0 or DateTime.MinValue, since a delete needs only LT_CODELOT. An
                    // unparsable value throws a FormatException, and the general catch below turns
                    // it into a FALSE result. Under fr-FR a comma is the decimal separator:
                    // "1250,50" gives 1250.5.
                    clsEnvoiWCF.LT_PRIXACHATLOT = string.IsNullOrEmpty(Objet.LT_PRIXACHATLOT) ? 0 : Double.Parse(Objet.LT_PRIXACHATLOT);
                    clsEnvoiWCF.LT_PRIXVENTELOT = string.IsNullOrEmpty(Objet.LT_PRIXVENTELOT) ? 0 : Double.Parse(Objet.LT_PRIXVENTELOT);
                    clsEnvoiWCF.LT_DATESAISIE = string.IsNullOrEmpty(Objet.LT_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(Objet.LT_DATESAISIE);
                    // TYPEOPERATION is copied from the request's clsObjetEnvoi onto the business
                    // object, which is how pvgMiseajour receives the operation type that the
                    // checks above keyed on.
                    clsEnvoiWCF.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;
                    // The first argument to SetValue is the constant true, and the result of
                    // pvgMiseajour is passed as the second. An exception from pvgMiseajour skips
                    // the remaining lots and goes straight to the catches.
                    loc_clsObjetRetour.SetValue(true, loc_clsLotWSBLL.pvgMiseajour(clsDonnee, clsEnvoiWCF, loc_clsObjetEnvoi),
                        "Opération effectuée avec succès !!!");

                    // Each successful lot adds its own SUCCESS entry. With three lots the list
                    // holds three identical entries, and the caller still sees only the first.
                    if (loc_clsObjetRetour.OR_BOOLEEN)
                    {
                        clsLot clsLot = new clsLot();
                        clsLot.clsResultat = new clsResultat();
                        clsLot.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsLot.clsResultat.SL_RESULTAT = "TRUE";
                        clsLot.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsL.Add(clsLot);
                    }
                }

                //Fin traitement
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction, the opposite of the normal path. The transaction holding
                // the lots already sent in this call is therefore closed that way too.
                loc_clsObjetRetour.OR_BOOLEEN = false;
                // The error entry leaves SL_CODEMESSAGE unset, unlike validation errors, which
                // carry GNE0001.
                clsL.Clear();
                clsLot clsLot = new clsLot();
                clsLot.clsResultat = new clsResultat();
                clsLot.clsResultat.SL_RESULTAT = "FALSE";
                clsLot.clsResultat.SL_MESSAGE = ex.Message;
                clsL.Add(clsLot);
            }
            catch (Exception ex)
            {
                // Non-SQL exceptions get the same handling and an entry of the same shape, so a
                // caller cannot tell them apart from SQL errors by SL_CODEMESSAGE, only by the
                // message text.
                loc_clsObjetRetour.OR_BOOLEEN = false;
                clsL.Clear();
                clsLot clsLot = new clsLot();
                clsLot.clsResultat = new clsResultat();
                clsLot.clsResultat.SL_RESULTAT = "FALSE";
                clsLot.clsResultat.SL_MESSAGE = ex.Message;
                clsL.Add(clsLot);
            }
            finally
            {
                // The argument is true exactly when OR_BOOLEEN is false. Since this runs in
                // finally, it is reached after success, after either catch, and after a failed
                // start of the transaction.
                clsDonnee.pvgTerminerTransaction(!loc_clsObjetRetour.OR_BOOLEEN);
            }

            // Only the first entry is returned, even when several lots were processed. If an
            // exception follows earlier successes, the catch blocks have cleared those entries,
            // so the caller sees the error message. An empty list of lots gets null.
            return clsL.Count > 0 ? clsL[0] : null;
        }

        /// <summary>
        /// **************************************************************************
        ///     Nom       : pvgGenererLot
        ///     Objet     : GnLot
        ///     Tâche     :
        ///     Résultat  : 
        ///     Paramètre : 
        /// **************************************************************************
        /// </summary>
        public clsLot pvgGenererLot(List<clsLot> Objets)
        {
            // The setup matches pvgMajLot: a return object reused across the loop, the two
            // settings copied onto clsDonnee, and the fr-FR culture on the thread.
            Galdator.BOJ.clsObjetRetour loc_clsObjetRetour = new Galdator.BOJ.clsObjetRetour();
            Galdator.BOJ.clsObjetEnvoi loc_clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();

            loc_clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loc_clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loc_clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loc_clsObjetEnvoi.OE_X;

            //Fin
            List<clsLot> clsL = new List<clsLot>();

            //Gestion du problème coté thread dans le service
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            ///Vérifie les données obligatoires
            foreach (clsLot Objet in Objets)
            {
                // As in pvgMajLot, every item is checked before the transaction starts, and the
                // first failure comes back alone as a GNE0001 entry.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                // Unlike pvgMajLot, these checks do not depend on TYPEOPERATION. AN_CODEANTENNE,
                // SI_CODESITE, IL_CODEILOT, TL_CODETYPELOT, AC_CODEACTEUR and LT_DATESAISIE are
                // required for every value.
                if (string.IsNullOrEmpty(Objet.AN_CODEANTENNE))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    clsL.Add(clsLot);
                    return clsL[0];
                }


                if (string.IsNullOrEmpty(Objet.SI_CODESITE))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_CODESITE";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.IL_CODEILOT))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! IL_CODEILOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.TL_CODETYPELOT))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TL_CODETYPELOT";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                if (string.IsNullOrEmpty(Objet.AC_CODEACTEUR))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_CODEACTEUR";
                    clsL.Add(clsLot);
                    return clsL[0];
                }

                // LT_DATESAISIE must be present because it is parsed below with no empty-string
                // fallback.
                if (string.IsNullOrEmpty(Objet.LT_DATESAISIE))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LT_DATESAISIE";
                    clsL.Add(clsLot);
                    return clsL[0];
                }
            }

            try
            {
                // The transaction is opened inside the try and closed once in finally, covering
                // every item in the list.
                clsDonnee.pvgDemarrerTransaction();
                //Début traitement
                foreach (clsLot Objet in Objets)
                {
                    // Each item gets its own clsObjetEnvoi and business object. Only six fields
                    // plus TYPEOPERATION are copied; no lot code, number, prices or coordinates
                    // are sent.
                    loc_clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();
                    clsLotWSBLL loc_clsLotWSBLL = new clsLotWSBLL();
                    Galdator.BOJ.clsLot clsEnvoiWCF = new Galdator.BOJ.clsLot();
                    clsEnvoiWCF.AN_CODEANTENNE = Objet.AN_CODEANTENNE;
                    clsEnvoiWCF.SI_CODESITE = Objet.SI_CODESITE;
                    clsEnvoiWCF.IL_CODEILOT = Objet.IL_CODEILOT;
                    clsEnvoiWCF.TL_CODETYPELOT = Objet.TL_CODETYPELOT;
                    clsEnvoiWCF.AC_CODEACTEUR = Objet.AC_CODEACTEUR;
                    // Under fr-FR a day-first string parses as day then month. Text that does not
                    // parse throws a FormatException, which the general catch turns into a FALSE
                    // entry.
                    clsEnvoiWCF.LT_DATESAISIE = DateTime.Parse(Objet.LT_DATESAISIE);
                    clsEnvoiWCF.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;
                    // The business-layer pvgGenererLot is called once per item within the shared
                    // transaction, and its result becomes the second argument of SetValue.
                    loc_clsObjetRetour.SetValue(true, loc_clsLotWSBLL.pvgGenererLot(clsDonnee, clsEnvoiWCF, loc_clsObjetEnvoi),
                        "Opération effectuée avec succès !!!");

                    // One SUCCESS entry is added per item, and only the first is returned at the
                    // end.
                    if (loc_clsObjetRetour.OR_BOOLEEN)
                    {
                        clsLot clsLot = new clsLot();
                        clsLot.clsResultat = new clsResultat();
                        clsLot.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsLot.clsResultat.SL_RESULTAT = "TRUE";
                        clsLot.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsL.Add(clsLot);
                    }
                }

                //Fin traitement
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Failure handling matches pvgMajLot: the flag is forced false and earlier SUCCESS
                // entries are discarded, so an error on any item is what the caller sees.
                loc_clsObjetRetour.OR_BOOLEEN = false;
                clsL.Clear();
                clsLot clsLot = new clsLot();
                clsLot.clsResultat = new clsResultat();
                clsLot.clsResultat.SL_RESULTAT = "FALSE";
                clsLot.clsResultat.SL_MESSAGE = ex.Message;
                clsL.Add(clsLot);
            }
            catch (Exception ex)
            {
                loc_clsObjetRetour.OR_BOOLEEN = false;
                clsL.Clear();
                clsLot clsLot = new clsLot();
                clsLot.clsResultat = new clsResultat();
                clsLot.clsResultat.SL_RESULTAT = "FALSE";
                clsLot.clsResultat.SL_MESSAGE = ex.Message;
                clsL.Add(clsLot);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!loc_clsObjetRetour.OR_BOOLEEN);
            }

            // null comes back only when no entry was added, as happens with an empty Objets list.
            return clsL.Count > 0 ? clsL[0] : null;
        }

        /// <summary>
        /// **************************************************************************
        ///     Nom       : pvgListeLot
        ///     Objet     : GnLot
        ///     Tâche     :
        ///     Résultat  : 
        ///     Paramètre : 
        /// **************************************************************************
        /// </summary>
        public List<clsLot> pvgListeLot(List<clsObjetEnvoiListe> Objets)
        {
            // The setup is the same as in the two methods above; here the return object also
            // carries the dataset read back for each parameter set.
            Galdator.BOJ.clsObjetRetour loc_clsObjetRetour = new Galdator.BOJ.clsObjetRetour();
            Galdator.BOJ.clsObjetEnvoi loc_clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();

            loc_clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loc_clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loc_clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loc_clsObjetEnvoi.OE_X;

            //Fin
            List<clsLot> clsL = new List<clsLot>();

            //Gestion du problème coté thread dans le service
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            ///Vérifie les données obligatoires
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                // Validation errors come back as a one-entry list rather than a single clsLot, so
                // callers read clsResultat from the first element in that case.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsL.Add(clsLot);
                    return clsL;
                }

                // Only the presence of TYPEOPERATION is checked; its value is not read again in
                // this method.
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsLot clsLot = new clsLot();
                    clsLot.clsResultat = new clsResultat();
                    clsLot.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsLot.clsResultat.SL_RESULTAT = "FALSE";
                    clsLot.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsL.Add(clsLot);
                    return clsL;
                }
            }

            try
            {
                // Even these reads run inside a transaction, which spans all parameter sets and is
                // closed once in finally.
                clsDonnee.pvgDemarrerTransaction();
                //Charger les données des lots
                foreach (clsObjetEnvoiListe Objet in Objets)
                {
                    loc_clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();
                    clsLotWSBLL loc_clsLotWSBLL = new clsLotWSBLL();
                    // OE_PARAM is the only request data passed to pvgChargerDansDataSet besides
                    // clsDonnee.
                    loc_clsObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    loc_clsObjetRetour.SetValue(true, loc_clsLotWSBLL.pvgChargerDansDataSet(clsDonnee, loc_clsObjetEnvoi),
                        "Opération effectuée avec succès !!!");

                    if (loc_clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of OR_DATASET is read. A dataset without tables
                        // makes this index throw, and the general catch reports the error.
                        if (loc_clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Results accumulate across parameter sets. Two rows from the first
                            // set and none from a second give three entries: two SUCCESS lots and
                            // one GNE0280 entry.
                            foreach (DataRow r in loc_clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsLot clsLot = new clsLot();
                                clsLot.clsResultat = new clsResultat();
                                // Every column goes through ToString, so a DBNull value becomes an
                                // empty string. Numeric columns are rendered under fr-FR, so
                                // 1250.5 comes out as "1250,5".
                                clsLot.LT_CODELOT = r["LT_CODELOT"].ToString();
                                clsLot.TL_CODETYPELOT = r["TL_CODETYPELOT"].ToString();
                                clsLot.IL_CODEILOT = r["IL_CODEILOT"].ToString();
                                clsLot.AC_CODEACTEUR = r["AC_CODEACTEUR"].ToString();
                                clsLot.AC_NUMEROACTEUR = r["AC_NUMEROACTEUR"].ToString();
                                clsLot.AC_NOMACTEUR = r["AC_NOMACTEUR"].ToString();
                                clsLot.AC_CONTACT = r["AC_CONTACT"].ToString();
                                clsLot.LT_NUMEROLOT = r["LT_NUMEROLOT"].ToString();
                                clsLot.LT_PRIXACHATLOT = r["LT_PRIXACHATLOT"].ToString();
                                clsLot.LT_PRIXVENTELOT = r["LT_PRIXVENTELOT"].ToString();
                                clsLot.LT_LONGITUDE = r["LT_LONGITUDE"].ToString();
                                clsLot.LT_LATITUDE = r["LT_LATITUDE"].ToString();
                                clsLot.LT_SUPERFICIELOT = r["LT_SUPERFICIELOT"].ToString();
                                // The date column text goes through
                                // clsDate.ClasseDate.pvgFormaterDate, so LT_DATESAISIE is not a
                                // plain ToString of the column as the other fields are.
                                clsLot.LT_DATESAISIE = clsDate.ClasseDate.pvgFormaterDate(r["LT_DATESAISIE"].ToString());
                                clsLot.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsLot.clsResultat.SL_RESULTAT = "TRUE";
                                clsLot.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsL.Add(clsLot);
                            }
                        }
                        else
                        {
                            // An empty table still yields one GNE0280 entry, so every parameter
                            // set adds at least one entry to the list.
                            clsLot clsLot = new clsLot();
                            clsLot.clsResultat = new clsResultat();
                            clsLot.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsLot.clsResultat.SL_RESULTAT = "FALSE";
                            clsLot.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsL.Add(clsLot);
                        }
                    }
                    else
                    {
                        // The same GNE0280 entry is used when OR_BOOLEEN is false after SetValue,
                        // so callers cannot tell this case from an empty result.
                        clsLot clsLot = new clsLot();
                        clsLot.clsResultat = new clsResultat();
                        clsLot.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsLot.clsResultat.SL_RESULTAT = "FALSE";
                        clsLot.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsL.Add(clsLot);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Unlike the two writing methods, these catches neither clear the list nor reset
                // OR_BOOLEEN. Entries mapped before the exception are kept, and the error is
                // appended as the last element.
                clsLot clsLot = new clsLot();
                clsLot.clsResultat = new clsResultat();
                clsLot.clsResultat.SL_RESULTAT = "FALSE";
                clsLot.clsResultat.SL_MESSAGE = ex.Message;
                clsL.Add(clsLot);
            }
            catch (Exception ex)
            {
                clsLot clsLot = new clsLot();
                clsLot.clsResultat = new clsResultat();
                clsLot.clsResultat.SL_RESULTAT = "FALSE";
                clsLot.clsResultat.SL_MESSAGE = ex.Message;
                clsL.Add(clsLot);
            }
            finally
            {
                // The flag comes from the last parameter set processed and decides how the
                // transaction ends.
                clsDonnee.pvgTerminerTransaction(!loc_clsObjetRetour.OR_BOOLEEN);
            }

            // The list is empty only when Objets is empty. SUCCESS and FALSE entries can be mixed
            // in it, so callers must check SL_RESULTAT on each element.
            return clsL;
        }
    }
}
