/*
 * Keeps PARTYPEPRODUIT, whose rows are each linked to a product nature by NP_CODENATUREPRODUIT.
 * pvgMiseajour writes one row according to TYPEOPERATION inside the caller's clsDonnee transaction
 * and returns its code. The two loaders read either all rows or the one whose code is in
 * OE_PARAM[0]. The nature code is written exactly as received.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsPartypeproduitWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPartypeproduit clsPartypeproduit, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsPartypeproduit.TP_CODETYPEPRODUIT;
            int vlNombre = 0;
            switch (clsPartypeproduit.TYPEOPERATION)
            {
                case "0":
                    // Stored codes are compared as integers, not as text, so codes "9" and "10"
                    // give "11" rather than a value based on text order.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARTYPEPRODUIT", "TP_CODETYPEPRODUIT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARTYPEPRODUIT (TP_CODETYPEPRODUIT, NP_CODENATUREPRODUIT, TP_LIBELLETYPEPRODUIT, TP_ACTIF) VALUES (@TP_CODETYPEPRODUIT, @NP_CODENATUREPRODUIT, @TP_LIBELLETYPEPRODUIT, @TP_ACTIF)",
                        "@TP_CODETYPEPRODUIT", vlCode, "@NP_CODENATUREPRODUIT", clsPartypeproduit.NP_CODENATUREPRODUIT, "@TP_LIBELLETYPEPRODUIT", clsPartypeproduit.TP_LIBELLETYPEPRODUIT, "@TP_ACTIF", clsPartypeproduit.TP_ACTIF);
                    break;
                case "1":
                    // The update rewrites the nature, the label and the active flag. The code in
                    // the WHERE clause is the one the entity carries, so the code itself cannot be
                    // changed this way.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARTYPEPRODUIT SET NP_CODENATUREPRODUIT = @NP_CODENATUREPRODUIT, TP_LIBELLETYPEPRODUIT = @TP_LIBELLETYPEPRODUIT, TP_ACTIF = @TP_ACTIF WHERE TP_CODETYPEPRODUIT = @TP_CODETYPEPRODUIT",
                        "@TP_CODETYPEPRODUIT", vlCode, "@NP_CODENATUREPRODUIT", clsPartypeproduit.NP_CODENATUREPRODUIT, "@TP_LIBELLETYPEPRODUIT", clsPartypeproduit.TP_LIBELLETYPEPRODUIT, "@TP_ACTIF", clsPartypeproduit.TP_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARTYPEPRODUIT WHERE TP_CODETYPEPRODUIT = @TP_CODETYPEPRODUIT", "@TP_CODETYPEPRODUIT", vlCode);
                    break;
            }
            // Zero rows touched raises an exception naming the code. This happens for an unknown
            // code on update or delete, or for an unrecognised TYPEOPERATION.
            if (vlNombre == 0) throw new Exception("Ce type de produit n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TP_CODETYPEPRODUIT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns full rows including the nature code. An empty filter lists every product
            // type in code order.
            return clsDonnee.pvgChargerDansDataSet("SELECT TP_CODETYPEPRODUIT, NP_CODENATUREPRODUIT, TP_LIBELLETYPEPRODUIT, TP_ACTIF FROM PARTYPEPRODUIT WHERE (@TP_CODETYPEPRODUIT = '' OR TP_CODETYPEPRODUIT = @TP_CODETYPEPRODUIT) ORDER BY TP_CODETYPEPRODUIT",
                "@TP_CODETYPEPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] TP_CODETYPEPRODUIT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns code and label only, sorted by label.
            return clsDonnee.pvgChargerDansDataSet("SELECT TP_CODETYPEPRODUIT, TP_LIBELLETYPEPRODUIT FROM PARTYPEPRODUIT WHERE (@TP_CODETYPEPRODUIT = '' OR TP_CODETYPEPRODUIT = @TP_CODETYPEPRODUIT) ORDER BY TP_LIBELLETYPEPRODUIT",
                "@TP_CODETYPEPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
