/*
 * Keeps the COMPTECOLLECTIF table, where each row carries an establishment code. pvgMiseajour
 * applies the write picked by TYPEOPERATION and throws when it touches no row. Two readers return
 * rows filtered by an optional code from OE_PARAM. All database work goes through the clsDonnee
 * handed in, and the class keeps no state.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsComptecollectifWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsComptecollectif clsComptecollectif, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsComptecollectif.CL_CODECOMPTECOLLECTIF;
            int vlNombre = 0;
            switch (clsComptecollectif.TYPEOPERATION)
            {
                case "0":
                    // Only an empty code is filled from pvgCodeSuivant. The code actually used is
                    // what the method returns, so a caller that inserts without a code learns the
                    // new one from the result.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("COMPTECOLLECTIF", "CL_CODECOMPTECOLLECTIF");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO COMPTECOLLECTIF (CL_CODECOMPTECOLLECTIF, ET_CODEETABLISSEMENT, CL_LIBELLECOMPTECOLLECTIF, CL_NUMEROCOMPTECOLLECTIF) VALUES (@CL_CODECOMPTECOLLECTIF, @ET_CODEETABLISSEMENT, @CL_LIBELLECOMPTECOLLECTIF, @CL_NUMEROCOMPTECOLLECTIF)",
                        "@CL_CODECOMPTECOLLECTIF", vlCode, "@ET_CODEETABLISSEMENT", clsComptecollectif.ET_CODEETABLISSEMENT,
                        "@CL_LIBELLECOMPTECOLLECTIF", clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF, "@CL_NUMEROCOMPTECOLLECTIF", clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF);
                    break;
                case "1":
                    // Every column except the key is overwritten, so fields left unset on
                    // clsComptecollectif replace the stored values, the establishment code
                    // included.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE COMPTECOLLECTIF SET ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT, CL_LIBELLECOMPTECOLLECTIF = @CL_LIBELLECOMPTECOLLECTIF, CL_NUMEROCOMPTECOLLECTIF = @CL_NUMEROCOMPTECOLLECTIF WHERE CL_CODECOMPTECOLLECTIF = @CL_CODECOMPTECOLLECTIF",
                        "@CL_CODECOMPTECOLLECTIF", vlCode, "@ET_CODEETABLISSEMENT", clsComptecollectif.ET_CODEETABLISSEMENT,
                        "@CL_LIBELLECOMPTECOLLECTIF", clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF, "@CL_NUMEROCOMPTECOLLECTIF", clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM COMPTECOLLECTIF WHERE CL_CODECOMPTECOLLECTIF = @CL_CODECOMPTECOLLECTIF", "@CL_CODECOMPTECOLLECTIF", vlCode);
                    break;
            }
            // Unknown TYPEOPERATION values and writes that match no row both leave vlNombre at 0
            // and end here.
            if (vlNombre == 0) throw new Exception("Ce compte collectif n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] CL_CODECOMPTECOLLECTIF
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT CL_CODECOMPTECOLLECTIF, ET_CODEETABLISSEMENT, CL_LIBELLECOMPTECOLLECTIF, CL_NUMEROCOMPTECOLLECTIF FROM COMPTECOLLECTIF WHERE (@CL_CODECOMPTECOLLECTIF = '' OR CL_CODECOMPTECOLLECTIF = @CL_CODECOMPTECOLLECTIF) ORDER BY CL_CODECOMPTECOLLECTIF",
                "@CL_CODECOMPTECOLLECTIF", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] CL_CODECOMPTECOLLECTIF
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only code and number, ordered by number; an empty parameter 0 lists every
            // collective account.
            return clsDonnee.pvgChargerDansDataSet("SELECT CL_CODECOMPTECOLLECTIF, CL_NUMEROCOMPTECOLLECTIF FROM COMPTECOLLECTIF WHERE (@CL_CODECOMPTECOLLECTIF = '' OR CL_CODECOMPTECOLLECTIF = @CL_CODECOMPTECOLLECTIF) ORDER BY CL_NUMEROCOMPTECOLLECTIF",
                "@CL_CODECOMPTECOLLECTIF", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
