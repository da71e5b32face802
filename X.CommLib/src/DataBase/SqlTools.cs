/*
 * Base for provider-specific SQL helpers. It builds DataColumn definitions and CREATE INDEX,
 * UPDATE and INSERT statements. Identifiers in those statements pass through the overridable
 * FormatDbName, which brackets them by default, and values go in as command parameters rather than
 * as text. Statements run through DataBaseTools.RunSqlCommand, which opens the connection if
 * needed and closes it afterwards only if it opened it. Subclasses supply table creation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using X.CommLib.DataBase.DataBaseLockers;

namespace X.CommLib.DataBase
{
    public abstract class SqlTools : ISqlTools
    {
        public abstract void CreateDataTable(DbConnection conn, string tableName, DataColumn[] columns,
            string[] primaryKeys);

        /// <summary>
        /// A Nullable&lt;T&gt; type is reduced to T, because DataColumn does not accept Nullable
        /// types; for example, int? becomes int. Nullability is then set through allowDbNull
        /// instead.
        /// </summary>
        public DataColumn CreateDataColumn(string name, Type dataType, object defaultValue = null,
            bool allowDbNull = false, int? length = null, bool unique = false)
        {
            if (dataType.IsGenericType && dataType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                dataType = dataType.GetGenericArguments()[0];
            }
            var dataColumn = new DataColumn(name, dataType)
            {
                Unique = unique,
                DefaultValue = defaultValue,
                AllowDBNull = allowDbNull
            };
            // When length is null, MaxLength keeps its default of -1, meaning no limit.
            if (length != null)
            {
                dataColumn.MaxLength = length.Value;
            }
            return dataColumn;
        }

        /// <summary>
        /// Does nothing when an index with this name already exists on any table. Otherwise it runs
        /// CREATE INDEX through the overload that opens its own transaction and commits it.
        /// </summary>
        public void CreateCreateIndex(DbConnection conn, string idxName,string tableName,params string[] columnNames)
        {
            if (DataBaseTools.UserIndexIsExist(conn,idxName))
            {
                return;
            }
            var sql = GenerateCreateIndexSql(idxName, tableName, columnNames);
            DataBaseTools.RunSqlCommand<bool,DbConnection,DbCommand>(conn, command =>
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
                return true;
            });

        }

        protected string GenerateCreateIndexSql(string idxName, string tableName, string[] columnNames)
        {
             
            // For ("ix", "t", ["a", "b"]) with the default FormatDbName, this gives "CREATE INDEX
            // [ix] On [t] ( [a], [b] ) ;".
            var newColumnNames = Array.ConvertAll(columnNames, FormatDbName);
            var columns = string.Join(", ", newColumnNames);

            return $"CREATE INDEX {FormatDbName(idxName)} On {FormatDbName(tableName)} ( {columns} ) ;";

        }

        /// <summary>
        /// Override for providers that quote identifiers differently; every generated statement
        /// uses this.
        /// </summary>
        protected virtual string FormatDbName(string name)
        {
            return $"[{name}]";
        }

        public int UpdateData(DbConnection conn, string tableName, IDictionary<string, object> values,
            IDictionary<string, object> @where, DbTransaction transaction = null)
        {
            if (values.Count == 0)
            {
                return 0;
            }

            return DataBaseTools.RunSqlCommand<int, DbConnection, DbTransaction, DbCommand>(conn, command =>
            {
                var valueColumnNames = BuilderUpdateColumnNames(values);

                var sqls = new List<string> { $"Update {FormatDbName(tableName)} Set {string.Join(", ", valueColumnNames)}" };
                if (@where.Count > 0)
                {
                    var whereColumnNames = BuilderUpdateColumnNames(@where, "org");
                    sqls.Add($"Where {string.Join(" And ", whereColumnNames)}");
                }

                command.CommandText = $"{string.Join(" ", sqls.ToArray())} ;";

                SetDbCommandParameters(command, values);

                SetDbCommandParameters(command, @where,"org");

                return command.ExecuteNonQuery();
            }, transaction);
        }

        /// <summary>
        /// Keys are used raw as parameter names but formatted as column names, so a key must be
        /// valid both as a column name and as a parameter name.
        /// </summary>
        private string[] BuilderUpdateColumnNames(IDictionary<string, object> values,string parameterSuffix = "")
        {
            var names = new string[values.Count];
            values.Keys.CopyTo(names, 0);
            var valueColumnNames = Array.ConvertAll(names, name => $"{FormatDbName(name)} = @{name}{parameterSuffix}");
            return valueColumnNames;
        }

        /// <summary>
        /// Must use the same "@" + key + suffix scheme as the SQL text, because parameters are
        /// matched by name.
        /// </summary>
        private void SetDbCommandParameters(DbCommand command, IEnumerable<KeyValuePair<string,object>> values,string parameterSuffix = "")
        {
            foreach (var kv in values)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = $"@{kv.Key}{parameterSuffix}";
                parameter.Value = kv.Value;
                command.Parameters.Add(parameter);
            }
        }

        public int InsertData(DbConnection conn, string tableName, IDictionary<string, object> values, DbTransaction transaction = null)
        {
            if (values.Count == 0)
            {
                return 0;
            }
            

            return DataBaseTools.RunSqlCommand<int, DbConnection, DbTransaction, DbCommand>(conn, command =>
            {
                var data = values.ToArray();
                var columnNames = Array.ConvertAll(data, pair => FormatDbName(pair.Key));
                var dataPlaceHolder = Array.ConvertAll(data, pair => $"@{pair.Key}");
                command.CommandText =
                    $"Insert Into {FormatDbName(tableName)}( {string.Join(", ", columnNames)} ) Values( {string.Join(", ", dataPlaceHolder)} );";

                SetDbCommandParameters(command, values);

                return command.ExecuteNonQuery();
            }, transaction);
        }
    }
}
