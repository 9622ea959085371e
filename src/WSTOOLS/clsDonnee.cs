using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace Galdator.WSTOOLS
{
    /// <summary>
    /// Data access shared by every WSBLL class: one connection and one transaction, opened by
    /// pvgDemarrerTransaction and ended by pvgTerminerTransaction. SQLite (Mono.Data.Sqlite)
    /// stands in for SQL Server; the connection string "Galdator" comes from the configuration.
    /// </summary>
    public class clsDonnee
    {
        private SqliteConnection vapConnexion;
        private SqliteTransaction vapTransaction;

        public string vogCleCryptage { get; set; }
        public string vogUtilisateur { get; set; }

        public void pvgDemarrerTransaction()
        {
            vapConnexion = new SqliteConnection(ConfigurationManager.ConnectionStrings["Galdator"].ConnectionString);
            vapConnexion.Open();
            vapTransaction = vapConnexion.BeginTransaction();
        }

        /// <summary>true rolls the transaction back, false commits it; the connection is closed either way.</summary>
        public void pvgTerminerTransaction(bool vppAnnuler)
        {
            if (vapConnexion == null) return;
            try
            {
                if (vapTransaction == null) return;
                if (vppAnnuler) vapTransaction.Rollback();
                else vapTransaction.Commit();
            }
            finally
            {
                vapConnexion.Close();
                vapConnexion = null;
                vapTransaction = null;
            }
        }

        /// <summary>
        /// Runs a query in the transaction and returns its rows as the first table of a DataSet.
        /// vppParametres holds pairs: parameter name ("@X"), then its value (null is stored as NULL).
        /// </summary>
        public DataSet pvgChargerDansDataSet(string vppRequete, params object[] vppParametres)
        {
            DataSet vlDataSet = new DataSet();
            using (SqliteCommand vlCommande = pvpCommande(vppRequete, vppParametres))
            using (SqliteDataAdapter vlAdapteur = new SqliteDataAdapter(vlCommande))
            {
                vlAdapteur.Fill(vlDataSet);
            }
            if (vlDataSet.Tables.Count == 0) vlDataSet.Tables.Add();
            return vlDataSet;
        }

        /// <summary>Runs an INSERT, UPDATE or DELETE in the transaction and returns the number of rows it touched.</summary>
        public int pvgExecuterRequete(string vppRequete, params object[] vppParametres)
        {
            using (SqliteCommand vlCommande = pvpCommande(vppRequete, vppParametres))
            {
                return vlCommande.ExecuteNonQuery();
            }
        }

        /// <summary>Returns the first column of the first row as text, "" when there is no row or it is NULL.</summary>
        public string pvgValeurScalaire(string vppRequete, params object[] vppParametres)
        {
            using (SqliteCommand vlCommande = pvpCommande(vppRequete, vppParametres))
            {
                object vlValeur = vlCommande.ExecuteScalar();
                return vlValeur == null || vlValeur == DBNull.Value ? "" : Convert.ToString(vlValeur);
            }
        }

        /// <summary>Next numeric code of a column: the largest stored value plus one, "1" on an empty table.</summary>
        public string pvgCodeSuivant(string vppTable, string vppColonne)
        {
            return pvgValeurScalaire("SELECT IFNULL(MAX(CAST(" + vppColonne + " AS INTEGER)), 0) + 1 FROM " + vppTable);
        }

        /// <summary>Value at a position of OE_PARAM, "" when the array is missing or too short.</summary>
        public string pvgParametre(string[] vppParametres, int vppIndex)
        {
            return vppParametres != null && vppIndex < vppParametres.Length && vppParametres[vppIndex] != null ? vppParametres[vppIndex] : "";
        }

        private SqliteCommand pvpCommande(string vppRequete, object[] vppParametres)
        {
            SqliteCommand vlCommande = new SqliteCommand(vppRequete, vapConnexion, vapTransaction);
            for (int i = 0; i + 1 < vppParametres.Length; i += 2)
                vlCommande.Parameters.Add(new SqliteParameter((string)vppParametres[i], vppParametres[i + 1] ?? DBNull.Value));
            return vlCommande;
        }
    }
}
