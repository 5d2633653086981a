// Stand-in for SQL Server: runs the project's T-SQL on SQLite through Microsoft.Data.Sqlite,
// rewriting only the forms that SQLite lacks. The connection text is SQLite's (Data Source=FILE).
// Microsoft.Data.Sqlite does not join TransactionScope: each command commits on its own, so a scope
// left uncompleted rolls nothing back here.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Stubs
{
    internal static class SqlServerStandIn
    {
        /// <summary>
        /// Opens a connection, runs pTSQL with the parameters given and hands the command to pRun.
        /// </summary>
        public static TResult Execute<TResult>(string pConnectionString, string pTSQL,
                                               IEnumerable<KeyValuePair<string, object>> pParameters,
                                               Func<SqliteCommand, TResult> pRun)
        {
            using (SqliteConnection lo_Connection = new SqliteConnection(pConnectionString))
            using (SqliteCommand lo_Command = lo_Connection.CreateCommand())
            {
                lo_Connection.Open();
                lo_Command.CommandText = ToSqlite(pTSQL);
                foreach (KeyValuePair<string, object> lo_Parameter in pParameters)
                {
                    lo_Command.Parameters.AddWithValue(lo_Parameter.Key, lo_Parameter.Value ?? DBNull.Value);
                }
                return pRun(lo_Command);
            }
        }

        private static string ToSqlite(string pTSQL)
        {
            string ls_SQL = Regex.Replace(pTSQL, @"\bSELECT\s+TOP\s+100\s+PERCENT\b", "SELECT", RegexOptions.IgnoreCase);
            ls_SQL = Regex.Replace(ls_SQL, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            // DELETE A FROM T A  ->  DELETE FROM T AS A
            ls_SQL = Regex.Replace(ls_SQL, @"\bDELETE\s+(\w+)\s+FROM\s+(\w+)\s+\1\b", "DELETE FROM $2 AS $1", RegexOptions.IgnoreCase);
            // UPDATE A SET ... FROM T A WHERE  ->  UPDATE T AS A SET ... WHERE
            return Regex.Replace(ls_SQL, @"\bUPDATE\s+(\w+)\s+SET\b(.*?)\bFROM\s+(\w+)\s+\1\s+WHERE\b", "UPDATE $3 AS $1 SET$2WHERE",
                                 RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
