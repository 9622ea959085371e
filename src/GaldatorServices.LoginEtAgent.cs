/*
 * Three operations share one pattern: two app settings are copied into the shared clsDonnee, the
 * thread culture becomes fr-FR, all items are validated with the first failure returned as a
 * GNE0001 entry, and only then a transaction opens on clsDonnee and each item goes to a WSBLL
 * object. pvgLogin and pvgListeAgent pass each item's OE_PARAM and map each row of the first
 * returned table to a DTO. pvgMajAgent copies each DTO.clsAgent into a Galdator.BOJ.clsAgent for
 * pvgMiseajour and returns one object. Exceptions become FALSE entries with the exception message,
 * and finally ends the transaction with the negation of clsObjetRetour.OR_BOOLEEN.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Data;
using System.Data.SqlClient;

using System.Configuration;
using WEB.WSTOOLS.clsDate;

namespace Galdator.WCF
{
    public partial class GaldatorServices : IGaldatorServices
    {
        /// <summary>
        /// Hands each item's OE_PARAM to clsCompteutilisateurWSBLL.pvgLogin and returns one account
        /// DTO per row found. An item with no row yields a GNE0280 entry instead. With several
        /// items, the entries of all items are appended to one list in item order. A null Objets
        /// throws from the first foreach, which sits outside any try block. An empty list skips
        /// both loops and returns an empty list after starting and finishing a transaction.
        /// </summary>
        public List<DTO.clsCompteutilisateur> pvgLogin(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // clsObjetRetour lives for the whole call and is reused for every item. The finally
            // block reads its OR_BOOLEEN, so what it sees is the state left by the last item
            // processed or by the point where an exception was thrown.
            Galdator.BOJ.clsObjetRetour clsObjetRetour = new Galdator.BOJ.clsObjetRetour();
            Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();

            // Both settings are read on every call and written into the shared clsDonnee before
            // any data access. A missing key gives null, which is passed on unchanged.
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<DTO.clsCompteutilisateur> listeClsCompteutilisateur = new List<DTO.clsCompteutilisateur>();

            // This sets the culture of the calling thread, not just of this method, and it stays
            // in effect for later work on that thread. It governs the culture-sensitive ToString
            // calls on row values below.
            var culture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Validation runs over every item before the transaction opens, so one bad item
            // anywhere in the list rejects the whole request with no data access. Only the first
            // failure is reported, as a single-entry list.
            foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
            {
                // clsObjetEnvoi must be checked first because the next test dereferences it.
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsCompteutilisateur clsCompteutilisateur = new DTO.clsCompteutilisateur();
                    clsCompteutilisateur.clsResultat = new DTO.Common.clsResultat();
                    clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompteutilisateur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeClsCompteutilisateur.Add(clsCompteutilisateur);
                    return listeClsCompteutilisateur;
                }
                // TYPEOPERATION must only be non-empty here; its value is not checked, so any
                // non-empty string passes.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCompteutilisateur clsCompteutilisateur = new DTO.clsCompteutilisateur();
                    clsCompteutilisateur.clsResultat = new DTO.Common.clsResultat();
                    clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompteutilisateur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeClsCompteutilisateur.Add(clsCompteutilisateur);
                    return listeClsCompteutilisateur;
                }




            }

            // Everything from the transaction start onward is inside try, so SQL and other errors
            // become result entries rather than propagating to the caller.
            try
            {
                // The transaction opens on clsDonnee after vogCleCryptage and vogUtilisateur were
                // set, and it spans every item of the second loop.
                clsDonnee.pvgDemarrerTransaction();

                foreach (Galdator.DTO.Common.clsObjetEnvoiListe item in Objets)
                {
                    // A fresh envoi object per item keeps one item's OE_PARAM from carrying into
                    // the next. Its OE_D and OE_X are left unset, since the settings already sit
                    // on clsDonnee.
                    clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();
                    Galdator.WSBLL.clsCompteutilisateurWSBLL clsCompteutilisateurWSBLL = new Galdator.WSBLL.clsCompteutilisateurWSBLL();
                    // Only OE_PARAM travels to the WSBLL layer; the item's clsObjetEnvoi, checked
                    // above, is not passed on.
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    // The dataset from pvgLogin is wrapped into clsObjetRetour with true and a
                    // success message. The branches below then read it back through OR_BOOLEEN and
                    // OR_DATASET.
                    clsObjetRetour.SetValue(true, clsCompteutilisateurWSBLL.pvgLogin(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read. A null OR_DATASET or one without tables
                        // throws here, and the catch turns that into a FALSE entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one DTO, so a login that matches two rows returns
                            // two success entries for the one item. Every column named below must
                            // exist, because DataRow's string indexer throws ArgumentException for
                            // an unknown name. A DBNull value becomes an empty string through
                            // ToString.
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsCompteutilisateur clsCompteutilisateur1 = new DTO.clsCompteutilisateur();
                                clsCompteutilisateur1.clsResultat = new DTO.Common.clsResultat();

                                clsCompteutilisateur1.ET_LIBELLEETABLISSEMENT = dr["ET_LIBELLEETABLISSEMENT"].ToString();
                                clsCompteutilisateur1.ET_CODEETABLISSEMENT = dr["ET_CODEETABLISSEMENT"].ToString();
                                clsCompteutilisateur1.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                clsCompteutilisateur1.AN_LIBELLEANTENNE = dr["AN_LIBELLEANTENNE"].ToString();
                                clsCompteutilisateur1.AN_CONTACT = dr["AN_CONTACT"].ToString();
                                clsCompteutilisateur1.AN_EMAIL = dr["AN_EMAIL"].ToString();
                                clsCompteutilisateur1.AG_CODEAGENT = dr["AG_CODEAGENT"].ToString();
                                clsCompteutilisateur1.AG_NOMAGENT = dr["AG_NOMAGENT"].ToString();
                                clsCompteutilisateur1.AG_CONTACTAGENT = dr["AG_CONTACTAGENT"].ToString();
                                clsCompteutilisateur1.AG_EMAILAGENT = dr["AG_EMAILAGENT"].ToString();
                                clsCompteutilisateur1.CO_CODECOMPTE = dr["CO_CODECOMPTE"].ToString();
                                clsCompteutilisateur1.CO_NUMEROCOMPTE = dr["CO_NUMEROCOMPTE"].ToString();
                                clsCompteutilisateur1.CU_CODECOMPTEUTULISATEUR = dr["CU_CODECOMPTEUTULISATEUR"].ToString();
                                // Date columns reach ClasseDate.pvgFormaterDate as strings, after
                                // ToString has rendered them in the fr-FR culture set above.
                                clsCompteutilisateur1.CU_DATECLOTURE = ClasseDate.pvgFormaterDate(dr["CU_DATECLOTURE"].ToString());
                                clsCompteutilisateur1.CU_DATECREATION = ClasseDate.pvgFormaterDate(dr["CU_DATECREATION"].ToString());
                                clsCompteutilisateur1.CU_LOGIN = dr["CU_LOGIN"].ToString();
                                // No password column is read and the field is set to an empty
                                // string, so this response carries no stored password.
                                clsCompteutilisateur1.CU_MOTDEPASSE = "";
                                clsCompteutilisateur1.TU_CODETYPEUTILISATEUR = dr["TU_CODETYPEUTILISATEUR"].ToString();
                                clsCompteutilisateur1.SE_CODESERVICE = dr["SE_CODESERVICE"].ToString();
                                clsCompteutilisateur1.PO_CODEPROFIL = dr["PO_CODEPROFIL"].ToString();
                                clsCompteutilisateur1.PO_LIBELLEPROFIL = dr["PO_LIBELLEPROFIL"].ToString();
                                clsCompteutilisateur1.SE_LIBELLE = dr["SE_LIBELLE"].ToString();
                                clsCompteutilisateur1.JT_DATEJOURNEETRAVAIL = ClasseDate.pvgFormaterDate(dr["JT_DATEJOURNEETRAVAIL"].ToString());
                                clsCompteutilisateur1.EX_DATEDEBUTPREMIEREXERCIE = ClasseDate.pvgFormaterDate(dr["EX_DATEDEBUTPREMIEREXERCIE"].ToString());
                                clsCompteutilisateur1.EX_EXERCICE = dr["EX_EXERCICE"].ToString();
                                clsCompteutilisateur1.EX_DATEDEBUT = ClasseDate.pvgFormaterDate(dr["EX_DATEDEBUT"].ToString());
                                clsCompteutilisateur1.EX_DATEFIN = ClasseDate.pvgFormaterDate(dr["EX_DATEFIN"].ToString());






                                // SUCCESS and TRUE are set per row, so every mapped row reports
                                // success on its own.
                                clsCompteutilisateur1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCompteutilisateur1.clsResultat.SL_RESULTAT = "TRUE";
                                clsCompteutilisateur1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeClsCompteutilisateur.Add(clsCompteutilisateur1);
                            }
                        }
                        else
                        {
                            // Here the call went through but the first table is empty. The item
                            // gets a single GNE0280 entry saying the login or password is invalid,
                            // and the loop continues with the next item.
                            DTO.clsCompteutilisateur clsCompteutilisateur1 = new DTO.clsCompteutilisateur();
                            clsCompteutilisateur1.clsResultat = new DTO.Common.clsResultat();
                            clsCompteutilisateur1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCompteutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                            clsCompteutilisateur1.clsResultat.SL_MESSAGE = "Login ou mot de passe invalide !!!";
                            listeClsCompteutilisateur.Add(clsCompteutilisateur1);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue. It uses the same
                        // GNE0280 code as an empty table but the "no element found" message, so
                        // callers can tell the two apart only by SL_MESSAGE.
                        DTO.clsCompteutilisateur clsCompteutilisateur1 = new DTO.clsCompteutilisateur();
                        clsCompteutilisateur1.clsResultat = new DTO.Common.clsResultat();
                        clsCompteutilisateur1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCompteutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                        clsCompteutilisateur1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeClsCompteutilisateur.Add(clsCompteutilisateur1);
                    }





                }




            }
            catch (SqlException SQLex)
            {
                // SqlException is caught before Exception because C# requires the more specific
                // type first. The loop stops at the throw, so later items are not processed. The
                // error entry is appended after whatever entries earlier items produced, and its
                // SL_CODEMESSAGE stays unset.
                DTO.clsCompteutilisateur clsCompteutilisateur = new DTO.clsCompteutilisateur();
                clsCompteutilisateur.clsResultat = new DTO.Common.clsResultat();
                clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                clsCompteutilisateur.clsResultat.SL_MESSAGE = SQLex.Message;
                listeClsCompteutilisateur.Add(clsCompteutilisateur);
            }
            catch (Exception ex)
            {
                // Any other failure gives the same shape of entry with the exception's message,
                // including a missing column, a missing table or a null dataset.
                DTO.clsCompteutilisateur clsCompteutilisateur = new DTO.clsCompteutilisateur();
                clsCompteutilisateur.clsResultat = new DTO.Common.clsResultat();
                clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                clsCompteutilisateur.clsResultat.SL_MESSAGE = ex.Message;
                listeClsCompteutilisateur.Add(clsCompteutilisateur);
            }
            finally
            {
                // This runs on every path out of the try, including after a catch. The argument is
                // the negation of OR_BOOLEEN as it stands at that moment.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // The list holds at least one entry per item processed, plus an error entry if an
            // exception stopped the loop. It is empty when Objets was empty.
            return listeClsCompteutilisateur;
        }



        /// <summary>
        /// Each DTO.clsAgent is checked against the fields its TYPEOPERATION demands, copied into a
        /// Galdator.BOJ.clsAgent and passed to clsAgentWSBLL.pvgMiseajour, all inside one
        /// transaction. Unlike the list methods, this returns a single object: the first validation
        /// error, the first success entry or the exception entry. It returns null when nothing was
        /// added, as with an empty Objets or when no item left OR_BOOLEEN true.
        /// </summary>
        public DTO.clsAgent pvgMajAgent(List<DTO.clsAgent> Objets)
        {
            Galdator.BOJ.clsObjetRetour clsObjetRetour = new Galdator.BOJ.clsObjetRetour();
            Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();

            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // The list is only a staging area; callers see at most its first element.
            List<DTO.clsAgent> listeClsAgent = new List<DTO.clsAgent>();

            var culture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // The checks run in the order written and the first failing one returns. For example,
            // with TYPEOPERATION "0" and both AN_CODEANTENNE and AG_NOMAGENT empty, the message
            // names AN_CODEANTENNE. As in pvgLogin, all items are checked before the transaction
            // opens.
            foreach (DTO.clsAgent item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                // TYPEOPERATION is compared as the exact strings "0", "1" and "2". AG_CODEAGENT is
                // required for "1" and "2" but may be empty for "0". A value such as "3" or " 1"
                // matches none of these tests and passes every field check below.
                if (string.IsNullOrEmpty(item.AG_CODEAGENT) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                // From here on, most fields are required for "0" and "1" and none is checked for
                // "2". A "2" request therefore needs only clsObjetEnvoi, TYPEOPERATION and
                // AG_CODEAGENT.
                if (string.IsNullOrEmpty(item.AN_CODEANTENNE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.AG_NOMAGENT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_NOMAGENT";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.AG_CONTACTAGENT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CONTACTAGENT";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.AG_EMAILAGENT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_EMAILAGENT";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                // The date fields are checked only for emptiness. A non-empty string that is not a
                // date passes here and fails later in DateTime.Parse, inside the try block.
                if (string.IsNullOrEmpty(item.AG_DATESAISIE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_DATESAISIE";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.CO_CODECOMPTE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_CODECOMPTE";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.AG_DATECLOTURE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_DATECLOTURE";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.AG_ADRESSEGEOGRAPHIQUEAGENT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_ADRESSEGEOGRAPHIQUEAGENT";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.NA_CODENATUREAGENT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NA_CODENATUREAGENT";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                // These three account fields are required only for "0". For "1" they pass through
                // to the BOJ object as received, possibly empty.
                if (string.IsNullOrEmpty(item.TU_CODETYPECOMPTEUTILISATEUR) && item.clsObjetEnvoi.TYPEOPERATION == "0")
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TU_CODETYPECOMPTEUTILISATEUR";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.CU_LOGIN) && item.clsObjetEnvoi.TYPEOPERATION == "0")
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_LOGIN";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.CU_PWD) && item.clsObjetEnvoi.TYPEOPERATION == "0")
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CU_PWD";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.PO_CODEPROFIL) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PO_CODEPROFIL";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }
                if (string.IsNullOrEmpty(item.SE_CODESERVICE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! SE_CODESERVICE";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent[0];
                }



            }
            // Data access starts only after every item has passed validation; from here on,
            // exceptions are caught and reported.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.clsAgent item in Objets)
                {
                    // This envoi object is created empty for each item and passed to pvgMiseajour
                    // as is. The operation reaches the WSBLL layer through clsAgent1.TYPEOPERATION
                    // instead.
                    clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();
                    Galdator.WSBLL.clsAgentWSBLL clsAgentWSBLL = new Galdator.WSBLL.clsAgentWSBLL();

                    // Fields are copied one by one from the DTO to the BOJ object, so a field
                    // added to either class reaches pvgMiseajour only if it is copied here too.
                    Galdator.BOJ.clsAgent clsAgent1 = new Galdator.BOJ.clsAgent();
                    clsAgent1.AG_CODEAGENT = item.AG_CODEAGENT;
                    clsAgent1.AN_CODEANTENNE = item.AN_CODEANTENNE;
                    clsAgent1.AG_NOMAGENT = item.AG_NOMAGENT;
                    clsAgent1.AG_CONTACTAGENT = item.AG_CONTACTAGENT;
                    clsAgent1.AG_EMAILAGENT = item.AG_EMAILAGENT;
                    // An empty date string becomes DateTime.MinValue; validation lets that through
                    // only when TYPEOPERATION is neither "0" nor "1". A non-empty string is parsed
                    // with the fr-FR culture set above, so the day comes first: "02/03" is read as
                    // the 2nd of March. An unparsable string throws FormatException, which the
                    // catch below handles.
                    clsAgent1.AG_DATESAISIE = string.IsNullOrEmpty(item.AG_DATESAISIE) ? DateTime.MinValue : DateTime.Parse(item.AG_DATESAISIE);
                    clsAgent1.CO_CODECOMPTE = item.CO_CODECOMPTE;
                    clsAgent1.AG_DATECLOTURE = string.IsNullOrEmpty(item.AG_DATECLOTURE) ? DateTime.MinValue : DateTime.Parse(item.AG_DATECLOTURE);
                    clsAgent1.AG_ADRESSEGEOGRAPHIQUEAGENT = item.AG_ADRESSEGEOGRAPHIQUEAGENT;
                    // TYPEOPERATION is copied from the nested clsObjetEnvoi onto the BOJ object,
                    // since that object is what carries the operation to pvgMiseajour.
                    clsAgent1.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    clsAgent1.CU_CODECOMPTEUTILISATEUR = item.CU_CODECOMPTEUTILISATEUR;
                    clsAgent1.TU_CODETYPECOMPTEUTILISATEUR = item.TU_CODETYPECOMPTEUTILISATEUR;
                    clsAgent1.CU_LOGIN = item.CU_LOGIN;
                    clsAgent1.CU_PWD = item.CU_PWD;
                    clsAgent1.PO_CODEPROFIL = item.PO_CODEPROFIL;
                    clsAgent1.SE_CODESERVICE = item.SE_CODESERVICE;
                    clsAgent1.NA_CODENATUREAGENT = item.NA_CODENATUREAGENT;






                    // Whatever pvgMiseajour returns is stored with true and a success message;
                    // afterwards only OR_BOOLEEN is looked at.
                    clsObjetRetour.SetValue(true, clsAgentWSBLL.pvgMiseajour(clsDonnee, clsAgent1, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, no entry is added for this item and the loop moves
                    // on.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // The success DTO holds only clsResultat; none of the agent's fields are
                        // echoed back.
                        DTO.clsAgent clsAgent = new DTO.clsAgent();
                        clsAgent.clsResultat = new DTO.Common.clsResultat();


                        clsAgent.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsAgent.clsResultat.SL_RESULTAT = "TRUE";
                        clsAgent.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listeClsAgent.Add(clsAgent);



                    }



                }




            }
            catch (SqlException SQLex)
            {
                // Clearing OR_BOOLEEN makes the finally block pass true to pvgTerminerTransaction
                // after any exception, even if earlier items had succeeded.
                clsObjetRetour.OR_BOOLEEN = false;
                // Earlier success entries are dropped so that the error entry becomes element 0,
                // the one returned. The caller then sees only the failure, not which items had
                // gone through.
                listeClsAgent.Clear();
                DTO.clsAgent clsAgent = new DTO.clsAgent();
                clsAgent.clsResultat = new DTO.Common.clsResultat();
                clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                clsAgent.clsResultat.SL_MESSAGE = SQLex.Message;
                listeClsAgent.Add(clsAgent);
            }
            catch (Exception ex)
            {
                clsObjetRetour.OR_BOOLEEN = false;
                listeClsAgent.Clear();
                DTO.clsAgent clsAgent = new DTO.clsAgent();
                clsAgent.clsResultat = new DTO.Common.clsResultat();
                clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                clsAgent.clsResultat.SL_MESSAGE = ex.Message;
                listeClsAgent.Add(clsAgent);
            }
            finally
            {

                // This runs on every exit from the try. Without an exception, the argument is the
                // negation of OR_BOOLEEN as the last item's SetValue left it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);


            }

            // Only the first entry is returned: with three successful items the caller gets one
            // SUCCESS object, and with an empty list it gets null.
            return listeClsAgent.Count > 0 ? listeClsAgent[0] : null;
        }



        /// <summary>
        /// Lists agents by passing each item's OE_PARAM to clsAgentWSBLL.pvgChargerDansDataSet and
        /// mapping every row of the first table to a DTO.clsAgent. Validation, transaction handling
        /// and error entries follow the same scheme as pvgLogin. The difference is that an empty
        /// table and a false OR_BOOLEEN both give GNE0280 with the same "no element found" message.
        /// </summary>
        public List<DTO.clsAgent> pvgListeAgent(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            Galdator.BOJ.clsObjetRetour clsObjetRetour = new Galdator.BOJ.clsObjetRetour();
            Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();

            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<DTO.clsAgent> listeClsAgent = new List<DTO.clsAgent>();

            var culture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // These are the same two checks as in pvgLogin; the first failure returns a one-entry
            // list before any transaction starts.
            foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsAgent clsAgent = new DTO.clsAgent();
                    clsAgent.clsResultat = new DTO.Common.clsResultat();
                    clsAgent.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                    clsAgent.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeClsAgent.Add(clsAgent);
                    return listeClsAgent;
                }




            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (Galdator.DTO.Common.clsObjetEnvoiListe item in Objets)
                {
                    clsObjetEnvoi = new Galdator.BOJ.clsObjetEnvoi();
                    Galdator.WSBLL.clsAgentWSBLL clsAgentWSBLL = new Galdator.WSBLL.clsAgentWSBLL();
                    // Only OE_PARAM is carried over; besides clsDonnee, it is the sole input
                    // pvgChargerDansDataSet receives.
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsAgentWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Rows come from Tables[0] only. If two items each return rows, the list
                        // holds the first item's rows followed by the second's.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsAgent clsAgent1 = new DTO.clsAgent();
                                clsAgent1.clsResultat = new DTO.Common.clsResultat();

                               
                             
                                clsAgent1.AG_CODEAGENT = dr["AG_CODEAGENT"].ToString();
                                clsAgent1.AG_NUMEROAGENT = dr["AG_NUMEROAGENT"].ToString();
                                clsAgent1.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                clsAgent1.AG_NOMAGENT = dr["AG_NOMAGENT"].ToString();
                                clsAgent1.AG_CONTACTAGENT = dr["AG_CONTACTAGENT"].ToString();
                                clsAgent1.AG_EMAILAGENT = dr["AG_EMAILAGENT"].ToString();
                                // A DBNull date becomes an empty string through ToString before it
                                // reaches pvgFormaterDate.
                                clsAgent1.AG_DATESAISIE = ClasseDate.pvgFormaterDate(dr["AG_DATESAISIE"].ToString());
                                clsAgent1.CO_CODECOMPTE = dr["CO_CODECOMPTE"].ToString();
                                clsAgent1.AG_DATECLOTURE = ClasseDate.pvgFormaterDate(dr["AG_DATECLOTURE"].ToString());
                                clsAgent1.AG_ADRESSEGEOGRAPHIQUEAGENT = dr["AG_ADRESSEGEOGRAPHIQUEAGENT"].ToString();
                                // The value is read from the column CU_CODECOMPTEUTULISATEUR into
                                // the property CU_CODECOMPTEUTILISATEUR. The string must match the
                                // table's column exactly, so it cannot be changed to match the
                                // property name alone.
                                clsAgent1.CU_CODECOMPTEUTILISATEUR = dr["CU_CODECOMPTEUTULISATEUR"].ToString();
                                // In the same way, the type code comes from the column
                                // TU_CODETYPEUTILISATEUR, the same column pvgLogin reads, into the
                                // TU_CODETYPECOMPTEUTILISATEUR property.
                                clsAgent1.TU_CODETYPECOMPTEUTILISATEUR = dr["TU_CODETYPEUTILISATEUR"].ToString();
                                clsAgent1.CU_LOGIN = dr["CU_LOGIN"].ToString();
                                // CU_PWD and CU_TOKEN are set to empty strings and no password or
                                // token column is read, so listed agents carry neither.
                                clsAgent1.CU_PWD = "";
                                clsAgent1.PO_CODEPROFIL = dr["PO_CODEPROFIL"].ToString();
                                clsAgent1.PO_LIBELLEPROFIL = dr["PO_LIBELLEPROFIL"].ToString();
                                clsAgent1.SE_CODESERVICE = dr["SE_CODESERVICE"].ToString();
                                clsAgent1.SE_LIBELLE = dr["SE_LIBELLE"].ToString();
                                clsAgent1.NA_CODENATUREAGENT = dr["NA_CODENATUREAGENT"].ToString();
                                clsAgent1.CU_TOKEN = "";

                             

                               

                                clsAgent1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAgent1.clsResultat.SL_RESULTAT = "TRUE";
                                clsAgent1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeClsAgent.Add(clsAgent1);
                            }
                        }
                        else
                        {
                            // An empty first table gives this item a single GNE0280 entry, and the
                            // loop continues with the next item.
                            DTO.clsAgent clsAgent1 = new DTO.clsAgent();
                            clsAgent1.clsResultat = new DTO.Common.clsResultat();
                            clsAgent1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsAgent1.clsResultat.SL_RESULTAT = "FALSE";
                            clsAgent1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeClsAgent.Add(clsAgent1);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN produces the same code and message as an empty table,
                        // so the two cases look the same to the caller.
                        DTO.clsAgent clsAgent1 = new DTO.clsAgent();
                        clsAgent1.clsResultat = new DTO.Common.clsResultat();
                        clsAgent1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsAgent1.clsResultat.SL_RESULTAT = "FALSE";
                        clsAgent1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeClsAgent.Add(clsAgent1);
                    }





                }




            }
            catch (SqlException SQLex)
            {
                // As in pvgLogin, the loop stops at the throw and the error entry is appended
                // after any entries from earlier items. SqlException comes before Exception so
                // that SQL errors are matched first.
                DTO.clsAgent clsAgent = new DTO.clsAgent();
                clsAgent.clsResultat = new DTO.Common.clsResultat();
                clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                clsAgent.clsResultat.SL_MESSAGE = SQLex.Message;
                listeClsAgent.Add(clsAgent);
            }
            catch (Exception ex)
            {
                DTO.clsAgent clsAgent = new DTO.clsAgent();
                clsAgent.clsResultat = new DTO.Common.clsResultat();
                clsAgent.clsResultat.SL_RESULTAT = "FALSE";
                clsAgent.clsResultat.SL_MESSAGE = ex.Message;
                listeClsAgent.Add(clsAgent);
            }
            finally
            {
                // This runs after success or a caught exception and passes the negation of
                // OR_BOOLEEN as it stands then.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // An empty Objets returns an empty list. Otherwise every processed item contributed at
            // least one entry, plus one error entry if an exception stopped the loop.
            return listeClsAgent;
        }
    }
}
