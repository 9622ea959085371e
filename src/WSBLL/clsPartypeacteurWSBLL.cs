/*
 * Keeps the PARTYPEACTEUR table up to date and reads it back. Each row links an actor type to a
 * nature through NA_CODENATURE. pvgMiseajour writes one row by TA_TYPEACTEUR and throws when no
 * row was affected. The read methods filter on slot 0 of OE_PARAM and return either full rows by
 * code or code-and-label pairs by label.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsPartypeacteurWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPartypeacteur clsPartypeacteur, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsPartypeacteur.TA_TYPEACTEUR;
            // Remains 0 for a TYPEOPERATION other than "0", "1" or "2", which leads to the
            // exception below.
            int vlNombre = 0;
            switch (clsPartypeacteur.TYPEOPERATION)
            {
                case "0":
                    // Only a null or empty TA_TYPEACTEUR is generated; NA_CODENATURE,
                    // TA_DATESAISIE and TA_ACTIF are bound as the object holds them, both here and
                    // in the update.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARTYPEACTEUR", "TA_TYPEACTEUR");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARTYPEACTEUR (TA_TYPEACTEUR, NA_CODENATURE, TA_LIBELLETYPEACTEUR, TA_DATESAISIE, TA_ACTIF) VALUES (@TA_TYPEACTEUR, @NA_CODENATURE, @TA_LIBELLETYPEACTEUR, @TA_DATESAISIE, @TA_ACTIF)",
                        "@TA_TYPEACTEUR", vlCode, "@NA_CODENATURE", clsPartypeacteur.NA_CODENATURE, "@TA_LIBELLETYPEACTEUR", clsPartypeacteur.TA_LIBELLETYPEACTEUR,
                        "@TA_DATESAISIE", clsPartypeacteur.TA_DATESAISIE, "@TA_ACTIF", clsPartypeacteur.TA_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARTYPEACTEUR SET NA_CODENATURE = @NA_CODENATURE, TA_LIBELLETYPEACTEUR = @TA_LIBELLETYPEACTEUR, TA_DATESAISIE = @TA_DATESAISIE, TA_ACTIF = @TA_ACTIF WHERE TA_TYPEACTEUR = @TA_TYPEACTEUR",
                        "@TA_TYPEACTEUR", vlCode, "@NA_CODENATURE", clsPartypeacteur.NA_CODENATURE, "@TA_LIBELLETYPEACTEUR", clsPartypeacteur.TA_LIBELLETYPEACTEUR,
                        "@TA_DATESAISIE", clsPartypeacteur.TA_DATESAISIE, "@TA_ACTIF", clsPartypeacteur.TA_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARTYPEACTEUR WHERE TA_TYPEACTEUR = @TA_TYPEACTEUR", "@TA_TYPEACTEUR", vlCode);
                    break;
            }
            // An update or delete of a type code absent from the table affects no row and throws
            // here with the code.
            if (vlNombre == 0) throw new Exception("Ce type d'acteur n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TA_TYPEACTEUR
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns every column ordered by code; an empty parameter lists all actor types, any
            // other value only the matching one.
            return clsDonnee.pvgChargerDansDataSet("SELECT TA_TYPEACTEUR, NA_CODENATURE, TA_LIBELLETYPEACTEUR, TA_DATESAISIE, TA_ACTIF FROM PARTYPEACTEUR WHERE (@TA_TYPEACTEUR = '' OR TA_TYPEACTEUR = @TA_TYPEACTEUR) ORDER BY TA_TYPEACTEUR",
                "@TA_TYPEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] TA_TYPEACTEUR
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only code and label, sorted by label for list display, with the same
            // empty-means-all filter.
            return clsDonnee.pvgChargerDansDataSet("SELECT TA_TYPEACTEUR, TA_LIBELLETYPEACTEUR FROM PARTYPEACTEUR WHERE (@TA_TYPEACTEUR = '' OR TA_TYPEACTEUR = @TA_TYPEACTEUR) ORDER BY TA_LIBELLETYPEACTEUR",
                "@TA_TYPEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
