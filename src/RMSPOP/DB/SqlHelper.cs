/*
 * Thin wrappers over SqlCommand that share one path. Every public overload reduces to a private
 * worker taking a connection and an optional transaction. The worker builds the command with
 * CreateCommand, runs it, and clears its parameters in a finally block, even when the call throws.
 * Overloads taking a transaction run on transaction.Connection.
 */
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// Runs one command on the connection, transaction or connection string it is given. A
    /// connection or transaction handed in is never opened or closed here; a connection string
    /// gets its own connection, closed when the call ends (for a reader: when the reader closes).
    /// The parameters are detached from the command afterwards, so a caller may use them again.
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// cn must already be open. The command runs outside any transaction, so SqlClient refuses
        /// it while cn has a pending local transaction; use the transaction overload then.
        /// </summary>
        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return ExecuteNonQuery(connection, null, commandType, commandText, commandParameters);
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return ExecuteNonQuery(transaction.Connection, transaction, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // A NULL in that column comes back as DBNull.Value rather than null, so callers must
            // test for both.
            return ExecuteScalar(connection, null, commandType, commandText, commandParameters);
        }

        public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return ExecuteScalar(transaction.Connection, transaction, commandType, commandText, commandParameters);
        }

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // The value is read before the using block disposes the connection, so returning
                // from inside the block still yields it.
                return ExecuteScalar(connection, null, commandType, commandText, commandParameters);
            }
        }

        public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // With CommandBehavior.Default, closing the reader leaves cn open, and the caller
            // keeps it.
            return ExecuteReader(connection, null, commandType, commandText, CommandBehavior.Default, commandParameters);
        }

        public static SqlDataReader ExecuteReader(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return ExecuteReader(transaction.Connection, transaction, commandType, commandText, CommandBehavior.Default, commandParameters);
        }

        /// <summary>
        /// The reader owns its connection: closing the reader closes it.
        /// </summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // The connection is not in a using block because it must outlive this method and is
            // closed through the reader. Only a failed Open or execute closes it here, before the
            // exception is rethrown.
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                return ExecuteReader(connection, null, commandType, commandText, CommandBehavior.CloseConnection, commandParameters);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            DataSet ds = new DataSet();
            // With no table names given, the result sets keep the adapter's names Table, Table1
            // and so on.
            FillDataset(connection, commandType, commandText, ds, new string[0], commandParameters);
            return ds;
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return ExecuteDataset(connection, commandType, commandText, commandParameters);
            }
        }

        /// <summary>
        /// Result set i of the command fills the table tableNames[i] of dataSet.
        /// </summary>
        public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
        {
            // No transaction can be passed, so this cannot run on a connection with a pending
            // local transaction. Fill opens a closed connection for the call and closes it again,
            // and it leaves an open one open.
            using (SqlCommand cmd = CreateCommand(connection, null, commandType, commandText, commandParameters))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                // The adapter names the result sets Table, Table1, Table2, ...
                for (int i = 0; i < tableNames.Length; i++)
                    adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
                // Example: tableNames {"Orders", "Lines"} maps Table to Orders and Table1 to
                // Lines, and a third result set keeps the name Table2. Rows go into a table of
                // that name already in dataSet, or into a new one.
                try { adapter.Fill(dataSet); }
                finally { cmd.Parameters.Clear(); }
            }
        }

        private static int ExecuteNonQuery(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            using (SqlCommand cmd = CreateCommand(connection, transaction, commandType, commandText, commandParameters))
            {
                // Returns the number of rows affected; with SET NOCOUNT ON, or for statements
                // other than INSERT, UPDATE and DELETE, it is -1.
                try { return cmd.ExecuteNonQuery(); }
                finally { cmd.Parameters.Clear(); }
            }
        }

        private static object ExecuteScalar(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            using (SqlCommand cmd = CreateCommand(connection, transaction, commandType, commandText, commandParameters))
            {
                // Clearing frees the SqlParameter objects: a parameter that still belongs to one
                // command's collection cannot be added to another, and reusing it would throw.
                try { return cmd.ExecuteScalar(); }
                finally { cmd.Parameters.Clear(); }
            }
        }

        private static SqlDataReader ExecuteReader(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, CommandBehavior behavior, SqlParameter[] commandParameters)
        {
            SqlCommand cmd = CreateCommand(connection, transaction, commandType, commandText, commandParameters);
            // The command is not disposed because the returned reader still runs on it. The
            // parameters are cleared as soon as the reader is returned.
            try { return cmd.ExecuteReader(behavior); }
            finally { cmd.Parameters.Clear(); }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            // transaction may be null; when it is given, it must belong to connection, or
            // SqlClient throws on execute.
            SqlCommand cmd = new SqlCommand(commandText, connection, transaction);
            cmd.CommandType = commandType;
            // A caller passing null for the params array gets a command with no parameters.
            if (commandParameters != null)
                cmd.Parameters.AddRange(commandParameters);
            return cmd;
        }
    }
}
