/*
 * Keeps the COMPTE table. pvgMiseajour inserts, updates or deletes one row chosen by TYPEOPERATION
 * and checks how many rows were affected. Three readers return DataSets filtered by one optional
 * value taken from OE_PARAM index 0. Every statement runs through the clsDonnee passed in, so the
 * class holds no state. The last reader reaches accounts through ACTEUR and PARTYPEACTEUR instead
 * of reading COMPTE alone.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsCompteWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCompte clsCompte, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsCompte.CO_CODECOMPTE;
            int vlNombre = 0;
            // A TYPEOPERATION other than "0", "1" or "2" matches no case and leaves vlNombre at 0,
            // so it ends in the exception below.
            switch (clsCompte.TYPEOPERATION)
            {
                case "0":
                    // A code the caller supplies is inserted unchanged; pvgCodeSuivant is asked
                    // for one only when the code is null or empty.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("COMPTE", "CO_CODECOMPTE");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO COMPTE (CO_CODECOMPTE, CL_CODECOMPTECOLLECTIF, CO_LIBELLECOMPTE, CO_NUMEROCOMPTE) VALUES (@CO_CODECOMPTE, @CL_CODECOMPTECOLLECTIF, @CO_LIBELLECOMPTE, @CO_NUMEROCOMPTE)",
                        "@CO_CODECOMPTE", vlCode, "@CL_CODECOMPTECOLLECTIF", clsCompte.CL_CODECOMPTECOLLECTIF, "@CO_LIBELLECOMPTE", clsCompte.CO_LIBELLECOMPTE, "@CO_NUMEROCOMPTE", clsCompte.CO_NUMEROCOMPTE);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE COMPTE SET CL_CODECOMPTECOLLECTIF = @CL_CODECOMPTECOLLECTIF, CO_LIBELLECOMPTE = @CO_LIBELLECOMPTE, CO_NUMEROCOMPTE = @CO_NUMEROCOMPTE WHERE CO_CODECOMPTE = @CO_CODECOMPTE",
                        "@CO_CODECOMPTE", vlCode, "@CL_CODECOMPTECOLLECTIF", clsCompte.CL_CODECOMPTECOLLECTIF, "@CO_LIBELLECOMPTE", clsCompte.CO_LIBELLECOMPTE, "@CO_NUMEROCOMPTE", clsCompte.CO_NUMEROCOMPTE);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM COMPTE WHERE CO_CODECOMPTE = @CO_CODECOMPTE", "@CO_CODECOMPTE", vlCode);
                    break;
            }
            // The affected-row count serves as the existence check: an update or delete whose code
            // matches no row, for example deleting "99" when no such row exists, throws with that
            // code appended.
            if (vlNombre == 0) throw new Exception("Ce compte n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] CO_CODECOMPTE
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // When parameter 0 is the empty string, the first half of the WHERE holds for every
            // row and all accounts come back sorted by code; any other value keeps only rows with
            // that code.
            return clsDonnee.pvgChargerDansDataSet("SELECT CO_CODECOMPTE, CL_CODECOMPTECOLLECTIF, CO_LIBELLECOMPTE, CO_NUMEROCOMPTE FROM COMPTE WHERE (@CO_CODECOMPTE = '' OR CO_CODECOMPTE = @CO_CODECOMPTE) ORDER BY CO_CODECOMPTE",
                "@CO_CODECOMPTE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] CO_CODECOMPTE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT CO_CODECOMPTE, CO_LIBELLECOMPTE, CO_NUMEROCOMPTE FROM COMPTE WHERE (@CO_CODECOMPTE = '' OR CO_CODECOMPTE = @CO_CODECOMPTE) ORDER BY CO_LIBELLECOMPTE",
                "@CO_CODECOMPTE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] NA_CODENATURE (the accounts of the actors whose type has that nature)
        public DataSet pvgChargerDansDataSetPourComboSelonNatureTiers(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The IN subquery collects accounts held by actors whose type joins PARTYPEACTEUR. An
            // account held by no actor never appears, and one held by several actors appears once.
            // An empty nature drops only the nature test, not the join.
            return clsDonnee.pvgChargerDansDataSet("SELECT CO.CO_CODECOMPTE, CO.CO_LIBELLECOMPTE, CO.CO_NUMEROCOMPTE FROM COMPTE CO WHERE CO.CO_CODECOMPTE IN (SELECT AC.CO_CODECOMPTE FROM ACTEUR AC INNER JOIN PARTYPEACTEUR TA ON TA.TA_TYPEACTEUR = AC.TA_TYPEACTEUR WHERE (@NA_CODENATURE = '' OR TA.NA_CODENATURE = @NA_CODENATURE)) ORDER BY CO.CO_LIBELLECOMPTE",
                "@NA_CODENATURE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
