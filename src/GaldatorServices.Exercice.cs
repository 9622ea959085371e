/*
 * Exposes three service operations over exercise records, each taking a list of requests. One
 * passes items to pvgMiseajour; two run list queries and return DTOs, either with every column or
 * with only the exercise code and start date. Every operation first copies the OE_D and OE_X app
 * settings into the shared clsDonnee and sets the thread culture to fr-FR. It then checks all
 * requests before opening one transaction through clsDonnee.pvgDemarrerTransaction, and hands each
 * request to a new clsExerciceWSBLL with a clsObjetEnvoi carrying OE_PARAM. Validation failures
 * and exceptions raised inside the try block come back as clsResultat entries with SL_RESULTAT
 * "FALSE", and the finally block closes the transaction with the negation of OR_BOOLEEN.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using Galdator.BOJ;
using Galdator.DTO;
using System.Data;
using System.Globalization;
using System.Threading;
using Galdator.DTO.Common;
using clsExercice = Galdator.DTO.clsExercice;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsObjetRetour = Galdator.BOJ.clsObjetRetour;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region "Les Services"

        #region "Pour les Exercices"

        #region "Exercice>Mise à jour"
        /// <summary>
        /// Validates every item before writing any, so one bad item anywhere in the list stops the
        /// whole call before the transaction opens. It then maps each DTO to a
        /// Galdator.BOJ.clsExercice, converting the date strings to DateTime, and passes it to
        /// pvgMiseajour inside one transaction shared by all items. The result is a single
        /// clsExercice whose clsResultat reports success, the first missing field, or an exception
        /// message.
        /// </summary>
        public clsExercice pvgMajExercice(List<clsExercice> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();
            // ConfigurationManager.AppSettings returns null for a missing key, and that null is
            // what reaches clsDonnee below.
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is set before any validation, so even a call rejected by the checks below
            // has already overwritten these two values.
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<clsExercice> listeReponse = new List<clsExercice>();

            // The fr-FR culture stays on the current thread after the method returns.
            // DateTime.Parse below relies on it and reads numeric dates day first, so a client
            // sending month-first strings gets day and month swapped or a FormatException.
            CultureInfo myCIintl = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // First pass, with checks only and no writes. Because listeReponse is still empty
            // here, each early return of listeReponse[0] hands back the entry just added. Example:
            // with three items where the second lacks TYPEOPERATION, the first passes, the second
            // returns GNE0001 with "TYPEOPERATION", and the third is never examined.
            foreach (clsExercice exerciceEntete in Objets)
            {
                // A missing clsObjetEnvoi is checked first because every later test reads
                // TYPEOPERATION from it.
                if (exerciceEntete.clsObjetEnvoi == null)
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                #region "Contrôles de saisies"

                // TYPEOPERATION selects which fields are mandatory. "0" and "1" need every field
                // checked below, "2" needs only AN_CODEANTENNE and EX_EXERCICE, and any other
                // non-empty value needs none of them.
                if (string.IsNullOrEmpty(exerciceEntete.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                // Checked for "0", "1" and "2"; AN_CODEANTENNE is also the first element of the
                // OE_PARAM sent with the item.
                if (string.IsNullOrEmpty(exerciceEntete.AN_CODEANTENNE) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                                                                exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1" ||
                                                                exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                // Required only for "0" and "1". A "2" item may leave AG_CODEAGENT empty, and it
                // is still copied unchanged to the business object.
                if (string.IsNullOrEmpty(exerciceEntete.AG_CODEAGENT) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                                                                exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                // Like AN_CODEANTENNE, this is needed for "2" as well, since the pair forms
                // OE_PARAM for the call.
                if (string.IsNullOrEmpty(exerciceEntete.EX_EXERCICE) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_EXERCICE";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                // From here on, every check applies to "0" and "1" only. Date fields are tested
                // for emptiness alone, so a non-empty but malformed string passes here and fails
                // later in DateTime.Parse, after the transaction has started.
                if (string.IsNullOrEmpty(exerciceEntete.JT_DATEJOURNEETRAVAIL) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! JT_DATEJOURNEETRAVAIL";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                if (string.IsNullOrEmpty(exerciceEntete.EX_DATEDEBUT) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEDEBUT";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                if (string.IsNullOrEmpty(exerciceEntete.EX_DATEFIN) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEFIN";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                if (string.IsNullOrEmpty(exerciceEntete.EX_DESCEXERCICE) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DESCEXERCICE";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                // The two balance-sheet dates are checked separately from EX_DATEDEBUT and
                // EX_DATEFIN. No ordering between any of the dates is enforced here.
                if (string.IsNullOrEmpty(exerciceEntete.EX_DATEDEBUTBILAN) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEDEBUTBILAN";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                if (string.IsNullOrEmpty(exerciceEntete.EX_DATEFINBILAN) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEFINBILAN";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                if (string.IsNullOrEmpty(exerciceEntete.EX_ETATEXERCICE) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_ETATEXERCICE";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                // Only presence is checked for the state and double-exercise fields; their values
                // are passed through unchanged.
                if (string.IsNullOrEmpty(exerciceEntete.EX_DOUBLEEXERCICE) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DOUBLEEXERCICE";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }

                if (string.IsNullOrEmpty(exerciceEntete.EX_DATESAISIE) && (exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    exerciceEntete.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATESAISIE";
                    listeReponse.Add(reponseTemp);
                    return listeReponse[0];
                }
                #endregion
            }

            // Second pass, reached only when every item passed the checks. All items share the one
            // transaction opened here, and the finally block closes it once for all of them.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsExercice exerciceEntete in Objets)
                {
                    // A fresh clsObjetEnvoi per item carries only OE_PARAM. The OE_D and OE_X set
                    // on the first instance are not copied to it, because clsDonnee already holds
                    // them.
                    objetEnvoi = new clsObjetEnvoi();
                    clsExerciceWSBLL bllExercice = new clsExerciceWSBLL();

                    // The DTO carries everything as strings. The business object takes DateTime
                    // for the six date fields and copies the text fields unchanged.
                    Galdator.BOJ.clsExercice exercice = new Galdator.BOJ.clsExercice();
                    exercice.AN_CODEANTENNE = exerciceEntete.AN_CODEANTENNE;
                    exercice.AG_CODEAGENT = exerciceEntete.AG_CODEAGENT;
                    exercice.EX_EXERCICE = exerciceEntete.EX_EXERCICE;
                    // Each date string is parsed under fr-FR; an empty one (a "2" needs none) gives
                    // DateTime.MinValue. A string that does not parse throws FormatException, which
                    // the general handler turns into a FALSE entry holding the exception message.
                    exercice.JT_DATEJOURNEETRAVAIL = string.IsNullOrEmpty(exerciceEntete.JT_DATEJOURNEETRAVAIL) ? DateTime.MinValue : DateTime.Parse(exerciceEntete.JT_DATEJOURNEETRAVAIL);
                    exercice.EX_DATEDEBUT = string.IsNullOrEmpty(exerciceEntete.EX_DATEDEBUT) ? DateTime.MinValue : DateTime.Parse(exerciceEntete.EX_DATEDEBUT);
                    exercice.EX_DATEFIN = string.IsNullOrEmpty(exerciceEntete.EX_DATEFIN) ? DateTime.MinValue : DateTime.Parse(exerciceEntete.EX_DATEFIN);
                    exercice.EX_DESCEXERCICE = exerciceEntete.EX_DESCEXERCICE;
                    exercice.EX_DATEDEBUTBILAN = string.IsNullOrEmpty(exerciceEntete.EX_DATEDEBUTBILAN) ? DateTime.MinValue : DateTime.Parse(exerciceEntete.EX_DATEDEBUTBILAN);
                    exercice.EX_DATEFINBILAN = string.IsNullOrEmpty(exerciceEntete.EX_DATEFINBILAN) ? DateTime.MinValue : DateTime.Parse(exerciceEntete.EX_DATEFINBILAN);
                    exercice.EX_ETATEXERCICE = exerciceEntete.EX_ETATEXERCICE;
                    exercice.EX_DOUBLEEXERCICE = exerciceEntete.EX_DOUBLEEXERCICE;
                    exercice.EX_DATESAISIE = string.IsNullOrEmpty(exerciceEntete.EX_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(exerciceEntete.EX_DATESAISIE);
                    // TYPEOPERATION travels on the business object itself, so pvgMiseajour
                    // receives the same code that drove the checks above.
                    exercice.TYPEOPERATION = exerciceEntete.clsObjetEnvoi.TYPEOPERATION;

                    // OE_PARAM holds two entries in this order: AN_CODEANTENNE, then EX_EXERCICE.
                    objetEnvoi.OE_PARAM = new string[] { exercice.AN_CODEANTENNE, 
                                                         exercice.EX_EXERCICE
                                                        };
                    // SetValue runs only if pvgMiseajour returns. When the call throws, the handlers
                    // below set OR_BOOLEEN to false, so the items already saved are rolled back too.
                    objetRetour.SetValue(true, bllExercice.pvgMiseajour(clsDonnee, exercice, objetEnvoi), "Opération effectuée avec succès !!!");

                    // One success entry is added per item, so two saved items give two SUCCESS
                    // entries, though only the first reaches the caller.
                    if (objetRetour.OR_BOOLEEN)
                    {
                        clsExercice reponseTemp = new clsExercice();
                        reponseTemp.clsResultat = new clsResultat();
                        reponseTemp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        reponseTemp.clsResultat.SL_RESULTAT = "TRUE";
                        reponseTemp.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listeReponse.Add(reponseTemp);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                // OR_BOOLEEN is forced to false before finally runs. listeReponse is cleared so
                // that success entries from earlier items are not returned ahead of the error.
                // This entry has no SL_CODEMESSAGE, unlike the validation failures.
                objetRetour.OR_BOOLEEN = false;
                listeReponse.Clear();
                clsExercice reponseTemp = new clsExercice();
                reponseTemp.clsResultat = new clsResultat();
                reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                reponseTemp.clsResultat.SL_MESSAGE = SqlEx.Message;
                listeReponse.Add(reponseTemp);
            }
            catch (Exception ex)
            {
                // Any other exception is handled the same way, for example a FormatException from
                // DateTime.Parse. The caller can tell this case from an SQL error only by the
                // message text.
                objetRetour.OR_BOOLEEN = false;
                listeReponse.Clear();
                clsExercice reponseTemp = new clsExercice();
                reponseTemp.clsResultat = new clsResultat();
                reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                reponseTemp.clsResultat.SL_MESSAGE = ex.Message;
                listeReponse.Add(reponseTemp);
            }
            finally
            {
                // Runs whether the loop finished or threw; the argument is true exactly when
                // OR_BOOLEEN is false.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }
            // The caller receives only the first entry of listeReponse, however many items were
            // processed: after an error, the error entry alone; null for an empty request.
            return listeReponse.Count > 0 ? listeReponse[0] : null;
        }
        #endregion

        #region "Exercice>Chargement du DataTable"
        /// <summary>
        /// Runs one list query per request, each with that request's own OE_PARAM, and concatenates
        /// all rows into one returned list. Unlike pvgMajExercice, it returns every entry, not just
        /// the first. Only clsObjetEnvoi and TYPEOPERATION are checked, and the value of
        /// TYPEOPERATION is not used after the checks.
        /// </summary>
        public List<clsExercice> pvgListeExercice(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();
            // Same shared-state setup as pvgMajExercice. It runs before the checks, so even a
            // rejected call changes clsDonnee and the thread culture.
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<clsExercice> listeReponse = new List<clsExercice>();

            CultureInfo myCIintl = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // All requests are checked before the transaction opens, and the first failure returns
            // a one-entry list with GNE0001.
            foreach (clsObjetEnvoiListe objetEnvoiListe in Objets)
            {
                if (objetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeReponse.Add(reponseTemp);
                    return listeReponse;
                }

                if (string.IsNullOrEmpty(objetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeReponse.Add(reponseTemp);
                    return listeReponse;
                }
            }

            try
            {
                // A single transaction wraps every query, and the finally block closes it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objetEnvoiListe in Objets)
                {
                    objetEnvoi = new clsObjetEnvoi();
                    clsExerciceWSBLL bllExercice = new clsExerciceWSBLL();

                    // OE_PARAM is passed through from the client as given; its length and content
                    // are not checked here.
                    objetEnvoi.OE_PARAM = objetEnvoiListe.OE_PARAM;
                    // objetRetour is reused across requests, so after this call its OR_BOOLEEN and
                    // OR_DATASET describe only the latest request.
                    objetRetour.SetValue(true, bllExercice.pvgChargerDansDataSet(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");

                    if (objetRetour.OR_BOOLEEN)
                    {
                        // Tables[0] must exist. With no tables, the indexer throws
                        // IndexOutOfRangeException, which the general handler turns into a FALSE
                        // entry.
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one SUCCESS entry. Date columns go through ToString
                            // before pvgFormaterDate, so a DBNull reaches it as an empty string.
                            // AG_CODEAGENT is not filled from the row.
                            foreach (DataRow dr in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsExercice reponseTemp = new clsExercice();
                                reponseTemp.clsResultat = new clsResultat();
                                reponseTemp.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                reponseTemp.EX_EXERCICE = dr["EX_EXERCICE"].ToString();
                                reponseTemp.JT_DATEJOURNEETRAVAIL = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["JT_DATEJOURNEETRAVAIL"].ToString());
                                reponseTemp.EX_DATEDEBUT = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEDEBUT"].ToString());
                                reponseTemp.EX_DATEFIN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEFIN"].ToString());
                                reponseTemp.EX_DESCEXERCICE = dr["EX_DESCEXERCICE"].ToString();
                                reponseTemp.EX_DATEDEBUTBILAN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEDEBUTBILAN"].ToString());
                                reponseTemp.EX_DATEFINBILAN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEFINBILAN"].ToString());
                                reponseTemp.EX_ETATEXERCICE = dr["EX_ETATEXERCICE"].ToString();
                                reponseTemp.EX_DOUBLEEXERCICE = dr["EX_DOUBLEEXERCICE"].ToString();
                                reponseTemp.EX_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATESAISIE"].ToString());

                                reponseTemp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                reponseTemp.clsResultat.SL_RESULTAT = "TRUE";
                                reponseTemp.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeReponse.Add(reponseTemp);
                            }
                        }
                        else
                        {
                            // Each request that yields no rows adds its own GNE0280 entry.
                            // Example: with two requests where only the first finds three rows,
                            // the list holds three SUCCESS entries followed by one GNE0280 entry.
                            clsExercice reponseTemp = new clsExercice();
                            reponseTemp.clsResultat = new clsResultat();
                            reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                            reponseTemp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeReponse.Add(reponseTemp);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue. It gives the same
                        // GNE0280 entry as an empty table, so the caller cannot tell the two
                        // apart.
                        clsExercice reponseTemp = new clsExercice();
                        reponseTemp.clsResultat = new clsResultat();
                        reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                        reponseTemp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeReponse.Add(reponseTemp);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                // Unlike pvgMajExercice, the list is not cleared and OR_BOOLEEN is not changed.
                // Entries from requests that finished before the exception stay ahead of this
                // FALSE entry, and finally closes the transaction with the flag left by the last
                // SetValue.
                clsExercice reponseTemp = new clsExercice();
                reponseTemp.clsResultat = new clsResultat();
                reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                reponseTemp.clsResultat.SL_MESSAGE = SqlEx.Message;
                listeReponse.Add(reponseTemp);
            }
            catch (Exception ex)
            {
                // Any other exception is reported the same way with its message. This includes a
                // missing Tables[0], or a column name absent from the row, for which the DataRow
                // indexer throws.
                clsExercice reponseTemp = new clsExercice();
                reponseTemp.clsResultat = new clsResultat();
                reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                reponseTemp.clsResultat.SL_MESSAGE = ex.Message;
                listeReponse.Add(reponseTemp);
            }
            finally
            {
                // The flag is the negation of objetRetour.OR_BOOLEEN as it stands when the loop
                // ends or throws.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }
            // For an empty Objets, no query runs and the result is an empty list.
            return listeReponse;
        }

        #endregion

        #region "Exercice>Chargement en combo"
        /// <summary>
        /// Follows the same flow as pvgListeExercice, but calls pvgChargerDansDataSetPourCombo and
        /// fills only EX_EXERCICE and EX_DATEDEBUT for each row.
        /// </summary>
        public List<clsExercice> pvgListeExerciceCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<clsExercice> listeReponse = new List<clsExercice>();

            CultureInfo myCIintl = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // Same pre-checks as pvgListeExercice: only clsObjetEnvoi and TYPEOPERATION are
            // tested, and the first failure returns a one-entry GNE0001 list.
            foreach (clsObjetEnvoiListe objetEnvoiListe in Objets)
            {
                if (objetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeReponse.Add(reponseTemp);
                    return listeReponse;
                }

                if (string.IsNullOrEmpty(objetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercice reponseTemp = new clsExercice();
                    reponseTemp.clsResultat = new clsResultat();
                    reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                    reponseTemp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeReponse.Add(reponseTemp);
                    return listeReponse;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objetEnvoiListe in Objets)
                {
                    objetEnvoi = new clsObjetEnvoi();
                    clsExerciceWSBLL bllExercice = new clsExerciceWSBLL();

                    // OE_PARAM is forwarded unchanged; the combo loader gets no other per-request
                    // data.
                    objetEnvoi.OE_PARAM = objetEnvoiListe.OE_PARAM;
                    objetRetour.SetValue(true, bllExercice.pvgChargerDansDataSetPourCombo(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");

                    if (objetRetour.OR_BOOLEEN)
                    {
                        // As in pvgListeExercice, a DataSet without tables makes this indexer
                        // throw into the general handler.
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsExercice reponseTemp = new clsExercice();
                                reponseTemp.clsResultat = new clsResultat();
                                reponseTemp.EX_EXERCICE = dr["EX_EXERCICE"].ToString();
                                // EX_DATEDEBUT is the column's plain ToString() and is not passed
                                // through pvgFormaterDate as in pvgListeExercice. If the column
                                // holds a DateTime, its text follows the fr-FR culture set above
                                // and includes the time part.
                                reponseTemp.EX_DATEDEBUT = dr["EX_DATEDEBUT"].ToString();

                                reponseTemp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                reponseTemp.clsResultat.SL_RESULTAT = "TRUE";
                                reponseTemp.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeReponse.Add(reponseTemp);
                            }
                        }
                        else
                        {
                            // An empty table adds one GNE0280 entry for that request, and the loop
                            // continues with the next request.
                            clsExercice reponseTemp = new clsExercice();
                            reponseTemp.clsResultat = new clsResultat();
                            reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                            reponseTemp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeReponse.Add(reponseTemp);
                        }
                    }
                    else
                    {
                        // Same GNE0280 entry when OR_BOOLEEN is false, indistinguishable from an
                        // empty result.
                        clsExercice reponseTemp = new clsExercice();
                        reponseTemp.clsResultat = new clsResultat();
                        reponseTemp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                        reponseTemp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeReponse.Add(reponseTemp);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                // As in pvgListeExercice, earlier entries are kept and the FALSE entry is appended
                // last.
                clsExercice reponseTemp = new clsExercice();
                reponseTemp.clsResultat = new clsResultat();
                reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                reponseTemp.clsResultat.SL_MESSAGE = SqlEx.Message;
                listeReponse.Add(reponseTemp);
            }
            catch (Exception ex)
            {
                clsExercice reponseTemp = new clsExercice();
                reponseTemp.clsResultat = new clsResultat();
                reponseTemp.clsResultat.SL_RESULTAT = "FALSE";
                reponseTemp.clsResultat.SL_MESSAGE = ex.Message;
                listeReponse.Add(reponseTemp);
            }
            finally
            {
                // Closes the one transaction opened above, with the negation of OR_BOOLEEN as it
                // stands at this point.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }
            // Returns all accumulated entries, which can mix SUCCESS rows, GNE0280 entries and a
            // final FALSE entry.
            return listeReponse;
        }
        #endregion
        #endregion

        #endregion
    }
}
