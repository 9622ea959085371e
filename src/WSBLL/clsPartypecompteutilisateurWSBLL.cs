/*
 * Keeps the PARTYPECOMPTEUTILISATEUR table up to date and reads it back. pvgMiseajour inserts,
 * updates or deletes one user-account type keyed by TU_CODETYPEUTILISATEUR and throws when no row
 * was affected. It returns the key, including one generated on insert. Both read methods take the
 * filter from slot 0 of OE_PARAM; one returns label and TU_ACTIF ordered by code, the other
 * returns code and label ordered by label.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsPartypecompteutilisateurWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPartypecompteutilisateur clsPartypecompteutilisateur, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsPartypecompteutilisateur.TU_CODETYPEUTILISATEUR;
            // Stays 0 when TYPEOPERATION is not "0", "1" or "2", so the final check throws for
            // such values.
            int vlNombre = 0;
            switch (clsPartypecompteutilisateur.TYPEOPERATION)
            {
                case "0":
                    // IsNullOrEmpty treats null and "" alike, and either one makes pvgCodeSuivant
                    // supply the code that is inserted and returned.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARTYPECOMPTEUTILISATEUR", "TU_CODETYPEUTILISATEUR");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARTYPECOMPTEUTILISATEUR (TU_CODETYPEUTILISATEUR, TU_LIBELLETYPEUTILISATEUR, TU_ACTIF) VALUES (@TU_CODETYPEUTILISATEUR, @TU_LIBELLETYPEUTILISATEUR, @TU_ACTIF)",
                        "@TU_CODETYPEUTILISATEUR", vlCode, "@TU_LIBELLETYPEUTILISATEUR", clsPartypecompteutilisateur.TU_LIBELLETYPEUTILISATEUR, "@TU_ACTIF", clsPartypecompteutilisateur.TU_ACTIF);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARTYPECOMPTEUTILISATEUR SET TU_LIBELLETYPEUTILISATEUR = @TU_LIBELLETYPEUTILISATEUR, TU_ACTIF = @TU_ACTIF WHERE TU_CODETYPEUTILISATEUR = @TU_CODETYPEUTILISATEUR",
                        "@TU_CODETYPEUTILISATEUR", vlCode, "@TU_LIBELLETYPEUTILISATEUR", clsPartypecompteutilisateur.TU_LIBELLETYPEUTILISATEUR, "@TU_ACTIF", clsPartypecompteutilisateur.TU_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARTYPECOMPTEUTILISATEUR WHERE TU_CODETYPEUTILISATEUR = @TU_CODETYPEUTILISATEUR", "@TU_CODETYPEUTILISATEUR", vlCode);
                    break;
            }
            // Reached when an update or delete finds no row with this code; the message is
            // followed by the code itself.
            if (vlNombre == 0) throw new Exception("Ce type de compte utilisateur n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TU_CODETYPEUTILISATEUR
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty parameter matches every row through the first test, giving the whole table
            // ordered by code; any other value keeps only the matching row.
            return clsDonnee.pvgChargerDansDataSet("SELECT TU_CODETYPEUTILISATEUR, TU_LIBELLETYPEUTILISATEUR, TU_ACTIF FROM PARTYPECOMPTEUTILISATEUR WHERE (@TU_CODETYPEUTILISATEUR = '' OR TU_CODETYPEUTILISATEUR = @TU_CODETYPEUTILISATEUR) ORDER BY TU_CODETYPEUTILISATEUR",
                "@TU_CODETYPEUTILISATEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] TU_CODETYPEUTILISATEUR
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same filter as pvgChargerDansDataSet but without TU_ACTIF, and sorted by label for
            // list display.
            return clsDonnee.pvgChargerDansDataSet("SELECT TU_CODETYPEUTILISATEUR, TU_LIBELLETYPEUTILISATEUR FROM PARTYPECOMPTEUTILISATEUR WHERE (@TU_CODETYPEUTILISATEUR = '' OR TU_CODETYPEUTILISATEUR = @TU_CODETYPEUTILISATEUR) ORDER BY TU_LIBELLETYPEUTILISATEUR",
                "@TU_CODETYPEUTILISATEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
