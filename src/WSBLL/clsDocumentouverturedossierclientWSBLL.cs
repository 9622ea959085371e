/*
 * Records which reference documents have been handed in for a client file, one
 * DOCUMENTOUVERTUREDOSSIERCLIENT row per pair of file code and document code. pvgMiseajour writes
 * or removes those rows and returns the file code the caller gave, never a generated one.
 * pvgChargerDansDataSet lists every reference document from PARDOCUMENTOUVERTUREDOSSIER and marks
 * whether it is present for one file.
 */
using System;
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsDocumentouverturedossierclientWSBLL
    {
        /// <summary>
        /// A document handed in for a client file (key DP_CODEDOCUMMENTPRINCIPAL + OP_CODEDOCUMENT).
        /// TYPEOPERATION "0" inserts, "1" updates, "2" deletes that document, or every document of the file
        /// when OP_CODEDOCUMENT is empty; returns the file's code.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsDocumentouverturedossierclient clsDocumentouverturedossierclient, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlCode = clsDocumentouverturedossierclient.DP_CODEDOCUMMENTPRINCIPAL;
            // A null document code becomes the empty string here, which the delete below reads as
            // every document of the file; insert and update still bind the raw OP_CODEDOCUMENT.
            string vlDocument = clsDocumentouverturedossierclient.OP_CODEDOCUMENT ?? "";
            int vlNombre = 0;
            switch (clsDocumentouverturedossierclient.TYPEOPERATION)
            {
                case "0":
                    // No code is generated: both parts of the key come from the caller.
                    vlNombre = clsDonnee.pvgExecuterRequete("INSERT INTO DOCUMENTOUVERTUREDOSSIERCLIENT (DP_CODEDOCUMMENTPRINCIPAL, OP_CODEDOCUMENT, AG_CODEAGENT, DO_DATESAISIE, DO_URLDOCUMENT) VALUES (@DP_CODEDOCUMMENTPRINCIPAL, @OP_CODEDOCUMENT, @AG_CODEAGENT, @DO_DATESAISIE, @DO_URLDOCUMENT)",
                        "@DP_CODEDOCUMMENTPRINCIPAL", vlCode, "@OP_CODEDOCUMENT", clsDocumentouverturedossierclient.OP_CODEDOCUMENT, "@AG_CODEAGENT", clsDocumentouverturedossierclient.AG_CODEAGENT,
                        "@DO_DATESAISIE", clsDocumentouverturedossierclient.DO_DATESAISIE, "@DO_URLDOCUMENT", clsDocumentouverturedossierclient.DO_URLDOCUMENT);
                    break;
                case "1":
                    // The WHERE compares OP_CODEDOCUMENT with =, so a null document code matches
                    // no row, leaves vlNombre at 0 and throws below.
                    vlNombre = clsDonnee.pvgExecuterRequete("UPDATE DOCUMENTOUVERTUREDOSSIERCLIENT SET AG_CODEAGENT = @AG_CODEAGENT, DO_DATESAISIE = @DO_DATESAISIE, DO_URLDOCUMENT = @DO_URLDOCUMENT WHERE DP_CODEDOCUMMENTPRINCIPAL = @DP_CODEDOCUMMENTPRINCIPAL AND OP_CODEDOCUMENT = @OP_CODEDOCUMENT",
                        "@DP_CODEDOCUMMENTPRINCIPAL", vlCode, "@OP_CODEDOCUMENT", clsDocumentouverturedossierclient.OP_CODEDOCUMENT, "@AG_CODEAGENT", clsDocumentouverturedossierclient.AG_CODEAGENT,
                        "@DO_DATESAISIE", clsDocumentouverturedossierclient.DO_DATESAISIE, "@DO_URLDOCUMENT", clsDocumentouverturedossierclient.DO_URLDOCUMENT);
                    break;
                case "2":
                    // With vlDocument "" the second condition holds for every row, so all of the
                    // file's documents go; a file "7" with three documents returns 3. A file with
                    // no documents throws below, even in that case.
                    vlNombre = clsDonnee.pvgExecuterRequete("DELETE FROM DOCUMENTOUVERTUREDOSSIERCLIENT WHERE DP_CODEDOCUMMENTPRINCIPAL = @DP_CODEDOCUMMENTPRINCIPAL AND (@OP_CODEDOCUMENT = '' OR OP_CODEDOCUMENT = @OP_CODEDOCUMENT)",
                        "@DP_CODEDOCUMMENTPRINCIPAL", vlCode, "@OP_CODEDOCUMENT", vlDocument);
                    break;
            }
            if (vlNombre == 0) throw new Exception("Ce document du dossier client n'existe pas !!! " + vlCode + " " + vlDocument);
            return vlCode;
        }

        // OE_PARAM: [0] DP_CODEDOCUMMENTPRINCIPAL (parent client file): every reference document, COCHER '1' when handed in for that file
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The LEFT JOIN starts from the reference table. A document with no row for this file
            // gets COCHER '0', an empty agent and URL, and a null DO_DATESAISIE. The file code is
            // echoed as a constant column on every row.
            return clsDonnee.pvgChargerDansDataSet("SELECT @DP_CODEDOCUMMENTPRINCIPAL AS DP_CODEDOCUMMENTPRINCIPAL, P.OP_CODEDOCUMENT, P.OP_LIBELLEDOCUMENT, P.OP_NOMBRECOPIE, " +
                "CASE WHEN D.OP_CODEDOCUMENT IS NULL THEN '0' ELSE '1' END AS COCHER, IFNULL(D.AG_CODEAGENT, '') AS AG_CODEAGENT, D.DO_DATESAISIE, IFNULL(D.DO_URLDOCUMENT, '') AS DO_URLDOCUMENT " +
                "FROM PARDOCUMENTOUVERTUREDOSSIER P LEFT JOIN DOCUMENTOUVERTUREDOSSIERCLIENT D ON D.OP_CODEDOCUMENT = P.OP_CODEDOCUMENT AND D.DP_CODEDOCUMMENTPRINCIPAL = @DP_CODEDOCUMMENTPRINCIPAL " +
                "ORDER BY P.OP_CODEDOCUMENT",
                "@DP_CODEDOCUMMENTPRINCIPAL", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
