/*
 * Keeps the PARSTATUTDOCUMENTS table up to date and reads it back. Its rows hold only a code and a
 * label. pvgMiseajour inserts, updates or deletes one row by code and throws when none was
 * affected. The two read methods return the same two columns filtered by slot 0 of OE_PARAM and
 * differ only in their sort order.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsParstatutdocumentsWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParstatutdocuments clsParstatutdocuments, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsParstatutdocuments.ST_CODESTATUTDOCUMENT;
            // Left at 0 when TYPEOPERATION is none of "0", "1" or "2", so such a request throws
            // below.
            int vlNombre = 0;
            switch (clsParstatutdocuments.TYPEOPERATION)
            {
                case "0":
                    // Generation happens only for a null or empty code; a supplied code is
                    // inserted unchanged and returned as is.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARSTATUTDOCUMENTS", "ST_CODESTATUTDOCUMENT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARSTATUTDOCUMENTS (ST_CODESTATUTDOCUMENT, ST_LIBELLESTATUTDOCUMENT) VALUES (@ST_CODESTATUTDOCUMENT, @ST_LIBELLESTATUTDOCUMENT)",
                        "@ST_CODESTATUTDOCUMENT", vlCode, "@ST_LIBELLESTATUTDOCUMENT", clsParstatutdocuments.ST_LIBELLESTATUTDOCUMENT);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARSTATUTDOCUMENTS SET ST_LIBELLESTATUTDOCUMENT = @ST_LIBELLESTATUTDOCUMENT WHERE ST_CODESTATUTDOCUMENT = @ST_CODESTATUTDOCUMENT",
                        "@ST_CODESTATUTDOCUMENT", vlCode, "@ST_LIBELLESTATUTDOCUMENT", clsParstatutdocuments.ST_LIBELLESTATUTDOCUMENT);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARSTATUTDOCUMENTS WHERE ST_CODESTATUTDOCUMENT = @ST_CODESTATUTDOCUMENT", "@ST_CODESTATUTDOCUMENT", vlCode);
                    break;
            }
            // A status code that matches no row makes an update or delete affect 0 rows and ends
            // here.
            if (vlNombre == 0) throw new Exception("Ce statut de document n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] ST_CODESTATUTDOCUMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Ordered by code; an empty parameter returns every status, any other value at most
            // the one with that code.
            return clsDonnee.pvgChargerDansDataSet("SELECT ST_CODESTATUTDOCUMENT, ST_LIBELLESTATUTDOCUMENT FROM PARSTATUTDOCUMENTS WHERE (@ST_CODESTATUTDOCUMENT = '' OR ST_CODESTATUTDOCUMENT = @ST_CODESTATUTDOCUMENT) ORDER BY ST_CODESTATUTDOCUMENT",
                "@ST_CODESTATUTDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] ST_CODESTATUTDOCUMENT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same columns and filter as pvgChargerDansDataSet, but ordered by label so a list
            // shows statuses alphabetically.
            return clsDonnee.pvgChargerDansDataSet("SELECT ST_CODESTATUTDOCUMENT, ST_LIBELLESTATUTDOCUMENT FROM PARSTATUTDOCUMENTS WHERE (@ST_CODESTATUTDOCUMENT = '' OR ST_CODESTATUTDOCUMENT = @ST_CODESTATUTDOCUMENT) ORDER BY ST_LIBELLESTATUTDOCUMENT",
                "@ST_CODESTATUTDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
