/*
 * Exposes three service operations on clsCompteutilisateur records: one validates and writes a
 * batch, and two read rows back into lists of DTOs. Each copies the OE_D and OE_X settings onto
 * the shared clsDonnee and sets fr-FR as the thread's culture. Each then checks every request item
 * before touching data, and the first missing field returns a single GNE0001 result. Next it opens
 * one transaction on clsDonnee, calls clsCompteutilisateurWSBLL once per item and maps the outcome
 * into clsResultat fields. A finally block then ends the transaction with the negated OR_BOOLEEN
 * of the shared OBJRES.
 */
using Galdator.BOJ;
using System;
using System.Collections.Generic;
using Galdator.WSBLL;
using Galdator.DTO;
using System.Data;
using WEB.WSTOOLS.clsDate;
using System.Configuration;
using System.Threading;
using System.Globalization;
using clsCompteutilisateur = Galdator.DTO.clsCompteutilisateur;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Validates every item in Objets, then writes them all in one transaction through
        /// pvgMiseajour, and returns a single clsCompteutilisateur whose clsResultat reports the
        /// outcome. Only the first entry of objlst is returned, so a batch of three successful
        /// items yields one SUCCESS result. An empty Objets, or a batch where no call left
        /// OR_BOOLEEN true, leaves objlst empty and returns null.
        /// </summary>
        public clsCompteutilisateur pvgMajCompteUtilisateur(List<clsCompteutilisateur> Objets)
        {
            // OBJRES is reused for every item, and the finally block reads its OR_BOOLEEN to end
            // the transaction, so it holds whatever the last SetValue call or catch block left.
            clsObjetRetour OBJRES = new clsObjetRetour();
            //on instancie l'objet d'envoi
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            // These two settings are copied onto clsDonnee before the transaction starts. The
            // objEnvoi built here is replaced for each item later, and those replacements do not
            // carry OE_D or OE_X.
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsCompteutilisateur> objlst = new List<clsCompteutilisateur>();

            // With fr-FR as the thread culture, DateTime.Parse below reads a dd/MM/yyyy string day
            // first. The culture stays set on the thread after the method returns.
            CultureInfo culture = new CultureInfo("fr-FR");

            // on applique le culture utilisé à tout le thread
            Thread.CurrentThread.CurrentCulture = culture;

            // First pass over all items, before any transaction is opened. The first empty field
            // found returns one GNE0001 error straight away, so nothing in the batch is written if
            // any item fails a check.
            foreach (clsCompteutilisateur objParam in Objets)
            {
                //les variables obligatoires
                if (objParam.clsObjetEnvoi == null)
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                // A null or empty TYPEOPERATION is rejected for every item, and its value then
                // decides which of the following checks apply.
                if (String.IsNullOrEmpty(objParam.clsObjetEnvoi.TYPEOPERATION))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                // The account code is required only for TYPEOPERATION "1" or "2", while every
                // later check applies to "0" or "1". So "2" needs just CU_CODECOMPTEUTULISATEUR,
                // "0" needs every field except it, and "1" needs all of them. A value such as "3"
                // passes every check.
                if (String.IsNullOrEmpty(objParam.CU_CODECOMPTEUTULISATEUR) && (objParam.clsObjetEnvoi.TYPEOPERATION == "1" || objParam.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_CODECOMPTEUTULISATEUR";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                // From here to the end of the loop, checks run in this order and stop at the first
                // empty field: AN_CODEANTENNE, TU_CODETYPEUTILISATEUR, AG_CODEAGENT, CU_LOGIN,
                // CU_MOTDEPASSE, CU_DATECREATION, CU_DATECLOTURE, PO_CODEPROFIL. AC_CODEACTEUR is
                // copied to the business object below but never checked.
                if (String.IsNullOrEmpty(objParam.AN_CODEANTENNE) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                if (String.IsNullOrEmpty(objParam.TU_CODETYPEUTILISATEUR) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TU_CODETYPEUTILISATEUR";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                if (String.IsNullOrEmpty(objParam.AG_CODEAGENT) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                if (String.IsNullOrEmpty(objParam.CU_LOGIN) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_LOGIN";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                if (String.IsNullOrEmpty(objParam.CU_MOTDEPASSE) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    // This message and the three after it end in one or two spaces, so a client
                    // comparing SL_MESSAGE text must match them exactly.
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_MOTDEPASSE ";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                // Only emptiness is checked for the dates. A non-empty value that is not a valid
                // fr-FR date passes here and throws later in DateTime.Parse inside the try block,
                // where it becomes a FALSE result carrying the exception message.
                if (String.IsNullOrEmpty(objParam.CU_DATECREATION) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_DATECREATION  ";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                if (String.IsNullOrEmpty(objParam.CU_DATECLOTURE) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_DATECLOTURE  ";
                    objlst.Add(objRetour);
                    return objlst[0];
                }
                if (String.IsNullOrEmpty(objParam.PO_CODEPROFIL) && (objParam.clsObjetEnvoi.TYPEOPERATION == "0" || objParam.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PO_CODEPROFIL  ";
                    objlst.Add(objRetour);

                    return objlst[0];
                }

            }

            // The write loop runs inside one transaction opened on the shared clsDonnee, and the
            // finally block ends it whether the loop finishes or throws.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // Second pass: each item is copied onto a BOJ business object and sent to
                // pvgMiseajour with a fresh clsObjetEnvoi. That object has no OE_D or OE_X, since
                // those values already sit on clsDonnee.
                foreach (clsCompteutilisateur objParam in Objets)
                {
                    //on instancie l'objet d'envoi
                    objEnvoi = new clsObjetEnvoi();

                    //On instancie la classe 
                    clsCompteutilisateurWSBLL objclsCompteutilisateur = new clsCompteutilisateurWSBLL();

                    //on instancie l'objet métier
                    BOJ.clsCompteutilisateur objCompteutilisateur = new BOJ.clsCompteutilisateur();
                    objCompteutilisateur.CU_CODECOMPTEUTULISATEUR = objParam.CU_CODECOMPTEUTULISATEUR;
                    objCompteutilisateur.AN_CODEANTENNE = objParam.AN_CODEANTENNE;
                    objCompteutilisateur.TU_CODETYPEUTILISATEUR = objParam.TU_CODETYPEUTILISATEUR;
                    objCompteutilisateur.AG_CODEAGENT = objParam.AG_CODEAGENT;
                    objCompteutilisateur.AC_CODEACTEUR = objParam.AC_CODEACTEUR;
                    objCompteutilisateur.CU_LOGIN = objParam.CU_LOGIN;
                    objCompteutilisateur.CU_MOTDEPASSE = objParam.CU_MOTDEPASSE;
                    // An empty date becomes DateTime.MinValue, and anything else is parsed with
                    // the fr-FR culture set above. The dates are required only for "0" and "1", so
                    // for "2" an empty date reaches the business object as MinValue.
                    objCompteutilisateur.CU_DATECREATION = String.IsNullOrEmpty(objParam.CU_DATECREATION) ? DateTime.MinValue : DateTime.Parse(objParam.CU_DATECREATION);
                    objCompteutilisateur.CU_DATECLOTURE = String.IsNullOrEmpty(objParam.CU_DATECLOTURE) ? DateTime.MinValue : DateTime.Parse(objParam.CU_DATECLOTURE);
                    objCompteutilisateur.PO_CODEPROFIL = objParam.PO_CODEPROFIL;
                    // The operation code travels on the business object rather than on objEnvoi,
                    // so pvgMiseajour receives it together with the data it applies to.
                    objCompteutilisateur.TYPEOPERATION = objParam.clsObjetEnvoi.TYPEOPERATION;

                    //on appelle la méthode de mise à jour
                    OBJRES.SetValue(
                        true,
                        objclsCompteutilisateur.pvgMiseajour(
                            clsDonnee,
                            objCompteutilisateur,
                            objEnvoi),
                       "Opération effectuée avec succès !!!");

                    //on bloc de traitement a réussi
                    if (OBJRES.OR_BOOLEEN)
                    {
                        //on instancie l'objet de retour
                        clsCompteutilisateur objRetour = new clsCompteutilisateur();
                        // A SUCCESS entry is added for each item whose call left OR_BOOLEEN true.
                        // An item whose call left it false adds nothing, and the loop moves on to
                        // the next item.
                        objRetour.clsResultat = new DTO.Common.clsResultat();
                        objRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objRetour.clsResultat.SL_RESULTAT = "TRUE";
                        objRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        objlst.Add(objRetour);
                    }
                }


            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // A database error discards any SUCCESS entries already gathered and leaves one
                // FALSE result carrying the SQL message, with SL_CODEMESSAGE unset. OR_BOOLEEN is
                // forced to false so the finally block passes true.
                OBJRES.OR_BOOLEEN = false;
                objlst.Clear();
                //on instancie l'objet de retour
                clsCompteutilisateur objRetour = new clsCompteutilisateur();
                objRetour.clsResultat = new DTO.Common.clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = sqlEx.Message;
                objlst.Add(objRetour);
            }
            catch (Exception ex)
            {
                // Any other exception, including a FormatException from DateTime.Parse, is handled
                // the same way and returns the exception's message.
                OBJRES.OR_BOOLEEN = false;
                objlst.Clear();
                //on instancie l'objet de retour
                clsCompteutilisateur objRetour = new clsCompteutilisateur();
                objRetour.clsResultat = new DTO.Common.clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                objlst.Add(objRetour);
            }
            finally
            {
                // Receives the negation of OR_BOOLEEN: true after either catch block or when the
                // last SetValue left the flag false, and false when the last item's call left it
                // true.
                clsDonnee.pvgTerminerTransaction(!OBJRES.OR_BOOLEEN);
            }
            //on retourne l'objet résultat
            return objlst.Count > 0 ? objlst[0] : null;
        }

        /// <summary>
        /// Validates the requests, then for each one loads rows through pvgChargerDansDataSet using
        /// that request's OE_PARAM and appends one DTO per row of the first table. Results of all
        /// requests are concatenated into one list. Failures come back as FALSE entries in that
        /// list, not as exceptions.
        /// </summary>
        public List<clsCompteutilisateur> pvgListeCompteUtilisateur(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // The catch blocks in this method do not touch OR_BOOLEEN. The finally block therefore
            // gets the value left by the last SetValue, or the initial value of a new
            // clsObjetRetour if the first load threw.
            clsObjetRetour OBJRES = new clsObjetRetour();
            //on instancie l'objet d'envoi
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            // As in the write method, OE_D and OE_X are placed on clsDonnee before the transaction
            // is opened.
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsCompteutilisateur> objlst = new List<clsCompteutilisateur>();

            // on defini la culture à utilisé
            CultureInfo culture = new CultureInfo("fr-FR");

            // on applique le culture utilisé à tout le thread
            Thread.CurrentThread.CurrentCulture = culture;

            // Only clsObjetEnvoi and TYPEOPERATION are required here, and the first failure
            // returns a list holding just that error. TYPEOPERATION is checked but not otherwise
            // used by this method.
            foreach (DTO.Common.clsObjetEnvoiListe objParam in Objets)
            {
                //les variables obligatoires
                if (objParam.clsObjetEnvoi == null)
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objlst.Add(objRetour);
                    return objlst;
                }
                if (String.IsNullOrEmpty(objParam.clsObjetEnvoi.TYPEOPERATION))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objlst.Add(objRetour);
                    return objlst;
                }
            }

            try
            {
                // The reads also run inside a transaction on clsDonnee, opened once for all
                // requests and ended in the finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe objParam in Objets)
                {
                    //on instancie l'objet d'envoi
                    objEnvoi = new clsObjetEnvoi();

                    //On instancie la classe 
                    clsCompteutilisateurWSBLL objclsCompteUtilisateur = new clsCompteutilisateurWSBLL();
                    // OE_PARAM is the only value a request passes to the load. objEnvoi is rebuilt
                    // for each request, so one request's parameters never carry into the next.
                    objEnvoi.OE_PARAM = objParam.OE_PARAM;

                    //on appelle la méthode de chargement
                    OBJRES.SetValue(
                        true,
                        objclsCompteUtilisateur.pvgChargerDansDataSet(
                            clsDonnee,
                            objEnvoi),
                       "Opération effectuée avec succès !!!");

                    //on bloc de traitement a réussi
                    if (OBJRES.OR_BOOLEEN)
                    {
                        // Only Tables[0] of the returned DataSet is read, and an empty table adds
                        // one GNE0280 entry. For example, two requests where the first matches
                        // three rows and the second none yield four entries: three SUCCESS
                        // entries, then one GNE0280.
                        if (OBJRES.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtr in OBJRES.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompteutilisateur objRetour = new clsCompteutilisateur();

                                //on charge le résultat
                                objRetour.clsResultat = new DTO.Common.clsResultat();

                                //Compte Utilisateur
                                objRetour.CU_CODECOMPTEUTULISATEUR = dtr["CU_CODECOMPTEUTULISATEUR"].ToString();
                                // Each named column must exist in the table, or the indexer throws
                                // and the generic catch block appends a FALSE entry after the rows
                                // already mapped.
                                objRetour.AN_CODEANTENNE = dtr["AN_CODEANTENNE"].ToString();
                                objRetour.TU_CODETYPEUTILISATEUR = dtr["TU_CODETYPEUTILISATEUR"].ToString();
                                objRetour.AG_CODEAGENT = dtr["AG_CODEAGENT"].ToString();
                                objRetour.AC_CODEACTEUR = dtr["AC_CODEACTEUR"].ToString();
                                objRetour.CU_LOGIN = dtr["CU_LOGIN"].ToString();
                                // CU_MOTDEPASSE is set to an empty string instead of being read
                                // from the row, so that column's content never leaves this method.
                                objRetour.CU_MOTDEPASSE = "";
                                objRetour.PO_CODEPROFIL = dtr["PO_CODEPROFIL"].ToString();
                                // Both dates go through ClasseDate.pvgFormaterDate as the column's
                                // ToString() text. For a DateTime column under fr-FR that text is
                                // day first, and a DBNull value gives an empty string.
                                objRetour.CU_DATECREATION = ClasseDate.pvgFormaterDate(dtr["CU_DATECREATION"].ToString());
                                objRetour.CU_DATECLOTURE = ClasseDate.pvgFormaterDate(dtr["CU_DATECLOTURE"].ToString());
                                objRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                objlst.Add(objRetour);
                            }
                        }
                        else
                        {
                            //on instancie l'objet de retour
                            clsCompteutilisateur objRetour = new clsCompteutilisateur();
                            objRetour.clsResultat = new DTO.Common.clsResultat();
                            objRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objRetour.clsResultat.SL_RESULTAT = "FALSE";
                            objRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            objlst.Add(objRetour);
                        }
                    }
                    else
                    {
                        //on instancie l'objet de retour
                        clsCompteutilisateur objRetour = new clsCompteutilisateur();
                        // A call that leaves OR_BOOLEEN false produces the same GNE0280 entry as
                        // an empty table, so callers cannot tell the two cases apart by code.
                        objRetour.clsResultat = new DTO.Common.clsResultat();
                        objRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objRetour.clsResultat.SL_RESULTAT = "FALSE";
                        objRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        objlst.Add(objRetour);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                //on instancie l'objet de retour
                clsCompteutilisateur objRetour = new clsCompteutilisateur();
                // Unlike the write method, the list is not cleared here. Entries from requests
                // processed before the exception remain, and this FALSE entry, without
                // SL_CODEMESSAGE, is appended after them.
                objRetour.clsResultat = new DTO.Common.clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = sqlEx.Message;
                objlst.Add(objRetour);
            }
            catch (Exception ex)
            {
                //on instancie l'objet de retour
                clsCompteutilisateur objRetour = new clsCompteutilisateur();
                // Same handling for any non-SQL exception, such as a missing column, carrying the
                // exception's message.
                objRetour.clsResultat = new DTO.Common.clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                objlst.Add(objRetour);
            }
            finally
            {
                // Because the catch blocks leave OR_BOOLEEN alone, an exception after a successful
                // SetValue still passes false here.
                clsDonnee.pvgTerminerTransaction(!OBJRES.OR_BOOLEEN);
            }
            //on retourne l'objet résultat
            return objlst;
        }

        
        /// <summary>
        /// Follows the same flow as pvgListeCompteUtilisateur but loads through
        /// pvgChargerDansDataSetPourCombo. Only CU_CODECOMPTEUTULISATEUR and CU_LOGIN are filled on
        /// each entry, and every other field keeps the value of a new clsCompteutilisateur.
        /// </summary>
        public List<clsCompteutilisateur> pvgListeCompteUtilisateurCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OBJRES = new clsObjetRetour();
            //on instancie l'objet d'envoi
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            // The same two settings are placed on clsDonnee before the transaction, as in the
            // other two methods.
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsCompteutilisateur> objlst = new List<clsCompteutilisateur>();

            // on defini la culture à utilisé
            CultureInfo culture = new CultureInfo("fr-FR");

            // on applique le culture utilisé à tout le thread
            Thread.CurrentThread.CurrentCulture = culture;

            // Same up-front checks as the list method: a null clsObjetEnvoi or empty TYPEOPERATION
            // returns a one-entry GNE0001 list before any transaction starts.
            foreach (DTO.Common.clsObjetEnvoiListe objParam in Objets)
            {
                //les variables obligatoires
                if (objParam.clsObjetEnvoi == null)
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objlst.Add(objRetour);
                    return objlst;
                }
                if (String.IsNullOrEmpty(objParam.clsObjetEnvoi.TYPEOPERATION))
                {
                    //on instancie l'objet de retour
                    clsCompteutilisateur objRetour = new clsCompteutilisateur();
                    objRetour.clsResultat = new DTO.Common.clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objlst.Add(objRetour);
                    return objlst;
                }
            }

            try
            {
                // One transaction covers the loads for every request and is ended in the finally
                // block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe objParam in Objets)
                {
                    //on instancie l'objet d'envoi
                    objEnvoi = new clsObjetEnvoi();

                    //On instancie la classe 
                    clsCompteutilisateurWSBLL objclsCompteUtilisateur = new clsCompteutilisateurWSBLL();
                    // OE_PARAM is again the only request value forwarded, on a clsObjetEnvoi
                    // rebuilt per request.
                    objEnvoi.OE_PARAM = objParam.OE_PARAM;

                    //on appelle la méthode de chargement
                    OBJRES.SetValue(
                        true,
                        objclsCompteUtilisateur.pvgChargerDansDataSetPourCombo(
                            clsDonnee,
                            objEnvoi),
                       "Opération effectuée avec succès !!!");

                    //on bloc de traitement a réussi
                    if (OBJRES.OR_BOOLEEN)
                    {
                        // Only the first table is read, and an empty one contributes a single
                        // GNE0280 entry, so results of several requests can interleave SUCCESS
                        // rows and not-found markers.
                        if (OBJRES.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtr in OBJRES.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompteutilisateur objRetour = new clsCompteutilisateur();

                                //on charge le résultat
                                objRetour.clsResultat = new DTO.Common.clsResultat();

                                //Compte Utilisateur
                                objRetour.CU_CODECOMPTEUTULISATEUR = dtr["CU_CODECOMPTEUTULISATEUR"].ToString();
                                // Only the code and CU_LOGIN columns are read here, so the table
                                // returned by the combo load needs just those two.
                                objRetour.CU_LOGIN = dtr["CU_LOGIN"].ToString();
                                objRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                objlst.Add(objRetour);
                            }
                        }
                        else
                        {
                            //on instancie l'objet de retour
                            clsCompteutilisateur objRetour = new clsCompteutilisateur();
                            objRetour.clsResultat = new DTO.Common.clsResultat();
                            objRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objRetour.clsResultat.SL_RESULTAT = "FALSE";
                            objRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            objlst.Add(objRetour);
                        }
                    }
                    else
                    {
                        //on instancie l'objet de retour
                        clsCompteutilisateur objRetour = new clsCompteutilisateur();
                        // A false OR_BOOLEEN yields the same GNE0280 entry as an empty table.
                        objRetour.clsResultat = new DTO.Common.clsResultat();
                        objRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objRetour.clsResultat.SL_RESULTAT = "FALSE";
                        objRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        objlst.Add(objRetour);
                    }
                }
            }

            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                //on instancie l'objet de retour
                clsCompteutilisateur objRetour = new clsCompteutilisateur();
                // Entries already gathered stay in the list, and this FALSE entry with the SQL
                // message is appended after them.
                objRetour.clsResultat = new DTO.Common.clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = sqlEx.Message;
                objlst.Add(objRetour);
            }
            catch (Exception ex)
            {
                //on instancie l'objet de retour
                clsCompteutilisateur objRetour = new clsCompteutilisateur();
                // Any other exception is appended the same way with its own message.
                objRetour.clsResultat = new DTO.Common.clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                objlst.Add(objRetour);
            }
            finally
            {
                // OR_BOOLEEN is not changed by the catch blocks, so this passes the negation of
                // whatever the last SetValue left.
                clsDonnee.pvgTerminerTransaction(!OBJRES.OR_BOOLEEN);
            }
            //on retourne l'objet résultat
            return objlst;
        }

    }
}
