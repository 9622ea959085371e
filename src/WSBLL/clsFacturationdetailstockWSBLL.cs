/*
 * Inserts, updates or deletes one stock line of an invoice in FACTURATIONDETAILSTOCK, through the
 * clsDonnee received. Each line is keyed by its own line code rather than by the invoice.
 * FS_QUANTITESORTIE times FS_PRIXUNITAIREAVENTE of these rows is what clsFacturationWSBLL sums
 * into an invoice's billed total, so every change here moves that total. Zero affected rows is
 * reported as a missing line.
 */
using System;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsFacturationdetailstockWSBLL
    {
        /// <summary>One stock line of an invoice. TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the line's code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsFacturationdetailstock clsFacturationdetailstock, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK;
            int vlNombre = 0;
            switch (clsFacturationdetailstock.TYPEOPERATION)
            {
                case "0":
                    // A code is generated only when none was supplied. It is returned so the
                    // caller learns the new key.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("FACTURATIONDETAILSTOCK", "FS_CODEFACTURATIONDETAILSTOCK");
                    // Quantity in and purchase price are stored but play no part in the invoice
                    // totals, which use only quantity out and sale price.
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO FACTURATIONDETAILSTOCK (FS_CODEFACTURATIONDETAILSTOCK, AN_CODEANTENNE, FA_CODEFACTURATION, PR_CODEPRODUIT, LT_CODELOT, FS_QUANTITEENTREE, FS_QUANTITESORTIE, FS_PRIXUNITAIREACHAT, FS_PRIXUNITAIREAVENTE, FS_STATUT, FS_DATESAISIE) VALUES (@FS_CODEFACTURATIONDETAILSTOCK, @AN_CODEANTENNE, @FA_CODEFACTURATION, @PR_CODEPRODUIT, @LT_CODELOT, @FS_QUANTITEENTREE, @FS_QUANTITESORTIE, @FS_PRIXUNITAIREACHAT, @FS_PRIXUNITAIREAVENTE, @FS_STATUT, @FS_DATESAISIE)",
                        "@FS_CODEFACTURATIONDETAILSTOCK", vlCode, "@AN_CODEANTENNE", clsFacturationdetailstock.AN_CODEANTENNE, "@FA_CODEFACTURATION", clsFacturationdetailstock.FA_CODEFACTURATION,
                        "@PR_CODEPRODUIT", clsFacturationdetailstock.PR_CODEPRODUIT, "@LT_CODELOT", clsFacturationdetailstock.LT_CODELOT, "@FS_QUANTITEENTREE", clsFacturationdetailstock.FS_QUANTITEENTREE,
                        "@FS_QUANTITESORTIE", clsFacturationdetailstock.FS_QUANTITESORTIE, "@FS_PRIXUNITAIREACHAT", clsFacturationdetailstock.FS_PRIXUNITAIREACHAT, "@FS_PRIXUNITAIREAVENTE", clsFacturationdetailstock.FS_PRIXUNITAIREAVENTE,
                        "@FS_STATUT", clsFacturationdetailstock.FS_STATUT, "@FS_DATESAISIE", clsFacturationdetailstock.FS_DATESAISIE);
                    break;
                case "1":
                    // The WHERE uses the line code alone, so an update can move the line to
                    // another invoice by changing FA_CODEFACTURATION.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE FACTURATIONDETAILSTOCK SET AN_CODEANTENNE = @AN_CODEANTENNE, FA_CODEFACTURATION = @FA_CODEFACTURATION, PR_CODEPRODUIT = @PR_CODEPRODUIT, LT_CODELOT = @LT_CODELOT, FS_QUANTITEENTREE = @FS_QUANTITEENTREE, FS_QUANTITESORTIE = @FS_QUANTITESORTIE, FS_PRIXUNITAIREACHAT = @FS_PRIXUNITAIREACHAT, FS_PRIXUNITAIREAVENTE = @FS_PRIXUNITAIREAVENTE, FS_STATUT = @FS_STATUT, FS_DATESAISIE = @FS_DATESAISIE WHERE FS_CODEFACTURATIONDETAILSTOCK = @FS_CODEFACTURATIONDETAILSTOCK",
                        "@FS_CODEFACTURATIONDETAILSTOCK", vlCode, "@AN_CODEANTENNE", clsFacturationdetailstock.AN_CODEANTENNE, "@FA_CODEFACTURATION", clsFacturationdetailstock.FA_CODEFACTURATION,
                        "@PR_CODEPRODUIT", clsFacturationdetailstock.PR_CODEPRODUIT, "@LT_CODELOT", clsFacturationdetailstock.LT_CODELOT, "@FS_QUANTITEENTREE", clsFacturationdetailstock.FS_QUANTITEENTREE,
                        "@FS_QUANTITESORTIE", clsFacturationdetailstock.FS_QUANTITESORTIE, "@FS_PRIXUNITAIREACHAT", clsFacturationdetailstock.FS_PRIXUNITAIREACHAT, "@FS_PRIXUNITAIREAVENTE", clsFacturationdetailstock.FS_PRIXUNITAIREAVENTE,
                        "@FS_STATUT", clsFacturationdetailstock.FS_STATUT, "@FS_DATESAISIE", clsFacturationdetailstock.FS_DATESAISIE);
                    break;
                case "2":
                    // Deleting a line leaves its invoice row untouched. The invoice's billed total
                    // drops by this line's quantity out times sale price.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM FACTURATIONDETAILSTOCK WHERE FS_CODEFACTURATIONDETAILSTOCK = @FS_CODEFACTURATIONDETAILSTOCK", "@FS_CODEFACTURATIONDETAILSTOCK", vlCode);
                    break;
            }
            // Zero also results from an unknown TYPEOPERATION.
            if (vlNombre == 0) throw new Exception("Cette ligne de stock de la facturation n'existe pas !!! " + vlCode);
            return vlCode;
        }
    }
}
