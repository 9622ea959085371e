/*
 * Maintains the PARDOCUMENT table: pvgMiseajour inserts, updates or deletes one row chosen by
 * TYPEOPERATION and returns its code, and two reads return all columns, or only code and label,
 * optionally narrowed to one code. All SQL goes through the clsDonnee helper with named
 * parameters.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsPardocumentWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPardocument clsPardocument, clsObjetEnvoi clsObjetEnvoi)
        {
            // For "1" and "2" the code received is the key; the insert generates a code only when
            // it is empty.
            string vlCode = clsPardocument.DO_CODEDOCUMENT;
            int vlNombre = 0;
            // Any other TYPEOPERATION, including null, leaves vlNombre at 0 and ends in the
            // exception below.
            switch (clsPardocument.TYPEOPERATION)
            {
                case "0":
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARDOCUMENT", "DO_CODEDOCUMENT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARDOCUMENT (DO_CODEDOCUMENT, TD_CODETYEDOCUMENT, DO_LIBELLEDOCUMENT, DO_ACTIF) VALUES (@DO_CODEDOCUMENT, @TD_CODETYEDOCUMENT, @DO_LIBELLEDOCUMENT, @DO_ACTIF)",
                        "@DO_CODEDOCUMENT", vlCode, "@TD_CODETYEDOCUMENT", clsPardocument.TD_CODETYEDOCUMENT, "@DO_LIBELLEDOCUMENT", clsPardocument.DO_LIBELLEDOCUMENT, "@DO_ACTIF", clsPardocument.DO_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARDOCUMENT SET TD_CODETYEDOCUMENT = @TD_CODETYEDOCUMENT, DO_LIBELLEDOCUMENT = @DO_LIBELLEDOCUMENT, DO_ACTIF = @DO_ACTIF WHERE DO_CODEDOCUMENT = @DO_CODEDOCUMENT",
                        "@DO_CODEDOCUMENT", vlCode, "@TD_CODETYEDOCUMENT", clsPardocument.TD_CODETYEDOCUMENT, "@DO_LIBELLEDOCUMENT", clsPardocument.DO_LIBELLEDOCUMENT, "@DO_ACTIF", clsPardocument.DO_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARDOCUMENT WHERE DO_CODEDOCUMENT = @DO_CODEDOCUMENT", "@DO_CODEDOCUMENT", vlCode);
                    break;
            }
            // A zero count is reported as a missing document for every operation, including an
            // insert that wrote nothing.
            if (vlNombre == 0) throw new Exception("Ce document n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] DO_CODEDOCUMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty code returns every document, ordered by code.
            return clsDonnee.pvgChargerDansDataSet("SELECT DO_CODEDOCUMENT, TD_CODETYEDOCUMENT, DO_LIBELLEDOCUMENT, DO_ACTIF FROM PARDOCUMENT WHERE (@DO_CODEDOCUMENT = '' OR DO_CODEDOCUMENT = @DO_CODEDOCUMENT) ORDER BY DO_CODEDOCUMENT",
                "@DO_CODEDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] DO_CODEDOCUMENT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same filter, ordered by label for a selection list.
            return clsDonnee.pvgChargerDansDataSet("SELECT DO_CODEDOCUMENT, DO_LIBELLEDOCUMENT FROM PARDOCUMENT WHERE (@DO_CODEDOCUMENT = '' OR DO_CODEDOCUMENT = @DO_CODEDOCUMENT) ORDER BY DO_LIBELLEDOCUMENT",
                "@DO_CODEDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
