/*
 * Maintains PARTYPESCHAMACOMPTABLE, whose rows carry a label and an abbreviation besides the code
 * and the active flag. pvgMiseajour maps TYPEOPERATION "0", "1" and "2" to an INSERT, UPDATE or
 * DELETE on the transaction held by the given clsDonnee, and turns a row count of zero into an
 * exception. The two loaders return a DataSet whose first table holds the rows and is empty when
 * nothing matches. The column TO_LIBELLETYPEOPERATION holds each row's label.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsPartypeschamacomptableWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPartypeschamacomptable clsPartypeschamacomptable, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsPartypeschamacomptable.TO_CODETYPESCHEMACOMPTABLE;
            int vlNombre = 0;
            switch (clsPartypeschamacomptable.TYPEOPERATION)
            {
                case "0":
                    // Generation takes MAX over the column cast to integer and adds one. With
                    // codes "01" and "02", the new code is "3", written without leading zeros.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARTYPESCHAMACOMPTABLE", "TO_CODETYPESCHEMACOMPTABLE");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARTYPESCHAMACOMPTABLE (TO_CODETYPESCHEMACOMPTABLE, TO_LIBELLETYPEOPERATION, TO_ABREVIATION, TO_ACTIF) VALUES (@TO_CODETYPESCHEMACOMPTABLE, @TO_LIBELLETYPEOPERATION, @TO_ABREVIATION, @TO_ACTIF)",
                        "@TO_CODETYPESCHEMACOMPTABLE", vlCode, "@TO_LIBELLETYPEOPERATION", clsPartypeschamacomptable.TO_LIBELLETYPEOPERATION,
                        "@TO_ABREVIATION", clsPartypeschamacomptable.TO_ABREVIATION, "@TO_ACTIF", clsPartypeschamacomptable.TO_ACTIF);
                    break;
                case "1":
                    // All three descriptive columns are overwritten. Fields left null in the
                    // entity are stored as NULL, because clsDonnee binds null as DBNull.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARTYPESCHAMACOMPTABLE SET TO_LIBELLETYPEOPERATION = @TO_LIBELLETYPEOPERATION, TO_ABREVIATION = @TO_ABREVIATION, TO_ACTIF = @TO_ACTIF WHERE TO_CODETYPESCHEMACOMPTABLE = @TO_CODETYPESCHEMACOMPTABLE",
                        "@TO_CODETYPESCHEMACOMPTABLE", vlCode, "@TO_LIBELLETYPEOPERATION", clsPartypeschamacomptable.TO_LIBELLETYPEOPERATION,
                        "@TO_ABREVIATION", clsPartypeschamacomptable.TO_ABREVIATION, "@TO_ACTIF", clsPartypeschamacomptable.TO_ACTIF);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARTYPESCHAMACOMPTABLE WHERE TO_CODETYPESCHEMACOMPTABLE = @TO_CODETYPESCHEMACOMPTABLE", "@TO_CODETYPESCHEMACOMPTABLE", vlCode);
                    break;
            }
            // vlNombre is 0 here when the update or delete found no row, or when TYPEOPERATION was
            // none of the three values.
            if (vlNombre == 0) throw new Exception("Ce type de schéma comptable n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] TO_CODETYPESCHEMACOMPTABLE
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // OE_PARAM[0] selects one scheme type; "" or a missing entry selects all of them,
            // ordered by code.
            return clsDonnee.pvgChargerDansDataSet("SELECT TO_CODETYPESCHEMACOMPTABLE, TO_LIBELLETYPEOPERATION, TO_ABREVIATION, TO_ACTIF FROM PARTYPESCHAMACOMPTABLE WHERE (@TO_CODETYPESCHEMACOMPTABLE = '' OR TO_CODETYPESCHEMACOMPTABLE = @TO_CODETYPESCHEMACOMPTABLE) ORDER BY TO_CODETYPESCHEMACOMPTABLE",
                "@TO_CODETYPESCHEMACOMPTABLE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] TO_CODETYPESCHEMACOMPTABLE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns code and label pairs ordered by label.
            return clsDonnee.pvgChargerDansDataSet("SELECT TO_CODETYPESCHEMACOMPTABLE, TO_LIBELLETYPEOPERATION FROM PARTYPESCHAMACOMPTABLE WHERE (@TO_CODETYPESCHEMACOMPTABLE = '' OR TO_CODETYPESCHEMACOMPTABLE = @TO_CODETYPESCHEMACOMPTABLE) ORDER BY TO_LIBELLETYPEOPERATION",
                "@TO_CODETYPESCHEMACOMPTABLE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
