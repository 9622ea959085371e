/*
 * Keeps the ETABLISSEMENT table. pvgMiseajour inserts, updates or deletes one establishment
 * according to TYPEOPERATION and throws when nothing was written. Two readers return either every
 * column or just code and label. Each takes its optional code filter from OE_PARAM index 0 and
 * runs through the clsDonnee passed in.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsEtablissementWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsEtablissement clsEtablissement, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsEtablissement.ET_CODEETABLISSEMENT;
            int vlNombre = 0;
            switch (clsEtablissement.TYPEOPERATION)
            {
                case "0":
                    // A code is drawn from pvgCodeSuivant only when none was supplied, and the
                    // code used is returned.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("ETABLISSEMENT", "ET_CODEETABLISSEMENT");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO ETABLISSEMENT (ET_CODEETABLISSEMENT, ET_LIBELLEETABLISSEMENT, ET_CONTACT, ET_EMAIL, ET_MOTDEPASSEEMAIL, ET_ADRESSEGEOGRAPHIQUE, ET_DATECREATION, ET_DATESAISIE) VALUES (@ET_CODEETABLISSEMENT, @ET_LIBELLEETABLISSEMENT, @ET_CONTACT, @ET_EMAIL, @ET_MOTDEPASSEEMAIL, @ET_ADRESSEGEOGRAPHIQUE, @ET_DATECREATION, @ET_DATESAISIE)",
                        "@ET_CODEETABLISSEMENT", vlCode, "@ET_LIBELLEETABLISSEMENT", clsEtablissement.ET_LIBELLEETABLISSEMENT, "@ET_CONTACT", clsEtablissement.ET_CONTACT, "@ET_EMAIL", clsEtablissement.ET_EMAIL,
                        "@ET_MOTDEPASSEEMAIL", clsEtablissement.ET_MOTDEPASSEEMAIL, "@ET_ADRESSEGEOGRAPHIQUE", clsEtablissement.ET_ADRESSEGEOGRAPHIQUE, "@ET_DATECREATION", clsEtablissement.ET_DATECREATION, "@ET_DATESAISIE", clsEtablissement.ET_DATESAISIE);
                    break;
                case "1":
                    // The update writes all seven non-key columns, ET_DATECREATION included, so
                    // the object must carry every current value.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE ETABLISSEMENT SET ET_LIBELLEETABLISSEMENT = @ET_LIBELLEETABLISSEMENT, ET_CONTACT = @ET_CONTACT, ET_EMAIL = @ET_EMAIL, ET_MOTDEPASSEEMAIL = @ET_MOTDEPASSEEMAIL, ET_ADRESSEGEOGRAPHIQUE = @ET_ADRESSEGEOGRAPHIQUE, ET_DATECREATION = @ET_DATECREATION, ET_DATESAISIE = @ET_DATESAISIE WHERE ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT",
                        "@ET_CODEETABLISSEMENT", vlCode, "@ET_LIBELLEETABLISSEMENT", clsEtablissement.ET_LIBELLEETABLISSEMENT, "@ET_CONTACT", clsEtablissement.ET_CONTACT, "@ET_EMAIL", clsEtablissement.ET_EMAIL,
                        "@ET_MOTDEPASSEEMAIL", clsEtablissement.ET_MOTDEPASSEEMAIL, "@ET_ADRESSEGEOGRAPHIQUE", clsEtablissement.ET_ADRESSEGEOGRAPHIQUE, "@ET_DATECREATION", clsEtablissement.ET_DATECREATION, "@ET_DATESAISIE", clsEtablissement.ET_DATESAISIE);
                    break;
                case "2":
                    // Only the ETABLISSEMENT row is deleted here; this method leaves alone rows in
                    // other tables that carry this code, such as COMPTECOLLECTIF.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM ETABLISSEMENT WHERE ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT", "@ET_CODEETABLISSEMENT", vlCode);
                    break;
            }
            // An unknown TYPEOPERATION or a write that affected no row, such as an update of a
            // code not in the table, throws with the code.
            if (vlNombre == 0) throw new Exception("Cet établissement n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] ET_CODEETABLISSEMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty parameter 0 returns every establishment ordered by code; each row includes
            // ET_MOTDEPASSEEMAIL.
            return clsDonnee.pvgChargerDansDataSet("SELECT ET_CODEETABLISSEMENT, ET_LIBELLEETABLISSEMENT, ET_CONTACT, ET_EMAIL, ET_MOTDEPASSEEMAIL, ET_ADRESSEGEOGRAPHIQUE, ET_DATECREATION, ET_DATESAISIE FROM ETABLISSEMENT WHERE (@ET_CODEETABLISSEMENT = '' OR ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT) ORDER BY ET_CODEETABLISSEMENT",
                "@ET_CODEETABLISSEMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] ET_CODEETABLISSEMENT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Code and label only, ordered by label for display.
            return clsDonnee.pvgChargerDansDataSet("SELECT ET_CODEETABLISSEMENT, ET_LIBELLEETABLISSEMENT FROM ETABLISSEMENT WHERE (@ET_CODEETABLISSEMENT = '' OR ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT) ORDER BY ET_LIBELLEETABLISSEMENT",
                "@ET_CODEETABLISSEMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
