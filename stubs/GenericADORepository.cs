// Stand-in for Core.Repository.GenericADORepository<T>, the base of the project's repositories:
// binds every property of T as parameter @Name, runs the repository's own SQL on the SQL Server
// stand-in and reads rows back into T by column name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Stubs;

namespace Core.Repository
{
    public abstract class GenericADORepository<T> : IDisposable where T : class, new()
    {
        private readonly string _ConnectionString;

        /// <summary>
        /// The provider name is taken as given; every connection of the stand-in is SQLite's.
        /// </summary>
        protected GenericADORepository(string pConnectionString, string pProviderName)
        {
            _ConnectionString = pConnectionString;
        }

        protected abstract string SelectSQL();

        protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);

        protected abstract string InsertSQL();

        protected abstract string DeleteSQL(string pWHERE);

        protected abstract string UpdateSQL(string pSET, string pWHERE);

        /// <summary>
        /// Rows are read in full, so entities changed in place keep their changes.
        /// </summary>
        public IQueryable<T> SelectData(T pDataModel)
        {
            return Query(SelectSQL(), pDataModel);
        }

        public IQueryable<T> SelectAnyData(string pSELECT, string pWHERE, string pORDER, T pDataModel)
        {
            return Query(SelectAnySQL(pSELECT, pWHERE, pORDER), pDataModel);
        }

        public int InsertData(IEnumerable<T> pDataModels)
        {
            return pDataModels.Sum(x => Execute(InsertSQL(), x));
        }

        public int UpdateData(IEnumerable<T> pDataModels)
        {
            return pDataModels.Sum(x => Execute(UpdateSQL(string.Empty, string.Empty), x));
        }

        public int DeleteData(IEnumerable<T> pDataModels)
        {
            return pDataModels.Sum(DeleteData);
        }

        public int DeleteData(T pDataModel)
        {
            return Execute(DeleteSQL(string.Empty), pDataModel);
        }

        /// <summary>
        /// Each call opens and closes its own connection, so nothing is held here.
        /// </summary>
        public void Dispose()
        {
        }

        private int Execute(string pSQL, T pDataModel)
        {
            return SqlServerStandIn.Execute(_ConnectionString, pSQL, Parameters(pDataModel), x => x.ExecuteNonQuery());
        }

        private IQueryable<T> Query(string pSQL, T pDataModel)
        {
            return SqlServerStandIn.Execute(_ConnectionString, pSQL, Parameters(pDataModel), x =>
            {
                List<T> lds_Rows = new List<T>();
                using (SqliteDataReader lo_Reader = x.ExecuteReader())
                {
                    while (lo_Reader.Read())
                    {
                        T lo_Row = new T();
                        for (int li_i = 0; li_i < lo_Reader.FieldCount; li_i++)
                        {
                            PropertyInfo lo_Property = typeof(T).GetProperty(lo_Reader.GetName(li_i));
                            if (lo_Property != null && !lo_Reader.IsDBNull(li_i))
                            {
                                Type lo_Type = Nullable.GetUnderlyingType(lo_Property.PropertyType) ?? lo_Property.PropertyType;
                                lo_Property.SetValue(lo_Row, Convert.ChangeType(lo_Reader.GetValue(li_i), lo_Type, CultureInfo.InvariantCulture));
                            }
                        }
                        lds_Rows.Add(lo_Row);
                    }
                }
                return lds_Rows.AsQueryable();
            });
        }

        private static IEnumerable<KeyValuePair<string, object>> Parameters(T pDataModel)
        {
            return pDataModel == null
                ? Enumerable.Empty<KeyValuePair<string, object>>()
                : typeof(T).GetProperties().Select(x => new KeyValuePair<string, object>("@" + x.Name, x.GetValue(pDataModel)));
        }
    }
}
