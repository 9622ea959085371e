/*
 * Exposes three service operations over antenna records: one validates and writes a batch, and two
 * read lists, the second limited to code and label. Each operation copies the OE_D and OE_X
 * settings into clsDonnee and switches the thread culture to fr-FR. It then checks every input
 * item and returns a single error entry for the first invalid one before any transaction is
 * started. Only when all items pass does it call clsDonnee.pvgDemarrerTransaction, loop over the
 * items through clsAntenneWSBLL, and in finally call pvgTerminerTransaction with the negated
 * OR_BOOLEEN of its clsObjetRetour. Results and errors share the clsAntenne shape, with
 * clsResultat carrying the code, the TRUE/FALSE text and the message.
 */
using Galdator.BOJ;
using Galdator.DTO;
using Galdator.WSBLL;
using Galdator.WSTOOLS;
using Galdator.WCF;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using clsAntenne = Galdator.DTO.clsAntenne;
using Common = Galdator.DTO.Common;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        #region Antenne
        /// <summary>
        /// Validates every item, then writes them all inside one transaction, and returns a single
        /// clsAntenne: the first entry of the result list, or null when the list is empty. An empty
        /// Objets skips validation, opens and ends a transaction with no writes, and returns null.
        /// A null Objets throws from the first foreach, which sits outside the try, so it reaches
        /// the caller.
        /// </summary>
        public clsAntenne pvgMajAntenne(List<clsAntenne> Objets)
        {
            clsObjetRetour clsRetour = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();

            // These settings are read on every call and pushed into clsDonnee below, which is how
            // they reach the data layer; clsEnvoi itself is replaced inside the write loop.
            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is used by all three operations, so each call overwrites these two values
            // before touching the database.
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsAntenne> vlstAntenne = new List<clsAntenne>();
            // DateTime.Parse in the write loop uses the current culture, so date text is read in
            // French day-first order. The culture stays set on the thread after the method
            // returns.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Validation pass: no item is written unless every item passes, and the first failing
            // check of the first failing item is the only error returned.
            foreach (var item in Objets)
            {
                // Without clsObjetEnvoi the TYPEOPERATION checks below would throw, so this test
                // must come first.
                if (item.clsObjetEnvoi == null)
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }
               
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                // The code is required only for TYPEOPERATION "1" and "2", and is not checked for
                // "0".
                if (string.IsNullOrEmpty(item.AN_CODEANTENNE)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                // The remaining checks apply only to TYPEOPERATION "0" and "1". A "2" item with
                // just AN_CODEANTENNE passes, and any other non-empty value, such as "3", passes
                // every check with no field required.
                if (string.IsNullOrEmpty(item.ET_CODEETABLISSEMENT)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                if (string.IsNullOrEmpty(item.AN_LIBELLEANTENNE)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_LIBELLEANTENNE";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                if (string.IsNullOrEmpty(item.AN_CONTACT)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CONTACT";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                if (string.IsNullOrEmpty(item.AN_EMAIL)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_EMAIL";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                if (string.IsNullOrEmpty(item.AN_MOTDEPASSEEMAIL)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_MOTDEPASSEEMAIL";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                if (string.IsNullOrEmpty(item.AN_ADRESSEGEOGRAPHIQUE)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_ADRESSEGEOGRAPHIQUE";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                // Because both dates are required for "0" and "1", the DateTime.MinValue fallback
                // in the write loop is reached only for other operation types.
                if (string.IsNullOrEmpty(item.AN_DATECREATION)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_DATECREATION";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }

                if (string.IsNullOrEmpty(item.AN_DATESAISIE)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_DATESAISIE";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne[0];
                }
             
            }

            // Reached only after every item has passed validation; the transaction covers the
            // whole batch rather than one item.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // A fresh clsObjetEnvoi per item carries no OE_D or OE_X values, so the BLL
                    // receives those only through clsDonnee.
                    clsEnvoi = new clsObjetEnvoi();

                    Galdator.WSBLL.clsAntenneWSBLL clsAntenneWSBLL = new clsAntenneWSBLL();

                    Galdator.BOJ.clsAntenne clsAntenne = new Galdator.BOJ.clsAntenne();

                    clsAntenne.AN_CODEANTENNE = item.AN_CODEANTENNE;
                    clsAntenne.AG_CODEAGENT = item.AG_CODEAGENT;
                    clsAntenne.ET_CODEETABLISSEMENT = item.ET_CODEETABLISSEMENT;
                    clsAntenne.AN_LIBELLEANTENNE = item.AN_LIBELLEANTENNE;
                    clsAntenne.AN_CONTACT = item.AN_CONTACT;
                    clsAntenne.AN_EMAIL = item.AN_EMAIL;
                    clsAntenne.AN_MOTDEPASSEEMAIL = item.AN_MOTDEPASSEEMAIL;
                    clsAntenne.AN_ADRESSEGEOGRAPHIQUE = item.AN_ADRESSEGEOGRAPHIQUE;
                    // An empty date becomes DateTime.MinValue. Text that does not parse under
                    // fr-FR makes DateTime.Parse throw, which the general catch turns into an
                    // error entry.
                    clsAntenne.AN_DATECREATION = string.IsNullOrEmpty(item.AN_DATECREATION) ? DateTime.MinValue : DateTime.Parse(item.AN_DATECREATION);
                    clsAntenne.AN_DATESAISIE = string.IsNullOrEmpty(item.AN_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(item.AN_DATESAISIE);
                    // The operation code is passed on unchanged; this method only uses it to
                    // choose which fields are required.
                    clsAntenne.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // SetValue receives true, the value returned by pvgMiseajour and the success
                    // message. OR_BOOLEEN is then read to decide whether to record a success
                    // entry.
                    clsRetour.SetValue(true, clsAntenneWSBLL.pvgMiseajour(clsDonnee, clsAntenne, clsEnvoi), "Opération effectuée avec succès !!!");

                    // One success entry is added per written item, but only the first is returned.
                    // For example, three items produce three entries and the caller sees entry
                    // zero.
                    if (clsRetour.OR_BOOLEEN)
                    {
                        clsAntenne vlAntenne = new clsAntenne();
                        vlAntenne.clsResultat = new Common.clsResultat();
                        vlAntenne.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vlAntenne.clsResultat.SL_RESULTAT = "TRUE";
                        vlAntenne.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        vlstAntenne.Add(vlAntenne);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // The flag is forced false so that finally passes true to pvgTerminerTransaction.
                // The list is cleared so the returned first entry is this error and not a success
                // from an earlier item. SL_CODEMESSAGE is left unset here.
                clsRetour.OR_BOOLEEN = false;
                vlstAntenne.Clear();
                clsAntenne vlAntenne = new clsAntenne();
                vlAntenne.clsResultat = new Common.clsResultat();
                vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                vlAntenne.clsResultat.SL_MESSAGE = sqlEx.Message;
                vlstAntenne.Add(vlAntenne);
            }
            catch (Exception ex)
            {
                // Same handling as the SQL branch for any other exception, including date parsing
                // failures and BLL errors. The message text is passed back as is.
                clsRetour.OR_BOOLEEN = false;
                vlstAntenne.Clear();
                clsAntenne vlAntenne = new clsAntenne();
                vlAntenne.clsResultat = new Common.clsResultat();
                vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                vlAntenne.clsResultat.SL_MESSAGE = ex.Message;
                vlstAntenne.Add(vlAntenne);
            }
            finally
            {
                // Runs on success and on both catch paths. It ends the transaction begun before
                // the loop, with an argument that is true exactly when OR_BOOLEEN is false.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // An empty list here means no item was processed, which happens only for an empty
            // Objets.
            return vlstAntenne.Count > 0 ? vlstAntenne[0] : null;
        }

        /// <summary>
        /// Returns every matching antenna for each request item, with the results of all items
        /// appended to one list in request order.
        /// </summary>
        public List<clsAntenne> pvgListeAntenne(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsRetour = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();

            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsAntenne> vlstAntenne = new List<clsAntenne>();
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Only the envelope and TYPEOPERATION are checked. The value of TYPEOPERATION is never
            // used afterwards, only its presence.
            foreach (Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne;
                }
            }

            // Reads run inside a transaction on clsDonnee as well, so the finally below must end
            // it whatever happens.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (Common.clsObjetEnvoiListe item in Objets)
                {
                    clsEnvoi = new clsObjetEnvoi();

                    Galdator.WSBLL.clsAntenneWSBLL clsAntenneWSBLL = new clsAntenneWSBLL();

                    // OE_PARAM is the only part of the request item passed to the BLL; the filter
                    // it holds is interpreted there.
                    clsEnvoi.OE_PARAM = item.OE_PARAM;

                    // Each item's query result passes through SetValue, and OR_BOOLEEN then
                    // selects between mapping rows and a not-found entry.
                    clsRetour.SetValue(true, clsAntenneWSBLL.pvgChargerDansDataSet(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");

                    if (clsRetour.OR_BOOLEEN)
                    {
                        // Tables[0] is read directly, so a result with no table throws and lands
                        // in the general catch as an error entry.
                        if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one success entry. A column missing from the row
                            // makes the indexer throw, which the general catch reports.
                            foreach (DataRow ligne in clsRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAntenne vlAntenne = new clsAntenne();
                                vlAntenne.clsResultat = new Common.clsResultat();
                                vlAntenne.AN_CODEANTENNE = ligne["AN_CODEANTENNE"].ToString();
                                vlAntenne.AG_CODEAGENT = ligne["AG_CODEAGENT"].ToString();
                                vlAntenne.ET_CODEETABLISSEMENT = ligne["ET_CODEETABLISSEMENT"].ToString();
                                vlAntenne.AN_LIBELLEANTENNE = ligne["AN_LIBELLEANTENNE"].ToString();
                                vlAntenne.AN_CONTACT = ligne["AN_CONTACT"].ToString();
                                vlAntenne.AN_EMAIL = ligne["AN_EMAIL"].ToString();
                                // The stored mail password is never copied into the response; it
                                // is always sent as an empty string.
                                vlAntenne.AN_MOTDEPASSEEMAIL = "";
                                vlAntenne.AN_ADRESSEGEOGRAPHIQUE = ligne["AN_ADRESSEGEOGRAPHIQUE"].ToString();
                                // Dates come back as database text and are reshaped by
                                // pvgFormaterDate before being returned as strings.
                                vlAntenne.AN_DATECREATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ligne["AN_DATECREATION"].ToString());
                                vlAntenne.AN_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ligne["AN_DATESAISIE"].ToString());

                                vlAntenne.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlAntenne.clsResultat.SL_RESULTAT = "TRUE";
                                vlAntenne.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                vlstAntenne.Add(vlAntenne);
                            }
                        }
                        else
                        {
                            // A request item with zero rows still adds one GNE0280 entry. For
                            // example, two items returning three rows and zero rows give four
                            // entries, the last being the not-found one.
                            clsAntenne vlAntenne = new clsAntenne();
                            vlAntenne.clsResultat = new Common.clsResultat();
                            vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                            vlAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            vlstAntenne.Add(vlAntenne);
                        }
                    }
                    else
                    {
                        // The same GNE0280 entry is used when OR_BOOLEEN is false, so callers
                        // cannot tell an empty result from a false flag by the code alone.
                        clsAntenne vlAntenne = new clsAntenne();
                        vlAntenne.clsResultat = new Common.clsResultat();
                        vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                        vlAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        vlstAntenne.Add(vlAntenne);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Unlike the write method, the list is not cleared, so entries mapped for earlier
                // items stay in front of this error entry and OR_BOOLEEN keeps its last value.
                clsAntenne vlAntenne = new clsAntenne();
                vlAntenne.clsResultat = new Common.clsResultat();
                vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                vlAntenne.clsResultat.SL_MESSAGE = sqlEx.Message;
                vlstAntenne.Add(vlAntenne);
            }
            catch (Exception ex)
            {
                clsAntenne vlAntenne = new clsAntenne();
                vlAntenne.clsResultat = new Common.clsResultat();
                vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                vlAntenne.clsResultat.SL_MESSAGE = ex.Message;
                vlstAntenne.Add(vlAntenne);
            }
            finally
            {
                // Ends the transaction started before the loop, passing the negation of whatever
                // OR_BOOLEEN held last.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // The list always holds at least one entry unless Objets is empty, in which case it
            // comes back empty.
            return vlstAntenne;
        }

        /// <summary>
        /// Works like pvgListeAntenne, but queries through pvgChargerDansDataSetPourCombo and fills
        /// only the code and label of each entry, leaving the other fields unset.
        /// </summary>
        public List<clsAntenne> pvgListeAntenneCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsRetour = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();

            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsAntenne> vlstAntenne = new List<clsAntenne>();
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            foreach (Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne vlAntenne = new clsAntenne();
                    vlAntenne.clsResultat = new Common.clsResultat();
                    vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    vlAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    vlstAntenne.Add(vlAntenne);

                    return vlstAntenne;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                // One query per request item. Results are appended in order, with a GNE0280 entry
                // for each item that finds nothing.
                foreach (Common.clsObjetEnvoiListe item in Objets)
                {
                    clsEnvoi = new clsObjetEnvoi();

                    Galdator.WSBLL.clsAntenneWSBLL clsAntenneWSBLL = new clsAntenneWSBLL();

                    clsEnvoi.OE_PARAM = item.OE_PARAM;

                    clsRetour.SetValue(true, clsAntenneWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");

                    if (clsRetour.OR_BOOLEEN)
                    {
                        if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in clsRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAntenne vlAntenne = new clsAntenne();
                                vlAntenne.clsResultat = new Common.clsResultat();
                                vlAntenne.AN_CODEANTENNE = ligne["AN_CODEANTENNE"].ToString();
                                // Only these two columns are read, so the combo query must return
                                // at least AN_CODEANTENNE and AN_LIBELLEANTENNE, or the indexer
                                // throws into the general catch.
                                vlAntenne.AN_LIBELLEANTENNE = ligne["AN_LIBELLEANTENNE"].ToString();


                                vlAntenne.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlAntenne.clsResultat.SL_RESULTAT = "TRUE";
                                vlAntenne.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                vlstAntenne.Add(vlAntenne);
                            }
                        }
                        else
                        {
                            // An empty result still yields one entry, so the caller receives a
                            // list with a FALSE result rather than an empty list.
                            clsAntenne vlAntenne = new clsAntenne();
                            vlAntenne.clsResultat = new Common.clsResultat();
                            vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                            vlAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            vlstAntenne.Add(vlAntenne);
                        }
                    }
                    else
                    {
                        clsAntenne vlAntenne = new clsAntenne();
                        vlAntenne.clsResultat = new Common.clsResultat();
                        vlAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                        vlAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        vlstAntenne.Add(vlAntenne);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Entries already added for earlier items are kept, and this error entry is
                // appended after them.
                clsAntenne vlAntenne = new clsAntenne();
                vlAntenne.clsResultat = new Common.clsResultat();
                vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                vlAntenne.clsResultat.SL_MESSAGE = sqlEx.Message;
                vlstAntenne.Add(vlAntenne);
            }
            catch (Exception ex)
            {
                clsAntenne vlAntenne = new clsAntenne();
                vlAntenne.clsResultat = new Common.clsResultat();
                vlAntenne.clsResultat.SL_RESULTAT = "FALSE";
                vlAntenne.clsResultat.SL_MESSAGE = ex.Message;
                vlstAntenne.Add(vlAntenne);
            }
            finally
            {
                // Runs on every path after validation, including both catch blocks, to end the
                // transaction opened before the loop.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // Validation errors return earlier with a single entry; here the list holds the mapped
            // rows, not-found entries and any error entry, in that order.
            return vlstAntenne;
        }
        #endregion
    }
}
