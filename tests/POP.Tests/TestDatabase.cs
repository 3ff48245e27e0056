using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using SqlServerStandIn;

namespace POP.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in once for the test run and gives each test a new database
    /// holding the store's tables and the add-on's schema, created as an installer would.
    /// </summary>
    public static class TestDatabase
    {
        private static readonly Lazy<TdsServer> server = new Lazy<TdsServer>(() =>
        {
            var s = new TdsServer(Path.Combine(Path.GetTempPath(), "pop-tests-" + Guid.NewGuid().ToString("N")));
            s.Start();
            return s;
        });

        /// <summary>
        /// The connection string of a new database with both schema scripts run.
        /// </summary>
        public static string Create()
        {
            string connectionString = "Server=127.0.0.1," + server.Value.Port + ";Database=T" + Guid.NewGuid().ToString("N")
                + ";User Id=sa;Password=x;Encrypt=false";
            using (var cn = new SqlConnection(connectionString))
            {
                cn.Open();
                foreach (string script in new[] { "StoreDatabase.sql", "POP.sql" })
                    foreach (string batch in Regex.Split(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", script)), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        if (batch.Trim().Length > 0)
                            new SqlCommand(batch, cn).ExecuteNonQuery();
            }
            return connectionString;
        }

        /// <summary>
        /// Runs work on an open connection in a transaction, committed afterwards unless commit is false.
        /// </summary>
        public static void InTransaction(string connectionString, Action<SqlConnection, SqlTransaction> work, bool commit = true)
        {
            using (var cn = new SqlConnection(connectionString))
            {
                cn.Open();
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    work(cn, tr);
                    if (commit) tr.Commit(); else tr.Rollback();
                }
            }
        }

        public static int Execute(string connectionString, string sql, params SqlParameter[] parameters)
        {
            using (var cn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(sql, cn))
            {
                cmd.Parameters.AddRange(parameters);
                cn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string connectionString, string sql, params SqlParameter[] parameters)
        {
            using (var cn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(sql, cn))
            {
                cmd.Parameters.AddRange(parameters);
                cn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs an INSERT and returns the ID the database gave the new row.
        /// </summary>
        public static int Insert(string connectionString, string sql, params SqlParameter[] parameters)
        {
            return Convert.ToInt32(Scalar(connectionString, sql + "; SELECT SCOPE_IDENTITY()", parameters));
        }

        public static DataTable Table(string connectionString, string sql, params SqlParameter[] parameters)
        {
            var table = new DataTable();
            using (var adapter = new SqlDataAdapter(sql, connectionString))
            {
                adapter.SelectCommand.Parameters.AddRange(parameters);
                adapter.Fill(table);
            }
            return table;
        }
    }
}
