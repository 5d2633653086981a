// Stand-in for MyLibrary: the SQL string extensions that splice a caller's fragments into a
// repository's SQL, and DataBaseExt, which runs a query on the SQL Server stand-in.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Stubs;

namespace MyLibrary
{
    public static class SqlExtensions
    {
        /// <summary>
        /// pSELECT, when given, replaces the *; pWHERE follows WHERE 1 = 1; pORDER, when given,
        /// replaces the ORDER BY list.
        /// </summary>
        public static string SelectExtension(this string pSQL, string pSELECT, string pWHERE, string pORDER)
        {
            string ls_SQL = pSQL;
            if (!string.IsNullOrEmpty(pSELECT))
            {
                ls_SQL = new Regex(@"\*").Replace(ls_SQL, x => pSELECT, 1);
            }
            if (!string.IsNullOrEmpty(pORDER))
            {
                ls_SQL = new Regex(@"\bORDER BY\b.*").Replace(ls_SQL, x => "ORDER BY " + pORDER, 1);
            }
            return ls_SQL.AddWhere(pWHERE);
        }

        public static string DeleteSqlExtension(this string pSQL, string pWHERE)
        {
            return pSQL.AddWhere(pWHERE);
        }

        /// <summary>
        /// pSET, when given, is added at the head of the SET list; pWHERE follows WHERE 1 = 1.
        /// </summary>
        public static string UpdateSqlExtension(this string pSQL, string pSET, string pWHERE)
        {
            string ls_SQL = string.IsNullOrEmpty(pSET) ? pSQL : new Regex(@"\bSET\b").Replace(pSQL, x => "SET " + pSET + ",", 1);
            return ls_SQL.AddWhere(pWHERE);
        }

        private static string AddWhere(this string pSQL, string pWHERE)
        {
            return string.IsNullOrEmpty(pWHERE)
                ? pSQL
                : new Regex(@"\bWHERE 1 = 1\b").Replace(pSQL, x => x.Value + Environment.NewLine + pWHERE + Environment.NewLine, 1);
        }
    }

    public static class DataBaseExt
    {
        /// <summary>
        /// The connection that SelectQueryData uses when it is given none; the caller sets it once.
        /// </summary>
        public static string ConnectionString { get; set; }

        public static DataTable SelectQueryData(string pSQL, SqlParameter[] pParameters)
        {
            return SelectQueryData(pSQL, pParameters, ConnectionString);
        }

        public static DataTable SelectQueryData(string pSQL, SqlParameter[] pParameters, string pConnectionString)
        {
            return SqlServerStandIn.Execute(pConnectionString, pSQL,
                                            pParameters.ToDictionary(x => x.ParameterName, x => x.Value), x =>
            {
                DataTable lo_Table = new DataTable();
                lo_Table.Load(x.ExecuteReader());
                return lo_Table;
            });
        }
    }
}
