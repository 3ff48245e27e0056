using System;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.RMSPOP.DB
{
    public static class DataAccess
    {
        /// <summary>
        /// Whether the database of connectionString has a table or view of that name.
        /// </summary>
        public static bool TableExists(string connectionString, string table)
        {
            object count = SqlHelper.ExecuteScalar(connectionString, CommandType.Text,
                "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @Table",
                new SqlParameter("@Table", table));
            return Convert.ToInt32(count) > 0;
        }
    }
}
