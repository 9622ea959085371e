/*
 * Writes and reads the ETAPEWIZAREDETAIL rows keyed by site and wizard step, all through the
 * clsDonnee passed in, with no state kept between calls. pvgMiseajour picks one parameterized
 * INSERT, UPDATE or DELETE from TYPEOPERATION and turns zero affected rows into an exception. The
 * two loaders run the same two-key filter, in which an empty parameter switches its condition off,
 * and differ only in the columns and ordering they return.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsEtapewizaredetailWSBLL
    {
        /// <summary>
        /// TYPEOPERATION "0" inserts the row (SI_CODESITE, ET_CODEWIZARE), "1" updates it, "2" deletes it, or every
        /// row of the site when ET_CODEWIZARE is empty; returns SI_CODESITE. ED_URLDOCUMENT is stored as received.
        /// pvgUPloadFile3 sends "0" with the form fields that arrived: a missing text is stored as NULL, and so is
        /// a missing date (left at DateTime.MinValue).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsEtapewizaredetail clsEtapewizaredetail, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCodeSite = clsEtapewizaredetail.SI_CODESITE;
            // A null step code becomes "" so that the delete's @ET_CODEWIZARE = '' test can widen
            // it to the whole site. The insert below binds the raw property, not this variable.
            string vlCodeWizare = clsEtapewizaredetail.ET_CODEWIZARE ?? "";
            // DateTime.MinValue marks a date that was never set. Binding null instead stores NULL
            // rather than the year 1, for both insert and update.
            object vlDateSaisie = clsEtapewizaredetail.ED_DATESAISIE == DateTime.MinValue ? null : (object)clsEtapewizaredetail.ED_DATESAISIE;
            // Stays 0 when TYPEOPERATION is none of "0", "1" or "2", so an unknown operation also
            // ends in the exception below.
            int vlNombre = 0;
            switch (clsEtapewizaredetail.TYPEOPERATION)
            {
                case "0":
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO ETAPEWIZAREDETAIL (SI_CODESITE, ET_CODEWIZARE, ED_URLDOCUMENT, AG_CODEAGENT, ED_DATESAISIE, ED_AVIS, ED_MONTANT) VALUES (@SI_CODESITE, @ET_CODEWIZARE, @ED_URLDOCUMENT, @AG_CODEAGENT, @ED_DATESAISIE, @ED_AVIS, @ED_MONTANT)",
                        "@SI_CODESITE", vlCodeSite, "@ET_CODEWIZARE", clsEtapewizaredetail.ET_CODEWIZARE, "@ED_URLDOCUMENT", clsEtapewizaredetail.ED_URLDOCUMENT, "@AG_CODEAGENT", clsEtapewizaredetail.AG_CODEAGENT,
                        "@ED_DATESAISIE", vlDateSaisie, "@ED_AVIS", clsEtapewizaredetail.ED_AVIS, "@ED_MONTANT", clsEtapewizaredetail.ED_MONTANT);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE ETAPEWIZAREDETAIL SET ED_URLDOCUMENT = @ED_URLDOCUMENT, AG_CODEAGENT = @AG_CODEAGENT, ED_DATESAISIE = @ED_DATESAISIE, ED_AVIS = @ED_AVIS, ED_MONTANT = @ED_MONTANT WHERE SI_CODESITE = @SI_CODESITE AND ET_CODEWIZARE = @ET_CODEWIZARE",
                        "@SI_CODESITE", vlCodeSite, "@ET_CODEWIZARE", vlCodeWizare, "@ED_URLDOCUMENT", clsEtapewizaredetail.ED_URLDOCUMENT, "@AG_CODEAGENT", clsEtapewizaredetail.AG_CODEAGENT,
                        "@ED_DATESAISIE", vlDateSaisie, "@ED_AVIS", clsEtapewizaredetail.ED_AVIS, "@ED_MONTANT", clsEtapewizaredetail.ED_MONTANT);
                    break;
                case "2":
                    // Example: with site S1 and step code "", the OR is true on every row and all
                    // steps of S1 are deleted. With step E2, only that row is deleted.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM ETAPEWIZAREDETAIL WHERE SI_CODESITE = @SI_CODESITE AND (@ET_CODEWIZARE = '' OR ET_CODEWIZARE = @ET_CODEWIZARE)",
                        "@SI_CODESITE", vlCodeSite, "@ET_CODEWIZARE", vlCodeWizare);
                    break;
            }
            // Zero rows means the update or delete matched nothing. For a site-wide delete, this
            // fires when the site has no step at all.
            if (vlNombre == 0) throw new Exception("Cette étape du wizard n'existe pas !!! " + vlCodeSite + " " + vlCodeWizare);
            return vlCodeSite;
        }

        // OE_PARAM: [0] SI_CODESITE, [1] ET_CODEWIZARE
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each empty parameter matches every row: OE_PARAM ["S1", ""] returns all steps of S1,
            // ordered by site and then by step code.
            return clsDonnee.pvgChargerDansDataSet("SELECT SI_CODESITE, ET_CODEWIZARE, ED_URLDOCUMENT, AG_CODEAGENT, ED_DATESAISIE, ED_AVIS, ED_MONTANT FROM ETAPEWIZAREDETAIL WHERE (@SI_CODESITE = '' OR SI_CODESITE = @SI_CODESITE) AND (@ET_CODEWIZARE = '' OR ET_CODEWIZARE = @ET_CODEWIZARE) ORDER BY SI_CODESITE, ET_CODEWIZARE",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@ET_CODEWIZARE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] SI_CODESITE, [1] ET_CODEWIZARE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same filter, reduced to step code and ED_AVIS and ordered by step code only.
            return clsDonnee.pvgChargerDansDataSet("SELECT ET_CODEWIZARE, ED_AVIS FROM ETAPEWIZAREDETAIL WHERE (@SI_CODESITE = '' OR SI_CODESITE = @SI_CODESITE) AND (@ET_CODEWIZARE = '' OR ET_CODEWIZARE = @ET_CODEWIZARE) ORDER BY ET_CODEWIZARE",
                "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@ET_CODEWIZARE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }
    }
}
