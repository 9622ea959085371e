/*
 * Handles site records for the web service: one method sends a batch of sites to
 * clsParsiteWSBLL.pvgMiseajour, and two load sites back, either with every field or with only code
 * and label. Each method copies the OE_D and OE_X settings onto the shared clsDonnee and sets the
 * thread to French culture. It then checks the request items before any database call and returns
 * a GNE0001 entry at the first failure, without starting a transaction. Otherwise it opens a
 * transaction on clsDonnee, calls the BLL once per item and ends the transaction in a finally
 * block. Results and errors go back as clsParsite objects whose clsResultat holds a code, a
 * TRUE/FALSE flag and a message.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using clsParsite = Galdator.DTO.clsParsite;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region Point d'entrée du webservice

        /// <summary>
        /// Takes a batch of site items and answers with a single clsParsite. Every item is checked
        /// first, so one incomplete item stops the whole batch before any database call. Only then
        /// are the items passed, in list order, to pvgMiseajour inside one transaction on
        /// clsDonnee. A null list or a null item throws from the first loop, which sits outside the
        /// try, so the caller gets an exception rather than a clsResultat.
        /// </summary>
        public clsParsite pvgMajSite(System.Collections.Generic.List<clsParsite> Objets)
        {
            var OBJETRETOUR = new clsObjetRetour();
            var OBJETENVOI = new clsObjetEnvoi();

            // The two settings go onto clsDonnee, which every BLL call below receives. A missing
            // key yields null from AppSettings and is copied as null.
            OBJETENVOI.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OBJETENVOI.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OBJETENVOI.OE_D;
            clsDonnee.vogUtilisateur = OBJETENVOI.OE_X;

            System.Collections.Generic.List<clsParsite> LSTPARSITE = new System.Collections.Generic.List<clsParsite>();
            // French culture governs the DateTime.Parse and Double.Parse calls in the second loop:
            // decimals use a comma, so "12,5" reads as 12.5, and numeric dates are read day first.
            // The method does not restore the previous culture, so it stays set on the thread
            // after the call.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Checks each item in order, and the first missing value ends the call with one
            // GNE0001 entry that names that field. No transaction has been started yet, so none is
            // ended either.
            foreach (var Item in Objets)
            {
                // clsObjetEnvoi is checked first because every later condition reads its
                // TYPEOPERATION.
                if (Item.clsObjetEnvoi == null)
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                // Any non-empty TYPEOPERATION passes here. The checks below only react to "0", "1"
                // and "2", so a value such as "3" needs nothing more before it is sent to
                // pvgMiseajour.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                // SI_CODESITE is required for "1" and "2" but not for "0". For an item with
                // TYPEOPERATION "2", this is the only field check, so its other fields may be
                // empty and get the defaults set in the second loop.
                if (String.IsNullOrEmpty(Item.SI_CODESITE) && (Item.clsObjetEnvoi.TYPEOPERATION == "1" || Item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_CODESITE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                // From here to the end of the loop, every field is required for "0" and "1". The
                // order of these blocks decides which field the message names: an item that lacks
                // both ET_CODEETABLISSEMENT and SI_LATITUDE is reported for ET_CODEETABLISSEMENT.
                if (String.IsNullOrEmpty(Item.ET_CODEETABLISSEMENT) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.LO_CODELOCALITE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LO_CODELOCALITE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_LONGITUDE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_LONGITUDE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_LATITUDE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_LATITUDE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_LIBELLESITE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_LIBELLESITE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                // The date is only checked for presence here. A value that does not parse under
                // fr-FR passes this check and fails later in DateTime.Parse, inside the try.
                if (String.IsNullOrEmpty(Item.SI_DATESAISIE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_DATESAISIE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_ACTIF) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_ACTIF";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_DATECLOTURE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_DATECLOTURE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                // Like the dates, the four numeric fields from here to SI_NOMBRETOTALLOT are only
                // checked for presence. Their format is tested by Double.Parse in the second loop.
                if (String.IsNullOrEmpty(Item.SI_SUPERFICIE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_SUPERFICIE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_PLAGEILOTDEBUT) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_PLAGEILOTDEBUT";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_PLAGEILOTFIN) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_PLAGEILOTFIN";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_NOMBRETOTALLOT) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_NOMBRETOTALLOT";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_NUMEROARRETE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_NUMEROARRETE";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_AFFECTATION) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_AFFECTATION";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
                if (String.IsNullOrEmpty(Item.SI_NUMEROTF) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_NUMEROTF";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE[0];
                }
            }
            // Sends all items through one transaction opened on clsDonnee, and the finally block
            // ends it according to OR_BOOLEEN.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Item in Objets)
                {
                    // A fresh clsObjetEnvoi is passed to pvgMiseajour for each item. It is not
                    // given the OE_D and OE_X values read at the top, which reach the BLL only
                    // through clsDonnee.
                    OBJETENVOI = new clsObjetEnvoi();
                    var clsBLL = new clsParsiteWSBLL();
                    var clsParsiteBOJ = new Galdator.BOJ.clsParsite();


                    // String fields of the request item are copied as they are onto the business
                    // object; the date and number fields are converted below.
                    clsParsiteBOJ.SI_CODESITE = Item.SI_CODESITE;
                    clsParsiteBOJ.ET_CODEETABLISSEMENT = Item.ET_CODEETABLISSEMENT;
                    clsParsiteBOJ.LO_CODELOCALITE = Item.LO_CODELOCALITE;
                    clsParsiteBOJ.SI_LONGITUDE = Item.SI_LONGITUDE;
                    clsParsiteBOJ.SI_LATITUDE = Item.SI_LATITUDE;
                    clsParsiteBOJ.SI_LIBELLESITE = Item.SI_LIBELLESITE;
                    // An empty date becomes DateTime.MinValue. Only items outside TYPEOPERATION
                    // "0" and "1" can arrive here empty, since validation requires the date for
                    // those two. A non-empty value that does not parse throws FormatException,
                    // which the generic catch handles.
                    clsParsiteBOJ.SI_DATESAISIE = string.IsNullOrEmpty(Item.SI_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(Item.SI_DATESAISIE);
                    clsParsiteBOJ.SI_ACTIF = Item.SI_ACTIF;
                    clsParsiteBOJ.SI_DATECLOTURE = string.IsNullOrEmpty(Item.SI_DATECLOTURE) ? DateTime.MinValue : DateTime.Parse(Item.SI_DATECLOTURE);
                    // Empty numeric text becomes 0; otherwise Double.Parse reads it under fr-FR,
                    // so "250,75" gives 250.75. A failed parse throws, the catch clears the list,
                    // and the whole batch gets one error entry.
                    clsParsiteBOJ.SI_SUPERFICIE = string.IsNullOrEmpty(Item.SI_SUPERFICIE) ? 0 : Double.Parse(Item.SI_SUPERFICIE);
                    clsParsiteBOJ.SI_PLAGEILOTDEBUT = string.IsNullOrEmpty(Item.SI_PLAGEILOTDEBUT) ? 0 : Double.Parse(Item.SI_PLAGEILOTDEBUT);
                    clsParsiteBOJ.SI_PLAGEILOTFIN = string.IsNullOrEmpty(Item.SI_PLAGEILOTFIN) ? 0 : Double.Parse(Item.SI_PLAGEILOTFIN);
                    clsParsiteBOJ.SI_NOMBRETOTALLOT = string.IsNullOrEmpty(Item.SI_NOMBRETOTALLOT) ? 0 : Double.Parse(Item.SI_NOMBRETOTALLOT);
                    clsParsiteBOJ.SI_NUMEROARRETE = Item.SI_NUMEROARRETE;
                    clsParsiteBOJ.SI_AFFECTATION = Item.SI_AFFECTATION;
                    clsParsiteBOJ.SI_NUMEROTF = Item.SI_NUMEROTF;

                    // TYPEOPERATION travels with the object, so pvgMiseajour receives the same
                    // code that validation checked.
                    clsParsiteBOJ.TYPEOPERATION = Item.clsObjetEnvoi.TYPEOPERATION;

                    // SetValue sets OR_BOOLEEN to true and puts pvgMiseajour's result in OR_STRING.
                    // OR_BOOLEEN then decides both whether a success entry is added and how the
                    // transaction is ended.
                    OBJETRETOUR.SetValue(true, clsBLL.pvgMiseajour(clsDonnee, clsParsiteBOJ, OBJETENVOI), "Opération effectuée avec succès !!!");

                    // One success entry is added per item, so a three-item batch builds three
                    // entries, all identical.
                    if (OBJETRETOUR.OR_BOOLEEN)
                    {
                        var clsReponse = new clsParsite();
                        clsReponse.clsResultat = new clsResultat();
                        clsReponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsReponse.clsResultat.SL_RESULTAT = "TRUE";
                        clsReponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        LSTPARSITE.Add(clsReponse);
                    }

                }
            }
            catch (SqlException ex)
            {
                // A failure on any item, even after earlier items have already gone through
                // pvgMiseajour, drops every success entry and leaves one error that carries the
                // exception message. OR_BOOLEEN is set false so that the finally block passes true
                // to pvgTerminerTransaction. SL_CODEMESSAGE is left unset on this entry.
                OBJETRETOUR.OR_BOOLEEN = false;
                LSTPARSITE.Clear();
                var clsReponse = new clsParsite();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = ex.Message;
                LSTPARSITE.Add(clsReponse);
            }
            catch (Exception ex)
            {
                // Any other exception, including FormatException from the date and number parsing,
                // is handled the same way as a SqlException.
                OBJETRETOUR.OR_BOOLEEN = false;
                LSTPARSITE.Clear();
                var clsReponse = new clsParsite();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = ex.Message;
                LSTPARSITE.Add(clsReponse);
            }
            finally
            {
                // Runs on success and failure alike, with the negation of OR_BOOLEEN as argument.
                // A batch that threw passes true; a non-empty batch whose items all completed
                // passes false.
                clsDonnee.pvgTerminerTransaction(!OBJETRETOUR.OR_BOOLEEN);
            }

            // The caller gets entry 0. A catch block clears the entries of the rolled-back items,
            // so an error is the one returned; an empty request list adds none and gets null.
            return LSTPARSITE.Count > 0 ? LSTPARSITE[0] : null;
        }
        
        /// <summary>
        /// Loads site rows for each request item and returns them as one flat list of clsParsite,
        /// each row marked SUCCESS. Results are appended in item order. With two items, where the
        /// first query returns three rows and the second none, the list holds four entries and the
        /// last is GNE0280. Unlike pvgMajSite, an error does not clear earlier entries; it is
        /// appended after them.
        /// </summary>
        public System.Collections.Generic.List<clsParsite> pvgListeSite(System.Collections.Generic.List<clsObjetEnvoiListe> Objets)
        {
            var OBJETRETOUR = new clsObjetRetour();
            var OBJETENVOI = new clsObjetEnvoi();

            // Copies the same configuration onto clsDonnee as in pvgMajSite, before validation.
            OBJETENVOI.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OBJETENVOI.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OBJETENVOI.OE_D;
            clsDonnee.vogUtilisateur = OBJETENVOI.OE_X;

            var LSTPARSITE = new System.Collections.Generic.List<clsParsite>();
            // Under fr-FR, Double.ToString writes a comma as the decimal separator, so the numbers
            // returned below use commas.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation only requires clsObjetEnvoi and a non-empty TYPEOPERATION, and the
            // TYPEOPERATION value is not read again in this method. On failure, the returned list
            // holds only that error.
            foreach (var Item in Objets)
            {
                if (Item.clsObjetEnvoi == null)
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE;
                }
            }
            
            try
            {
                // Reading also runs inside a transaction on clsDonnee, which the finally block
                // ends.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Item in Objets)
                {
                    OBJETENVOI = new clsObjetEnvoi();
                    var clsBLL = new clsParsiteWSBLL();

                    // OE_PARAM from the request item is the only input handed to the query, and it
                    // is passed through as received.
                    OBJETENVOI.OE_PARAM = Item.OE_PARAM;
                                        
                    // The dataset from pvgChargerDansDataSet goes into the return object, and its
                    // rows are read from OR_DATASET just below.
                    OBJETRETOUR.SetValue(true, clsBLL.pvgChargerDansDataSet(clsDonnee, OBJETENVOI), "Opération effectuée avec succès !!!");

                    if (OBJETRETOUR.OR_BOOLEEN)
                    {
                        // Tables[0] must exist. A DataSet with no table makes this index throw,
                        // and the generic catch turns that into an error entry.
                        if (OBJETRETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtr in OBJETRETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                var clsReponse = new clsParsite();
                                clsReponse.clsResultat = new clsResultat();

                                // Each column is read by name. A column absent from the result
                                // makes the DataRow indexer throw ArgumentException, which ends
                                // the loop through the catch and keeps the rows added so far.
                                clsReponse.SI_CODESITE = dtr["SI_CODESITE"].ToString();
                                clsReponse.ET_CODEETABLISSEMENT = dtr["ET_CODEETABLISSEMENT"].ToString();
                                clsReponse.LO_CODELOCALITE = dtr["LO_CODELOCALITE"].ToString();
                                clsReponse.SI_LONGITUDE = dtr["SI_LONGITUDE"].ToString();
                                clsReponse.SI_LATITUDE = dtr["SI_LATITUDE"].ToString();
                                clsReponse.SI_LIBELLESITE = dtr["SI_LIBELLESITE"].ToString();
                                // Date columns go to pvgFormaterDate as text, so the returned
                                // value is whatever that helper makes of the column's ToString
                                // form.
                                clsReponse.SI_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dtr["SI_DATESAISIE"].ToString());
                                clsReponse.SI_ACTIF = dtr["SI_ACTIF"].ToString();
                                clsReponse.SI_DATECLOTURE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dtr["SI_DATECLOTURE"].ToString());
                                // The number is parsed and printed again under fr-FR, which drops
                                // trailing zeros: a column whose text is "12,50" comes back as
                                // "12,5". A DBNull gives an empty string, so Double.Parse throws
                                // FormatException and the call ends with an error entry after any
                                // rows already added.
                                clsReponse.SI_SUPERFICIE = Double.Parse(dtr["SI_SUPERFICIE"].ToString()).ToString();
                                clsReponse.SI_PLAGEILOTDEBUT = Double.Parse(dtr["SI_PLAGEILOTDEBUT"].ToString()).ToString();
                                clsReponse.SI_PLAGEILOTFIN = Double.Parse(dtr["SI_PLAGEILOTFIN"].ToString()).ToString();
                                clsReponse.SI_NOMBRETOTALLOT = Double.Parse(dtr["SI_NOMBRETOTALLOT"].ToString()).ToString();
                                // These columns are read back here, but pvgMajSite never copies
                                // them onto the business object it sends.
                                clsReponse.LO_LIBELLELOCALITE = dtr["LO_LIBELLELOCALITE"].ToString();
                                clsReponse.AC_NOMACTEUR = dtr["AC_NOMACTEUR"].ToString();
                                clsReponse.AC_CONTACT = dtr["AC_CONTACT"].ToString();
                                clsReponse.AC_EMAIL = dtr["AC_EMAIL"].ToString();
                                clsReponse.AC_ADRESSEGEOGRAPHIQUEACTEUR = dtr["AC_ADRESSEGEOGRAPHIQUEACTEUR"].ToString();
                                clsReponse.SI_NUMEROARRETE = dtr["SI_NUMEROARRETE"].ToString();
                                clsReponse.SI_AFFECTATION = dtr["SI_AFFECTATION"].ToString();
                                clsReponse.SI_NUMEROTF = dtr["SI_NUMEROTF"].ToString();
                                
                                clsReponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsReponse.clsResultat.SL_RESULTAT = "TRUE";
                                clsReponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                LSTPARSITE.Add(clsReponse);
                            }
                        }
                        else
                        {
                            // A query with no rows still yields an entry, GNE0280, so the caller
                            // can tell it apart from an empty request list, which returns an empty
                            // list.
                            var clsReponse = new clsParsite();
                            clsReponse.clsResultat = new clsResultat();
                            clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                            clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            LSTPARSITE.Add(clsReponse);
                        }
                    }
                    else
                    {
                        var clsReponse = new clsParsite();
                        clsReponse.clsResultat = new clsResultat();
                        clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                        clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        LSTPARSITE.Add(clsReponse);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error entry is appended without clearing the list, so rows loaded for
                // earlier items, or earlier rows of the same item, stay ahead of it and the error
                // is not always at index 0.
                var clsReponse = new clsParsite();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = ex.Message;
                LSTPARSITE.Add(clsReponse);
            }
            catch (Exception ex)
            {
                // Other exceptions, such as the parse and indexing failures above, are reported
                // the same way as a SqlException.
                var clsReponse = new clsParsite();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = ex.Message;
                LSTPARSITE.Add(clsReponse);
            }
            finally
            {
                // Ends the transaction on every path, with the negation of OR_BOOLEEN as it stands
                // at this point.
                clsDonnee.pvgTerminerTransaction(!OBJETRETOUR.OR_BOOLEEN);
            }

            // The list may mix SUCCESS rows, GNE0280 entries and one error entry at the end.
            return LSTPARSITE;
        }

        /// <summary>
        /// Follows the same flow as pvgListeSite but calls pvgChargerDansDataSetPourCombo and fills
        /// only SI_CODESITE and SI_LIBELLESITE on each entry, leaving the other clsParsite fields
        /// unset. An empty query adds a GNE0280 entry, and errors are appended after loaded rows,
        /// as in pvgListeSite.
        /// </summary>
        public System.Collections.Generic.List<clsParsite> pvgListeSiteCombo(System.Collections.Generic.List<clsObjetEnvoiListe> Objets)
        {
            var OBJETRETOUR = new clsObjetRetour();
            var OBJETENVOI = new clsObjetEnvoi();

            OBJETENVOI.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OBJETENVOI.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OBJETENVOI.OE_D;
            clsDonnee.vogUtilisateur = OBJETENVOI.OE_X;

            var LSTPARSITE = new System.Collections.Generic.List<clsParsite>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Checks only clsObjetEnvoi and TYPEOPERATION, and returns a one-entry error list at
            // the first failure.
            foreach (var Item in Objets)
            {
                if (Item.clsObjetEnvoi == null)
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsReponse = new clsParsite();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    LSTPARSITE.Add(clsReponse);
                    return LSTPARSITE;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Item in Objets)
                {
                    OBJETENVOI = new clsObjetEnvoi();
                    var clsBLL = new clsParsiteWSBLL();

                    // OE_PARAM is passed through as received, with one query per request item.
                    OBJETENVOI.OE_PARAM = Item.OE_PARAM;

                    OBJETRETOUR.SetValue(true, clsBLL.pvgChargerDansDataSetPourCombo(clsDonnee, OBJETENVOI), "Opération effectuée avec succès !!!");

                    if (OBJETRETOUR.OR_BOOLEEN)
                    {
                        // As in pvgListeSite, Tables[0] must exist or the index throws into the
                        // catch.
                        if (OBJETRETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtr in OBJETRETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                var clsReponse = new clsParsite();
                                clsReponse.clsResultat = new clsResultat();

                                // Only these two columns are read, so none of the number or date
                                // parsing that can fail in pvgListeSite happens here.
                                clsReponse.SI_CODESITE = dtr["SI_CODESITE"].ToString();
                                clsReponse.SI_LIBELLESITE = dtr["SI_LIBELLESITE"].ToString();

                                clsReponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsReponse.clsResultat.SL_RESULTAT = "TRUE";
                                clsReponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                LSTPARSITE.Add(clsReponse);
                            }
                        }
                        else
                        {
                            // An empty result adds one GNE0280 entry for this request item, and
                            // the loop continues with the next item.
                            var clsReponse = new clsParsite();
                            clsReponse.clsResultat = new clsResultat();
                            clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                            clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            LSTPARSITE.Add(clsReponse);
                        }
                    }
                    else
                    {
                        var clsReponse = new clsParsite();
                        clsReponse.clsResultat = new clsResultat();
                        clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                        clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        LSTPARSITE.Add(clsReponse);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after any rows already loaded; the list is not cleared.
                var clsReponse = new clsParsite();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = ex.Message;
                LSTPARSITE.Add(clsReponse);
            }
            catch (Exception ex)
            {
                var clsReponse = new clsParsite();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = ex.Message;
                LSTPARSITE.Add(clsReponse);
            }
            finally
            {
                // Ends the transaction on every path, as in the other two methods.
                clsDonnee.pvgTerminerTransaction(!OBJETRETOUR.OR_BOOLEEN);
            }

            // An empty request list reaches this point with no entries and returns an empty list.
            return LSTPARSITE;
        }
        #endregion
    }
}
