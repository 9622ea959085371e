/*
 * Maintains the EXERCICE rows, keyed by AN_CODEANTENNE and EX_EXERCICE, and lists them.
 * pvgMiseajour takes the key from the object on insert but from OE_PARAM on update and delete,
 * then runs one statement and treats zero affected rows as a missing exercise. The two loaders
 * share a filter on the same two codes, in which an empty value matches everything. All work goes
 * through the clsDonnee received.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsExerciceWSBLL
    {
        /// <summary>
        /// TYPEOPERATION "0" inserts, "1" updates, "2" deletes; returns EX_EXERCICE. The key is supplied by the caller:
        /// for "1" and "2" it is OE_PARAM [0] AN_CODEANTENNE, [1] EX_EXERCICE (as the service builds it).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsExercice clsExercice, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlAntenne = clsExercice.AN_CODEANTENNE;
            string vlCode = clsExercice.EX_EXERCICE;
            // For update and delete, the object's two key fields are ignored. The UPDATE's SET
            // list leaves AN_CODEANTENNE and EX_EXERCICE out, so an update can never move a row to
            // another key; changing a key takes a delete and an insert.
            if (clsExercice.TYPEOPERATION == "1" || clsExercice.TYPEOPERATION == "2")
            {
                vlAntenne = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0);
                vlCode = clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1);
            }
            // Stays 0 for an unknown TYPEOPERATION, which then fails with the same message as a
            // missing row.
            int vlNombre = 0;
            switch (clsExercice.TYPEOPERATION)
            {
                case "0":
                    // The dates and EX_ETATEXERCICE are bound exactly as received. A
                    // DateTime.MinValue left in the object is written as such, not as NULL.
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO EXERCICE (AN_CODEANTENNE, EX_EXERCICE, AG_CODEAGENT, JT_DATEJOURNEETRAVAIL, EX_DATEDEBUT, EX_DATEFIN, EX_DESCEXERCICE, EX_DATEDEBUTBILAN, EX_DATEFINBILAN, EX_ETATEXERCICE, EX_DOUBLEEXERCICE, EX_DATESAISIE) VALUES (@AN_CODEANTENNE, @EX_EXERCICE, @AG_CODEAGENT, @JT_DATEJOURNEETRAVAIL, @EX_DATEDEBUT, @EX_DATEFIN, @EX_DESCEXERCICE, @EX_DATEDEBUTBILAN, @EX_DATEFINBILAN, @EX_ETATEXERCICE, @EX_DOUBLEEXERCICE, @EX_DATESAISIE)",
                        "@AN_CODEANTENNE", vlAntenne, "@EX_EXERCICE", vlCode, "@AG_CODEAGENT", clsExercice.AG_CODEAGENT, "@JT_DATEJOURNEETRAVAIL", clsExercice.JT_DATEJOURNEETRAVAIL,
                        "@EX_DATEDEBUT", clsExercice.EX_DATEDEBUT, "@EX_DATEFIN", clsExercice.EX_DATEFIN, "@EX_DESCEXERCICE", clsExercice.EX_DESCEXERCICE, "@EX_DATEDEBUTBILAN", clsExercice.EX_DATEDEBUTBILAN,
                        "@EX_DATEFINBILAN", clsExercice.EX_DATEFINBILAN, "@EX_ETATEXERCICE", clsExercice.EX_ETATEXERCICE, "@EX_DOUBLEEXERCICE", clsExercice.EX_DOUBLEEXERCICE, "@EX_DATESAISIE", clsExercice.EX_DATESAISIE);
                    break;
                case "1":
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE EXERCICE SET AG_CODEAGENT = @AG_CODEAGENT, JT_DATEJOURNEETRAVAIL = @JT_DATEJOURNEETRAVAIL, EX_DATEDEBUT = @EX_DATEDEBUT, EX_DATEFIN = @EX_DATEFIN, EX_DESCEXERCICE = @EX_DESCEXERCICE, EX_DATEDEBUTBILAN = @EX_DATEDEBUTBILAN, EX_DATEFINBILAN = @EX_DATEFINBILAN, EX_ETATEXERCICE = @EX_ETATEXERCICE, EX_DOUBLEEXERCICE = @EX_DOUBLEEXERCICE, EX_DATESAISIE = @EX_DATESAISIE WHERE AN_CODEANTENNE = @AN_CODEANTENNE AND EX_EXERCICE = @EX_EXERCICE",
                        "@AN_CODEANTENNE", vlAntenne, "@EX_EXERCICE", vlCode, "@AG_CODEAGENT", clsExercice.AG_CODEAGENT, "@JT_DATEJOURNEETRAVAIL", clsExercice.JT_DATEJOURNEETRAVAIL,
                        "@EX_DATEDEBUT", clsExercice.EX_DATEDEBUT, "@EX_DATEFIN", clsExercice.EX_DATEFIN, "@EX_DESCEXERCICE", clsExercice.EX_DESCEXERCICE, "@EX_DATEDEBUTBILAN", clsExercice.EX_DATEDEBUTBILAN,
                        "@EX_DATEFINBILAN", clsExercice.EX_DATEFINBILAN, "@EX_ETATEXERCICE", clsExercice.EX_ETATEXERCICE, "@EX_DOUBLEEXERCICE", clsExercice.EX_DOUBLEEXERCICE, "@EX_DATESAISIE", clsExercice.EX_DATESAISIE);
                    break;
                case "2":
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM EXERCICE WHERE AN_CODEANTENNE = @AN_CODEANTENNE AND EX_EXERCICE = @EX_EXERCICE", "@AN_CODEANTENNE", vlAntenne, "@EX_EXERCICE", vlCode);
                    break;
            }
            // The message shows the key actually used, so for update and delete it reports the
            // OE_PARAM values rather than the object's.
            if (vlNombre == 0) throw new Exception("Cet exercice n'existe pas !!! " + vlAntenne + " " + vlCode);
            // For "1" and "2", this is OE_PARAM [1], which may differ from
            // clsExercice.EX_EXERCICE.
            return vlCode;
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] EX_EXERCICE
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Ordered by antenna and then by start date, so each antenna's exercises come in
            // chronological order. AG_CODEAGENT is stored but not returned.
            return clsDonnee.pvgChargerDansDataSet("SELECT AN_CODEANTENNE, EX_EXERCICE, JT_DATEJOURNEETRAVAIL, EX_DATEDEBUT, EX_DATEFIN, EX_DESCEXERCICE, EX_DATEDEBUTBILAN, EX_DATEFINBILAN, EX_ETATEXERCICE, EX_DOUBLEEXERCICE, EX_DATESAISIE FROM EXERCICE WHERE (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) AND (@EX_EXERCICE = '' OR EX_EXERCICE = @EX_EXERCICE) ORDER BY AN_CODEANTENNE, EX_DATEDEBUT",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@EX_EXERCICE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] EX_EXERCICE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // With an empty antenna, the combo mixes every antenna's exercises, sorted by start
            // date alone.
            return clsDonnee.pvgChargerDansDataSet("SELECT EX_EXERCICE, EX_DATEDEBUT FROM EXERCICE WHERE (@AN_CODEANTENNE = '' OR AN_CODEANTENNE = @AN_CODEANTENNE) AND (@EX_EXERCICE = '' OR EX_EXERCICE = @EX_EXERCICE) ORDER BY EX_DATEDEBUT",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@EX_EXERCICE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1));
        }
    }
}
