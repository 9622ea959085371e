/*
 * Turns BALANCESTOCK requests into SQL run through clsDonnee: pvgMiseajour inserts, updates or
 * deletes one row by TYPEOPERATION, and the reads list rows by balance code and product. Entry and
 * exit quantities are stored as sent in two columns; no stock total is computed here.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsBalancestockWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsBalancestock clsBalancestock, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsBalancestock.BS_CODEBALANCESTOCK;
            // Stays 0 for any TYPEOPERATION other than "0", "1" or "2", so the check after the
            // switch throws.
            int vlNombre = 0;
            switch (clsBalancestock.TYPEOPERATION)
            {
                case "0":
                    // A code sent by the caller is kept; only an empty or null one is generated.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("BALANCESTOCK", "BS_CODEBALANCESTOCK");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO BALANCESTOCK (BS_CODEBALANCESTOCK, AG_CODEAGENT, PR_CODEPRODUIT, BS_QUANTITEENTREE, BS_QUANTITESORTIE, BS_DATESAISIE) VALUES (@BS_CODEBALANCESTOCK, @AG_CODEAGENT, @PR_CODEPRODUIT, @BS_QUANTITEENTREE, @BS_QUANTITESORTIE, @BS_DATESAISIE)",
                        "@BS_CODEBALANCESTOCK", vlCode, "@AG_CODEAGENT", clsBalancestock.AG_CODEAGENT, "@PR_CODEPRODUIT", clsBalancestock.PR_CODEPRODUIT,
                        "@BS_QUANTITEENTREE", clsBalancestock.BS_QUANTITEENTREE, "@BS_QUANTITESORTIE", clsBalancestock.BS_QUANTITESORTIE, "@BS_DATESAISIE", clsBalancestock.BS_DATESAISIE);
                    break;
                case "1":
                    // All five columns are rewritten, so a quantity sent empty replaces the stored
                    // one rather than keeping it.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE BALANCESTOCK SET AG_CODEAGENT = @AG_CODEAGENT, PR_CODEPRODUIT = @PR_CODEPRODUIT, BS_QUANTITEENTREE = @BS_QUANTITEENTREE, BS_QUANTITESORTIE = @BS_QUANTITESORTIE, BS_DATESAISIE = @BS_DATESAISIE WHERE BS_CODEBALANCESTOCK = @BS_CODEBALANCESTOCK",
                        "@BS_CODEBALANCESTOCK", vlCode, "@AG_CODEAGENT", clsBalancestock.AG_CODEAGENT, "@PR_CODEPRODUIT", clsBalancestock.PR_CODEPRODUIT,
                        "@BS_QUANTITEENTREE", clsBalancestock.BS_QUANTITEENTREE, "@BS_QUANTITESORTIE", clsBalancestock.BS_QUANTITESORTIE, "@BS_DATESAISIE", clsBalancestock.BS_DATESAISIE);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM BALANCESTOCK WHERE BS_CODEBALANCESTOCK = @BS_CODEBALANCESTOCK", "@BS_CODEBALANCESTOCK", vlCode);
                    break;
            }
            // Covers an update or delete on a missing code and an unknown TYPEOPERATION; the
            // message ends with the code, which may be empty.
            if (vlNombre == 0) throw new Exception("Cette balance de stock n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] BS_CODEBALANCESTOCK, [1] PR_CODEPRODUIT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Empty [0] and [1] list every row; giving only [1] lists every BALANCESTOCK row of
            // that product.
            return clsDonnee.pvgChargerDansDataSet("SELECT BS_CODEBALANCESTOCK, AG_CODEAGENT, PR_CODEPRODUIT, BS_QUANTITEENTREE, BS_QUANTITESORTIE, BS_DATESAISIE FROM BALANCESTOCK WHERE (@BS_CODEBALANCESTOCK = '' OR BS_CODEBALANCESTOCK = @BS_CODEBALANCESTOCK) AND (@PR_CODEPRODUIT = '' OR PR_CODEPRODUIT = @PR_CODEPRODUIT) ORDER BY BS_CODEBALANCESTOCK",
                "@BS_CODEBALANCESTOCK", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@PR_CODEPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] BS_CODEBALANCESTOCK
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns PR_CODEPRODUIT as the second column beside the balance code, ordered by
            // balance code.
            return clsDonnee.pvgChargerDansDataSet("SELECT BS_CODEBALANCESTOCK, PR_CODEPRODUIT FROM BALANCESTOCK WHERE (@BS_CODEBALANCESTOCK = '' OR BS_CODEBALANCESTOCK = @BS_CODEBALANCESTOCK) ORDER BY BS_CODEBALANCESTOCK",
                "@BS_CODEBALANCESTOCK", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
