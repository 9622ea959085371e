/*
 * Serves three invoicing operations: a per-site billing situation lookup, a listing of billings,
 * and the posting of payment detail lines against billings. Each method copies the OE_D and OE_X
 * app settings into clsDonnee and switches the thread culture to fr-FR. It then checks every input
 * item before any data work, opens one transaction on clsDonnee, calls a WSBLL class once per
 * item, and maps the rows or return values into DTOs carrying a clsResultat status. The
 * transaction is closed in a finally block with the negation of clsObjetRetour.OR_BOOLEEN.
 * Failures come back as result items whose SL_RESULTAT is "FALSE" rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Configuration;
using Galdator.WSTOOLS;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WSBLL;
using clsFacturation = Galdator.DTO.clsFacturation;
using clsFacturationreglementdetail = Galdator.DTO.clsFacturationreglementdetail;
namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Returns one flat list for all input items. Each row of each item's query becomes one
        /// clsFacturation, and each item with no rows adds a GNE0280 marker. The list can therefore
        /// mix real rows and markers, and the caller must check clsResultat on every entry, not
        /// only the first.
        /// </summary>
        public List<clsFacturation> pvgSituationFacturationParsite(List<clsObjetEnvoiListe> Objets)
        {

            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // A missing key in AppSettings yields null, and that null is then stored on clsDonnee.
            // The values are written to clsDonnee before any BLL call, so every call below in this
            // request sees them.
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsFacturation> listeResultat = new List<clsFacturation>();
            // The fr-FR culture governs the double.Parse and ToString calls below. With it, "12,5"
            // parses to 12.5 and prints back as "12,5", so both input and output use a comma
            // decimal separator.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // The checks run over the whole list before the transaction opens. The method returns
            // at the first incomplete item with only that one error. Nothing has been started at
            // that point, so no transaction end is needed.
            foreach(var Objet in Objets)
            {
                if(Objet.clsObjetEnvoi == null)
                {
                    clsFacturation ObjResultat = new clsFacturation();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeResultat.Add(ObjResultat);
                    return listeResultat;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation ObjResultat = new clsFacturation();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeResultat.Add(ObjResultat);
                    return listeResultat;
                }
            }
            try
            {
                // One transaction covers every item, so all the queries run inside the same unit
                // of work.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Objet in Objets)
                {
                    // A new clsObjetEnvoi is created per item, and only OE_PARAM is copied onto
                    // it. The configuration values were already placed on clsDonnee above.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();
                    clsObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    // The BLL dataset is wrapped in clsObjetRetour, and the code then reads
                    // OR_BOOLEEN and OR_DATASET from it. The same clsObjetRetour is reused for
                    // every item. The flag the finally block sees is therefore the one recorded
                    // for the last item that reached this line.
                    clsObjetRetour.SetValue(true, clsFacturationWSBLL.pvgSituationFacturationParsite(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned dataset is read. Any other tables
                        // are ignored.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            foreach (DataRow Ligne in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var ObjResultat = new clsFacturation();
                                ObjResultat.clsResultat = new clsResultat();

                                ObjResultat.AN_CODEANTENNE = Ligne["AN_CODEANTENNE"].ToString();
                                ObjResultat.NUMEROFACTURE = Ligne["NUMEROFACTURE"].ToString();
                                // The billing label is taken from the MO_LIBELLE column, not from
                                // a FA_LIBELLEFACTURATION column.
                                ObjResultat.FA_LIBELLEFACTURATION = Ligne["MO_LIBELLE"].ToString();
                                // The value is parsed and printed again under fr-FR, which trims
                                // formatting. A cell read as "1500,00" becomes 1500 and is
                                // returned as "1500". An empty cell, such as a database null,
                                // makes double.Parse throw a FormatException, which the general
                                // catch below reports.
                                ObjResultat.TOTALFACTURE = double.Parse(Ligne["TOTALFACTURE"].ToString()).ToString();
                                ObjResultat.TOTALVERSEMENT = double.Parse(Ligne["TOTALVERSEMENT"].ToString()).ToString();
                                ObjResultat.TOTALVERSER = double.Parse(Ligne["TOTALVERSER"].ToString()).ToString();
                                ObjResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                ObjResultat.clsResultat.SL_RESULTAT = "TRUE";
                                ObjResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeResultat.Add(ObjResultat);
                            }

                        }
                        else
                        {
                            // No rows for this item adds a "nothing found" marker, and the loop
                            // moves on to the next item instead of stopping.
                            var ObjResultat = new clsFacturation();
                            ObjResultat.clsResultat = new clsResultat();
                            ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                            ObjResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeResultat.Add(ObjResultat);
                        }

                    }
                    else
                    {
                        // A false outcome flag produces the same GNE0280 marker as an empty
                        // result, so the caller cannot tell the two cases apart.
                        var ObjResultat = new clsFacturation();
                        ObjResultat.clsResultat = new clsResultat();
                        ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                        ObjResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeResultat.Add(ObjResultat);

                    }


                }
            }
            catch (SqlException e)
            {
                // Rows already added for earlier items stay in the list, and the error entry is
                // appended after them. SL_CODEMESSAGE is left unset on this entry.
                clsFacturation ObjResultat = new clsFacturation();
                ObjResultat.clsResultat = new clsResultat();
                ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                ObjResultat.clsResultat.SL_MESSAGE = e.Message;
                listeResultat.Add(ObjResultat);
            }
            catch (Exception e)
            {
                // Catches every other failure, including parse errors from the conversions above.
                // It reports the exception message in the same way as the SQL case.
                clsFacturation ObjResultat = new clsFacturation();
                ObjResultat.clsResultat = new clsResultat();
                ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                ObjResultat.clsResultat.SL_MESSAGE = e.Message;
                listeResultat.Add(ObjResultat);
            }
            finally
            {
                // Runs on success and after either catch. An exception does not change OR_BOOLEEN
                // here, so the flag passed is derived from the last value SetValue recorded.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return listeResultat;
        }
        /// <summary>
        /// Posts payment detail lines for a batch and returns a single DTO, the first entry of an
        /// internal list. Each item must pass 15 required-field checks before anything is written.
        /// The whole batch shares one generated piece number and one transaction. On any exception,
        /// the returned object describes that error instead of an earlier success.
        /// </summary>
        public clsFacturationreglementdetail pvgReglementFacture(List<clsFacturationreglementdetail> Objets)
        {

            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsFacturationreglementdetail> listeResultat = new List<clsFacturationreglementdetail>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // These two locals make the piece number be generated once per request. The flag goes
            // from 0 to 1 after the first generation, and the string keeps that number for every
            // later item.
            int IntTrouverPourFRNUMEROPIECE = 0;
            String strFRNUMEROPIECE = "";
            foreach (var Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeResultat.Add(ObjResultat);
                    // The list is empty before this add, so index 0 is the error just created.
                    return listeResultat[0];
                }
                // Each check below returns at the first empty field of the first item that has
                // one, naming that field in SL_MESSAGE. Later fields and later items are not
                // examined.
                if (string.IsNullOrEmpty(Objet.AN_CODEANTENNE))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.MR_CODEMODEREGLEMENT))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! MR_CODEMODEREGLEMENT";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.AG_CODEAGENT))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.TO_CODETYPESCHEMACOMPTABLE))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TO_CODETYPESCHEMACOMPTABLE";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                // The field must be non-empty to pass this check, even though the value sent is
                // replaced by the generated piece number further down.
                if (string.IsNullOrEmpty(Objet.FR_NUMEROPIECE))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_NUMEROPIECE";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.FR_NUMEROSEQUENCE))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_NUMEROSEQUENCE";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.FR_DATEPIECE))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_DATEPIECE";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.FR_DATESAISIE))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_DATESAISIE";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.FR_LIBELLEFACTURATIONREGLEMENTDETAIL))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_LIBELLEFACTURATIONREGLEMENTDETAIL";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.FR_ANNULER))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_ANNULER";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                // Only emptiness is checked here. A value that is not a number under fr-FR passes
                // and then fails in double.Parse inside the try block.
                if (string.IsNullOrEmpty(Objet.FR_MONTANTCREDIT))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_MONTANTCREDIT";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.FR_MONTANTDEBIT))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_MONTANTDEBIT";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.CO_CODECOMPTE))
                {
                    clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_CODECOMPTE";
                    listeResultat.Add(ObjResultat);
                    return listeResultat[0];
                }
            }
            try
            {
                // The transaction starts only after every item has passed every check. The posting
                // loop therefore never sees an incomplete item.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    // This is the BOJ business type, which shares its name with the DTO returned
                    // by this method. The using alias at the top makes the bare name refer to the
                    // DTO.
                    var ObjFacturationreglementdetail = new Galdator.BOJ.clsFacturationreglementdetail();
                    ObjFacturationreglementdetail.AN_CODEANTENNE = Objet.AN_CODEANTENNE;
                    ObjFacturationreglementdetail.FR_CODEFACTURATIONREGLEMENTDETAIL = Objet.FR_CODEFACTURATIONREGLEMENTDETAIL;
                    ObjFacturationreglementdetail.FA_CODEFACTURATION = Objet.FA_CODEFACTURATION;
                    ObjFacturationreglementdetail.MR_CODEMODEREGLEMENT = Objet.MR_CODEMODEREGLEMENT;
                    ObjFacturationreglementdetail.AG_CODEAGENT = Objet.AG_CODEAGENT;
                    ObjFacturationreglementdetail.AC_CODEACTEUR = Objet.AC_CODEACTEUR;
                    ObjFacturationreglementdetail.TO_CODETYPESCHEMACOMPTABLE = Objet.TO_CODETYPESCHEMACOMPTABLE;
                    ObjFacturationreglementdetail.SI_CODESITE = Objet.SI_CODESITE;
                    ObjFacturationreglementdetail.LT_CODELOT = Objet.LT_CODELOT;
                    ObjFacturationreglementdetail.FR_NUMEROPIECE = Objet.FR_NUMEROPIECE;
                    ObjFacturationreglementdetail.FR_NUMEROSEQUENCE = Objet.FR_NUMEROSEQUENCE;
                    // The dates are parsed under fr-FR, so text is read in day/month/year order.
                    // Text that cannot be read throws a FormatException, and the catch below turns
                    // it into the single returned error.
                    ObjFacturationreglementdetail.FR_DATEPIECE = DateTime.Parse(Objet.FR_DATEPIECE);
                    ObjFacturationreglementdetail.FR_DATESAISIE = DateTime.Parse(Objet.FR_DATESAISIE);
                    ObjFacturationreglementdetail.FR_LIBELLEFACTURATIONREGLEMENTDETAIL = Objet.FR_LIBELLEFACTURATIONREGLEMENTDETAIL;
                    ObjFacturationreglementdetail.FR_REFERENCEFACTURATIONREGLEMENTDETAIL = Objet.FR_REFERENCEFACTURATIONREGLEMENTDETAIL;
                    // A credit of "150,75" becomes 150.75. A dot-separated amount is not read
                    // according to fr-FR rules.
                    ObjFacturationreglementdetail.FR_MONTANTCREDIT = double.Parse(Objet.FR_MONTANTCREDIT);
                    ObjFacturationreglementdetail.FR_MONTANTDEBIT = double.Parse(Objet.FR_MONTANTDEBIT);
                    ObjFacturationreglementdetail.FR_ANNULER = Objet.FR_ANNULER;
                    ObjFacturationreglementdetail.FR_REMETTANT = Objet.FR_REMETTANT;
                    ObjFacturationreglementdetail.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;
                    ObjFacturationreglementdetail.CO_CODECOMPTE = Objet.CO_CODECOMPTE;
                    var clsFacturationreglementdetailWSBLL = new clsFacturationreglementdetailWSBLL();
                    // Only the first item triggers pvgIncrementmvts. With three items, there is
                    // one call and all three lines are posted under the same FR_NUMEROPIECE.
                    if (IntTrouverPourFRNUMEROPIECE == 0)
                    {
                        strFRNUMEROPIECE = clsFacturationreglementdetailWSBLL.pvgIncrementmvts(clsDonnee, ObjFacturationreglementdetail);
                        IntTrouverPourFRNUMEROPIECE = 1;
                    }
                    ObjFacturationreglementdetail.FR_NUMEROPIECE = strFRNUMEROPIECE;
                    // pvgMiseajour writes the line. On success, the OR_STRING it returns is copied
                    // into the FA_CODEFACTURATION of the result.
                    clsObjetRetour.SetValue(true, clsFacturationreglementdetailWSBLL.pvgMiseajour(clsDonnee, ObjFacturationreglementdetail, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // When the flag is false, nothing is added for this item, so this method has
                    // no per-item failure marker.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        var ObjResultat = new clsFacturationreglementdetail();
                        ObjResultat.clsResultat = new clsResultat();
                        ObjResultat.FA_CODEFACTURATION = clsObjetRetour.OR_STRING;
                        ObjResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        ObjResultat.clsResultat.SL_RESULTAT = "TRUE";
                        ObjResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listeResultat.Add(ObjResultat);
                    }
                }
            }
            catch (SqlException e)
            {
                // The list is replaced so the error sits at index 0, discarding earlier successes.
                // The single object returned then reports the failure.
                clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                listeResultat = new List<clsFacturationreglementdetail>();
                ObjResultat.clsResultat = new clsResultat();
                ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                ObjResultat.clsResultat.SL_MESSAGE = e.Message;
                listeResultat.Add(ObjResultat);
            }
            catch (Exception e)
            {
                clsFacturationreglementdetail ObjResultat = new clsFacturationreglementdetail();
                listeResultat= new List<clsFacturationreglementdetail>();
                ObjResultat.clsResultat = new clsResultat();
                ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                ObjResultat.clsResultat.SL_MESSAGE = e.Message;
                listeResultat.Add(ObjResultat);
            }
            finally
            {
                // This forces the flag false whenever the first entry is a failure, which covers
                // an exception thrown after an earlier item succeeded. For example, item 1
                // succeeds and sets the flag true. Item 2 then has a bad date, so the list is
                // reset to one FALSE entry, the flag is set to false here, and the transaction end
                // receives true.
                if (listeResultat.Count > 0 && listeResultat[0].clsResultat.SL_RESULTAT == "FALSE")
                {
                    clsObjetRetour.OR_BOOLEEN = false;
                }
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // With several successful items, only the first item's result is returned. Null comes
            // back when nothing was added, for example when the input list is empty or every
            // pvgMiseajour flag was false.
            return listeResultat.Count > 0 ? listeResultat[0] : null;
        }

        /// <summary>
        /// Lists billings for each input item and follows the same flow as the situation lookup:
        /// check all items, open one transaction, query per item, and close in finally. The flat
        /// result mixes one clsFacturation per row with GNE0280 markers for items that found
        /// nothing.
        /// </summary>
        public List<clsFacturation> pvgListeFacturation(List<clsObjetEnvoiListe> Objets)
        {

            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsFacturation> listeResultat = new List<clsFacturation>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Every item is checked before the transaction opens, and the method returns at the
            // first item missing clsObjetEnvoi or TYPEOPERATION.
            foreach (var Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsFacturation ObjResultat = new clsFacturation();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeResultat.Add(ObjResultat);
                    return listeResultat;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation ObjResultat = new clsFacturation();
                    ObjResultat.clsResultat = new clsResultat();
                    ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                    ObjResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeResultat.Add(ObjResultat);
                    return listeResultat;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Objet in Objets)
                {
                    // Only OE_PARAM from the input item reaches the BLL loader. TYPEOPERATION is
                    // checked above but not forwarded.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();
                    clsObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    // The shared clsObjetRetour is overwritten per item, so the final transaction
                    // flag reflects the last item reached.
                    clsObjetRetour.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            foreach (DataRow Ligne in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var ObjResultat = new clsFacturation();
                                ObjResultat.clsResultat = new clsResultat();
                                ObjResultat.FA_CODEFACTURATION = Ligne["FA_CODEFACTURATION"].ToString();
                                ObjResultat.AN_CODEANTENNE = Ligne["AN_CODEANTENNE"].ToString();
                                ObjResultat.FA_LIBELLEFACTURATION = Ligne["FA_LIBELLEFACTURATION"].ToString();
                                ObjResultat.AG_CODEAGENT = Ligne["AG_CODEAGENT"].ToString();
                                ObjResultat.AC_CODEACTEUR = Ligne["AC_CODEACTEUR"].ToString();
                                // The date column is first turned into text under fr-FR, and that
                                // text is passed to pvgFormaterDate. The returned string is stored
                                // as is.
                                ObjResultat.FA_DATEFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Ligne["FA_DATEFACTURATION"].ToString());
                                ObjResultat.FA_REFERENCEFACTURE = Ligne["FA_REFERENCEFACTURE"].ToString();
                                ObjResultat.FA_STATUT = Ligne["FA_STATUT"].ToString();
                                ObjResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                ObjResultat.clsResultat.SL_RESULTAT = "TRUE";
                                ObjResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeResultat.Add(ObjResultat);
                            }

                        }
                        else
                        {
                            // An empty first table adds a "nothing found" marker, and processing
                            // continues with the next item.
                            var ObjResultat = new clsFacturation();
                            ObjResultat.clsResultat = new clsResultat();
                            ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                            ObjResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeResultat.Add(ObjResultat);
                        }

                    }
                    else
                    {
                        // A false outcome flag is reported with the same code and message as an
                        // empty result.
                        var ObjResultat = new clsFacturation();
                        ObjResultat.clsResultat = new clsResultat();
                        ObjResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                        ObjResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeResultat.Add(ObjResultat);

                    }


                }
            }
            catch (SqlException e)
            {
                // Entries already added for earlier items are kept, and this error is appended at
                // the end of the list.
                clsFacturation ObjResultat = new clsFacturation();
                ObjResultat.clsResultat = new clsResultat();
                ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                ObjResultat.clsResultat.SL_MESSAGE = e.Message;
                listeResultat.Add(ObjResultat);
            }
            catch (Exception e)
            {
                // Covers failures other than SQL errors, such as an exception from the date
                // formatting call.
                clsFacturation ObjResultat = new clsFacturation();
                ObjResultat.clsResultat = new clsResultat();
                ObjResultat.clsResultat.SL_RESULTAT = "FALSE";
                ObjResultat.clsResultat.SL_MESSAGE = e.Message;
                listeResultat.Add(ObjResultat);
            }
            finally
            {
                // Always runs, passing the negation of the last outcome flag recorded by SetValue.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return listeResultat;
        }
    }
}
