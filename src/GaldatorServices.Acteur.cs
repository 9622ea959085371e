/*
 * Exposes two service operations on actors. One writes a batch of actor records through
 * clsActeurWSBLL inside a single transaction. The other loads actor rows for each request and maps
 * them into response objects. Both first copy two application settings onto the shared clsDonnee
 * and switch the thread to the fr-FR culture, then validate every input item before any database
 * call and return an error response at the first failure. Database work runs between
 * clsDonnee.pvgDemarrerTransaction and pvgTerminerTransaction, and the end call's argument comes
 * from the OR_BOOLEEN flag of one clsObjetRetour reused across all items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;

using Galdator.BOJ;
using Galdator.WSBLL;
using Galdator.DTO;
using WEB.WSTOOLS.clsDate;
using Galdator.DTO.Common;
using WEB.WSTOOLS;
using System.Globalization;
using System.Threading;
using System.Web.Configuration;
using Galdator.WSTOOLS;
using clsActeur = Galdator.DTO.clsActeur;
using clsObjetEnvoi = Galdator.BOJ.clsObjetEnvoi;
using clsResultat = Galdator.DTO.Common.clsResultat;

namespace Galdator.WCF
{
    #region DEFINITION DE LA CLASSE GaldatorServices

    /// <summary>Définition de la classe <c>GaldatorServices</c>.</summary>
    public partial class GaldatorServices : IGaldatorServices
    {
        #region METHODE pvgMajActeur

        /*
         * 0;Création
         * 1;Mise à Jour
         * 2;Suppression */

        /// <summary>Méthode <c>pvgMajActeur</c>.</summary>
        public clsActeur pvgMajActeur(List<clsActeur> Objets)
        {
            #region DECLARATIONS DES VARIABLES LOCALES

            // One result holder serves the whole batch; after the loop its OR_BOOLEEN reflects the
            // last item processed or an exception, and that single flag decides how the
            // transaction is ended.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // The two settings are copied onto clsDonnee, shared state the data layer uses for
            // every call below; this envoi object is replaced per item later, so these values
            // reach the data layer only through clsDonnee.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Collects response entries; only the first entry is returned, so the caller sees one
            // result for the whole batch.
            List<clsActeur> lstActeur = new List<clsActeur>();

            // The DateTime.Parse calls further down read AC_DATESAISIE and AC_DATECLOTURE under
            // this culture, so numeric dates are read day first; text written month first is
            // either read with day and month swapped or rejected with a FormatException, which the
            // general catch turns into an error entry.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            #endregion

            #region INITIALISATION DES OBJETS REPONSES

            // Every item is checked before the transaction opens, so one invalid item stops the
            // whole batch with nothing written. Per the comment above the method, "0" is create,
            // "1" update and "2" delete; an item with TYPEOPERATION "2" needs only AC_CODEACTEUR,
            // "0" also needs TU_CODETYPECOMPTEUTILISATEUR, and a code outside 0-2 passes every
            // field check below.
            foreach (var objet in Objets)
            {
                #region VERIFICATION DE LA PRESENCE DES OBJETS OBLIGATOIRES

                // Must come first, because every later check dereferences objet.clsObjetEnvoi.
                if (objet.clsObjetEnvoi == null)
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    lstActeur.Add(clsActeur);
                    // The list is still empty here, so index 0 is the error entry just added;
                    // returning at this point skips the transaction entirely.
                    return lstActeur[0];
                }

                // Checked before the field rules because each of them compares against
                // TYPEOPERATION; an empty code would otherwise let all of them pass.
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                // The actor code is required only for update and delete, which target an existing
                // record; on create it may be empty.
                if (string.IsNullOrEmpty(objet.AC_CODEACTEUR) && (objet.clsObjetEnvoi.TYPEOPERATION == "1" || objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_CODEACTEUR";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                // This check and those following it up to the address apply to create and update
                // only. Each returns at the first empty field, so the message names just one
                // missing field even when several are absent.
                if (string.IsNullOrEmpty(objet.AN_CODEANTENNE) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.CO_CODECOMPTE) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_CODECOMPTE";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.AG_CODEAGENT) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.TA_TYPEACTEUR) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TA_TYPEACTEUR";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.AC_NOMACTEUR) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_NOMACTEUR";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.AC_CONTACT) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_CONTACT";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.AC_EMAIL) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_EMAIL";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                // Both date strings need only be non-empty here; they are parsed later, so
                // non-empty but unparseable text passes this check and fails inside the
                // transaction.
                if(string.IsNullOrEmpty(objet.AC_DATESAISIE) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_DATESAISIE";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.AC_DATECLOTURE) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_DATECLOTURE";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                if (string.IsNullOrEmpty(objet.AC_ADRESSEGEOGRAPHIQUEACTEUR) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AC_ADRESSEGEOGRAPHIQUEACTEUR";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                // Unlike the others, the user account type is required on create only; an update
                // may leave it empty.
                if (string.IsNullOrEmpty(objet.TU_CODETYPECOMPTEUTILISATEUR) && objet.clsObjetEnvoi.TYPEOPERATION == "0")
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TU_CODETYPECOMPTEUTILISATEUR";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                

                // Profile is required for create and update; CU_CODECOMPTEUTILISATEUR, CU_LOGIN
                // and CU_PWD are not checked and are passed on as received.
                if (string.IsNullOrEmpty(objet.PO_CODEPROFIL) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PO_CODEPROFIL";

                    lstActeur.Add(clsActeur);
                    return lstActeur[0];
                }

                #endregion
            }

            #endregion

            try
            {
                // One transaction covers all items, and a single pvgTerminerTransaction call in
                // the finally block ends it for the whole batch.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var objet in Objets)
                {
                    #region INITIALISATION DE L'OBJET ENVOIE

                    // A fresh envoi object per item, without the two settings assigned at the top;
                    // the data layer receives this object alongside clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();

                    #endregion

                    #region INSTANCIATION DES CLASSES UTILISEES

                    // The DTO is copied field by field into the business object type
                    // Galdator.BOJ.clsActeur, which is the type pvgMiseajour takes.
                    clsActeurWSBLL clsActeurWSBLL = new clsActeurWSBLL();

                    Galdator.BOJ.clsActeur clsActeur = new Galdator.BOJ.clsActeur();

                    #endregion

                    #region RECUPERATION DES VARIABLES LOCALES

                    clsActeur.AC_CODEACTEUR = objet.AC_CODEACTEUR;
                    clsActeur.AN_CODEANTENNE = objet.AN_CODEANTENNE;
                    clsActeur.CO_CODECOMPTE = objet.CO_CODECOMPTE;
                    clsActeur.AG_CODEAGENT = objet.AG_CODEAGENT;
                    clsActeur.TA_TYPEACTEUR = objet.TA_TYPEACTEUR;
                    clsActeur.AC_NOMACTEUR = objet.AC_NOMACTEUR;
                    clsActeur.AC_CONTACT = objet.AC_CONTACT;
                    clsActeur.AC_EMAIL = objet.AC_EMAIL;
                    // An empty string becomes DateTime.MinValue. That can happen only for
                    // TYPEOPERATION "2" or codes outside 0-2, since create and update required
                    // both dates. Non-empty text is parsed with the fr-FR culture set above.
                    clsActeur.AC_DATESAISIE = string.IsNullOrEmpty(objet.AC_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(objet.AC_DATESAISIE);
                    clsActeur.AC_DATECLOTURE = string.IsNullOrEmpty(objet.AC_DATECLOTURE) ? DateTime.MinValue : DateTime.Parse(objet.AC_DATECLOTURE);
                    clsActeur.AC_ADRESSEGEOGRAPHIQUEACTEUR = objet.AC_ADRESSEGEOGRAPHIQUEACTEUR;
                    // The operation code travels on the business object, which is how pvgMiseajour
                    // receives whether to create, update or delete.
                    clsActeur.TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION;
                    clsActeur.CU_CODECOMPTEUTILISATEUR = objet.CU_CODECOMPTEUTILISATEUR;
                    clsActeur.TU_CODETYPECOMPTEUTILISATEUR = objet.TU_CODETYPECOMPTEUTILISATEUR;
                    clsActeur.CU_LOGIN = objet.CU_LOGIN;
                    clsActeur.CU_PWD = objet.CU_PWD;

                    clsActeur.PO_CODEPROFIL = objet.PO_CODEPROFIL;

                    #endregion

                    #region APPEL FONCTION MISE A JOUR

                    // The BLL result is stored in objRetour; the flag read next decides whether a
                    // success entry is added for this item.
                    objRetour.SetValue(true, clsActeurWSBLL.pvgMiseajour(clsDonnee, clsActeur, clsObjetEnvoi), "Opération effectuée avec succès !!!");

               #endregion

                    #region IMPLEMENTATION DE LA REPONSE
                    // Nothing is added for an item when the flag is false, and the loop moves on.
                    // Because only entry 0 is returned, a batch of three successful items still
                    // yields a single success object.
                    if (objRetour.OR_BOOLEEN)
                    {
                        lstActeur.Add(new clsActeur());
                        lstActeur[lstActeur.Count - 1].clsResultat = new clsResultat();
                        lstActeur[lstActeur.Count - 1].clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        lstActeur[lstActeur.Count - 1].clsResultat.SL_RESULTAT = "TRUE";
                        lstActeur[lstActeur.Count - 1].clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                    }
                    #endregion
                }
            }
            catch (SqlException ex)
            {
                // Setting the flag false makes the finally block pass true to
                // pvgTerminerTransaction for the whole batch, even when earlier items succeeded.
                objRetour.OR_BOOLEEN = false;
                // Clearing first puts this error at index 0, the entry the method returns, instead
                // of behind success entries from earlier items.
                lstActeur.Clear();
                lstActeur.Add(new clsActeur());
                lstActeur[lstActeur.Count - 1].clsResultat = new clsResultat();
                lstActeur[lstActeur.Count - 1].clsResultat.SL_RESULTAT = "FALSE";
                // SL_CODEMESSAGE is left unset in entries built from exceptions; only SL_RESULTAT
                // and the exception text are filled.
                lstActeur[lstActeur.Count - 1].clsResultat.SL_MESSAGE = ex.Message;
            }
            catch (Exception ex)
            {
                // Same response shape as the SQL branch. This branch catches everything else,
                // including a FormatException from the date parsing.
                objRetour.OR_BOOLEEN = false;
                lstActeur.Clear();
                lstActeur.Add(new clsActeur());
                lstActeur[lstActeur.Count - 1].clsResultat = new clsResultat();
                lstActeur[lstActeur.Count - 1].clsResultat.SL_RESULTAT = "FALSE";
                lstActeur[lstActeur.Count - 1].clsResultat.SL_MESSAGE = ex.Message;
            }
            finally
            {
                // Runs after both success and failure; the argument is true exactly when the last
                // recorded outcome is a failure.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }

                       
                        
            // With an empty input list, no entry is added and null is returned; otherwise the
            // first entry stands for the batch.
            return lstActeur.Count > 0 ? lstActeur[0] : null;
        }
        #endregion

        #region METHODE pvgListeActeur

        /// <summary>Méthode pvgListeActeur</summary>
        public List<clsActeur> pvgListeActeur(List<clsObjetEnvoiListe> Objets)
        {
            #region DECLARATIONS DES VARIABLES LOCALES

            // As in pvgMajActeur, one result holder is reused for every request; it carries both
            // the flag and the loaded DataSet.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Rows from all requests accumulate here and the whole list is returned, unlike
            // pvgMajActeur, which returns one entry.
            List<clsActeur> lstActeur = new List<clsActeur>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            #endregion

            #region INITIALISATION DES OBJETS REPONSES

            // Only the envoi object and its TYPEOPERATION are required. A failure returns a
            // one-entry list before any database call.
            foreach (var objet in Objets)
            {
                #region VERIFICATION DE LA PRESENCE DES OBJETS OBLIGATOIRES

                if (objet.clsObjetEnvoi == null)
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    lstActeur.Add(clsActeur);
                    return lstActeur;
                }

                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsActeur clsActeur = new clsActeur();
                    clsActeur.clsResultat = new clsResultat();
                    clsActeur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsActeur.clsResultat.SL_RESULTAT = "FALSE";
                    clsActeur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    lstActeur.Add(clsActeur);
                    return lstActeur;
                }
                #endregion
            }
            #endregion

            try
            {
                #region DEMARRAGE DE LA TRANSACTION

                // Reads also run inside a transaction, which is ended in the finally block using
                // the flag from the last request processed.
                clsDonnee.pvgDemarrerTransaction();

                #endregion

                foreach (var objet in Objets)
                {
                    #region INITIALISATION DE L'OBJET ENVOIE

                    // Each request gets its own envoi object carrying only OE_PARAM, which is the
                    // only request field passed to the loader.
                    clsObjetEnvoi = new clsObjetEnvoi();

                    #endregion

                    #region INSTANCIATION DES CLASSES UTILISEES

                    clsActeurWSBLL clsActeurListWSBLL = new clsActeurWSBLL();

                    #endregion

                    #region RECUPERATION DES VARIABLES LOCALES

                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;

                    #endregion

                    #region APPEL FONCTION CHARGEMENT

                    // objRetour is overwritten for each request, so OR_DATASET below holds only
                    // this request's rows.
                    objRetour.SetValue(true, clsActeurListWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi),"Opération effectuée avec succès !!!");

                    #endregion

                    #region IMPLEMENTATION DE LA REPONSE
                    // Each request appends either its own rows or one not-found entry. For
                    // example, if the first of two requests matches three rows and the second
                    // matches none, the result has four entries: three successes, then a GNE0280
                    // entry.
                    if (objRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read; if there is no table, the
                        // access throws and the general catch handles it.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsActeur clsActeur = new clsActeur();
                                clsActeur.clsResultat = new clsResultat();
                                // ToString on a database null yields an empty string, so absent
                                // values arrive as empty strings, not null. A column name not
                                // present in the table throws and aborts the remaining requests.
                                clsActeur.AC_CODEACTEUR = row["AC_CODEACTEUR"].ToString();
                                clsActeur.AN_CODEANTENNE = row["AN_CODEANTENNE"].ToString();
                                clsActeur.CO_CODECOMPTE = row["CO_CODECOMPTE"].ToString();
                                clsActeur.AG_CODEAGENT = row["AG_CODEAGENT"].ToString();
                                clsActeur.TA_TYPEACTEUR = row["TA_TYPEACTEUR"].ToString();
                                clsActeur.AC_NOMACTEUR = row["AC_NOMACTEUR"].ToString();
                                clsActeur.AC_CONTACT = row["AC_CONTACT"].ToString();
                                clsActeur.AC_EMAIL =  row["AC_EMAIL"].ToString();

                                // Dates go through ClasseDate.pvgFormaterDate instead of being
                                // returned as raw column text, so their string form is decided
                                // there.
                                clsActeur.AC_DATESAISIE = ClasseDate.pvgFormaterDate(row["AC_DATESAISIE"].ToString());
                                clsActeur.AC_DATECLOTURE = ClasseDate.pvgFormaterDate(row["AC_DATECLOTURE"].ToString());


                                clsActeur.AC_ADRESSEGEOGRAPHIQUEACTEUR =  row["AC_ADRESSEGEOGRAPHIQUEACTEUR"].ToString();
                                // These column names differ from the property names they fill, and
                                // each must match the result set's column name exactly for the
                                // lookup to succeed.
                                clsActeur.CU_CODECOMPTEUTILISATEUR = row["CU_CODECOMPTEUTULISATEUR"].ToString();
                                clsActeur.TU_CODETYPECOMPTEUTILISATEUR = row["TU_CODETYPEUTILISATEUR"].ToString();
                                clsActeur.CU_LOGIN = row["CU_LOGIN"].ToString();
                                // Password and token are blanked on every returned actor; neither
                                // is read from the row.
                                clsActeur.CU_PWD = "";
                                clsActeur.TA_LIBELLETYPEACTEUR = row["TA_LIBELLETYPEACTEUR"].ToString();
                                clsActeur.NA_CODENATURE = row["NA_CODENATURE"].ToString();
                                clsActeur.NA_LIBELLENATURE = row["NA_LIBELLENATURE"].ToString();
                                clsActeur.PO_CODEPROFIL= row["PO_CODEPROFIL"].ToString();
                                clsActeur.PO_LIBELLEPROFIL = row["PO_LIBELLEPROFIL"].ToString();
 
                                clsActeur.CU_TOKEN = "";


                                clsActeur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsActeur.clsResultat.SL_RESULTAT = "TRUE";
                                clsActeur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                lstActeur.Add(clsActeur);
                            }
                        }
                        else
                        {
                            // A non-empty list comes back even when nothing matched, so callers
                            // must inspect SL_RESULTAT rather than the list length.
                            lstActeur.Add(new clsActeur());
                            lstActeur[lstActeur.Count - 1].clsResultat = new clsResultat();
                            lstActeur[lstActeur.Count - 1].clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lstActeur[lstActeur.Count - 1].clsResultat.SL_RESULTAT = "FALSE";
                            lstActeur[lstActeur.Count - 1].clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        }
                    }
                    else
                    {
                        // A false flag is reported with the same code and message as an empty
                        // result, so the caller cannot tell the two cases apart.
                        lstActeur.Add(new clsActeur());

                        lstActeur[lstActeur.Count - 1].clsResultat = new clsResultat();
                        lstActeur[lstActeur.Count - 1].clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lstActeur[lstActeur.Count - 1].clsResultat.SL_RESULTAT = "FALSE";
                        lstActeur[lstActeur.Count - 1].clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                    }
                    #endregion
                }
            }
            catch (SqlException ex)
            {
                // The list is not cleared here, so the error entry follows any entries from
                // requests that completed before the exception.
                lstActeur.Add(new clsActeur());
                lstActeur[lstActeur.Count - 1].clsResultat = new clsResultat();
                lstActeur[lstActeur.Count - 1].clsResultat.SL_RESULTAT = "FALSE";
                lstActeur[lstActeur.Count - 1].clsResultat.SL_MESSAGE = ex.Message;
            }
            catch (Exception ex)
            {
                // Same shape as the SQL branch, again with no SL_CODEMESSAGE set.
                lstActeur.Add(new clsActeur());
                lstActeur[lstActeur.Count - 1].clsResultat = new clsResultat();
                lstActeur[lstActeur.Count - 1].clsResultat.SL_RESULTAT = "FALSE";
                lstActeur[lstActeur.Count - 1].clsResultat.SL_MESSAGE = ex.Message;
            }
            finally
            {
                // The flag passed is whatever objRetour last held, because the catch blocks in
                // this method leave OR_BOOLEEN unchanged.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }

            

            // On an empty request list, the validation and loading loops never run and an empty
            // list is returned.
            return lstActeur;
        }
        #endregion
    }
    #endregion
}
