/*
 * Contract for creating tables, columns and indexes and for inserting and updating rows through a
 * DbConnection, with column data passed as name-keyed dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace X.CommLib.DataBase
{
    /// <summary>
    /// 数据库建表、建索引、插入和更新的工具
    /// </summary>
    public interface ISqlTools
    {
        void CreateDataTable(DbConnection conn, string tableName, DataColumn[] columns, string[] primaryKeys);

        DataColumn CreateDataColumn(string name, Type dataType, object defaultValue = null,
            bool allowDbNull = false, int? length = null, bool unique = false);

        void CreateCreateIndex(DbConnection conn, string idxName, string tableName, params string[] columnNames);

        int UpdateData(DbConnection conn, string tableName, IDictionary<string, object> values,
            IDictionary<string, object> @where, DbTransaction transaction = null);

        /// <summary>
        /// The transaction defaults to null, letting a caller run several inserts or updates inside
        /// one DbTransaction.
        /// </summary>
        int InsertData(DbConnection conn, string tableName, IDictionary<string, object> values, DbTransaction transaction = null);
    }
}
