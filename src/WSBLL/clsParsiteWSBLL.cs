/*
 * Keeps the PARSITE table up to date and reads it back. pvgMiseajour inserts or updates a site by
 * binding the sixteen name-value pairs built by pvpParametres, deletes by code alone, and throws
 * when no row was affected. pvgChargerDansDataSet returns each site with its locality label and
 * the contact fields of one actor reached through ILOT and LOT rows. It replaces a null
 * SI_SUPERFICIE, SI_PLAGEILOTDEBUT, SI_PLAGEILOTFIN or SI_NOMBRETOTALLOT by 0. The combo variant
 * returns code and label ordered by label.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsParsiteWSBLL
    {
        /// <summary>TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes; returns the code.</summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParsite clsParsite, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsParsite.SI_CODESITE;
            // Stays 0 if TYPEOPERATION is not "0", "1" or "2", which sends the call to the
            // exception below.
            int vlNombre = 0;
            switch (clsParsite.TYPEOPERATION)
            {
                case "0":
                    // A null or empty SI_CODESITE is replaced by the value pvgCodeSuivant returns,
                    // and it must be set before pvpParametres runs so that the generated code is
                    // the one bound.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("PARSITE", "SI_CODESITE");
                    // Insert and update both take their values from pvpParametres, so they bind
                    // the same sixteen pairs; a column added to either SQL text needs its pair
                    // added there too.
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO PARSITE (SI_CODESITE, ET_CODEETABLISSEMENT, LO_CODELOCALITE, SI_LONGITUDE, SI_LATITUDE, SI_LIBELLESITE, SI_DATESAISIE, SI_ACTIF, SI_DATECLOTURE, SI_SUPERFICIE, SI_PLAGEILOTDEBUT, SI_PLAGEILOTFIN, SI_NOMBRETOTALLOT, SI_NUMEROARRETE, SI_AFFECTATION, SI_NUMEROTF) VALUES (@SI_CODESITE, @ET_CODEETABLISSEMENT, @LO_CODELOCALITE, @SI_LONGITUDE, @SI_LATITUDE, @SI_LIBELLESITE, @SI_DATESAISIE, @SI_ACTIF, @SI_DATECLOTURE, @SI_SUPERFICIE, @SI_PLAGEILOTDEBUT, @SI_PLAGEILOTFIN, @SI_NOMBRETOTALLOT, @SI_NUMEROARRETE, @SI_AFFECTATION, @SI_NUMEROTF)",
                        pvpParametres(vlCode, clsParsite));
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE PARSITE SET ET_CODEETABLISSEMENT = @ET_CODEETABLISSEMENT, LO_CODELOCALITE = @LO_CODELOCALITE, SI_LONGITUDE = @SI_LONGITUDE, SI_LATITUDE = @SI_LATITUDE, SI_LIBELLESITE = @SI_LIBELLESITE, SI_DATESAISIE = @SI_DATESAISIE, SI_ACTIF = @SI_ACTIF, SI_DATECLOTURE = @SI_DATECLOTURE, SI_SUPERFICIE = @SI_SUPERFICIE, SI_PLAGEILOTDEBUT = @SI_PLAGEILOTDEBUT, SI_PLAGEILOTFIN = @SI_PLAGEILOTFIN, SI_NOMBRETOTALLOT = @SI_NOMBRETOTALLOT, SI_NUMEROARRETE = @SI_NUMEROARRETE, SI_AFFECTATION = @SI_AFFECTATION, SI_NUMEROTF = @SI_NUMEROTF WHERE SI_CODESITE = @SI_CODESITE",
                        pvpParametres(vlCode, clsParsite));
                    break;
                case "2":
                    // Delete binds only the code, so every other field of the object is ignored
                    // for this operation.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM PARSITE WHERE SI_CODESITE = @SI_CODESITE", "@SI_CODESITE", vlCode);
                    break;
            }
            // An update or delete of a site code absent from PARSITE affects no row and throws
            // here with that code.
            if (vlNombre == 0) throw new Exception("Ce site n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] SI_CODESITE (own code)
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The locality label comes from the site's locality; the AC_* columns from the actor of the
            // site's first lot (lowest lot number, then lowest lot code, among the lots of its blocks)
            // whose actor exists; "" when there is none.
            return clsDonnee.pvgChargerDansDataSet("SELECT S.SI_CODESITE, S.ET_CODEETABLISSEMENT, S.LO_CODELOCALITE, S.SI_LONGITUDE, S.SI_LATITUDE, S.SI_LIBELLESITE, S.SI_DATESAISIE, S.SI_ACTIF, S.SI_DATECLOTURE, " +
                "IFNULL(S.SI_SUPERFICIE, 0) AS SI_SUPERFICIE, IFNULL(S.SI_PLAGEILOTDEBUT, 0) AS SI_PLAGEILOTDEBUT, IFNULL(S.SI_PLAGEILOTFIN, 0) AS SI_PLAGEILOTFIN, IFNULL(S.SI_NOMBRETOTALLOT, 0) AS SI_NOMBRETOTALLOT, " +
                "IFNULL(LO.LO_LIBELLELOCALITE, '') AS LO_LIBELLELOCALITE, IFNULL(A.AC_NOMACTEUR, '') AS AC_NOMACTEUR, IFNULL(A.AC_CONTACT, '') AS AC_CONTACT, IFNULL(A.AC_EMAIL, '') AS AC_EMAIL, IFNULL(A.AC_ADRESSEGEOGRAPHIQUEACTEUR, '') AS AC_ADRESSEGEOGRAPHIQUEACTEUR, " +
                "S.SI_NUMEROARRETE, S.SI_AFFECTATION, S.SI_NUMEROTF " +
                "FROM PARSITE S " +
                "LEFT JOIN PARLOCALITE LO ON LO.LO_CODELOCALITE = S.LO_CODELOCALITE " +
                "LEFT JOIN ACTEUR A ON A.AC_CODEACTEUR = (SELECT L.AC_CODEACTEUR FROM LOT L INNER JOIN ILOT I ON I.IL_CODEILOT = L.IL_CODEILOT INNER JOIN ACTEUR AL ON AL.AC_CODEACTEUR = L.AC_CODEACTEUR " +
                "WHERE I.SI_CODESITE = S.SI_CODESITE ORDER BY CAST(L.LT_NUMEROLOT AS INTEGER), L.LT_NUMEROLOT, CAST(L.LT_CODELOT AS INTEGER), L.LT_CODELOT LIMIT 1) " +
                "WHERE (@SI_CODESITE = '' OR S.SI_CODESITE = @SI_CODESITE) ORDER BY S.SI_CODESITE",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] SI_CODESITE (own code)
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by site label for list display; an empty parameter returns every site, any
            // other value only the matching one.
            return clsDonnee.pvgChargerDansDataSet("SELECT SI_CODESITE, SI_LIBELLESITE FROM PARSITE WHERE (@SI_CODESITE = '' OR SI_CODESITE = @SI_CODESITE) ORDER BY SI_LIBELLESITE",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        /// <summary>
        /// Builds the flat array of parameter names and values passed to pvgExecuterRequete. It
        /// takes the code from vppCode rather than from the object, so a code generated in
        /// pvgMiseajour is the one bound.
        /// </summary>
        private object[] pvpParametres(string vppCode, clsParsite clsParsite)
        {
            // Each name is directly followed by its value, giving 32 entries for 16 pairs;
            // dropping or inserting a single entry would shift the pairing of everything after it.
            return new object[]
            {
                "@SI_CODESITE", vppCode, "@ET_CODEETABLISSEMENT", clsParsite.ET_CODEETABLISSEMENT, "@LO_CODELOCALITE", clsParsite.LO_CODELOCALITE,
                "@SI_LONGITUDE", clsParsite.SI_LONGITUDE, "@SI_LATITUDE", clsParsite.SI_LATITUDE, "@SI_LIBELLESITE", clsParsite.SI_LIBELLESITE,
                "@SI_DATESAISIE", clsParsite.SI_DATESAISIE, "@SI_ACTIF", clsParsite.SI_ACTIF, "@SI_DATECLOTURE", clsParsite.SI_DATECLOTURE,
                "@SI_SUPERFICIE", clsParsite.SI_SUPERFICIE, "@SI_PLAGEILOTDEBUT", clsParsite.SI_PLAGEILOTDEBUT, "@SI_PLAGEILOTFIN", clsParsite.SI_PLAGEILOTFIN,
                "@SI_NOMBRETOTALLOT", clsParsite.SI_NOMBRETOTALLOT, "@SI_NUMEROARRETE", clsParsite.SI_NUMEROARRETE, "@SI_AFFECTATION", clsParsite.SI_AFFECTATION,
                "@SI_NUMEROTF", clsParsite.SI_NUMEROTF
            };
        }
    }
}
