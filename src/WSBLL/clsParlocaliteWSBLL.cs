/*
 * Maintains the PARLOCALITE table: pvgMiseajour inserts, updates or deletes one locality chosen by
 * TYPEOPERATION and returns its code, and two reads list localities, filtered by code and, for the
 * full read, by establishment. SQL runs through the clsDonnee helper with named parameters, and an
 * empty parameter disables its filter.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsParlocaliteWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParlocalite clsParlocalite, clsObjetEnvoi clsObjetEnvoi)
        {
            // For "1" and "2" the code received is the key; the insert generates a code only when
            // it is empty.
            string vlCode = clsParlocalite.LO_CODELOCALITE;
            int vlNombre = 0;
            // Any other TYPEOPERATION, including null, leaves vlNombre at 0 and ends in the
            // exception below.
            switch (clsParlocalite.TYPEOPERATION)
            {
                case "0":
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARLOCALITE", "LO_CODELOCALITE");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARLOCALITE (LO_CODELOCALITE, ET_CODEETABLISSEMENT, LO_LIBELLELOCALITE) VALUES (@LO_CODELOCALITE, @ET_CODEETABLISSEMENT, @LO_LIBELLELOCALITE)",
                        "@LO_CODELOCALITE", vlCode, "@ET_CODEETABLISSEMENT", clsParlocalite.ET_CODEETABLISSEMENT, "@LO_LIBELLELOCALITE", clsParlocalite.LO_LIBELLELOCALITE);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARLOCALITE SET ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT, LO_LIBELLELOCALITE = @LO_LIBELLELOCALITE WHERE LO_CODELOCALITE = @LO_CODELOCALITE",
                        "@LO_CODELOCALITE", vlCode, "@ET_CODEETABLISSEMENT", clsParlocalite.ET_CODEETABLISSEMENT, "@LO_LIBELLELOCALITE", clsParlocalite.LO_LIBELLELOCALITE);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARLOCALITE WHERE LO_CODELOCALITE = @LO_CODELOCALITE", "@LO_CODELOCALITE", vlCode);
                    break;
            }
            // A zero count is reported as a missing locality for every operation, including an
            // insert that wrote nothing.
            if (vlNombre == 0) throw new Exception("Cette localité n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] LO_CODELOCALITE, [1] ET_CODEETABLISSEMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The code and establishment filters are independent, each skipped when its parameter
            // is '', so [1] alone lists one establishment's localities.
            return clsDonnee.pvgChargerDansDataSet("SELECT LO_CODELOCALITE, ET_CODEETABLISSEMENT, LO_LIBELLELOCALITE FROM PARLOCALITE WHERE (@LO_CODELOCALITE = '' OR LO_CODELOCALITE = @LO_CODELOCALITE) AND (@ET_CODEETABLISSEMENT = '' OR ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT) ORDER BY LO_CODELOCALITE",
                "@LO_CODELOCALITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@ET_CODEETABLISSEMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] LO_CODELOCALITE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only the code filter applies here, and results are ordered by label for a selection
            // list.
            return clsDonnee.pvgChargerDansDataSet("SELECT LO_CODELOCALITE, LO_LIBELLELOCALITE FROM PARLOCALITE WHERE (@LO_CODELOCALITE = '' OR LO_CODELOCALITE = @LO_CODELOCALITE) ORDER BY LO_LIBELLELOCALITE",
                "@LO_CODELOCALITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
