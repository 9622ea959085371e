/*
 * Keeps the PARNATUREACTEUR table up to date and reads it back. pvgMiseajour inserts, updates or
 * deletes one row by its code and throws when no row was affected. Three read methods filter on
 * the code in slot 0 of OE_PARAM. The first returns full rows ordered by code, and the other two
 * return code-and-label pairs ordered by label.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsParnatureacteurWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParnatureacteur clsParnatureacteur, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsParnatureacteur.NA_CODENATURE;
            // Left at 0 when TYPEOPERATION is not "0", "1" or "2", which makes the check below
            // throw with the unchanged code.
            int vlNombre = 0;
            switch (clsParnatureacteur.TYPEOPERATION)
            {
                case "0":
                    // Only a null or empty code is generated; a code supplied by the caller is
                    // inserted as it stands, and nothing here checks that it is still free.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARNATUREACTEUR", "NA_CODENATURE");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARNATUREACTEUR (NA_CODENATURE, NA_LIBELLENATURE, NA_ACTIF) VALUES (@NA_CODENATURE, @NA_LIBELLENATURE, @NA_ACTIF)",
                        "@NA_CODENATURE", vlCode, "@NA_LIBELLENATURE", clsParnatureacteur.NA_LIBELLENATURE, "@NA_ACTIF", clsParnatureacteur.NA_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARNATUREACTEUR SET NA_LIBELLENATURE = @NA_LIBELLENATURE, NA_ACTIF = @NA_ACTIF WHERE NA_CODENATURE = @NA_CODENATURE",
                        "@NA_CODENATURE", vlCode, "@NA_LIBELLENATURE", clsParnatureacteur.NA_LIBELLENATURE, "@NA_ACTIF", clsParnatureacteur.NA_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARNATUREACTEUR WHERE NA_CODENATURE = @NA_CODENATURE", "@NA_CODENATURE", vlCode);
                    break;
            }
            // Reached by an update or delete whose code matches no row, and by an unknown
            // TYPEOPERATION; either way the message ends with the code.
            if (vlNombre == 0) throw new Exception("Cette nature d'acteur n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] NA_CODENATURE
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT NA_CODENATURE, NA_LIBELLENATURE, NA_ACTIF FROM PARNATUREACTEUR WHERE (@NA_CODENATURE = '' OR NA_CODENATURE = @NA_CODENATURE) ORDER BY NA_CODENATURE",
                "@NA_CODENATURE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] NA_CODENATURE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by label rather than by code so a list shows natures alphabetically; an empty
            // parameter lists them all, any other value only the matching one.
            return clsDonnee.pvgChargerDansDataSet("SELECT NA_CODENATURE, NA_LIBELLENATURE FROM PARNATUREACTEUR WHERE (@NA_CODENATURE = '' OR NA_CODENATURE = @NA_CODENATURE) ORDER BY NA_LIBELLENATURE",
                "@NA_CODENATURE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] NA_CODENATURE (the nature to offer)
        public DataSet pvgChargerDansDataSetPourComboSelonNature(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Runs the same query with the same parameter as pvgChargerDansDataSetPourCombo, so
            // both methods return identical rows in label order.
            return clsDonnee.pvgChargerDansDataSet("SELECT NA_CODENATURE, NA_LIBELLENATURE FROM PARNATUREACTEUR WHERE (@NA_CODENATURE = '' OR NA_CODENATURE = @NA_CODENATURE) ORDER BY NA_LIBELLENATURE",
                "@NA_CODENATURE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
