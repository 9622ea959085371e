/*
 * Keeps the PARMODEREGLEMENT table up to date and reads it back. pvgMiseajour writes one row
 * through clsDonnee.pvgExecuterRequete and turns a zero affected-row count into an exception. The
 * two read methods take the code filter from slot 0 of OE_PARAM. One returns every column ordered
 * by code, the other returns code and label ordered by label.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsParmodereglementWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParmodereglement clsParmodereglement, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsParmodereglement.MR_CODEMODEREGLEMENT;
            // Stays 0 when TYPEOPERATION is none of "0", "1" or "2", so such a call reaches the
            // exception below without touching the table.
            int vlNombre = 0;
            switch (clsParmodereglement.TYPEOPERATION)
            {
                case "0":
                    // IsNullOrEmpty catches both null and "", and either one lets pvgCodeSuivant
                    // supply the key; a code that is already set is inserted as given.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARMODEREGLEMENT", "MR_CODEMODEREGLEMENT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARMODEREGLEMENT (MR_CODEMODEREGLEMENT, MR_LIBELLEMODEREGLEMENT, MR_ACTIF) VALUES (@MR_CODEMODEREGLEMENT, @MR_LIBELLEMODEREGLEMENT, @MR_ACTIF)",
                        "@MR_CODEMODEREGLEMENT", vlCode, "@MR_LIBELLEMODEREGLEMENT", clsParmodereglement.MR_LIBELLEMODEREGLEMENT, "@MR_ACTIF", clsParmodereglement.MR_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARMODEREGLEMENT SET MR_LIBELLEMODEREGLEMENT = @MR_LIBELLEMODEREGLEMENT, MR_ACTIF = @MR_ACTIF WHERE MR_CODEMODEREGLEMENT = @MR_CODEMODEREGLEMENT",
                        "@MR_CODEMODEREGLEMENT", vlCode, "@MR_LIBELLEMODEREGLEMENT", clsParmodereglement.MR_LIBELLEMODEREGLEMENT, "@MR_ACTIF", clsParmodereglement.MR_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARMODEREGLEMENT WHERE MR_CODEMODEREGLEMENT = @MR_CODEMODEREGLEMENT", "@MR_CODEMODEREGLEMENT", vlCode);
                    break;
            }
            // An update or delete whose code matches no row affects 0 rows and ends here, so the
            // caller gets an exception carrying the code instead of a silent no-op.
            if (vlNombre == 0) throw new Exception("Ce mode de règlement n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] MR_CODEMODEREGLEMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // When the parameter is empty, the first test is true on every row and the whole table
            // comes back; any other value keeps only the row with that code.
            return clsDonnee.pvgChargerDansDataSet("SELECT MR_CODEMODEREGLEMENT, MR_LIBELLEMODEREGLEMENT, MR_ACTIF FROM PARMODEREGLEMENT WHERE (@MR_CODEMODEREGLEMENT = '' OR MR_CODEMODEREGLEMENT = @MR_CODEMODEREGLEMENT) ORDER BY MR_CODEMODEREGLEMENT",
                "@MR_CODEMODEREGLEMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] MR_CODEMODEREGLEMENT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT MR_CODEMODEREGLEMENT, MR_LIBELLEMODEREGLEMENT FROM PARMODEREGLEMENT WHERE (@MR_CODEMODEREGLEMENT = '' OR MR_CODEMODEREGLEMENT = @MR_CODEMODEREGLEMENT) ORDER BY MR_LIBELLEMODEREGLEMENT",
                "@MR_CODEMODEREGLEMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
