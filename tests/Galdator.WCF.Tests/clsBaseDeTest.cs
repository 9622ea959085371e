/*
 * Gives each test class a fresh SQLite database built from the schema script and a new
 * GaldatorServices, plus helpers that build requests and assert a TRUE result. xUnit runs the
 * constructor before every test, so each test rebuilds Galdator.test.db and sees no rows from
 * earlier tests. Parallel runs are disabled because all tests use that one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galdator.BOJ;
using Galdator.DTO.Common;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdator.WCF.Tests
{
    /// <summary>
    /// Every test starts on a fresh database built from src/App_Data/Galdator.sql (copied beside the
    /// tests as Galdator.sql) and calls the service as WCF creates it.
    /// </summary>
    public abstract class clsBaseDeTest
    {
        protected readonly GaldatorServices Service;

        protected clsBaseDeTest()
        {
            string vlDossier = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain.CurrentDomain.SetData("DataDirectory", vlDossier);
            string vlBase = Path.Combine(vlDossier, "Galdator.test.db");
            // Deleting first means the database holds only what the script creates.
            if (File.Exists(vlBase)) File.Delete(vlBase);
            using (SqliteConnection vlConnexion = new SqliteConnection("Data Source=" + vlBase))
            {
                vlConnexion.Open();
                using (SqliteCommand vlCommande = new SqliteCommand(File.ReadAllText(Path.Combine(vlDossier, "Galdator.sql")), vlConnexion))
                {
                    vlCommande.ExecuteNonQuery();
                }
            }
            Service = new GaldatorServices();
        }

        protected static clsObjetEnvoi Operation(string vppTypeOperation)
        {
            return new clsObjetEnvoi { TYPEOPERATION = vppTypeOperation };
        }

        /// <summary>A list request of one item carrying these OE_PARAM values.</summary>
        protected static List<clsObjetEnvoiListe> Parametres(params string[] vppParametres)
        {
            // The inner operation's TYPEOPERATION is always "0"; only OE_PARAM varies.
            return new List<clsObjetEnvoiListe> { new clsObjetEnvoiListe { clsObjetEnvoi = Operation("0"), OE_PARAM = vppParametres } };
        }

        protected static void Succes(clsResultat vppResultat)
        {
            // On failure the message shows the service's code and text, such as "GNE0280 Code de
            // validation invalide !!!".
            Assert.True(vppResultat.SL_RESULTAT == "TRUE", vppResultat.SL_CODEMESSAGE + " " + vppResultat.SL_MESSAGE);
        }
    }
}
