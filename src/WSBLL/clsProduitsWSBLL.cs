/*
 * Manages PRODUITS rows, each tied to a product type by TP_CODETYPEPRODUIT and to an agent by
 * AG_CODEAGENT, with an entry date and a closing date. pvgMiseajour writes one row inside the
 * transaction held by clsDonnee, according to TYPEOPERATION, and returns the product code. That
 * code is generated on insert when none is given. Three readers serve different filters: by
 * product code and type, by type alone, and code-label pairs for lists.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsProduitsWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsProduits clsProduits, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsProduits.PR_CODEPRODUIT;
            int vlNombre = 0;
            switch (clsProduits.TYPEOPERATION)
            {
                case "0":
                    // When PR_CODEPRODUIT is empty, the next code is the highest integer value of
                    // the column plus one. A code supplied by the caller is inserted unchanged.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PRODUITS", "PR_CODEPRODUIT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PRODUITS (PR_CODEPRODUIT, TP_CODETYPEPRODUIT, AG_CODEAGENT, PR_LIBELLEPRODUIT, PR_DATESAISIE, PR_DATECLOTURE) VALUES (@PR_CODEPRODUIT, @TP_CODETYPEPRODUIT, @AG_CODEAGENT, @PR_LIBELLEPRODUIT, @PR_DATESAISIE, @PR_DATECLOTURE)",
                        "@PR_CODEPRODUIT", vlCode, "@TP_CODETYPEPRODUIT", clsProduits.TP_CODETYPEPRODUIT, "@AG_CODEAGENT", clsProduits.AG_CODEAGENT, "@PR_LIBELLEPRODUIT", clsProduits.PR_LIBELLEPRODUIT,
                        "@PR_DATESAISIE", clsProduits.PR_DATESAISIE, "@PR_DATECLOTURE", clsProduits.PR_DATECLOTURE);
                    break;
                case "1":
                    // Every non-key column is overwritten, including both dates, so the entity
                    // must carry the full row and not only the changed fields.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PRODUITS SET TP_CODETYPEPRODUIT = @TP_CODETYPEPRODUIT, AG_CODEAGENT = @AG_CODEAGENT, PR_LIBELLEPRODUIT = @PR_LIBELLEPRODUIT, PR_DATESAISIE = @PR_DATESAISIE, PR_DATECLOTURE = @PR_DATECLOTURE WHERE PR_CODEPRODUIT = @PR_CODEPRODUIT",
                        "@PR_CODEPRODUIT", vlCode, "@TP_CODETYPEPRODUIT", clsProduits.TP_CODETYPEPRODUIT, "@AG_CODEAGENT", clsProduits.AG_CODEAGENT, "@PR_LIBELLEPRODUIT", clsProduits.PR_LIBELLEPRODUIT,
                        "@PR_DATESAISIE", clsProduits.PR_DATESAISIE, "@PR_DATECLOTURE", clsProduits.PR_DATECLOTURE);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PRODUITS WHERE PR_CODEPRODUIT = @PR_CODEPRODUIT", "@PR_CODEPRODUIT", vlCode);
                    break;
            }
            // Thrown when no row was written, for example when updating a code "99" that does not
            // exist, or when TYPEOPERATION is not "0", "1" or "2".
            if (vlNombre == 0) throw new Exception("Ce produit n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] PR_CODEPRODUIT, [1] TP_CODETYPEPRODUIT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Both filters are optional and combine with AND. OE_PARAM {"", "3"} lists every
            // product of type 3, {"7"} returns only product 7, and null lists all products.
            return clsDonnee.pvgChargerDansDataSet("SELECT PR_CODEPRODUIT, TP_CODETYPEPRODUIT, AG_CODEAGENT, PR_LIBELLEPRODUIT, PR_DATESAISIE, PR_DATECLOTURE FROM PRODUITS WHERE (@PR_CODEPRODUIT = '' OR PR_CODEPRODUIT = @PR_CODEPRODUIT) AND (@TP_CODETYPEPRODUIT = '' OR TP_CODETYPEPRODUIT = @TP_CODETYPEPRODUIT) ORDER BY PR_CODEPRODUIT",
                "@PR_CODEPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@TP_CODETYPEPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] TP_CODETYPEPRODUIT
        public DataSet pvgChargerDansDataSetSelonTypeProduit(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Filters on type only, read from position 0 rather than position 1 as in
            // pvgChargerDansDataSet.
            return clsDonnee.pvgChargerDansDataSet("SELECT PR_CODEPRODUIT, TP_CODETYPEPRODUIT, AG_CODEAGENT, PR_LIBELLEPRODUIT, PR_DATESAISIE, PR_DATECLOTURE FROM PRODUITS WHERE (@TP_CODETYPEPRODUIT = '' OR TP_CODETYPEPRODUIT = @TP_CODETYPEPRODUIT) ORDER BY PR_CODEPRODUIT",
                "@TP_CODETYPEPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] PR_CODEPRODUIT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns code and label, sorted by label.
            return clsDonnee.pvgChargerDansDataSet("SELECT PR_CODEPRODUIT, PR_LIBELLEPRODUIT FROM PRODUITS WHERE (@PR_CODEPRODUIT = '' OR PR_CODEPRODUIT = @PR_CODEPRODUIT) ORDER BY PR_LIBELLEPRODUIT",
                "@PR_CODEPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
