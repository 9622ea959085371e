/*
 * Inserts, updates or deletes rows of PARTYPELOT and reads them back. The entity's TYPEOPERATION
 * picks the SQL statement, the statement runs on the transaction held by clsDonnee, and a row
 * count of zero becomes an exception. The reads take their optional filter code from the first
 * slot of OE_PARAM.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsPartypelotWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPartypelot clsPartypelot, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsPartypelot.TL_CODETYPELOT;
            int vlNombre = 0;
            switch (clsPartypelot.TYPEOPERATION)
            {
                case "0":
                    // Only an insert generates a code: with TL_CODETYPELOT empty and stored codes
                    // 1 to 5, the new row gets "6".
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARTYPELOT", "TL_CODETYPELOT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARTYPELOT (TL_CODETYPELOT, TL_LIBELLETYPELOT, TL_ACTIF) VALUES (@TL_CODETYPELOT, @TL_LIBELLETYPELOT, @TL_ACTIF)",
                        "@TL_CODETYPELOT", vlCode, "@TL_LIBELLETYPELOT", clsPartypelot.TL_LIBELLETYPELOT, "@TL_ACTIF", clsPartypelot.TL_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARTYPELOT SET TL_LIBELLETYPELOT = @TL_LIBELLETYPELOT, TL_ACTIF = @TL_ACTIF WHERE TL_CODETYPELOT = @TL_CODETYPELOT",
                        "@TL_CODETYPELOT", vlCode, "@TL_LIBELLETYPELOT", clsPartypelot.TL_LIBELLETYPELOT, "@TL_ACTIF", clsPartypelot.TL_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARTYPELOT WHERE TL_CODETYPELOT = @TL_CODETYPELOT", "@TL_CODETYPELOT", vlCode);
                    break;
            }
            // On update or delete, 0 rows means the code is not in the table. The exception
            // carries that code and leaves the transaction open for the caller to end.
            if (vlNombre == 0) throw new Exception("Ce type de lot n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TL_CODETYPELOT (own code)
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // When OE_PARAM is null or empty, the parameter is "" and every lot type comes back,
            // sorted by code.
            return clsDonnee.pvgChargerDansDataSet("SELECT TL_CODETYPELOT, TL_LIBELLETYPELOT, TL_ACTIF FROM PARTYPELOT WHERE (@TL_CODETYPELOT = '' OR TL_CODETYPELOT = @TL_CODETYPELOT) ORDER BY TL_CODETYPELOT",
                "@TL_CODETYPELOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] TL_CODETYPELOT (own code)
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns code and label pairs sorted by label, with the same optional code filter.
            return clsDonnee.pvgChargerDansDataSet("SELECT TL_CODETYPELOT, TL_LIBELLETYPELOT FROM PARTYPELOT WHERE (@TL_CODETYPELOT = '' OR TL_CODETYPELOT = @TL_CODETYPELOT) ORDER BY TL_LIBELLETYPELOT",
                "@TL_CODETYPELOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
