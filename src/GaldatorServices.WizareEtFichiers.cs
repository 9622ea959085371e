using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.ServiceModel.Channels;
using System.Threading;
using System.Web;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WCF.Controllers;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using clsEtapewizaredetail = Galdator.DTO.clsEtapewizaredetail;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        Galdator.WSTOOLS.clsDonnee _clsDonnee = new Galdator.WSTOOLS.clsDonnee();
        clsTontinewebWSBLL clsTontinewebWSBLL = new clsTontinewebWSBLL();
        LogController Logger = new LogController();

        #region Méthodes externes
        /// <summary>
        /// Checks every item of Objets first and only then writes them all in one transaction, so
        /// one invalid item stops the call before anything is written. Only the first entry of the
        /// result list is returned. With two valid items that both succeed, the list holds two
        /// SUCCESS entries and the caller sees the first. After an exception the list holds only
        /// the error entry.
        /// </summary>
        public clsEtapewizaredetail pvgMajWizare(List<clsEtapewizaredetail> Objets)
        {
            clsObjetRetour vclsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vclsObjetEnvoi = new clsObjetEnvoi();
            // The key and user are placed on clsDonnee before any transaction call below. The
            // per-item clsObjetEnvoi built later does not carry them.
            vclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vclsObjetEnvoi.OE_X;
            List<clsEtapewizaredetail> vListclsresultat = new List<clsEtapewizaredetail>();
            CultureInfo vCulture = new CultureInfo("fr-FR");
            // The culture is set on the current thread, so the DateTime.Parse and double.Parse
            // calls below read dates day before month and use a comma as decimal separator: an
            // amount of "1500,50" becomes 1500.5.
            Thread.CurrentThread.CurrentCulture = vCulture;
            // The first missing field of the first faulty item ends the call with a single GNE0001
            // entry naming that field, before any transaction is opened. A null Objets throws
            // here, outside the try, so it reaches the caller as an exception rather than as a
            // result entry.
            foreach (clsEtapewizaredetail vclsetapewizaredetail in Objets)
            {
                // This null test has to come first, because every later branch reads
                // clsObjetEnvoi.TYPEOPERATION.
                if (vclsetapewizaredetail.clsObjetEnvoi == null)
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.SI_CODESITE) && (vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "1" || vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SI_CODESITE";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.ET_CODEWIZARE) && (vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "0" || vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEWIZARE";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.ED_URLDOCUMENT) && (vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "0" || vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ED_URLDOCUMENT";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.AG_CODEAGENT) && (vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "0" || vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.ED_DATESAISIE) && (vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "0" || vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ED_DATESAISIE";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.ED_AVIS) && (vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "0" || vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ED_AVIS";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
                else if (string.IsNullOrEmpty(vclsetapewizaredetail.ED_MONTANT) && (vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "0" || vclsetapewizaredetail.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ED_MONTANT";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat[0];
                }
            }
            try
            {
                // One transaction covers every item, so all writes are ended together by the
                // pvgTerminerTransaction call in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsEtapewizaredetail vclsetaredetail in Objets)
                {
                    // A fresh clsObjetEnvoi is built for each item and carries neither OE_D, OE_X
                    // nor TYPEOPERATION. The key and user are available to the BLL through
                    // clsDonnee, and the operation kind through the TYPEOPERATION of the BOJ
                    // record.
                    vclsObjetEnvoi = new clsObjetEnvoi();
                    clsEtapewizaredetailWSBLL vclsetaredetailBLL = new clsEtapewizaredetailWSBLL();
                    // The DTO holds every value as a string, while the BOJ record handed to the
                    // BLL takes the date as DateTime and the amount as double, so the two
                    // conversions below happen during the copy.
                    Galdator.BOJ.clsEtapewizaredetail vEtapewizaredetail = new Galdator.BOJ.clsEtapewizaredetail();
                    vEtapewizaredetail.SI_CODESITE = vclsetaredetail.SI_CODESITE;
                    vEtapewizaredetail.ET_CODEWIZARE = vclsetaredetail.ET_CODEWIZARE;
                    vEtapewizaredetail.ED_URLDOCUMENT = vclsetaredetail.ED_URLDOCUMENT;
                    vEtapewizaredetail.AG_CODEAGENT = vclsetaredetail.AG_CODEAGENT;
                    // The date and amount strings were only checked for non-emptiness, for "0" and
                    // "1"; a delete may leave them empty. A value that does not parse under fr-FR
                    // throws here, inside the transaction, and lands in the catch.
                    vEtapewizaredetail.ED_DATESAISIE = string.IsNullOrEmpty(vclsetaredetail.ED_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(vclsetaredetail.ED_DATESAISIE);
                    vEtapewizaredetail.ED_AVIS = vclsetaredetail.ED_AVIS;
                    vEtapewizaredetail.ED_MONTANT = string.IsNullOrEmpty(vclsetaredetail.ED_MONTANT) ? 0 : double.Parse(vclsetaredetail.ED_MONTANT);

                    vEtapewizaredetail.TYPEOPERATION = vclsetaredetail.clsObjetEnvoi.TYPEOPERATION;
                    // The BLL result goes into vclsObjetRetour, and a SUCCESS entry is added only
                    // when OR_BOOLEEN then reads true. Otherwise the item adds nothing and the
                    // loop moves on, so the number of entries can be lower than the number of
                    // items.
                    vclsObjetRetour.SetValue(true, vclsetaredetailBLL.pvgMiseajour(clsDonnee, vEtapewizaredetail, vclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (vclsObjetRetour.OR_BOOLEEN)
                    {

                        clsEtapewizaredetail vclsetaredetailResult = new Galdator.DTO.clsEtapewizaredetail();
                        vclsetaredetailResult.clsResultat = new clsResultat();
                        vclsetaredetailResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vclsetaredetailResult.clsResultat.SL_RESULTAT = "TRUE";
                        vclsetaredetailResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        vListclsresultat.Add(vclsetaredetailResult);
                    }
                }
            }
            catch (SqlException vexec)
            {
                // Any SqlException from the BLL or from the transaction start lands here.
                // OR_BOOLEEN is forced to false and the SUCCESS entries of earlier items are
                // cleared, so the caller receives the single error entry with the exception
                // message.
                vclsObjetRetour.OR_BOOLEEN = false;
                vListclsresultat.Clear();
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat();
                vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            catch (Exception vexec)
            {
                // Other exceptions, such as a FormatException from the date or amount parse, are
                // handled the same way as SQL errors.
                vclsObjetRetour.OR_BOOLEEN = false;
                vListclsresultat.Clear();
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat();
                vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            finally
            {
                // The flag passed is the negation of OR_BOOLEEN as left by the last processed item
                // or by a catch, so after either catch it is true.
                clsDonnee.pvgTerminerTransaction(!vclsObjetRetour.OR_BOOLEEN);
            }
            // An empty Objets list skips validation and the loop and adds nothing, so the answer
            // is then null.
            return vListclsresultat.Count > 0 ? vListclsresultat[0] : null;
        }
        /// <summary>
        /// Runs one list query per element of Objets, each filtered by its own OE_PARAM, and
        /// gathers every resulting entry into one flat list in request order. Two requests, the
        /// first matching three rows and the second none, give four entries: three SUCCESS rows and
        /// one GNE0280 "no element" entry. A validation failure returns a list holding only that
        /// one error entry.
        /// </summary>
        public List<clsEtapewizaredetail> pvgListeWizare(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vclsObjetRetour = new clsObjetRetour();
            string CombinedFileName = "";
            // The configured root and "FICHIERS/" are joined by plain concatenation, so the
            // setting needs its own trailing separator: "docs/" gives "docs/FICHIERS/", while
            // "docs" gives "docsFICHIERS/".
            string ROOT_FOLDER = ConfigurationManager.AppSettings["URL_ROOT_DOSSIERFICHIERS"] + "FICHIERS/";
            clsObjetEnvoi vclsObjetEnvoi = new clsObjetEnvoi();
            vclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vclsObjetEnvoi.OE_X;
            List<clsEtapewizaredetail> vListclsresultat = new List<clsEtapewizaredetail>();
            CultureInfo vCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCulture;
            // Only the presence of clsObjetEnvoi and a non-empty TYPEOPERATION are checked. The
            // first failure returns at once, before any transaction starts.
            foreach (clsObjetEnvoiListe vclsobjetenvoilist in Objets)
            {
                if (vclsobjetenvoilist.clsObjetEnvoi == null)
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001"; vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat;
                }
                else if (string.IsNullOrEmpty(vclsobjetenvoilist.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat;
                }
            }
            try
            {
                // The reads run inside a transaction opened on clsDonnee, which is ended in
                // finally whatever happens.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe vclsobjetenvoilist in Objets)
                {
                    vclsObjetEnvoi = new clsObjetEnvoi();
                    clsEtapewizaredetailWSBLL vclsetaredetailBLL = new clsEtapewizaredetailWSBLL();
                    // Only OE_PARAM is forwarded to the query. The fresh clsObjetEnvoi carries no
                    // other value from the request.
                    vclsObjetEnvoi.OE_PARAM = vclsobjetenvoilist.OE_PARAM;
                   
                    vclsObjetRetour.SetValue(true, vclsetaredetailBLL.pvgChargerDansDataSet(clsDonnee, vclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (vclsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read. If OR_DATASET is
                        // null or has no table, the exception thrown here lands in the generic
                        // catch and becomes an error entry.
                        if (vclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vdr in vclsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                                vclsetaredetail.clsResultat = new clsResultat();
                                // A NULL column arrives as DBNull, whose ToString gives "", so
                                // missing values come back as empty strings, not null.
                                vclsetaredetail.SI_CODESITE = vdr["SI_CODESITE"].ToString();
                                vclsetaredetail.ET_CODEWIZARE = vdr["ET_CODEWIZARE"].ToString();
                                // Path.Combine adds no separator after the trailing "/" of
                                // ROOT_FOLDER, so a stored "plan.pdf" under "docs/FICHIERS/"
                                // becomes "docs/FICHIERS/plan.pdf". If the stored name is itself
                                // rooted, Path.Combine returns it unchanged and the root is
                                // dropped.
                                CombinedFileName = Path.Combine(ROOT_FOLDER, vdr["ED_URLDOCUMENT"].ToString());
                                vclsetaredetail.ED_URLDOCUMENT = CombinedFileName;
                                vclsetaredetail.AG_CODEAGENT = vdr["AG_CODEAGENT"].ToString();
                                vclsetaredetail.ED_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(vdr["ED_DATESAISIE"].ToString());
                                vclsetaredetail.ED_AVIS = vdr["ED_AVIS"].ToString();
                                // ToString uses the fr-FR culture set above, so a numeric amount
                                // of 1500.5 is sent back as "1500,5".
                                vclsetaredetail.ED_MONTANT = vdr["ED_MONTANT"].ToString();
                                vclsetaredetail.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vclsetaredetail.clsResultat.SL_RESULTAT = "TRUE";
                                vclsetaredetail.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vListclsresultat.Add(vclsetaredetail);
                            }
                        }
                        else
                        {
                            // An empty result adds one GNE0280 entry for this request and the loop
                            // goes on to the next request, so failures and rows can sit in the
                            // same list.
                            clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                            vclsetaredetail.clsResultat = new clsResultat();
                            vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                            vclsetaredetail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vListclsresultat.Add(vclsetaredetail);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 entry as an empty
                        // result, so the caller cannot tell the two cases apart.
                        clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                        vclsetaredetail.clsResultat = new clsResultat();
                        vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                        vclsetaredetail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vListclsresultat.Add(vclsetaredetail);
                    }
                }
            }
            catch (SqlException vexec)
            {
                // Unlike in pvgMajWizare, the catches here keep the entries already gathered and
                // append the error entry after them. They also leave OR_BOOLEEN as the last
                // SetValue set it. A failure on the third request therefore returns the rows of
                // the first two, followed by one "FALSE" entry with the exception message and no
                // SL_CODEMESSAGE set.
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat();
                vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            catch (Exception vexec)
            {
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat();
                vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            finally
            {
                // Ends the read transaction with the negation of OR_BOOLEEN from the last request
                // processed.
                clsDonnee.pvgTerminerTransaction(!vclsObjetRetour.OR_BOOLEEN);
            }
            return vListclsresultat;
        }
        /// <summary>
        /// Follows the same flow as pvgListeWizare, but calls pvgChargerDansDataSetPourCombo, and
        /// each row yields only ET_CODEWIZARE and ED_AVIS. Validation, the GNE0280 entries and the
        /// error handling behave the same way.
        /// </summary>
        public List<clsEtapewizaredetail> pvgListeWizareCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vclsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vclsObjetEnvoi = new clsObjetEnvoi();
            vclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vclsObjetEnvoi.OE_X;
            List<clsEtapewizaredetail> vListclsresultat = new List<clsEtapewizaredetail>();
            CultureInfo vCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCulture;
            foreach (clsObjetEnvoiListe vclsobjetenvoilist in Objets)
            {
                if (vclsobjetenvoilist.clsObjetEnvoi == null)
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001"; vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat;
                }
                else if (string.IsNullOrEmpty(vclsobjetenvoilist.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetail.clsResultat = new clsResultat();
                    vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vListclsresultat.Add(vclsetaredetail);
                    return vListclsresultat;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe vclsobjetenvoilist in Objets)
                {
                    vclsObjetEnvoi = new clsObjetEnvoi();
                    clsEtapewizaredetailWSBLL vclsetaredetailBLL = new clsEtapewizaredetailWSBLL();
                    vclsObjetEnvoi.OE_PARAM = vclsobjetenvoilist.OE_PARAM;
                    // Each request's OE_PARAM filters its own combo query, and the results of all
                    // requests are appended to one list.
                    vclsObjetRetour.SetValue(true, vclsetaredetailBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (vclsObjetRetour.OR_BOOLEEN)
                    {
                        if (vclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vdr in vclsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                                vclsetaredetail.clsResultat = new clsResultat();
                                // Only these two columns are read, so the other DTO fields of each
                                // entry stay unset.
                                vclsetaredetail.ET_CODEWIZARE = vdr["ET_CODEWIZARE"].ToString();
                                vclsetaredetail.ED_AVIS = vdr["ED_AVIS"].ToString();
                                vclsetaredetail.clsResultat.SL_CODEMESSAGE = "SUCCESS"; vclsetaredetail.clsResultat.SL_RESULTAT = "TRUE";
                                vclsetaredetail.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vListclsresultat.Add(vclsetaredetail);
                            }
                        }
                        else
                        {
                            clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                            vclsetaredetail.clsResultat = new clsResultat();
                            vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0280"; vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                            vclsetaredetail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vListclsresultat.Add(vclsetaredetail);
                        }
                    }
                    else
                    {
                        clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                        vclsetaredetail.clsResultat = new clsResultat();
                        vclsetaredetail.clsResultat.SL_CODEMESSAGE = "GNE0280"; vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                        vclsetaredetail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vListclsresultat.Add(vclsetaredetail);
                    }
                }
            }
            catch (SqlException vexec)
            {
                // As in pvgListeWizare, the error entry is appended after any entries already
                // gathered, and OR_BOOLEEN is left unchanged.
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat(); vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            catch (Exception vexec)
            {
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat();
                vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!vclsObjetRetour.OR_BOOLEEN);
            }
            return vListclsresultat;
        }

        /// <summary>
        /// An exception from the upload is thrown on to the caller, which gets it as a fault.
        /// </summary>
        public void pvgUPloadFile(string NOMFICHIER)
        {
            try
            {

                WebClient vWebClient = new WebClient();
                string vLocalFileRoot = "F:\\test_file.txt";
                vWebClient.Credentials = CredentialCache.DefaultCredentials;
                // Upload a file
                vWebClient.UploadFile("C:\\temp\\uploads", "POST", vLocalFileRoot);
                vWebClient.Dispose();
            }
            catch (Exception vex)
            {
                throw;
            }
        }
        /// <summary>
        /// Saves one record built from the values held in clsDeclaration rather than from
        /// parameters, so those values must be filled in before the call. It asks the BLL for
        /// TYPEOPERATION "0". It returns exactly one entry: SUCCESS, a GNE0284 failure when
        /// OR_BOOLEEN reads false, or a "FALSE" entry with an exception message.
        /// </summary>
        public clsEtapewizaredetail pvgUPloadFile3()
        {
            clsObjetRetour vclsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vclsObjetEnvoi = new clsObjetEnvoi();
            vclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vclsObjetEnvoi.OE_X;
            List<clsEtapewizaredetail> vListclsresultat = new List<clsEtapewizaredetail>();
            CultureInfo vCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vCulture;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                vclsObjetEnvoi = new clsObjetEnvoi();
                clsEtapewizaredetailWSBLL vclsetaredetailBLL = new clsEtapewizaredetailWSBLL();
                Galdator.BOJ.clsEtapewizaredetail vclsetaredetail = new Galdator.BOJ.clsEtapewizaredetail();
                // Each clsDeclaration value is an array, and only its first element is used. A
                // null array leaves the field unset, while an empty one throws
                // IndexOutOfRangeException and ends in the generic catch.
                if (clsDeclaration.SI_CODESITE != null) vclsetaredetail.SI_CODESITE = clsDeclaration.SI_CODESITE[0];
                if (clsDeclaration.ET_CODEWIZARE != null) vclsetaredetail.ET_CODEWIZARE = clsDeclaration.ET_CODEWIZARE[0];
                // Spaces are stripped from the stored document name, so "plan site.pdf" is
                // recorded as "plansite.pdf", the name pvgUPloadFile1 and pvgUPloadFile2 save the
                // file under.
                if (clsDeclaration.DOCUMENT_FICHIER != null) vclsetaredetail.ED_URLDOCUMENT = clsDeclaration.DOCUMENT_FICHIER.FileName.Replace(" ", "");
                if (clsDeclaration.AG_CODEAGENT != null) vclsetaredetail.AG_CODEAGENT = clsDeclaration.AG_CODEAGENT[0];
                // Parsed under the fr-FR culture set above, so a malformed date or amount throws
                // FormatException inside the try and becomes an error entry.
                if (clsDeclaration.ED_DATESAISIE != null) vclsetaredetail.ED_DATESAISIE = DateTime.Parse(clsDeclaration.ED_DATESAISIE[0]);
                if (clsDeclaration.ED_AVIS != null) vclsetaredetail.ED_AVIS = clsDeclaration.ED_AVIS[0];
                if (clsDeclaration.ED_MONTANT != null) vclsetaredetail.ED_MONTANT = double.Parse(clsDeclaration.ED_MONTANT[0]);

                // The operation kind is fixed to "0", but none of the required-field checks of
                // pvgMajWizare run here, so a value missing from clsDeclaration reaches the BLL
                // unset.
                vclsetaredetail.TYPEOPERATION = "0";
                vclsObjetRetour.SetValue(true, vclsetaredetailBLL.pvgMiseajour(clsDonnee, vclsetaredetail, vclsObjetEnvoi), "Opération effectuée avec succès !!!");
                if (vclsObjetRetour.OR_BOOLEEN)
                {
                    clsEtapewizaredetail vclsetaredetailResult = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetailResult.clsResultat = new clsResultat();
                    vclsetaredetailResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                    vclsetaredetailResult.clsResultat.SL_RESULTAT = "TRUE";
                    vclsetaredetailResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                    vListclsresultat.Add(vclsetaredetailResult);
                }
                else
                {
                    // A false OR_BOOLEEN from the BLL is reported as GNE0284, a code distinct from
                    // the GNE0280 of the list methods.
                    clsEtapewizaredetail vclsetaredetailResult = new Galdator.DTO.clsEtapewizaredetail();
                    vclsetaredetailResult.clsResultat = new clsResultat();
                    vclsetaredetailResult.clsResultat.SL_CODEMESSAGE = "GNE0284";
                    vclsetaredetailResult.clsResultat.SL_RESULTAT = "FALSE";
                    vclsetaredetailResult.clsResultat.SL_MESSAGE = "Operation non effectuee !!!";
                    vListclsresultat.Add(vclsetaredetailResult);
                }
            }

            catch (SqlException vexec)
            {
                // Exceptions become a "FALSE" entry with the message and no code. These catches do
                // not change OR_BOOLEEN before finally reads it.
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat();
                vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            catch (Exception vexec)
            {
                clsEtapewizaredetail vclsetaredetail = new Galdator.DTO.clsEtapewizaredetail();
                vclsetaredetail.clsResultat = new clsResultat();
                vclsetaredetail.clsResultat.SL_RESULTAT = "FALSE";
                vclsetaredetail.clsResultat.SL_MESSAGE = vexec.Message;
                vListclsresultat.Add(vclsetaredetail);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!vclsObjetRetour.OR_BOOLEEN);
            }
            // Every path through the try or a catch adds exactly one entry, so index 0 always
            // exists here. Only an exception from pvgTerminerTransaction in finally skips this
            // return and reaches the caller.
            return vListclsresultat[0];
        }

        /// <summary>
        /// Builds the download address for FileName from a fixed base address ending in "/Docs/".
        /// </summary>
        public string pvgDownloadFile1(string FileName)
        {
            string DownloadedFileName = "";
            string uriAdresse_IP_Serveur_Http = "http://localhost:22248" + "/Docs/";
            try
            {
                string ROOT_FOLDER = "C:\\temp\\uploads";
                DirectoryInfo vdir = new DirectoryInfo(ROOT_FOLDER);
                if (!vdir.Exists) { }
                // Path.Combine adds no separator after the base's trailing "/", so "plan.pdf" is
                // appended right after "/Docs/". A rooted FileName such as "\plan.pdf" replaces
                // the base entirely.
                DownloadedFileName = Path.Combine(uriAdresse_IP_Serveur_Http, FileName);

            }
            catch (Exception vex)
            {
            }
            // Any exception, such as the ArgumentNullException that Path.Combine throws for a null
            // FileName, is swallowed and "" is returned. Callers must treat an empty string as
            // failure.
            return DownloadedFileName;
        }
        /// <summary>
        /// Saves the current request's uploaded document into ROOT_FOLDER. An error while saving
        /// is thrown on to the caller, which gets it as a fault.
        /// </summary>
        public void pvgUPloadFile1()
        {
            try
            {
                // If the current request has no uploaded document, the method returns without
                // doing anything.
                if (clsDeclaration.DOCUMENT_FICHIER != null)
                {
                    string ROOT_FOLDER = "C:\\temp\\uploads";
                    DirectoryInfo vdir = new DirectoryInfo(ROOT_FOLDER);
                    if (!vdir.Exists)
                    {
                        // The folder is created on first use, so the first upload works on a
                        // machine where it does not yet exist.
                        vdir.Create();
                    }
                    // A null from pvpCheminDansDossier, for a name that is empty or would land
                    // outside ROOT_FOLDER, skips the save without raising any error.
                    string myFilePath = pvpCheminDansDossier(ROOT_FOLDER, clsDeclaration.DOCUMENT_FICHIER.FileName);
                    // An existing file is never overwritten. A second upload of "plan site.pdf"
                    // maps to the same "plansite.pdf" and is silently skipped. A later
                    // "plansite.pdf" is skipped too, since both names collapse to the same file.
                    if (myFilePath != null && !System.IO.File.Exists(myFilePath))
                    {
                        clsDeclaration.DOCUMENT_FICHIER.SaveAs(myFilePath);
                    }
                }
            }
            catch (Exception vex)
            {
                throw;
            }
        }
        /// <summary>
        /// Performs the same steps as pvgUPloadFile1 on clsDeclaration.DOCUMENT_FICHIER: it creates
        /// the folder if needed, builds the path through pvpCheminDansDossier, saves only when no
        /// file of that name exists, and passes any exception on.
        /// </summary>
        public void pvgUPloadFile2(HttpPostedFileBase file)
        {
            try
            {
                if (clsDeclaration.DOCUMENT_FICHIER != null)
                {
                    string ROOT_FOLDER = "C:\\temp\\uploads";
                    DirectoryInfo vdir = new DirectoryInfo(ROOT_FOLDER);
                    if (!vdir.Exists)
                    {
                        vdir.Create();
                    }
                    string myFilePath = pvpCheminDansDossier(ROOT_FOLDER, clsDeclaration.DOCUMENT_FICHIER.FileName);
                    if (myFilePath != null && !System.IO.File.Exists(myFilePath))
                    {
                        clsDeclaration.DOCUMENT_FICHIER.SaveAs(myFilePath);
                    }
                }
            }
            catch (Exception vex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the full path at which an uploaded name may be saved inside vDossier. It returns
        /// null when the name is unusable or the combined path would leave the folder.
        /// </summary>
        private static string pvpCheminDansDossier(string vDossier, string vNomFichier)
        {
            // Path.GetFileName drops any directory part, so "a/b/report.pdf" becomes "report.pdf",
            // and spaces are stripped as pvgUPloadFile3 records the name. A null name is turned
            // into "" so it falls into the rejection below instead of throwing.
            string vNom = Path.GetFileName(vNomFichier ?? "").Replace(" ", "");
            // After stripping, an empty name and the special names "." and ".." are refused, since
            // they would point at the folder itself or its parent.
            if (string.IsNullOrEmpty(vNom) || vNom == "." || vNom == "..") return null;
            string vBase = Path.GetFullPath(vDossier).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // A name with characters the path methods reject throws instead of returning null, and
            // pvgUPloadFile1 passes that exception on to its caller.
            string vChemin = Path.GetFullPath(Path.Combine(vBase, vNom));
            return vChemin.StartsWith(vBase, StringComparison.OrdinalIgnoreCase) ? vChemin : null;
        }


        #endregion
    }
}
