/*
 * Keeps the PARNATUREPRODUIT table up to date and reads it back. pvgMiseajour applies one insert,
 * update or delete keyed by NP_CODENATUREPRODUIT and throws when no row was affected. It returns
 * the key, which lets the caller learn a code generated on insert. Both read methods filter on
 * slot 0 of OE_PARAM; one returns all columns by code, the other returns code and label by label.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsParnatureproduitWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParnatureproduit clsParnatureproduit, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsParnatureproduit.NP_CODENATUREPRODUIT;
            // Remains 0 for any TYPEOPERATION other than "0", "1" or "2", so the exception below
            // fires for those values too.
            int vlNombre = 0;
            switch (clsParnatureproduit.TYPEOPERATION)
            {
                case "0":
                    // A null or empty code is replaced by whatever pvgCodeSuivant returns for this
                    // table and key column, and that value is what gets inserted and returned.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARNATUREPRODUIT", "NP_CODENATUREPRODUIT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARNATUREPRODUIT (NP_CODENATUREPRODUIT, NP_LIBELLENATUREPRODUIT, NP_ACTIF) VALUES (@NP_CODENATUREPRODUIT, @NP_LIBELLENATUREPRODUIT, @NP_ACTIF)",
                        "@NP_CODENATUREPRODUIT", vlCode, "@NP_LIBELLENATUREPRODUIT", clsParnatureproduit.NP_LIBELLENATUREPRODUIT, "@NP_ACTIF", clsParnatureproduit.NP_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARNATUREPRODUIT SET NP_LIBELLENATUREPRODUIT = @NP_LIBELLENATUREPRODUIT, NP_ACTIF = @NP_ACTIF WHERE NP_CODENATUREPRODUIT = @NP_CODENATUREPRODUIT",
                        "@NP_CODENATUREPRODUIT", vlCode, "@NP_LIBELLENATUREPRODUIT", clsParnatureproduit.NP_LIBELLENATUREPRODUIT, "@NP_ACTIF", clsParnatureproduit.NP_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARNATUREPRODUIT WHERE NP_CODENATUREPRODUIT = @NP_CODENATUREPRODUIT", "@NP_CODENATUREPRODUIT", vlCode);
                    break;
            }
            // An update or delete of a code that is not in the table affects no row and so throws
            // here rather than returning the code.
            if (vlNombre == 0) throw new Exception("Cette nature de produit n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] NP_CODENATUREPRODUIT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty parameter makes the first condition true for every row, returning all
            // natures ordered by code; otherwise at most the row with that code.
            return clsDonnee.pvgChargerDansDataSet("SELECT NP_CODENATUREPRODUIT, NP_LIBELLENATUREPRODUIT, NP_ACTIF FROM PARNATUREPRODUIT WHERE (@NP_CODENATUREPRODUIT = '' OR NP_CODENATUREPRODUIT = @NP_CODENATUREPRODUIT) ORDER BY NP_CODENATUREPRODUIT",
                "@NP_CODENATUREPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] NP_CODENATUREPRODUIT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT NP_CODENATUREPRODUIT, NP_LIBELLENATUREPRODUIT FROM PARNATUREPRODUIT WHERE (@NP_CODENATUREPRODUIT = '' OR NP_CODENATUREPRODUIT = @NP_CODENATUREPRODUIT) ORDER BY NP_LIBELLENATUREPRODUIT",
                "@NP_CODENATUREPRODUIT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
