/*
 * Maintains the PARTYPEDOCUMENT table of document types. pvgMiseajour inserts, updates or deletes
 * one row, chosen by TYPEOPERATION, and the two loaders read rows filtered by an optional code
 * taken from OE_PARAM. Every statement runs on the connection and transaction held by clsDonnee,
 * so pvgDemarrerTransaction must come first. pvgTerminerTransaction then decides whether the
 * change is committed or rolled back.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsPartypedocumentWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPartypedocument clsPartypedocument, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsPartypedocument.TD_CODETYEDOCUMENT;
            int vlNombre = 0;
            switch (clsPartypedocument.TYPEOPERATION)
            {
                case "0":
                    // The generated code is the highest integer value in the column plus one:
                    // stored codes 1, 2 and 7 give "8", and an empty table gives "1". A code
                    // supplied by the caller is kept as it is.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARTYPEDOCUMENT", "TD_CODETYEDOCUMENT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARTYPEDOCUMENT (TD_CODETYEDOCUMENT, TD_LIBELLEDOCUMENT, TD_ACTIF) VALUES (@TD_CODETYEDOCUMENT, @TD_LIBELLEDOCUMENT, @TD_ACTIF)",
                        "@TD_CODETYEDOCUMENT", vlCode, "@TD_LIBELLEDOCUMENT", clsPartypedocument.TD_LIBELLEDOCUMENT, "@TD_ACTIF", clsPartypedocument.TD_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARTYPEDOCUMENT SET TD_LIBELLEDOCUMENT = @TD_LIBELLEDOCUMENT, TD_ACTIF = @TD_ACTIF WHERE TD_CODETYEDOCUMENT = @TD_CODETYEDOCUMENT",
                        "@TD_CODETYEDOCUMENT", vlCode, "@TD_LIBELLEDOCUMENT", clsPartypedocument.TD_LIBELLEDOCUMENT, "@TD_ACTIF", clsPartypedocument.TD_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARTYPEDOCUMENT WHERE TD_CODETYEDOCUMENT = @TD_CODETYEDOCUMENT", "@TD_CODETYEDOCUMENT", vlCode);
                    break;
            }
            // pvgExecuterRequete returns the number of rows touched, so 0 means no row matched on
            // update or delete. A TYPEOPERATION other than "0", "1" or "2" also leaves vlNombre at
            // 0 and ends here.
            if (vlNombre == 0) throw new Exception("Ce type de document n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TD_CODETYEDOCUMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty code, including one absent from OE_PARAM because pvgParametre returns "",
            // makes the first test true and returns every row. OE_PARAM {"4"} returns only code 4.
            return clsDonnee.pvgChargerDansDataSet("SELECT TD_CODETYEDOCUMENT, TD_LIBELLEDOCUMENT, TD_ACTIF FROM PARTYPEDOCUMENT WHERE (@TD_CODETYEDOCUMENT = '' OR TD_CODETYEDOCUMENT = @TD_CODETYEDOCUMENT) ORDER BY TD_CODETYEDOCUMENT",
                "@TD_CODETYEDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] TD_CODETYEDOCUMENT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Uses the same filter as pvgChargerDansDataSet but returns only code and label,
            // sorted by label.
            return clsDonnee.pvgChargerDansDataSet("SELECT TD_CODETYEDOCUMENT, TD_LIBELLEDOCUMENT FROM PARTYPEDOCUMENT WHERE (@TD_CODETYEDOCUMENT = '' OR TD_CODETYEDOCUMENT = @TD_CODETYEDOCUMENT) ORDER BY TD_LIBELLEDOCUMENT",
                "@TD_CODETYEDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
