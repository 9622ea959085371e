/*
 * Turns ANTENNE requests into SQL run through clsDonnee: pvgMiseajour inserts, updates or deletes
 * one row by TYPEOPERATION, and the two reads load a DataSet filtered by AN_CODEANTENNE and
 * ET_CODEETABLISSEMENT, where an empty OE_PARAM entry drops that filter.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsAntenneWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsAntenne clsAntenne, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsAntenne.AN_CODEANTENNE;
            // Stays 0 when TYPEOPERATION is not "0", "1" or "2", so the check after the switch
            // throws for that case too.
            int vlNombre = 0;
            switch (clsAntenne.TYPEOPERATION)
            {
                case "0":
                    // Only an empty or null code is generated; a code sent by the caller is
                    // inserted as given.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("ANTENNE", "AN_CODEANTENNE");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO ANTENNE (AN_CODEANTENNE, AG_CODEAGENT, ET_CODEETABLISSEMENT, AN_LIBELLEANTENNE, AN_CONTACT, AN_EMAIL, AN_MOTDEPASSEEMAIL, AN_ADRESSEGEOGRAPHIQUE, AN_DATECREATION, AN_DATESAISIE) VALUES (@AN_CODEANTENNE, @AG_CODEAGENT, @ET_CODEETABLISSEMENT, @AN_LIBELLEANTENNE, @AN_CONTACT, @AN_EMAIL, @AN_MOTDEPASSEEMAIL, @AN_ADRESSEGEOGRAPHIQUE, @AN_DATECREATION, @AN_DATESAISIE)",
                        "@AN_CODEANTENNE", vlCode, "@AG_CODEAGENT", clsAntenne.AG_CODEAGENT, "@ET_CODEETABLISSEMENT", clsAntenne.ET_CODEETABLISSEMENT, "@AN_LIBELLEANTENNE", clsAntenne.AN_LIBELLEANTENNE,
                        "@AN_CONTACT", clsAntenne.AN_CONTACT, "@AN_EMAIL", clsAntenne.AN_EMAIL, "@AN_MOTDEPASSEEMAIL", clsAntenne.AN_MOTDEPASSEEMAIL, "@AN_ADRESSEGEOGRAPHIQUE", clsAntenne.AN_ADRESSEGEOGRAPHIQUE,
                        "@AN_DATECREATION", clsAntenne.AN_DATECREATION, "@AN_DATESAISIE", clsAntenne.AN_DATESAISIE);
                    break;
                case "1":
                    // Every column, AN_MOTDEPASSEEMAIL and AN_DATECREATION included, is
                    // overwritten from clsAntenne, so a field sent empty replaces the stored
                    // value.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE ANTENNE SET AG_CODEAGENT = @AG_CODEAGENT, ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT, AN_LIBELLEANTENNE = @AN_LIBELLEANTENNE, AN_CONTACT = @AN_CONTACT, AN_EMAIL = @AN_EMAIL, AN_MOTDEPASSEEMAIL = @AN_MOTDEPASSEEMAIL, AN_ADRESSEGEOGRAPHIQUE = @AN_ADRESSEGEOGRAPHIQUE, AN_DATECREATION = @AN_DATECREATION, AN_DATESAISIE = @AN_DATESAISIE WHERE AN_CODEANTENNE = @AN_CODEANTENNE",
                        "@AN_CODEANTENNE", vlCode, "@AG_CODEAGENT", clsAntenne.AG_CODEAGENT, "@ET_CODEETABLISSEMENT", clsAntenne.ET_CODEETABLISSEMENT, "@AN_LIBELLEANTENNE", clsAntenne.AN_LIBELLEANTENNE,
                        "@AN_CONTACT", clsAntenne.AN_CONTACT, "@AN_EMAIL", clsAntenne.AN_EMAIL, "@AN_MOTDEPASSEEMAIL", clsAntenne.AN_MOTDEPASSEEMAIL, "@AN_ADRESSEGEOGRAPHIQUE", clsAntenne.AN_ADRESSEGEOGRAPHIQUE,
                        "@AN_DATECREATION", clsAntenne.AN_DATECREATION, "@AN_DATESAISIE", clsAntenne.AN_DATESAISIE);
                    break;
                case "2":
                    // Only the ANTENNE row is removed; rows elsewhere that carry this
                    // AN_CODEANTENNE, such as ACTEUR or COMPTEUTILISATEUR rows, are not touched
                    // here.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM ANTENNE WHERE AN_CODEANTENNE = @AN_CODEANTENNE", "@AN_CODEANTENNE", vlCode);
                    break;
            }
            // Example: updating code "A9" that no row holds gives vlNombre 0 and throws with "A9"
            // at the end of the message.
            if (vlNombre == 0) throw new Exception("Cette antenne n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] ET_CODEETABLISSEMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // With both entries empty every ANTENNE row is listed; AN_MOTDEPASSEEMAIL is among the
            // columns returned.
            return clsDonnee.pvgChargerDansDataSet("SELECT AN_CODEANTENNE, AG_CODEAGENT, ET_CODEETABLISSEMENT, AN_LIBELLEANTENNE, AN_CONTACT, AN_EMAIL, AN_MOTDEPASSEEMAIL, AN_ADRESSEGEOGRAPHIQUE, AN_DATECREATION, AN_DATESAISIE FROM ANTENNE WHERE (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) AND (@ET_CODEETABLISSEMENT = '' OR ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT) ORDER BY AN_CODEANTENNE",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@ET_CODEETABLISSEMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] ET_CODEETABLISSEMENT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same filters as pvgChargerDansDataSet, but only code and label come back, sorted by
            // label.
            return clsDonnee.pvgChargerDansDataSet("SELECT AN_CODEANTENNE, AN_LIBELLEANTENNE FROM ANTENNE WHERE (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) AND (@ET_CODEETABLISSEMENT = '' OR ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT) ORDER BY AN_LIBELLEANTENNE",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@ET_CODEETABLISSEMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }
    }
}
