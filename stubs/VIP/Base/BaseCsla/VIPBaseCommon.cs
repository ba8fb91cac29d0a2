// Stand-in for the ERP framework (VIP.Base.BaseCsla): VIPBaseCommon, the framework's SQL helpers, written from their
// callers.
namespace VIP.Base.BaseCsla
{
    public static class VIPBaseCommon
    {
        /// <summary>
        /// Makes a value safe to put inside a quoted SQL literal: single quotes are doubled; with
        /// <paramref name="forLikeSearch"/> the LIKE wildcards % _ [ are escaped as well.
        /// </summary>
        public static string GetSafeSQLSearchCode(string code, bool forLikeSearch)
        {
            if (code == null) return null;
            var safe = code.Replace("'", "''");
            if (forLikeSearch)
                safe = safe.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
            return safe;
        }

        /// <summary>A SQL command on the connection; a timeout below zero keeps the default.</summary>
        public static System.Data.SqlClient.SqlCommand CreateSqlCommand(System.Data.SqlClient.SqlConnection connection, int timeout)
        {
            var cmd = connection.CreateCommand();
            if (timeout >= 0) cmd.CommandTimeout = timeout;
            return cmd;
        }

        /// <summary>A scalar query result as T: null or DBNull give default(T).</summary>
        public static T GetScalarRes<T>(object result)
        {
            if (result == null || result is System.DBNull) return default(T);
            return (T)VIPStore.ConvertTo(result, typeof(T));
        }
    }
}
