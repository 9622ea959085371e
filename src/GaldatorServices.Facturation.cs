/*
 * Hands a batch of invoices from a client to the business layer as one database transaction, each
 * invoice optionally carrying stock detail lines and payment lines. First it checks the header
 * fields of every invoice, with the required set depending on TYPEOPERATION, and rejects the whole
 * request on the first gap before the database is touched. It then opens a transaction on the
 * shared clsDonnee and passes each invoice to pvgMiseajour. The stock lines and payment lines are
 * saved under the invoice number read back from clsObjetRetour, plus a down-payment entry when
 * MONTANTVERSEMENT is above zero. Errors are put at the head of a result list, the finally block
 * ends the transaction according to that head entry, and only that entry is returned.
 */
using Galdator.BOJ;
using Galdator.WSTOOLS;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;

namespace Galdator.WCF
{    
    public partial class GaldatorServices : IGaldatorServices
    {
        //Mise à jour d'une facturation
        public Galdator.DTO.clsFacturation pvgMajFacturation(List<Galdator.DTO.clsFacturation> Objets)
        {
            //Déclaration des variables
            clsObjetRetour clsObjetRetour = new clsObjetRetour();

            // Declared outside the loops because the down-payment step after the payment loop
            // reuses the last instance filled; each invoice starts it again from its own header.
            clsFacturationreglementdetail clsFacturationreglementdetail = new clsFacturationreglementdetail();
            // The result of the last payment booking; the client is answered the invoice number.
            string strResultat = "";
            //Objet d'envoi
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // AppSettings gives null for a missing key, so a missing OE_D or OE_X reaches
            // clsDonnee as null rather than failing here.
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            //On attribut à la cléf de cryptage de la base de données
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            //On attribut l'identificant de l'utilisateur
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;


            //Déclaration de la liste des résultats
            List<Galdator.DTO.clsFacturation> listeResultat = new List<Galdator.DTO.clsFacturation>();

           //On change de culture
            System.Globalization.CultureInfo cultureinfo = new System.Globalization.CultureInfo("fr-FR");
            // Every DateTime.Parse, int.Parse and double.Parse below follows this culture: dates
            // are read day before month, and a comma is the decimal separator, so "12,5" gives
            // 12.5. The earlier culture is not put back, so the thread keeps fr-FR after the
            // method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureinfo;           
            
            //BOUCLE DE VALIDATION**************************************************
            foreach (var Objet in Objets) 
            {

                //Vérifier l'existence da clsObjetEnvoi
                if (Objet.clsObjetEnvoi == null)
                {
                    // The header checks run over every invoice before any SQL, so a gap in the
                    // third invoice stops the request before the first one is saved. Within one
                    // invoice the checks run in order and only the first gap is reported: an
                    // invoice missing both antenna and label reports only the antenna.
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    // The list is still empty in this loop, so Add puts the error at index 0,
                    // which is the entry returned.
                    listeResultat.Add(clsFacturation1);
                    // This return comes before the transaction is opened, so nothing needs ending
                    // and the finally block further down is not involved.
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    // TYPEOPERATION is the only header field required for every invoice. The
                    // checks below read it to decide which other fields apply, so an empty value
                    // has to be stopped before them.
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }else if (string.IsNullOrEmpty(Objet.FA_CODEFACTURATION) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    // The invoice code is required for TYPEOPERATION "1" and "2" only. With "0" it
                    // may be empty, and the stock and payment lines then take the number read back
                    // after pvgMiseajour instead of this field.
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FA_CODEFACTURATION ";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.NF_CODENATUREFACTURATION) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    // From here on the fields are required for "0" and "1" only, so an invoice
                    // with "2" passes with just TYPEOPERATION and FA_CODEFACTURATION. A value
                    // outside "0", "1" and "2", such as "3", passes with TYPEOPERATION alone,
                    // because the code check covers only "1" and "2".
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! NF_CODENATUREFACTURATION";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.AN_CODEANTENNE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    // The invoice's antenna is checked here. Each stock and payment line carries
                    // its own antenna, and those are checked separately inside the transaction.
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.FA_LIBELLEFACTURATION) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FA_LIBELLEFACTURATION";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.AG_CODEAGENT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    // The agent checked here is used for the down-payment entry only when the
                    // payment list is empty. Otherwise the last payment line supplies it.
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.MONTANTVERSEMENT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    // MONTANTVERSEMENT arrives as a string and is only tested for presence here. A
                    // value such as "abc" passes this check and then fails when it is parsed after
                    // the payment lines, which ends the request in the generic catch.
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! MONTANTVERSEMENT";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.FA_DATEFACTURATION) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    // Only presence is checked. The text is converted with DateTime.Parse under
                    // fr-FR when the business object is built, and an unreadable value throws
                    // there.
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FA_DATEFACTURATION";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
                else if (string.IsNullOrEmpty(Objet.FA_STATUT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FA_STATUT  ";
                    listeResultat.Add(clsFacturation1);
                    return listeResultat[0];
                }
            }

            //BOUCLE SQL***********************************************************
            try
            {
                // Everything from here to the finally block runs inside this one transaction.
                // Every exit after this point goes through the finally block that ends it,
                // including the returns from inside the detail loops.
                clsDonnee.pvgDemarrerTransaction();//Début de la transaction

                

                //Boucle pour chaque objets de type Facturation
                foreach (var Objet in Objets)
                {
                    //Objet d'envoi
                    clsObjetEnvoi = new clsObjetEnvoi();

                    // A new business-layer object is created for each invoice. The clsObjetEnvoi
                    // passed with it is the fresh instance made just above, not the one filled
                    // from configuration. The configuration values reach the data layer only
                    // through clsDonnee.
                    Galdator.WSBLL.clsFacturationWSBLL clsFacturationWSBLL = new Galdator.WSBLL.clsFacturationWSBLL();
                    // The unqualified clsFacturation is a different class from the
                    // Galdator.DTO.clsFacturation received. The request's strings are copied into
                    // it, and the date is converted on the way.
                    clsFacturation clsFacturation = new clsFacturation();
                    clsFacturation.FA_CODEFACTURATION = Objet.FA_CODEFACTURATION;
                    clsFacturation.AN_CODEANTENNE = Objet.AN_CODEANTENNE;
                    clsFacturation.FA_LIBELLEFACTURATION = Objet.FA_LIBELLEFACTURATION;
                    clsFacturation.AG_CODEAGENT = Objet.AG_CODEAGENT;
                    clsFacturation.NF_CODENATUREFACTURATION = Objet.NF_CODENATUREFACTURATION;
                    // The actor and the site are not checked in the validation loop and are copied
                    // as sent, null included.
                    clsFacturation.AC_CODEACTEUR = Objet.AC_CODEACTEUR;
                    clsFacturation.SI_CODESITE = Objet.SI_CODESITE;
                    // Validation requires the field for "0" and "1" only, so a delete may leave it
                    // empty. A value the fr-FR parser cannot read throws here and lands in the
                    // generic catch.
                    clsFacturation.FA_DATEFACTURATION = string.IsNullOrEmpty(Objet.FA_DATEFACTURATION) ? DateTime.MinValue : DateTime.Parse(Objet.FA_DATEFACTURATION);
                    // The reference and the status are copied unchanged. FA_STATUT was checked
                    // only for presence and only for TYPEOPERATION "0" and "1".
                    clsFacturation.FA_REFERENCEFACTURE = Objet.FA_REFERENCEFACTURE;
                    clsFacturation.FA_STATUT = Objet.FA_STATUT;
                    // The operation type travels on the business object itself, because the
                    // clsObjetEnvoi passed alongside is empty.
                    clsFacturation.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;                   

                    //BOJ POUR LA FACTURATION************************
                    clsObjetRetour.SetValue(true, clsFacturationWSBLL.pvgMiseajour(clsDonnee, clsFacturation, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    //Si le résultat de la précédente opération renvoie true alors on continu sinon retourne un message d'erreur
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        //récupère le numéro intelligent de la facturation
                        string NumeroFacture = clsObjetRetour.OR_STRING;

                        //BOJ POUR FACTURATIONDETAILSTOCK***********************
                        if (Objet.clsFacturationdetailstocks != null)
                        {
                            // This loop runs only when the request sends a stock list. Lines are
                            // handled in the order received, and each one is handed to the
                            // business layer before the next is checked, so a bad third line still
                            // rolls back the first two.
                            foreach (var ObjetFacturationdetailstock in Objet.clsFacturationdetailstocks)
                            {
                                // Each detail must carry its own send object. A missing one aborts
                                // the whole request even if earlier lines were valid: its entry goes
                                // ahead of the earlier invoices' successes, so it is returned and the
                                // finally rolls back.
                                if (ObjetFacturationdetailstock.clsObjetEnvoi == null)
                                {
                                    // The stock lines are validated here, inside the transaction,
                                    // not in the header loop, because they are only reached once
                                    // their invoice has been handed to pvgMiseajour.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                                    // Insert at 0 rather than Add puts this error ahead of the
                                    // success entries already added for earlier invoices, which is
                                    // what the finally block and the final return look at.
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.AN_CODEANTENNE))
                                {
                                    // The line's own antenna is required even when it matches the
                                    // invoice's, because the line's value is the one copied into
                                    // the stock record.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.clsObjetEnvoi.TYPEOPERATION))
                                {
                                    // Each stock line has its own TYPEOPERATION, checked
                                    // separately from the invoice's, and the line's value is the
                                    // one stored on the stock record.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.PR_CODEPRODUIT) && string.IsNullOrEmpty(ObjetFacturationdetailstock.LT_CODELOT))
                                {
                                    // A line needs at least a product or a lot, and either one is
                                    // enough. Only when both are empty is it rejected.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! PR_CODEPRODUIT ou LT_CODELOT";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.FS_QUANTITEENTREE))
                                {
                                    // The quantities are strings here and are only tested for
                                    // presence, so "0" passes. They are converted with int.Parse
                                    // further down.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FS_QUANTITEENTREE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.FS_QUANTITESORTIE))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FS_QUANTITESORTIE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.FS_PRIXUNITAIREACHAT))
                                {
                                    // Both unit prices are required as text, even when one of them
                                    // is zero. They are converted with double.Parse below.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FS_PRIXUNITAIREACHAT";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.FS_PRIXUNITAIREAVENTE))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FS_PRIXUNITAIREAVENTE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.FS_STATUT))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FS_STATUT";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationdetailstock.FS_DATESAISIE))
                                {
                                    // The entry date is required per line and is parsed later
                                    // under fr-FR.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FS_DATESAISIE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }


                                
                                    // A stock record is built once all checks on this line have
                                    // passed, so a rejected line leaves nothing behind except what
                                    // earlier lines already sent.
                                    clsFacturationdetailstock clsFacturationdetailstock = new clsFacturationdetailstock();
                                    clsFacturationdetailstock.AN_CODEANTENNE = ObjetFacturationdetailstock.AN_CODEANTENNE;
                                    // The detail code is copied as sent and is not checked, so it
                                    // may be empty.
                                    clsFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK = ObjetFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK;
                                    // The line is tied to the number read back after the invoice
                                    // save, not to the code the client sent, so a TYPEOPERATION
                                    // "0" invoice with an empty code still links its lines.
                                    clsFacturationdetailstock.FA_CODEFACTURATION = NumeroFacture;
                                    clsFacturationdetailstock.PR_CODEPRODUIT = ObjetFacturationdetailstock.PR_CODEPRODUIT;
                                    clsFacturationdetailstock.LT_CODELOT = ObjetFacturationdetailstock.LT_CODELOT;
                                    // int.Parse accepts "3" but throws on "3,0" or "3.5". That
                                    // exception is caught by the generic catch, which clears the
                                    // results and ends the request with its message.
                                    clsFacturationdetailstock.FS_QUANTITEENTREE = int.Parse(ObjetFacturationdetailstock.FS_QUANTITEENTREE);
                                    clsFacturationdetailstock.FS_QUANTITESORTIE = int.Parse(ObjetFacturationdetailstock.FS_QUANTITESORTIE);
                                    // Prices are read under fr-FR, so "2,5" becomes 2.5.
                                    clsFacturationdetailstock.FS_PRIXUNITAIREACHAT = double.Parse(ObjetFacturationdetailstock.FS_PRIXUNITAIREACHAT);
                                    clsFacturationdetailstock.FS_PRIXUNITAIREAVENTE = double.Parse(ObjetFacturationdetailstock.FS_PRIXUNITAIREAVENTE);
                                    clsFacturationdetailstock.FS_STATUT = ObjetFacturationdetailstock.FS_STATUT;
                                    clsFacturationdetailstock.FS_DATESAISIE = DateTime.Parse(ObjetFacturationdetailstock.FS_DATESAISIE);
                                    // The line's own operation type is copied, so a stock line may
                                    // carry a different TYPEOPERATION from its invoice.
                                    clsFacturationdetailstock.TYPEOPERATION = ObjetFacturationdetailstock.clsObjetEnvoi.TYPEOPERATION; 
                                
                                    //Déclaration des paramettres 
                                    Galdator.WSBLL.clsFacturationdetailstockWSBLL clsFacturationdetailstockWSBLL = new Galdator.WSBLL.clsFacturationdetailstockWSBLL();

                                     // The value returned by this call is not kept. Only an
                                     // exception thrown from inside it stops the request;
                                     // otherwise the next line is handled.
                                     clsFacturationdetailstockWSBLL.pvgMiseajour(clsDonnee, clsFacturationdetailstock, clsObjetEnvoi);
                                
                            }                                                
                        }


                        //BOJ pour Facturationreglementdetail*******************
                        if (Objet.clsFacturationreglementdetails != null)
                        {
                            // Declared inside the invoice loop, so it starts at 0 for every
                            // invoice, and each invoice's payment lines get their own
                            // pvgIncrementmvts call.
                            int IntTrouverPourFRNUMEROPIECE = 0;//0=piece pas encore incrémenté avec function(incrementtitremvt)     1=piece déjà passé dans la function(incrementtitremvt) et continuer pour FR_NUMEROSEQUENCE
                            // Also reset per invoice, so a piece number is never carried from one
                            // invoice's payments to the next.
                            string strFRNUMEROPIECE = "";//Stocker le FR_NUMEROPIECE une seule fois au debut du premier item
                            // A down payment with no payment line before it is booked from this
                            // invoice's header.
                            clsFacturationreglementdetail = new clsFacturationreglementdetail();
                            // These header values stand only until the first payment line replaces
                            // the whole object. They reach the database only through the
                            // down-payment step when the payment list is empty.
                            clsFacturationreglementdetail.FA_CODEFACTURATION = NumeroFacture;
                            clsFacturationreglementdetail.AN_CODEANTENNE = Objet.AN_CODEANTENNE;
                            clsFacturationreglementdetail.AG_CODEAGENT = Objet.AG_CODEAGENT;
                            // Both dates take the invoice date parsed earlier, which is
                            // DateTime.MinValue when the invoice sent no date. Fields not set
                            // here, such as account and label, keep what a new instance holds.
                            clsFacturationreglementdetail.FR_DATEPIECE = clsFacturation.FA_DATEFACTURATION;
                            clsFacturationreglementdetail.FR_DATESAISIE = clsFacturation.FA_DATEFACTURATION;
                            // Lines are handled in order, each saved before the next is checked,
                            // so a rejected line rolls back the invoice, its stock lines and any
                            // payment lines already saved.
                            foreach (var ObjetFacturationReglementDetail in Objet.clsFacturationreglementdetails)
                            {
                                // Payment lines are checked only when the invoice carries a
                                // non-null payment list. An empty list skips the loop and goes
                                // straight to the down-payment test.
                                if (ObjetFacturationReglementDetail.clsObjetEnvoi == null)
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.AN_CODEANTENNE))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.clsObjetEnvoi.TYPEOPERATION))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.AG_CODEAGENT))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.TO_CODETYPESCHEMACOMPTABLE))
                                {
                                    // The accounting scheme type is required on every payment
                                    // line. It is copied unchanged and is not used in this method
                                    // otherwise.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TO_CODETYPESCHEMACOMPTABLE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_NUMEROPIECE))
                                {
                                    // The piece number sent is required even though the number
                                    // stored on the line is replaced by the one from
                                    // pvgIncrementmvts further down.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_NUMEROPIECE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_NUMEROSEQUENCE))
                                {
                                    // The sequence number is required and copied as sent. It is
                                    // not replaced, so the lines sharing one piece number keep the
                                    // sequences the client gave them.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_NUMEROSEQUENCE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_DATEPIECE))
                                {
                                    // Both dates are only tested for presence and are parsed under
                                    // fr-FR when the record is built.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_DATEPIECE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_DATESAISIE))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_DATESAISIE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_LIBELLEFACTURATIONREGLEMENTDETAIL))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_LIBELLEFACTURATIONREGLEMENTDETAIL";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_ANNULER))
                                {
                                    // FR_ANNULER is required as text and copied unchanged.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_ANNULER";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_MONTANTCREDIT))
                                {
                                    // Credit and debit are both required, even when one of them is
                                    // zero. A line with "0" for the debit passes.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_MONTANTCREDIT";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.FR_MONTANTDEBIT))
                                {
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! FR_MONTANTDEBIT";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                else if (string.IsNullOrEmpty(ObjetFacturationReglementDetail.CO_CODECOMPTE))
                                {
                                    // The account code is required per line. Through the reused
                                    // object it also becomes the account of the down-payment entry
                                    // when this is the last line.
                                    Galdator.DTO.clsFacturation clsFacturation1 = new Galdator.DTO.clsFacturation();
                                    clsFacturation1.clsResultat = new Galdator.DTO.Common.clsResultat();
                                    clsFacturation1.clsResultat.SL_CODEMESSAGE = "GNE0001";//Gnrerr
                                    clsFacturation1.clsResultat.SL_RESULTAT = "FALSE";
                                    clsFacturation1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_CODECOMPTE";
                                    listeResultat.Insert(0, clsFacturation1);
                                    return listeResultat[0];
                                }
                                
                                    // A new instance for each line replaces the one filled from
                                    // the invoice's header. From the first line on, the
                                    // down-payment step sees this line's values and no longer the
                                    // header's.
                                    clsFacturationreglementdetail = new clsFacturationreglementdetail();
                                    clsFacturationreglementdetail.AN_CODEANTENNE = ObjetFacturationReglementDetail.AN_CODEANTENNE;
                                    // The line code is copied as sent without being checked.
                                    clsFacturationreglementdetail.FR_CODEFACTURATIONREGLEMENTDETAIL = ObjetFacturationReglementDetail.FR_CODEFACTURATIONREGLEMENTDETAIL;
                                    // The line is tied to the invoice number read back from the
                                    // invoice save, not to any code the client put on the line.
                                    clsFacturationreglementdetail.FA_CODEFACTURATION = NumeroFacture;
                                    // The payment mode, actor, site and lot are not checked and
                                    // are copied as sent, null included.
                                    clsFacturationreglementdetail.MR_CODEMODEREGLEMENT = ObjetFacturationReglementDetail.MR_CODEMODEREGLEMENT;
                                    clsFacturationreglementdetail.AG_CODEAGENT = ObjetFacturationReglementDetail.AG_CODEAGENT;
                                    clsFacturationreglementdetail.AC_CODEACTEUR = ObjetFacturationReglementDetail.AC_CODEACTEUR;
                                    clsFacturationreglementdetail.TO_CODETYPESCHEMACOMPTABLE = ObjetFacturationReglementDetail.TO_CODETYPESCHEMACOMPTABLE;
                                    clsFacturationreglementdetail.SI_CODESITE = ObjetFacturationReglementDetail.SI_CODESITE;
                                    clsFacturationreglementdetail.LT_CODELOT = ObjetFacturationReglementDetail.LT_CODELOT;
                                    // This is the value pvgIncrementmvts sees on the first line.
                                    // After that call, every line is stored with the number it
                                    // returned instead.
                                    clsFacturationreglementdetail.FR_NUMEROPIECE = ObjetFacturationReglementDetail.FR_NUMEROPIECE;
                                    clsFacturationreglementdetail.FR_NUMEROSEQUENCE = ObjetFacturationReglementDetail.FR_NUMEROSEQUENCE;
                                    // Both dates go through DateTime.Parse under fr-FR. Unreadable
                                    // text throws and ends the request in the generic catch.
                                    clsFacturationreglementdetail.FR_DATEPIECE = DateTime.Parse(ObjetFacturationReglementDetail.FR_DATEPIECE);
                                    clsFacturationreglementdetail.FR_DATESAISIE = DateTime.Parse(ObjetFacturationReglementDetail.FR_DATESAISIE);
                                    clsFacturationreglementdetail.FR_LIBELLEFACTURATIONREGLEMENTDETAIL = ObjetFacturationReglementDetail.FR_LIBELLEFACTURATIONREGLEMENTDETAIL;
                                    clsFacturationreglementdetail.FR_REFERENCEFACTURATIONREGLEMENTDETAIL = ObjetFacturationReglementDetail.FR_REFERENCEFACTURATIONREGLEMENTDETAIL;
                                    // Amounts are read under fr-FR, so "75,25" becomes 75.25.
                                    clsFacturationreglementdetail.FR_MONTANTCREDIT = double.Parse(ObjetFacturationReglementDetail.FR_MONTANTCREDIT);
                                    clsFacturationreglementdetail.FR_MONTANTDEBIT = double.Parse(ObjetFacturationReglementDetail.FR_MONTANTDEBIT);
                                    clsFacturationreglementdetail.FR_ANNULER = ObjetFacturationReglementDetail.FR_ANNULER;
                                    clsFacturationreglementdetail.FR_REMETTANT = ObjetFacturationReglementDetail.FR_REMETTANT;
                                    // Each payment line carries its own operation type to the
                                    // business layer.
                                    clsFacturationreglementdetail.TYPEOPERATION = ObjetFacturationReglementDetail.clsObjetEnvoi.TYPEOPERATION;
                                    clsFacturationreglementdetail.CO_CODECOMPTE = ObjetFacturationReglementDetail.CO_CODECOMPTE;

                                    //Déclaration des paramettres 
                                    Galdator.WSBLL.clsFacturationreglementdetailWSBLL clsFacturationreglementdetailWSBLL = new Galdator.WSBLL.clsFacturationreglementdetailWSBLL();
                                    // With three lines A, B and C, only A triggers a
                                    // pvgIncrementmvts call. B and C skip it and reuse the number
                                    // it returned, so the three lines share one piece number.
                                    if (IntTrouverPourFRNUMEROPIECE == 0)//Condition Boucle qui donne FR_NUMEROPIECE incrémenté une seule fois au premier tour de la boucle et saisie réutilisé
                                    {
                                       // The call receives the fully filled record of the first
                                       // line, including the client's piece number, and its result
                                       // is kept for the lines that follow.
                                       strFRNUMEROPIECE = clsFacturationreglementdetailWSBLL.pvgIncrementmvts(clsDonnee, clsFacturationreglementdetail);
                                        IntTrouverPourFRNUMEROPIECE = 1;
                                    }
                                    // This is set on every line, including the first, so the
                                    // client's FR_NUMEROPIECE never reaches pvgMiseajour.
                                    clsFacturationreglementdetail.FR_NUMEROPIECE = strFRNUMEROPIECE;

                                // Each line is saved with its own TYPEOPERATION. strResultat is
                                // overwritten by each line, so only the last result remains.
                                strResultat = clsFacturationreglementdetailWSBLL.pvgMiseajour(clsDonnee, clsFacturationreglementdetail, clsObjetEnvoi);                                  
                            }

                            // The down payment is read from the current invoice. It is booked only
                            // when that invoice also carries a non-null payment-detail list.
                            // Parsing uses fr-FR: "0" books nothing, and "150,5" books a credit of
                            // 150.5.
                            if (double.Parse( Objet.MONTANTVERSEMENT) > 0)
                            {
                                // This entry reuses the object filled for the last payment line of
                                // the loop. Every field not overwritten below (antenna, agent,
                                // account, dates, label) comes from that last line. If the list
                                // was empty, it is the object filled from the invoice's header.
                                Galdator.WSBLL.clsFacturationreglementdetailWSBLL clsFacturationreglementdetailWSBLLVersement = new Galdator.WSBLL.clsFacturationreglementdetailWSBLL();
                                // This is a second pvgIncrementmvts call, separate from the one
                                // made for the payment lines, so the down-payment entry gets its
                                // own number. When the payment list was empty, this is the only
                                // call for the invoice.
                                strFRNUMEROPIECE = clsFacturationreglementdetailWSBLLVersement.pvgIncrementmvts(clsDonnee, clsFacturationreglementdetail);
                                IntTrouverPourFRNUMEROPIECE = 1;
                                clsFacturationreglementdetail.FR_NUMEROPIECE = strFRNUMEROPIECE;
                                // The payment mode comes from the current invoice, not from the
                                // last payment line.
                                clsFacturationreglementdetail.MR_CODEMODEREGLEMENT = Objet.MR_CODEMODEREGLEMENT;
                                // This is the same parse as the test above. Validation does not
                                // require MONTANTVERSEMENT for TYPEOPERATION "2", so an empty
                                // value on such an invoice with a non-null payment list makes that
                                // test throw, and the generic catch answers with the exception
                                // message.
                                clsFacturationreglementdetail.FR_MONTANTCREDIT = double.Parse(Objet.MONTANTVERSEMENT);
                                // The debit is forced to 0 so the last payment line's debit does
                                // not carry into the entry. If that line had a debit of 200 and
                                // the down payment is 150, the entry holds credit 150 and debit 0.
                                clsFacturationreglementdetail.FR_MONTANTDEBIT = 0;
                                // This call replaces the result of the last pvgMiseajour.
                                strResultat = clsFacturationreglementdetailWSBLLVersement.pvgMiseajourVersement(clsDonnee, clsFacturationreglementdetail, clsObjetEnvoi);

                            }
                        }



                        //RESULTAT FINAL POUR L'APPLIC
                        Galdator.DTO.clsFacturation clsFacturationResultat = new Galdator.DTO.clsFacturation();
                        // One success entry is built per invoice that got past its detail lines,
                        // and it always has its result object set, which the finally check relies
                        // on.
                        clsFacturationResultat.clsResultat = new Galdator.DTO.Common.clsResultat();
                        // The code reported to the client is the invoice number, with or without
                        // payment lines.
                        clsFacturationResultat.FA_CODEFACTURATION = NumeroFacture;
                        clsFacturationResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsFacturationResultat.clsResultat.SL_RESULTAT = "TRUE";
                        clsFacturationResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        // Add appends after the entries of earlier invoices, while errors found
                        // later are inserted at index 0. This keeps any error at the head of the
                        // list.
                        listeResultat.Add(clsFacturationResultat);

                    }


                }

                
            }
            catch (SqlException ex)
            {
                // Setting the flag to false makes the finally block pass true to
                // pvgTerminerTransaction.
                clsObjetRetour.OR_BOOLEEN = false;
                // Clear drops the success entries of earlier invoices, whose work is undone with
                // the rest of the transaction, so only the error is left to return.
                listeResultat.Clear();
                Galdator.DTO.clsFacturation clsFacturation = new Galdator.DTO.clsFacturation();
                clsFacturation.clsResultat = new Galdator.DTO.Common.clsResultat();
                clsFacturation.clsResultat.SL_RESULTAT = "FALSE";
                // Unlike the validation errors, this entry sets no SL_CODEMESSAGE. The client gets
                // only FALSE and the exception's text.
                clsFacturation.clsResultat.SL_MESSAGE = ex.Message;
                // The success entries of the invoices before were cleared with their rollback, so
                // this entry is first.
                listeResultat.Add(clsFacturation);
                
            }
            catch (Exception ex)
            {
                // This catch takes every other exception from inside the transaction, including
                // the FormatException from an unreadable date, quantity or amount.
                clsObjetRetour.OR_BOOLEEN = false;
                listeResultat.Clear();
                Galdator.DTO.clsFacturation clsFacturation = new Galdator.DTO.clsFacturation();
                clsFacturation.clsResultat = new Galdator.DTO.Common.clsResultat();
                clsFacturation.clsResultat.SL_RESULTAT = "FALSE";
                clsFacturation.clsResultat.SL_MESSAGE = ex.Message;
                // As in the SQL catch, the list holds this one entry, which is the one returned.
                listeResultat.Add(clsFacturation);
                
            }
            finally
            {
                // The Count test covers an empty request, where the list stays empty and indexing
                // it would throw. Every entry added above has its clsResultat set, so reading it
                // here does not fail on null.
                if (listeResultat.Count > 0 && listeResultat[0].clsResultat.SL_RESULTAT == "FALSE")
                {
                    // Only the first entry in the list decides the outcome. An error always goes
                    // first, ahead of the success entries of the invoices before it.
                    clsObjetRetour.OR_BOOLEEN = false;
                }
                // The argument is the negation of the flag. A failed run passes true, while for a
                // run with no entries in the list the flag is whatever the new clsObjetRetour or
                // the last SetValue left.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            

            // The caller always receives only the first entry (none for an empty request). With
            // several invoices in one request, the results of the second and later ones are built
            // but never returned.
            return listeResultat.Count > 0 ? listeResultat[0] : null;

        }





    }
}
