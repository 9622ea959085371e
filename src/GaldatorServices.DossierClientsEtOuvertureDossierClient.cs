/*
 * Serves three service calls that read and write document records through WSBLL classes, all built
 * the same way: copy the OE_D and OE_X app settings onto the shared clsDonnee, set the thread
 * culture to fr-FR, check every incoming object, then open a transaction on clsDonnee, call a BLL
 * object once per input item and map its result into DTOs carrying a clsResultat status. Checks
 * finish before pvgDemarrerTransaction, so a rejected batch reaches no BLL call. Each finally
 * block ends the transaction with the negation of clsReponse.OR_BOOLEEN. Two calls return every
 * mapped row; pvgMajOuvertureDossierClient returns one status entry.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.ServiceModel;
using System.Threading;
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.DTO.Common;
using Galdator.WCF;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using WEB.WSTOOLS.clsDate;
using clsDocumentouverturedossierclient = Galdator.DTO.clsDocumentouverturedossierclient;
using clsDocumentouverturedossierclientprincipal = Galdator.DTO.clsDocumentouverturedossierclientprincipal;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL
        /// <summary>
        /// Checks every object, then for each one queries
        /// clsDocumentouverturedossierclientprincipalWSBLL with ten positional parameters and
        /// flattens the rows of all queries into one list. Each row becomes a success DTO, and an
        /// object whose query yields no rows adds one GNE0280 entry instead. The list can therefore
        /// mix data and not-found entries: two objects giving 3 rows and 0 rows produce 4 entries.
        /// A failing check returns a list holding only that error.
        /// </summary>
        public List<clsDocumentouverturedossierclientprincipal> pvgChargerDansDataSetDossierClients(List<clsDocumentouverturedossierclientprincipal> Objets)
        {
            clsObjetRetour clsReponse = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();

            // The two settings go both into clsEnvoi and onto the shared clsDonnee; only clsDonnee
            // keeps them, because clsEnvoi is replaced for each object in the loop below.
            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsDocumentouverturedossierclientprincipal> lstObjetR = new List<clsDocumentouverturedossierclientprincipal>();
            // Setting the culture on the current thread affects culture-sensitive formatting and
            // parsing for the rest of the call, and it stays on the thread after the call returns.
            CultureInfo fr = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = fr;

            // First pass checks all objects before any database work. The checks run in this order
            // and the first empty field ends the call, so an object missing both DATEDEBUT and
            // AG_CODEAGENT reports only DATEDEBUT. A null Objets list throws here, outside the
            // try, so it is not turned into an error entry.
            foreach (clsDocumentouverturedossierclientprincipal Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstObjetR.Add(DTO);
                    // Returns at once with this error as the only element; objects after this one
                    // are not checked.
                    return lstObjetR;
                }
                if (String.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstObjetR.Add(DTO);
                    return lstObjetR;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.DATEDEBUT))
                {
                    clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    lstObjetR.Add(DTO);
                    return lstObjetR;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.DATEFIN))
                {
                    clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    lstObjetR.Add(DTO);
                    return lstObjetR;
                }
                // AG_CODEAGENT and AN_CODEANTENNE are the only object fields checked; the other
                // five object fields placed in OE_PARAM may be null or empty.
                if (String.IsNullOrEmpty(Objet.AG_CODEAGENT))
                {
                    clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    lstObjetR.Add(DTO);
                    return lstObjetR;
                }
                if (String.IsNullOrEmpty(Objet.AN_CODEANTENNE))
                {
                    clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    lstObjetR.Add(DTO);
                    return lstObjetR;
                }
            }

            // Everything from here runs in one transaction opened on clsDonnee; the finally block
            // closes it whether the loop completes or throws.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsDocumentouverturedossierclientprincipal Objet in Objets)
                {
                    // A fresh clsObjetEnvoi per object carries only OE_PARAM into the BLL call;
                    // the configured values set at the top are not copied into it.
                    clsEnvoi = new clsObjetEnvoi();
                    clsDocumentouverturedossierclientprincipalWSBLL clsBLL = new clsDocumentouverturedossierclientprincipalWSBLL();
                    // Positional array: AN_CODEANTENNE is at index 0 and TYPEOPERATION at index 9,
                    // so reordering or inserting an entry changes the index of every later value
                    // the BLL receives.
                    clsEnvoi.OE_PARAM = new String[] { Objet.AN_CODEANTENNE,Objet.AC_CODEACTEUR,Objet.LT_NUMEROLOT,Objet.SI_CODESITE,
                                                       Objet.TL_CODETYPELOT,Objet.IL_CODEILOT, Objet.clsObjetEnvoi.DATEDEBUT, Objet.clsObjetEnvoi.DATEFIN,Objet.AG_CODEAGENT, Objet.clsObjetEnvoi.TYPEOPERATION };
                    // SetValue stores the returned DataSet in clsReponse. The flag it leaves in
                    // OR_BOOLEEN chooses between mapping rows and adding the not-found entry, and
                    // the value left by the last object is the one the finally block reads.
                    clsReponse.SetValue(true, clsBLL.pvgChargerDansDataSetDossierClients(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");
                    if (clsReponse.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read; any further tables are
                        // ignored.
                        if (clsReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsReponse.OR_DATASET.Tables[0].Rows)
                            {
                                clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                                DTO.clsResultat = new clsResultat();
                                // Each column is read by name, so a column absent from the result
                                // throws ArgumentException and ends the batch in the catch below;
                                // a DBNull value becomes an empty string through ToString.
                                DTO.DP_CODEDOCUMMENTPRINCIPAL = dr["DP_CODEDOCUMMENTPRINCIPAL"].ToString();
                                DTO.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                DTO.LO_CODELOCALITE = dr["LO_CODELOCALITE"].ToString();
                                DTO.LO_LIBELLELOCALITE = dr["LO_LIBELLELOCALITE"].ToString();
                                DTO.SI_CODESITE = dr["SI_CODESITE"].ToString();
                                DTO.SI_LIBELLESITE = dr["SI_LIBELLESITE"].ToString();
                                DTO.LT_CODELOT = dr["LT_CODELOT"].ToString();
                                DTO.TL_CODETYPELOT = dr["TL_CODETYPELOT"].ToString();
                                DTO.TL_LIBELLETYPELOT = dr["TL_LIBELLETYPELOT"].ToString();
                                DTO.IL_CODEILOT = dr["IL_CODEILOT"].ToString();
                                DTO.IL_NUMEROILOT = dr["IL_NUMEROILOT"].ToString();
                                DTO.AC_CODEACTEUR = dr["AC_CODEACTEUR"].ToString();
                                DTO.AC_NUMEROACTEUR = dr["AC_NUMEROACTEUR"].ToString();
                                DTO.AC_NOMACTEUR = dr["AC_NOMACTEUR"].ToString();
                                DTO.AC_CONTACT = dr["AC_CONTACT"].ToString();
                                DTO.AC_EMAIL = dr["AC_EMAIL"].ToString();
                                DTO.LT_NUMEROLOT = dr["LT_NUMEROLOT"].ToString();
                                DTO.LT_PRIXACHATLOT = dr["LT_PRIXACHATLOT"].ToString();
                                DTO.LT_PRIXVENTELOT = dr["LT_PRIXVENTELOT"].ToString();
                                DTO.LT_LONGITUDE = dr["LT_LONGITUDE"].ToString();
                                DTO.LT_LATITUDE = dr["LT_LATITUDE"].ToString();
                                DTO.LT_SUPERFICIELOT = dr["LT_SUPERFICIELOT"].ToString();
                                // Only the two date columns go through ClasseDate.pvgFormaterDate;
                                // prices, coordinates and area stay as ToString renders them under
                                // the current fr-FR culture.
                                DTO.LT_DATESAISIE = ClasseDate.pvgFormaterDate(dr["LT_DATESAISIE"].ToString());
                                DTO.DP_DATESAISIE = ClasseDate.pvgFormaterDate(dr["DP_DATESAISIE"].ToString());

                                DTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                DTO.clsResultat.SL_RESULTAT = "TRUE";
                                DTO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstObjetR.Add(DTO);
                            }
                        }
                        else
                        {
                            clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                            DTO.clsResultat = new clsResultat();
                            DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            DTO.clsResultat.SL_RESULTAT = "FALSE";
                            DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstObjetR.Add(DTO);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue; it produces the same
                        // GNE0280 entry as an empty result, so the caller cannot tell the two
                        // cases apart.
                        clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                        DTO.clsResultat = new clsResultat();
                        DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        DTO.clsResultat.SL_RESULTAT = "FALSE";
                        DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstObjetR.Add(DTO);
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // Entries already added for earlier objects stay in the list and this exception
                // entry is appended after them, with SL_CODEMESSAGE left unset.
                clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                DTO.clsResultat = new clsResultat();
                DTO.clsResultat.SL_RESULTAT = "FALSE";
                DTO.clsResultat.SL_MESSAGE = sqlException.Message;
                lstObjetR.Add(DTO);
            }
            catch (Exception exception)
            {
                clsDocumentouverturedossierclientprincipal DTO = new clsDocumentouverturedossierclientprincipal();
                DTO.clsResultat = new clsResultat();
                DTO.clsResultat.SL_RESULTAT = "FALSE";
                DTO.clsResultat.SL_MESSAGE = exception.Message;
                lstObjetR.Add(DTO);
            }
            finally
            {
                // Passes the negation of the last OR_BOOLEEN value. The catch blocks here do not
                // change the flag, so after an exception the argument reflects the last completed
                // SetValue call.
                clsDonnee.pvgTerminerTransaction(!clsReponse.OR_BOOLEEN);
            }
            return lstObjetR;
        }
        #endregion

        #region OUVERTUREDOSSIERCLIENT

        /// <summary>
        /// Records, updates or deletes each document in the batch within one transaction. It
        /// returns only the first entry of the result list, so callers see one status for the whole
        /// batch. An empty Objets list adds no entry, and null is returned.
        /// </summary>
        public clsDocumentouverturedossierclient pvgMajOuvertureDossierClient(List<clsDocumentouverturedossierclient> Objets)
        {
            clsObjetRetour clsReponse = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();

            // Same setup as the loading call: clsDonnee keeps the two settings, while clsEnvoi is
            // replaced for each object inside the transaction loop.
            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsDocumentouverturedossierclient> lstObjetR = new List<clsDocumentouverturedossierclient>();
            CultureInfo fr = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = fr;

            // All objects are checked first. The first failing check returns its error through
            // lstObjetR[0], which is that entry because the list is still empty at this point, and
            // no transaction is opened.
            foreach (clsDocumentouverturedossierclient Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstObjetR.Add(DTO);
                    // Objects after this one are not checked and nothing is written.
                    return lstObjetR[0];
                }
                if (String.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstObjetR.Add(DTO);
                    return lstObjetR[0];
                }
                // Required fields depend on TYPEOPERATION: DP_CODEDOCUMMENTPRINCIPAL for "1" and
                // "2"; OP_CODEDOCUMENT, AG_CODEAGENT, DO_DATESAISIE and DO_URLDOCUMENT for "0" and
                // "1". So "1" needs all five, "2" needs only the DP code, and any other non-empty
                // value passes with none of them.
                if (string.IsNullOrEmpty(Objet.DP_CODEDOCUMMENTPRINCIPAL) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DP_CODEDOCUMMENTPRINCIPAL";
                    lstObjetR.Add(DTO);
                    return lstObjetR[0];
                }
                // Example: TYPEOPERATION "2" with an empty OP_CODEDOCUMENT passes this check, and
                // "0" with an empty DP_CODEDOCUMMENTPRINCIPAL passes the previous one.
                if (String.IsNullOrEmpty(Objet.OP_CODEDOCUMENT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! OP_CODEDOCUMENT";
                    lstObjetR.Add(DTO);
                    return lstObjetR[0];
                }
                if (String.IsNullOrEmpty(Objet.AG_CODEAGENT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    lstObjetR.Add(DTO);
                    return lstObjetR[0];
                }
                // Only emptiness is checked here; whether DO_DATESAISIE parses is found out later
                // by DateTime.Parse inside the transaction.
                if (String.IsNullOrEmpty(Objet.DO_DATESAISIE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DO_DATESAISIE";
                    lstObjetR.Add(DTO);
                    return lstObjetR[0];
                }
                if (String.IsNullOrEmpty(Objet.DO_URLDOCUMENT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DO_URLDOCUMENT";
                    lstObjetR.Add(DTO);
                    return lstObjetR[0];
                }
            }
            // All writes share one transaction on clsDonnee, opened only after every object has
            // passed the checks.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsDocumentouverturedossierclient Objet in Objets)
                {
                    clsEnvoi = new clsObjetEnvoi();
                    clsDocumentouverturedossierclientWSBLL clsBLL = new clsDocumentouverturedossierclientWSBLL();
                    // The DTO is copied field by field into the BOJ type that pvgMiseajour takes.
                    // TYPEOPERATION travels on clsTable, while clsEnvoi is new and given no values
                    // here.
                    Galdator.BOJ.clsDocumentouverturedossierclient clsTable = new Galdator.BOJ.clsDocumentouverturedossierclient();
                    clsTable.DP_CODEDOCUMMENTPRINCIPAL = Objet.DP_CODEDOCUMMENTPRINCIPAL;
                    clsTable.OP_CODEDOCUMENT = Objet.OP_CODEDOCUMENT;
                    clsTable.AG_CODEAGENT = Objet.AG_CODEAGENT;
                    // An empty date becomes DateTime.MinValue, which after the checks can only
                    // happen for TYPEOPERATION values other than "0" and "1". A non-empty date is
                    // parsed under the fr-FR culture set above, so the day comes before the month;
                    // text that does not parse throws FormatException, handled by the general
                    // catch.
                    clsTable.DO_DATESAISIE = string.IsNullOrEmpty(Objet.DO_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(Objet.DO_DATESAISIE);
                    clsTable.DO_URLDOCUMENT = Objet.DO_URLDOCUMENT;
                    clsTable.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;

                    // A success entry is added only when the response is true. A later failure
                    // in the batch clears these entries in the catch blocks, so the caller sees it.
                    clsReponse.SetValue(true, clsBLL.pvgMiseajour(clsDonnee, clsTable, clsEnvoi), "Opération effectuée avec succès !!!");
                    // When OR_BOOLEEN is false no entry is added for that object and the loop goes
                    // on, so a batch where no call succeeds and nothing throws ends with an empty
                    // list.
                    if (clsReponse.OR_BOOLEEN)
                    {
                        clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                        DTO.clsResultat = new clsResultat();
                        DTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        DTO.clsResultat.SL_RESULTAT = "TRUE";
                        DTO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstObjetR.Add(DTO);
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // Forcing the flag false makes the finally block pass true, whatever the last
                // SetValue left. Clearing the list drops the success entries so this exception
                // entry becomes lstObjetR[0].
                clsReponse.OR_BOOLEEN = false;
                lstObjetR.Clear();
                clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                DTO.clsResultat = new clsResultat();
                DTO.clsResultat.SL_RESULTAT = "FALSE";
                DTO.clsResultat.SL_MESSAGE = sqlException.Message;
                lstObjetR.Add(DTO);
            }
            catch (Exception exception)
            {
                // Catches everything else, including the FormatException from DateTime.Parse, with
                // the same flag and list handling as the SQL case.
                clsReponse.OR_BOOLEEN = false;
                lstObjetR.Clear();
                clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                DTO.clsResultat = new clsResultat();
                DTO.clsResultat.SL_RESULTAT = "FALSE";
                DTO.clsResultat.SL_MESSAGE = exception.Message;
                lstObjetR.Add(DTO);
            }
            finally
            {
                // The argument is true after an exception or when the last call left OR_BOOLEEN
                // false, and false when the last call succeeded.
                clsDonnee.pvgTerminerTransaction(!clsReponse.OR_BOOLEEN);
            }
            // Returns the first entry only: the validation error, the first success, or the
            // exception entry (the catch blocks clear the successes before it); null when
            // Objets is empty.
            return lstObjetR.Count > 0 ? lstObjetR[0] : null;
        }

        /// <summary>
        /// Runs one query per clsObjetEnvoiListe through
        /// clsDocumentouverturedossierclientWSBLL.pvgChargerDansDataSet and returns the rows of all
        /// queries as one list, with one GNE0280 entry for each query that finds nothing. It builds
        /// no parameter array: each item's OE_PARAM goes to the BLL as given.
        /// </summary>
        public List<clsDocumentouverturedossierclient> pvgListeOuvertureDossierClient(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsReponse = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();

            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsDocumentouverturedossierclient> lstObjetR = new List<clsDocumentouverturedossierclient>();
            CultureInfo fr = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = fr;

            // Only clsObjetEnvoi and its TYPEOPERATION are checked. OE_PARAM itself is not
            // checked, and TYPEOPERATION is not forwarded to the BLL call below.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstObjetR.Add(DTO);
                    return lstObjetR;
                }
                if (String.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                    DTO.clsResultat = new clsResultat();
                    DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    DTO.clsResultat.SL_RESULTAT = "FALSE";
                    DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstObjetR.Add(DTO);
                    return lstObjetR;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe Objet in Objets)
                {
                    clsEnvoi = new clsObjetEnvoi();
                    clsDocumentouverturedossierclientWSBLL clsBLL = new clsDocumentouverturedossierclientWSBLL();
                    // The array is assigned by reference from the input item, so the order and
                    // content of the query parameters are entirely the caller's.
                    clsEnvoi.OE_PARAM = Objet.OE_PARAM;
                    clsReponse.SetValue(true, clsBLL.pvgChargerDansDataSet(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");
                    if (clsReponse.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read; a query returning no rows adds one not-found
                        // entry for that item and the loop moves on to the next item.
                        if (clsReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsReponse.OR_DATASET.Tables[0].Rows)
                            {
                                clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                                DTO.clsResultat = new clsResultat();
                                // Columns are read by name, DBNull values become empty strings,
                                // and only DO_DATESAISIE goes through ClasseDate.pvgFormaterDate.
                                // COCHER and OP_NOMBRECOPIE are passed on as text.
                                DTO.DP_CODEDOCUMMENTPRINCIPAL = dr["DP_CODEDOCUMMENTPRINCIPAL"].ToString();
                                DTO.OP_CODEDOCUMENT = dr["OP_CODEDOCUMENT"].ToString();
                                DTO.OP_LIBELLEDOCUMENT = dr["OP_LIBELLEDOCUMENT"].ToString();
                                DTO.OP_NOMBRECOPIE = dr["OP_NOMBRECOPIE"].ToString();
                                DTO.COCHER = dr["COCHER"].ToString();
                                DTO.AG_CODEAGENT = dr["AG_CODEAGENT"].ToString();
                                DTO.DO_DATESAISIE = ClasseDate.pvgFormaterDate(dr["DO_DATESAISIE"].ToString());
                                DTO.DO_URLDOCUMENT = dr["DO_URLDOCUMENT"].ToString();
                                DTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                DTO.clsResultat.SL_RESULTAT = "TRUE";
                                DTO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstObjetR.Add(DTO);
                            }
                        }
                        else
                        {
                            clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                            DTO.clsResultat = new clsResultat();
                            DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            DTO.clsResultat.SL_RESULTAT = "FALSE";
                            DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstObjetR.Add(DTO);
                        }
                    }
                    else
                    {
                        // Same GNE0280 entry as an empty result, given when OR_BOOLEEN is false
                        // after SetValue.
                        clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                        DTO.clsResultat = new clsResultat();
                        DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        DTO.clsResultat.SL_RESULTAT = "FALSE";
                        DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstObjetR.Add(DTO);
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // Rows already mapped for earlier items are kept and this error entry is appended
                // after them, without an SL_CODEMESSAGE.
                clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                DTO.clsResultat = new clsResultat();
                DTO.clsResultat.SL_RESULTAT = "FALSE";
                DTO.clsResultat.SL_MESSAGE = sqlException.Message;
                lstObjetR.Add(DTO);
            }
            catch (Exception exception)
            {
                clsDocumentouverturedossierclient DTO = new clsDocumentouverturedossierclient();
                DTO.clsResultat = new clsResultat();
                DTO.clsResultat.SL_RESULTAT = "FALSE";
                DTO.clsResultat.SL_MESSAGE = exception.Message;
                lstObjetR.Add(DTO);
            }
            finally
            {
                // Reads the flag from the last SetValue, which the catch blocks here leave
                // unchanged.
                clsDonnee.pvgTerminerTransaction(!clsReponse.OR_BOOLEEN);
            }
            // The caller gets every mapped row plus any not-found or error entries, each marked by
            // clsResultat.SL_RESULTAT.
            return lstObjetR;
        }
        #endregion



    }
}
