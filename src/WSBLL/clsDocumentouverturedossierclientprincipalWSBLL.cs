/*
 * Keeps the client file in DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL, which links a branch, an
 * actor, a lot and an agent, and lists files with their lot and location details. pvgMiseajour
 * writes one file chosen by TYPEOPERATION and, on delete, also removes that file's rows in
 * DOCUMENTOUVERTUREDOSSIERCLIENT. pvgChargerDansDataSetDossierClients walks from the file to its
 * lot, ILOT, site, locality and lot type, and to its actor. It filters on optional codes and a
 * required date range.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsDocumentouverturedossierclientprincipalWSBLL
    {
        /// <summary>
        /// TYPEOPERATION "0" inserts (the code is generated when empty), "1" updates, "2" deletes the client
        /// file and the documents handed in for it; returns the code.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsDocumentouverturedossierclientprincipal clsDocumentouverturedossierclientprincipal, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsDocumentouverturedossierclientprincipal.DP_CODEDOCUMMENTPRINCIPAL;
            int vlNombre = 0;
            switch (clsDocumentouverturedossierclientprincipal.TYPEOPERATION)
            {
                case "0":
                    // Only an empty code is replaced. The returned code is the key under which the
                    // file's DOCUMENTOUVERTUREDOSSIERCLIENT rows are stored.
                    if (string.IsNullOrEmpty(vlCode)) vlCode = clsDonnee.pvgCodeSuivant("DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL", "DP_CODEDOCUMMENTPRINCIPAL");
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL (DP_CODEDOCUMMENTPRINCIPAL, AN_CODEANTENNE, AC_CODEACTEUR, LT_CODELOT, AG_CODEAGENT, DP_DATESAISIE) VALUES (@DP_CODEDOCUMMENTPRINCIPAL, @AN_CODEANTENNE, @AC_CODEACTEUR, @LT_CODELOT, @AG_CODEAGENT, @DP_DATESAISIE)",
                        "@DP_CODEDOCUMMENTPRINCIPAL", vlCode, "@AN_CODEANTENNE", clsDocumentouverturedossierclientprincipal.AN_CODEANTENNE, "@AC_CODEACTEUR", clsDocumentouverturedossierclientprincipal.AC_CODEACTEUR,
                        "@LT_CODELOT", clsDocumentouverturedossierclientprincipal.LT_CODELOT, "@AG_CODEAGENT", clsDocumentouverturedossierclientprincipal.AG_CODEAGENT, "@DP_DATESAISIE", clsDocumentouverturedossierclientprincipal.DP_DATESAISIE);
                    break;
                case "1":
                    // Every non-key column is rewritten, so an LT_CODELOT or AC_CODEACTEUR left
                    // empty on the object replaces the stored link.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL SET AN_CODEANTENNE = @AN_CODEANTENNE, AC_CODEACTEUR = @AC_CODEACTEUR, LT_CODELOT = @LT_CODELOT, AG_CODEAGENT = @AG_CODEAGENT, DP_DATESAISIE = @DP_DATESAISIE WHERE DP_CODEDOCUMMENTPRINCIPAL = @DP_CODEDOCUMMENTPRINCIPAL",
                        "@DP_CODEDOCUMMENTPRINCIPAL", vlCode, "@AN_CODEANTENNE", clsDocumentouverturedossierclientprincipal.AN_CODEANTENNE, "@AC_CODEACTEUR", clsDocumentouverturedossierclientprincipal.AC_CODEACTEUR,
                        "@LT_CODELOT", clsDocumentouverturedossierclientprincipal.LT_CODELOT, "@AG_CODEAGENT", clsDocumentouverturedossierclientprincipal.AG_CODEAGENT, "@DP_DATESAISIE", clsDocumentouverturedossierclientprincipal.DP_DATESAISIE);
                    break;
                case "2":
                    // The parent row goes first and its count drives the document delete, so an
                    // unknown code removes nothing and throws.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL WHERE DP_CODEDOCUMMENTPRINCIPAL = @DP_CODEDOCUMMENTPRINCIPAL", "@DP_CODEDOCUMMENTPRINCIPAL", vlCode);
                    // The documents belong to the file: left behind, they would show as handed in for a later
                    // file given the same code.
                    if (vlNombre > 0) clsDonnee.pvgExecuterRequete("DELETE FROM DOCUMENTOUVERTUREDOSSIERCLIENT WHERE DP_CODEDOCUMMENTPRINCIPAL = @DP_CODEDOCUMMENTPRINCIPAL", "@DP_CODEDOCUMMENTPRINCIPAL", vlCode);
                    break;
            }
            // Reached when the switch matched no case or the write touched no row.
            if (vlNombre == 0) throw new Exception("Ce dossier client n'existe pas !!! " + vlCode);
            return vlCode;
        }

        // OE_PARAM: [0] DP_CODEDOCUMMENTPRINCIPAL (own code)
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted numerically first, so codes "2" and "10" come in that order instead of text
            // order; codes whose cast gives the same integer are then ordered as text.
            return clsDonnee.pvgChargerDansDataSet("SELECT DP_CODEDOCUMMENTPRINCIPAL, AN_CODEANTENNE, AC_CODEACTEUR, LT_CODELOT, AG_CODEAGENT, DP_DATESAISIE FROM DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL WHERE (@DP_CODEDOCUMMENTPRINCIPAL = '' OR DP_CODEDOCUMMENTPRINCIPAL = @DP_CODEDOCUMMENTPRINCIPAL) ORDER BY CAST(DP_CODEDOCUMMENTPRINCIPAL AS INTEGER), DP_CODEDOCUMMENTPRINCIPAL",
                "@DP_CODEDOCUMMENTPRINCIPAL", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }

        // OE_PARAM: [0] AN_CODEANTENNE, [1] AC_CODEACTEUR, [2] LT_NUMEROLOT, [3] SI_CODESITE, [4] TL_CODETYPELOT, [5] IL_CODEILOT, [6] DATEDEBUT, [7] DATEFIN ("dd/MM/yyyy", on DP_DATESAISIE), [8] AG_CODEAGENT and [9] TYPEOPERATION (not filters)
        public DataSet pvgChargerDansDataSetDossierClients(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Every join is LEFT, but a non-empty lot number, site, lot type or ILOT filter
            // compares a column that is null for files without a lot, so those files drop out;
            // empty filters keep them. The date range always applies. Parameters 6 and 7 go
            // through DateTime.Parse, which throws before the query on a value it cannot read, and
            // files with no DP_DATESAISIE never match. IFNULL gives '' for missing text columns,
            // while prices and dates stay null.
            return clsDonnee.pvgChargerDansDataSet("SELECT D.DP_CODEDOCUMMENTPRINCIPAL, IFNULL(D.AN_CODEANTENNE, '') AS AN_CODEANTENNE, IFNULL(S.LO_CODELOCALITE, '') AS LO_CODELOCALITE, IFNULL(LO.LO_LIBELLELOCALITE, '') AS LO_LIBELLELOCALITE, " +
                "IFNULL(I.SI_CODESITE, '') AS SI_CODESITE, IFNULL(S.SI_LIBELLESITE, '') AS SI_LIBELLESITE, IFNULL(D.LT_CODELOT, '') AS LT_CODELOT, IFNULL(L.TL_CODETYPELOT, '') AS TL_CODETYPELOT, IFNULL(T.TL_LIBELLETYPELOT, '') AS TL_LIBELLETYPELOT, " +
                "IFNULL(L.IL_CODEILOT, '') AS IL_CODEILOT, IFNULL(I.IL_NUMEROILOT, '') AS IL_NUMEROILOT, IFNULL(D.AC_CODEACTEUR, '') AS AC_CODEACTEUR, IFNULL(A.AC_NUMEROACTEUR, '') AS AC_NUMEROACTEUR, IFNULL(A.AC_NOMACTEUR, '') AS AC_NOMACTEUR, " +
                "IFNULL(A.AC_CONTACT, '') AS AC_CONTACT, IFNULL(A.AC_EMAIL, '') AS AC_EMAIL, IFNULL(L.LT_NUMEROLOT, '') AS LT_NUMEROLOT, L.LT_PRIXACHATLOT, L.LT_PRIXVENTELOT, IFNULL(L.LT_LONGITUDE, '') AS LT_LONGITUDE, " +
                "IFNULL(L.LT_LATITUDE, '') AS LT_LATITUDE, IFNULL(L.LT_SUPERFICIELOT, '') AS LT_SUPERFICIELOT, L.LT_DATESAISIE, D.DP_DATESAISIE " +
                "FROM DOCUMENTOUVERTUREDOSSIERCLIENTPRINCIPAL D " +
                "LEFT JOIN LOT L ON L.LT_CODELOT = D.LT_CODELOT " +
                "LEFT JOIN ILOT I ON I.IL_CODEILOT = L.IL_CODEILOT " +
                "LEFT JOIN PARSITE S ON S.SI_CODESITE = I.SI_CODESITE " +
                "LEFT JOIN PARLOCALITE LO ON LO.LO_CODELOCALITE = S.LO_CODELOCALITE " +
                "LEFT JOIN PARTYPELOT T ON T.TL_CODETYPELOT = L.TL_CODETYPELOT " +
                "LEFT JOIN ACTEUR A ON A.AC_CODEACTEUR = D.AC_CODEACTEUR " +
                "WHERE (@AN_CODEANTENNE = '' OR D.AN_CODEANTENNE = @AN_CODEANTENNE) AND (@AC_CODEACTEUR = '' OR D.AC_CODEACTEUR = @AC_CODEACTEUR) AND (@LT_NUMEROLOT = '' OR L.LT_NUMEROLOT = @LT_NUMEROLOT) " +
                "AND (@SI_CODESITE = '' OR I.SI_CODESITE = @SI_CODESITE) AND (@TL_CODETYPELOT = '' OR L.TL_CODETYPELOT = @TL_CODETYPELOT) AND (@IL_CODEILOT = '' OR L.IL_CODEILOT = @IL_CODEILOT) " +
                "AND date(D.DP_DATESAISIE) BETWEEN date(@DATEDEBUT) AND date(@DATEFIN) " +
                "ORDER BY D.DP_DATESAISIE, CAST(D.DP_CODEDOCUMMENTPRINCIPAL AS INTEGER), D.DP_CODEDOCUMMENTPRINCIPAL",
                "@AN_CODEANTENNE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0), "@AC_CODEACTEUR", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 1),
                "@LT_NUMEROLOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 2), "@SI_CODESITE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 3),
                "@TL_CODETYPELOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 4), "@IL_CODEILOT", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 5),
                "@DATEDEBUT", DateTime.Parse(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 6)), "@DATEFIN", DateTime.Parse(clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 7)));
        }
    }
}
