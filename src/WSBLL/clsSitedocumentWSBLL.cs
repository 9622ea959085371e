/*
 * Links documents to sites in SITEDOCUMENT, whose rows are addressed by the pair SI_CODESITE and
 * DO_CODEDOCUMENT. Each link also holds a status, an agent, an entry date, a file name and an
 * observation. pvgMiseajour writes one link inside the clsDonnee transaction and returns the site
 * code; on delete it may remove all of a site's links. No code is generated here, so the caller
 * supplies both keys. The loaders filter on site and on document, each filter optional.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsSitedocumentWSBLL
    {
        /// <summary>
        /// TYPEOPERATION "0" inserts the row (SI_CODESITE, DO_CODEDOCUMENT), "1" updates it, "2" deletes it, or every
        /// row of the site when DO_CODEDOCUMENT is empty; returns SI_CODESITE.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsSitedocument clsSitedocument, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCodeSite = clsSitedocument.SI_CODESITE;
            // Null becomes "" so that update and delete can use the empty-code test. The insert
            // binds the entity's own value instead, so a null document code is inserted as NULL.
            string vlCodeDocument = clsSitedocument.DO_CODEDOCUMENT ?? "";
            int vlNombre = 0;
            switch (clsSitedocument.TYPEOPERATION)
            {
                case "0":
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO SITEDOCUMENT (SI_CODESITE, DO_CODEDOCUMENT, ST_CODESTATUTDOCUMENT, AG_CODEAGENT, SD_DATESAISIE, SD_NOMDOCUMENT, SD_OBSERVATION) VALUES (@SI_CODESITE, @DO_CODEDOCUMENT, @ST_CODESTATUTDOCUMENT, @AG_CODEAGENT, @SD_DATESAISIE, @SD_NOMDOCUMENT, @SD_OBSERVATION)",
                        "@SI_CODESITE", vlCodeSite, "@DO_CODEDOCUMENT", clsSitedocument.DO_CODEDOCUMENT, "@ST_CODESTATUTDOCUMENT", clsSitedocument.ST_CODESTATUTDOCUMENT, "@AG_CODEAGENT", clsSitedocument.AG_CODEAGENT,
                        "@SD_DATESAISIE", clsSitedocument.SD_DATESAISIE, "@SD_NOMDOCUMENT", clsSitedocument.SD_NOMDOCUMENT, "@SD_OBSERVATION", clsSitedocument.SD_OBSERVATION);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE SITEDOCUMENT SET ST_CODESTATUTDOCUMENT = @ST_CODESTATUTDOCUMENT, AG_CODEAGENT = @AG_CODEAGENT, SD_DATESAISIE = @SD_DATESAISIE, SD_NOMDOCUMENT = @SD_NOMDOCUMENT, SD_OBSERVATION = @SD_OBSERVATION WHERE SI_CODESITE = @SI_CODESITE AND DO_CODEDOCUMENT = @DO_CODEDOCUMENT",
                        "@SI_CODESITE", vlCodeSite, "@DO_CODEDOCUMENT", vlCodeDocument, "@ST_CODESTATUTDOCUMENT", clsSitedocument.ST_CODESTATUTDOCUMENT, "@AG_CODEAGENT", clsSitedocument.AG_CODEAGENT,
                        "@SD_DATESAISIE", clsSitedocument.SD_DATESAISIE, "@SD_NOMDOCUMENT", clsSitedocument.SD_NOMDOCUMENT, "@SD_OBSERVATION", clsSitedocument.SD_OBSERVATION);
                    break;
                case "2":
                    // An empty document code widens the delete to the whole site. With site "S1"
                    // holding three documents and no document code given, all three rows go and
                    // vlNombre is 3.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM SITEDOCUMENT WHERE SI_CODESITE = @SI_CODESITE AND (@DO_CODEDOCUMENT = '' OR DO_CODEDOCUMENT = @DO_CODEDOCUMENT)",
                        "@SI_CODESITE", vlCodeSite, "@DO_CODEDOCUMENT", vlCodeDocument);
                    break;
            }
            // Zero rows means the site, or the site and document pair, had nothing to touch. Both
            // codes are appended to the message.
            if (vlNombre == 0) throw new Exception("Ce document de site n'existe pas !!! " + vlCodeSite + " " + vlCodeDocument);
            return vlCodeSite;
        }

        // OE_PARAM: [0] SI_CODESITE, [1] DO_CODEDOCUMENT
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // OE_PARAM {"S1"} returns every document of site S1, {"", "D2"} returns every site
            // holding document D2, and both empty returns all links.
            return clsDonnee.pvgChargerDansDataSet("SELECT SI_CODESITE, DO_CODEDOCUMENT, ST_CODESTATUTDOCUMENT, AG_CODEAGENT, SD_DATESAISIE, SD_NOMDOCUMENT, SD_OBSERVATION FROM SITEDOCUMENT WHERE (@SI_CODESITE = '' OR SI_CODESITE = @SI_CODESITE) AND (@DO_CODEDOCUMENT = '' OR DO_CODEDOCUMENT = @DO_CODEDOCUMENT) ORDER BY SI_CODESITE, DO_CODEDOCUMENT",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@DO_CODEDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] SI_CODESITE, [1] DO_CODEDOCUMENT
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns document code and file name, sorted by name, for example to list one site's
            // documents.
            return clsDonnee.pvgChargerDansDataSet("SELECT DO_CODEDOCUMENT, SD_NOMDOCUMENT FROM SITEDOCUMENT WHERE (@SI_CODESITE = '' OR SI_CODESITE = @SI_CODESITE) AND (@DO_CODEDOCUMENT = '' OR DO_CODEDOCUMENT = @DO_CODEDOCUMENT) ORDER BY SD_NOMDOCUMENT",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@DO_CODEDOCUMENT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }
    }
}
