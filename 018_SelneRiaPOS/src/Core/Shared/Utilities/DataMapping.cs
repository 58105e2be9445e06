/*
 * Maps SQL Server rows onto model objects by reflection and writes models back as INSERT, UPDATE,
 * upsert and DELETE statements built from the live table schema. Read paths match reader columns
 * to writable properties by lower-cased name and register cacheable models with DataCachedManager.
 * Write paths call GetColumnMapping to pair properties with schema columns, build SQL text with
 * GetInsertCommand, GetUpdateCommand or the upsert builders, then fill parameters with
 * BuildCommandParameters. Writers reuse ConnectionHelper's shared connection when one is open,
 * otherwise open and close their own, and route errors through ThrowTransactionException.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using SelneRia.POS.Core.Shared.Attributes;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Helpers.Database;
using SelneRia.POS.Core.Shared.Helpers.SuppressiblePropertyChanged;
#endregion Using Directives

namespace SelneRia.POS.Core.Shared.Utilities
{
    /// <summary>
    /// Stateless static helper: the only shared field is sqlKeywords, read by BulkInsert and
    /// BulkUpdate, and table schema is fetched from the server again on every write call.
    /// </summary>
    public class DataMapping
    {

        #region Data Mapping

        /// <summary>
        /// Reads every remaining row of dataReader into a new T and returns them in reader order; a
        /// reader with no rows yields an empty collection. Properties are matched to columns once,
        /// before the loop, by comparing lower-cased names, so a column PRICE fills a property
        /// Price, and read-only properties are skipped. Columns with no matching property and
        /// properties with no column are ignored. The reader is advanced to its end but not closed
        /// here.
        /// </summary>
        public static ObservableCollection<T> Map<T>(SqlDataReader dataReader)
            where T : new()
        {
            // Rows are gathered in a List and wrapped into the ObservableCollection only once, at
            // the end.
            var tCollection = new List<T>();

            if (dataReader.HasRows)
            {
                // GetSchemaTable has one row per result column; its ColumnName values are
                // lower-cased, and each name's position in this list is reused below as the reader
                // ordinal for the SQL type check.
                var dataReaderColumns = dataReader.GetSchemaTable().Rows.Cast<DataRow>()
                    .Select(row => (row["ColumnName"] as string).ToLower()).ToList();
                var modelType = typeof(T);
                // Only writable properties whose lower-cased name appears among the column names
                // take part; this list fixes which properties are set on every row.
                var modelProperties = modelType.GetProperties().Where(pInfo =>
                    dataReaderColumns.Contains(pInfo.Name.ToLower()) && pInfo.CanWrite)
                    .ToList();

                // Get key from model
                bool isCacheableModel = modelType.GetInterfaces().Contains(typeof(ICacheableModel));
                // The key property name is looked up only for ICacheableModel types; for other
                // types it stays empty and is never used to index the reader.
                var keyPropertyName = isCacheableModel ? CacheableExtension.GetKeyPropertyName(modelType) : string.Empty;

                while (dataReader.Read())
                {
                    object cachedKeyValue = null;

                    // The key is read before mapping and kept only when it is not DBNull, so a row
                    // with a NULL key is still mapped and returned but never added to the cache.
                    if (isCacheableModel && !Convert.IsDBNull(dataReader[keyPropertyName]))
                    {
                        cachedKeyValue = dataReader[keyPropertyName];
                    }

                    var tObject = new T();
                    foreach (var modelProperty in modelProperties)
                    {
                        // The value is fetched by property name, while colIndex comes from the
                        // lower-cased list; colIndex is used only for the SQL type name check that
                        // follows.
                        var columnValue = dataReader[modelProperty.Name];
                        int colIndex = dataReaderColumns.IndexOf(modelProperty.Name.ToLower());
                        // Branch order matters: the SQL type check comes first so a timestamp
                        // (rowversion) column, which the reader returns as a byte array, is
                        // handled before the DBNull, enum, DateTime and string branches. Because
                        // of the colIndex > 0 test, the column at position 0 never takes this
                        // branch.
                        if (colIndex > 0 && dataReader.GetDataTypeName(colIndex) == "timestamp")
                        {
                            if (modelProperty.PropertyType == typeof(ulong))
                            {
                                // A ulong property receives the eight rowversion bytes read as a
                                // big-endian number by TimeStampToULong; any other property type
                                // goes through the ChangeType extension instead.
                                modelProperty.SetValue(tObject, TimeStampToULong(columnValue), null);
                            }
                            else
                            {
                                modelProperty.SetValue(tObject, columnValue.ChangeType(modelProperty.PropertyType),
                                    null);
                            }
                        }
                        else if (modelProperty.PropertyType.BaseType.FullName == "System.Enum" &&
                                 !Convert.IsDBNull(columnValue))
                        {
                            // Enum properties take the raw column value without conversion; the
                            // BaseType test matches only non-nullable enum types, since a
                            // Nullable<> enum has ValueType as its base type.
                            modelProperty.SetValue(tObject, columnValue, null);
                        }
                        else if (Convert.IsDBNull(columnValue))
                        {
                            // Reached only for DBNull, so nullValue is always null; reflection
                            // passes a null to a value-type setter as that type's zero value, so a
                            // NULL int column gives 0 and a NULL string column gives null.
                            var nullValue =
                                !Convert.IsDBNull(columnValue) ? (bool?)columnValue : default(bool?);
                            modelProperty.SetValue(
                                tObject,
                                nullValue,
                                null);
                        }
                        else if (columnValue.GetType().ToString() == "System.DateTime")
                        {
                            // Only DateTime values reach this branch, so the cast path is always
                            // taken; the boxed value fits both DateTime and DateTime? properties.
                            var dateValue = Convert.IsDBNull(columnValue) ? (DateTime?)null : (DateTime?)columnValue;
                            modelProperty.SetValue(
                                tObject,
                                dateValue,
                                null);
                        }
                        else if (columnValue.GetType() == typeof(string))
                        {
                            // Trailing spaces are trimmed, so a char(10) value 'ABC' padded to ten
                            // characters is stored as 'ABC'; leading spaces are kept.
                            modelProperty.SetValue(
                                tObject,
                                columnValue?.ToString().TrimEnd(),
                                null);
                        }
                        else
                        {
                            // Every remaining value, such as int, decimal or Guid, is converted to
                            // the property type by the ChangeType extension.
                            modelProperty.SetValue(tObject, columnValue.ChangeType(modelProperty.PropertyType),
                                null);
                        }
                    }

                    // The object is added to the result before the cache step, so it is returned
                    // whether or not it has a cache key.
                    tCollection.Add(tObject);

                    if (isCacheableModel && cachedKeyValue != null)
                    {
                        // DataCachedManager receives the raw key value read from the reader, not
                        // the value that ended up on the model's property.
                        DataCachedManager.AddModel(cachedKeyValue, tObject);
                    }
                }
            }
            // The list is copied into a new ObservableCollection, so callers get a collection they
            // can bind to without sharing the working list.
            return new ObservableCollection<T>(tCollection);
        }

        /// <summary>
        /// Same column matching, caching and per-type conversion as Map, but T must implement
        /// ISuppressibleNotifyPropertyChanged and each object is filled inside the scope returned
        /// by SuppressNotifyPropertyChanged. The conversion branches here mirror Map's, so a change
        /// to one conversion rule needs the same change in both methods.
        /// </summary>
        public static ObservableCollection<T> MapWithoutNotifyPropertyChanged<T>(SqlDataReader dataReader)
            where T : ISuppressibleNotifyPropertyChanged, new()
        {
            var tCollection = new List<T>();

            if (dataReader.HasRows)
            {
                var dataReaderColumns = dataReader.GetSchemaTable().Rows.Cast<DataRow>()
                    .Select(row => (row["ColumnName"] as string).ToLower()).ToList();
                var modelType = typeof(T);
                var modelProperties = modelType.GetProperties().Where(pInfo =>
                    dataReaderColumns.Contains(pInfo.Name.ToLower()) && pInfo.CanWrite)
                    .ToList();

                // Get key from model
                bool isCacheableModel = modelType.GetInterfaces().Contains(typeof(ICacheableModel));
                var keyPropertyName = isCacheableModel ? CacheableExtension.GetKeyPropertyName(modelType) : string.Empty;

                while (dataReader.Read())
                {
                    object cachedKeyValue = null;

                    if (isCacheableModel && !Convert.IsDBNull(dataReader[keyPropertyName]))
                    {
                        cachedKeyValue = dataReader[keyPropertyName];
                    }

                    var tObject = new T();
                    // The scope stays open until the object has been added to the list and handed
                    // to DataCachedManager, and is disposed once per row at the end of this using
                    // block.
                    using (tObject.SuppressNotifyPropertyChanged())
                    {
                        foreach (var modelProperty in modelProperties)
                        {
                            var columnValue = dataReader[modelProperty.Name];
                            int colIndex = dataReaderColumns.IndexOf(modelProperty.Name.ToLower());
                            // Same branch order as Map: rowversion first, then enum, DBNull,
                            // DateTime, string and the ChangeType fallback.
                            if (colIndex > 0 && dataReader.GetDataTypeName(colIndex) == "timestamp")
                            {
                                if (modelProperty.PropertyType == typeof(ulong))
                                {
                                    modelProperty.SetValue(tObject, TimeStampToULong(columnValue), null);
                                }
                                else
                                {
                                    modelProperty.SetValue(tObject,
                                        columnValue.ChangeType(modelProperty.PropertyType),
                                        null);
                                }
                            }
                            else if (modelProperty.PropertyType.BaseType.FullName == "System.Enum" &&
                                     !Convert.IsDBNull(columnValue))
                            {
                                modelProperty.SetValue(tObject, columnValue, null);
                            }
                            else if (Convert.IsDBNull(columnValue))
                            {
                                // As in Map, this branch handles only DBNull, so the setter always
                                // receives null.
                                var nullValue =
                                    !Convert.IsDBNull(columnValue) ? (bool?)columnValue : default(bool?);
                                modelProperty.SetValue(
                                    tObject,
                                    nullValue,
                                    null);
                            }
                            else if (columnValue.GetType().ToString() == "System.DateTime")
                            {
                                var dateValue = Convert.IsDBNull(columnValue)
                                    ? (DateTime?)null
                                    : (DateTime?)columnValue;
                                modelProperty.SetValue(
                                    tObject,
                                    dateValue,
                                    null);
                            }
                            else if (columnValue.GetType() == typeof(string))
                            {
                                // Trailing padding from fixed-width text columns is removed, as in
                                // Map.
                                modelProperty.SetValue(
                                    tObject, columnValue?.ToString().TrimEnd(), null);
                            }
                            else
                            {
                                modelProperty.SetValue(tObject,
                                    columnValue.ChangeType(modelProperty.PropertyType),
                                    null);
                            }
                        }


                        tCollection.Add(tObject);

                        if (isCacheableModel && cachedKeyValue != null)
                        {
                            DataCachedManager.AddModel(cachedKeyValue, tObject);
                        }
                    }
                }
            }
            return new ObservableCollection<T>(tCollection);
        }

        #endregion Data Mapping

        #region Bulk

        /// <summary>
        /// Inserts all models in one round trip through a session temp table and, when the key is a
        /// writable int, writes the new IDs back onto the models. Null or empty input returns true
        /// without touching the database. The model type is taken from the first element's runtime
        /// type, so every element must expose the same properties. ignoreColumn names one property
        /// to leave out; with shouldInsertKey true the key values are copied and the models' keys
        /// are left unchanged.
        /// </summary>
        public static bool InsertBulkData<T>(string connectionString, IEnumerable<T> sourceModels, string tableName, string ignoreColumn = null, bool shouldInsertKey = false)
        {
            if (sourceModels == null || !sourceModels.Any())
            {
                return true;
            }

            SqlConnection conn = null;
            
            // A shared open connection is reused and left open for the caller; otherwise a private
            // one is opened here and closed in finally. The temp table lives only as long as this
            // session, so its creation, the bulk copy and the final insert must all run on this
            // one connection.
            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            // Later elements are not checked against this type; their values are read with its
            // PropertyInfo objects.
            var type = sourceModels.First().GetType();
            // The mapping is read from the live table schema; the key column is dropped unless
            // shouldInsertKey is set, so the server generates it.
            var columnDictionary = GetColumnMapping(conn, type, tableName, new List<string> { ignoreColumn }, shouldInsertKey);

            // Setup IdentityColumn to return result from destination table
            var keyColumName = shouldInsertKey ? string.Empty : CacheableExtension.GetKeyPropertyName(type);
            // keyColumName is empty when shouldInsertKey is set, so no IDs are written back in
            // that case.
            var identityPropertyInfo = string.IsNullOrWhiteSpace(keyColumName)
              ? null
              : type.GetProperty(keyColumName);

            if (identityPropertyInfo != null)
            {
                // ID write-back is limited to writable Int32 properties because the returned IDs
                // are read with GetInt32; a long or read-only key keeps its existing value.
                if (!identityPropertyInfo.CanWrite || identityPropertyInfo.PropertyType != typeof(Int32))
                {
                    identityPropertyInfo = null;
                }
            }

            try
            {

                #region Bulk insert to Temp table and insert into Destination Table

                // Dropping first lets the method run more than once on the same session; SELECT
                // INTO with WHERE 1=0 copies the destination table's columns and types but no
                // rows.
                var procedure = "IF OBJECT_ID('TempDB..#TempTable') IS NOT NULL\r\n" +
                                "DROP TABLE #TempTable;\r\n" +
                                "SELECT * INTO #TempTable FROM " + tableName + "  WHERE 1=0;";

                DbHelper.ExecuteNonQueryAndKeepConnection(conn,procedure);

                // Only mapped properties become DataTable columns, so the temp table receives
                // values just for those columns.
                var dt = ToDataTable(sourceModels, columnDictionary.Keys.ToList());

                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(conn))
                {
                    // Set destination table name
                    bulkCopy.DestinationTableName = "#TempTable";

                    // Each DataTable column is mapped by name to the temp table column of the same
                    // name, so its position in the DataTable does not have to match the table
                    // layout.
                    dt.Columns.Cast<DataColumn>().ToList().ForEach(x =>
                    {
                        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(x.ColumnName, x.ColumnName));
                    });

                    // All rows go into the temp table here; the destination table is not touched
                    // until the INSERT ... SELECT below runs.
                    bulkCopy.WriteToServer(dt);
                }

                // Using OUTPUT and IDENTITY to get ID of Inserted Record

                var insertProcedure = @"
DECLARE @tempTableInsertedResult TABLE (
   ID int
)

        INSERT INTO [{1}] ({0})
        OUTPUT INSERTED.ID
        INTO @tempTableInsertedResult
        SELECT {0}
        FROM #TempTable

SELECT * FROM @tempTableInsertedResult
";


                // Example: mapped properties Name and Price give [Name],[Price], used in both the
                // INSERT list and the SELECT list so each value lands in its matching column.
                string joinedColumns =
                    string.Join(",",
                        columnDictionary.Keys.Select(o => string.Format("[{0}]", o.Name))).Trim(new char[] { ',' });
                // {0} becomes the column list and {1} the table name; OUTPUT INSERTED.ID reads the
                // destination table's ID column, which must exist and hold int values for the
                // GetInt32 read below.
                var query = string.Format(insertProcedure, joinedColumns, tableName);

                // One entry per inserted row, in the order the server returns them from the table
                // variable.
                var returnIds = new List<int>();

                using (var cmd = new SqlCommand(query, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                            returnIds.Add(reader.GetInt32(0));
                    }
                }


                // IDs are assigned by position: the first returned ID goes to the first model in
                // enumeration order, the second to the second, and so on. Example: three models
                // with returned IDs 41, 42 and 43 receive 41, 42 and 43.
                if (identityPropertyInfo != null)
                {
                    var i = 0;
                    foreach (var item in sourceModels)
                    {
                        var idValue = returnIds[i];
                        identityPropertyInfo.SetValue(item, idValue);
                        i++;
                    }
                }

                #endregion Bulk insert to Temp table and insert into Destination Table

                return true;
            }
            catch (Exception ex)
            {
                // With a shared connection open, the error is posted to ConnectionHelper rather
                // than thrown and execution reaches the final return true; without one it is
                // rethrown.
                ThrowTransactionException(ex);
            }
            finally
            {
                // Whether to close is decided from the shared state at this moment, matching the
                // choice made when the connection was obtained.
                if (!ConnectionHelper.Instance.HasConnectionOpen)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Replays every remaining row of dataReader into tableName one row per WriteToServer call,
        /// with constraints checked, and returns a text report of each rejected row with its column
        /// values and .NET types. All writes share one transaction that is rolled back at the end,
        /// so no row is kept. The connection passed in must already be open and is closed on exit.
        /// A failure outside the per-row writes is wrapped in a new exception.
        /// </summary>
        public static string GetBulkCopyFailedData(SqlConnection connection, string tableName, IDataReader dataReader)
        {
            var rowValues = new StringBuilder("Bulk copy failures:" + Environment.NewLine);

            SqlTransaction tx = null;
            SqlBulkCopy bc = null;
            DataTable tDc = new DataTable();

            try
            {
                tx = connection.BeginTransaction();

                bc = new SqlBulkCopy(connection, SqlBulkCopyOptions.CheckConstraints, tx)
                {
                    DestinationTableName = tableName
                };

                // The one-row buffer takes its column names and .NET types from the reader's
                // schema; with no column mappings set, SqlBulkCopy maps these columns by position
                // onto tableName.
                foreach (DataRow schemaRow in dataReader.GetSchemaTable().Rows)
                {
                    tDc.Columns.Add(new DataColumn(schemaRow["ColumnName"].ToString(),
                        (Type)schemaRow["DataType"]));
                }

                // itemArray is reused for every row; LoadDataRow copies its values into the buffer
                // table.
                var itemArray = new object[dataReader.FieldCount];

                while (dataReader.Read())
                {
                    // Clearing first keeps the buffer at exactly one row, so Rows[0] in the catch
                    // below is the row that failed.
                    tDc.Rows.Clear();
                    dataReader.GetValues(itemArray);
                    tDc.LoadDataRow(itemArray, true);

                    try
                    {
                        // CheckConstraints makes the server validate check and foreign key
                        // constraints on each write, so such violations surface here row by row.
                        bc.WriteToServer(tDc);
                    }
                    catch (Exception ex)
                    {
                        var rowData = tDc.Rows[0];

                        // Each failure adds the error message, then one tab-indented line per
                        // column, for example Column Qty - [5]-System.Int32.
                        rowValues.AppendFormat("Error: {0}{1}", ex.Message, Environment.NewLine);
                        rowValues.AppendFormat("Row data: {0}", Environment.NewLine);

                        foreach (DataColumn fieldColumn in tDc.Columns)
                        {
                            rowValues.AppendFormat("\tColumn {0} - [{1}]-{2} {3}",
                                fieldColumn.ColumnName, rowData[fieldColumn.ColumnName].ToString(),
                                fieldColumn.DataType,
                                Environment.NewLine);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers setup and reading errors; per-row write errors are only
                // reported, never thrown.
                throw new Exception("Unable to document SqlBulkCopy errors. See inner exceptions for details.", ex);
            }
            finally
            {
                if (tx != null)
                {
                    // Rollback runs after success as well as failure, so this method only reports
                    // and never keeps rows.
                    tx.Rollback();
                }

                if (connection.State != ConnectionState.Closed)
                {
                    // The caller's connection is closed here even though this method did not open
                    // it.
                    connection.Close();
                }
            }

            return rowValues.ToString();
        }

        /// <summary>
        /// Builds a DataTable named after T with one column per given property, in the given order,
        /// and one row per item. Enum properties get Int32 columns and Nullable&lt;X&gt; properties
        /// get columns of type X, because DataTable columns cannot be Nullable&lt;&gt; types.
        /// Example: properties Id (int) and Discount (decimal?) give columns Id of Int32 and
        /// Discount of Decimal.
        /// </summary>
        public static DataTable ToDataTable<T>(IEnumerable<T> items, List<PropertyInfo> propertyInfos)
        {
            var tb = new DataTable(typeof(T).Name);

            foreach (var propertyInfo in propertyInfos)
            {
                if (propertyInfo.PropertyType.BaseType.FullName == "System.Enum")
                {
                    tb.Columns.Add(propertyInfo.Name, typeof(Int32));
                }
                else
                {
                    tb.Columns.Add(propertyInfo.Name,
                        Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType);
                }
            }

            foreach (var item in items)
            {
                var row = new object[propertyInfos.Count];
                for (int i = 0; i < propertyInfos.Count; i++)
                {
                    // Values are read by reflection in the same order as the columns, so
                    // propertyInfos fixes both the column order and the row layout.
                    row[i] = propertyInfos[i].GetValue(item, null);
                }
                tb.Rows.Add(row);
            }

            return tb;
        }

        #endregion Bulk

        #region Insert


        /// <summary>
        /// Inserts each non-null model with one reused parameterised INSERT per row and writes
        /// SCOPE_IDENTITY back to the key property when it is a writable int. Null or empty input
        /// returns true without connecting. Rows are sent one at a time, so when one fails the rows
        /// sent before it have already been executed.
        /// </summary>
        public static bool InsertMultipleData<T>(string connectionString, List<T> sourceModels, string tableName, string ignoreColumn = null, bool shouldInsertKey = false)
        {
            if (sourceModels == null || !sourceModels.Any())
            {
                return true;
            }

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            // Setup Dictionary
            var type = sourceModels.First().GetType();
            // The key column is left out of the mapping unless shouldInsertKey is set, so the
            // INSERT lets the server generate it.
            var columnDictionary = GetColumnMapping(conn, type, tableName, new List<string> { ignoreColumn }, shouldInsertKey);

            // Setup IdentityColumn to return result from destination table
            var keyColumName = shouldInsertKey ? string.Empty : CacheableExtension.GetKeyPropertyName(type);
            var identityPropertyInfo = string.IsNullOrWhiteSpace(keyColumName)
              ? null
              : type.GetProperty(keyColumName);

            if (identityPropertyInfo != null)
            {
                if (!identityPropertyInfo.CanWrite || identityPropertyInfo.PropertyType != typeof(Int32))
                {
                    identityPropertyInfo = null;
                }
            }

            try
            {
                // The SQL text is built once; BuildCommandParameters clears and refills the
                // parameters for each item, so the same command serves the whole list.
                using (var insertCmd = GetInsertCommand(columnDictionary, tableName))
                {
                    insertCmd.Connection = conn;
                    foreach (var item in sourceModels)
                    {
                        // Null entries in the list are skipped without error.
                        if (item != null)
                        {
                            BuildCommandParameters(insertCmd, columnDictionary, item);

                            object returnValue = null;

                            returnValue = insertCmd.ExecuteScalar();

                            var id = 0;
                            // SCOPE_IDENTITY arrives as a decimal; parsing its string lets
                            // Int32.TryParse accept a value such as 57 and reject DBNull, whose
                            // string is empty, when the table has no identity column.
                            if (identityPropertyInfo != null && returnValue != null && Int32.TryParse(returnValue.ToString(), out id))
                            {
                                try
                                {
                                    // Any exception from the setter is discarded and the loop goes
                                    // on to the next item.
                                    identityPropertyInfo.SetValue(item, id);
                                }
                                catch
                                {

                                }

                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // A posted error on a shared connection leads to the final return true; otherwise
                // the exception propagates.
                ThrowTransactionException(ex);
            }
            finally
            {
                if (!ConnectionHelper.Instance.HasConnectionOpen)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts one model and returns its new identity. Returns -1 for a null model; the parsed
        /// SCOPE_IDENTITY when the key name is known, also writing it to the key property; and 0
        /// otherwise, including when shouldInsertKey is set or an error was posted to a shared
        /// connection.
        /// </summary>
        public static int InsertData<T>(string connectionString, T sourceModel, string tableName, string ignoreColumn = null, bool shouldInsertKey = false)
        {
            if (sourceModel == null)
            {
                return -1;
            }

            var type = sourceModel.GetType();

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            // The mapping drops the key column unless shouldInsertKey is set, so the INSERT below
            // normally lets the server assign it.
            var columnDictionary = GetColumnMapping(conn, type, tableName, new List<string> { ignoreColumn }, shouldInsertKey);

            var keyColumName = shouldInsertKey ? string.Empty : CacheableExtension.GetKeyPropertyName(type);

            // This overload also fills the parameters from sourceModel, so the command is ready to
            // run once the connection is attached.
            using (var insertCommand = GetInsertCommand(columnDictionary, sourceModel, tableName))
            {
                insertCommand.Connection = conn;
                object returnValue = null;
                try
                {
                    returnValue = insertCommand.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                finally
                {
                    // The private connection is released before the result is parsed; the parse
                    // below needs only returnValue.
                    if (!ConnectionHelper.Instance.HasConnectionOpen)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }

                var id = 0;
                if (returnValue != null && Int32.TryParse(returnValue.ToString(), out id) && !string.IsNullOrWhiteSpace(keyColumName))
                {
                    try
                    {
                        // The key property is looked up by name on the runtime type; if it is
                        // missing or not an int, the exception is discarded and id is still
                        // returned.
                        sourceModel.GetType().GetProperty(keyColumName).SetValue(sourceModel, id);
                    }
                    catch
                    {

                    }
                    return id;
                }

                return 0;
            }
        }

        /// <summary>
        /// Same insert as InsertData&lt;T&gt;, but returns the raw SCOPE_IDENTITY result cast to
        /// Tout and never writes the key back. SCOPE_IDENTITY reaches .NET as a decimal, so with
        /// this SQL only a Tout of decimal or object receives the value; any other type, a null
        /// model or a posted error yields default(Tout).
        /// </summary>
        public static Tout InsertData<Tin, Tout>(string connectionString, Tin sourceModel, string tableName, string ignoreColumn = null, bool shouldInsertKey = false)
        {
            if (sourceModel == null)
            {
                return default(Tout);
            }

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            var type = sourceModel.GetType();

            var columnDictionary = GetColumnMapping(conn, type, tableName, new List<string> { ignoreColumn }, shouldInsertKey);

            using (var insertCommand = GetInsertCommand(columnDictionary, sourceModel, tableName))
            {
                insertCommand.Connection = conn;
                object returnValue = null;
                try
                {
                    returnValue = insertCommand.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                finally
                {
                    if (!ConnectionHelper.Instance.HasConnectionOpen)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }

                if (returnValue != null && returnValue is Tout)
                {
                    return (Tout)returnValue;
                }
                return default(Tout);
            }
        }

        /// <summary>
        /// Inserts one DataRow into tableName and returns the new identity, or 0. Schema columns
        /// are used only when the row's table has a column of the same name; DBTimeStamp, ID and
        /// any name in ignoreColumns, compared without case, are skipped. A closed connection is
        /// opened here and left open afterwards.
        /// </summary>
        public static int BulkInsert(SqlConnection sqlConnection, DataRow row, string tableName, List<string> ignoreColumns = null)
        {
            if (sqlConnection.State == ConnectionState.Closed)
            {
                sqlConnection.Open();
            }

            // Schema column names come back lower-cased from GetColumnList, and every comparison
            // below relies on that.
            var tableColumns = GetSchemaByTableName(sqlConnection, tableName);


            #region Bulk

            var insertQueryTemplateString = "INSERT INTO [" + tableName + "] ({0}) VALUES ({1}); SELECT SCOPE_IDENTITY();";

            var procedureColumnsString = string.Empty;
            var procedureParamterString = string.Empty;

            using (var cmd = new SqlCommand())
            {
                cmd.Connection = sqlConnection;
                foreach (var dataMappingObject in tableColumns)
                {
                    var columnName = dataMappingObject.Name;
                    if (row.Table.Columns.Contains(columnName))
                    {
                        // Because schema names are lower-cased, comparing with the lower-case
                        // literal matches DBTimeStamp however the table spells it; the ID check
                        // below works the same way.
                        if (columnName == "DBTimeStamp".ToLower()) continue;

                        // Add column into Proc Columns
                        if (ignoreColumns != null &&
                            ignoreColumns.FirstOrDefault(x => x.ToLower() == columnName.ToLower()) != null)
                        {
                            continue;
                        }

                        if (columnName == "ID".ToLower()) continue;

                        // The parameter type follows the DataRow column's .NET type, not the SQL
                        // column type; only the string size comes from the schema.
                        var columnType = row.Table.Columns[columnName].DataType.ToString();
                        var procColumnValue = row[columnName];

                        if (columnType == "System.DateTime")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.DateTime).Value = procColumnValue;
                        }
                        else if (columnType == "System.String")
                        {
                            // A DBNull string is sent as an empty string, so a nullable text
                            // column receives '' rather than NULL.
                            cmd.Parameters.Add("@" + columnName, SqlDbType.NVarChar, dataMappingObject.MaximumLength).Value = procColumnValue == DBNull.Value ? string.Empty : procColumnValue;
                        }
                        else if (columnType == "System.Boolean")
                        {

                            if (procColumnValue != DBNull.Value)
                            {
                                // A bool is sent as 1 or 0; DBNull stays DBNull.
                                procColumnValue = (bool)procColumnValue ? 1 : 0;
                            }
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Bit).Value = procColumnValue;

                        }
                        else if (columnType == "System.Decimal")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Money).Value = procColumnValue;
                        }
                        else if (columnType == "System.Single" || columnType == "System.Double")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Float).Value = procColumnValue;
                        }
                        else if (columnType == "System.Byte[]")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Binary).Value = procColumnValue;
                        }
                        else if (columnType == "System.Guid")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.UniqueIdentifier).Value = procColumnValue;
                        }
                        else
                        {
                            // Any type not listed above, such as long or short, is sent as Int.
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Int).Value = procColumnValue;
                        }

                        // Names found in sqlKeywords are bracketed in the column list, and the
                        // parameter name strips the brackets again, so count gives column [count]
                        // and parameter @count.
                        if (sqlKeywords.Contains(columnName.ToLower()))
                        {
                            columnName = "[" + columnName + "]";
                        }
                        procedureColumnsString = procedureColumnsString + columnName + ",";

                        var param = columnName.Replace("[", string.Empty).Replace("]", string.Empty);
                        procedureParamterString = procedureParamterString + "@" + param + ",";

                    }
                }

                // Example: columns name and qty on table Item give INSERT INTO [Item] (name,qty)
                // VALUES (@name,@qty); SELECT SCOPE_IDENTITY();
                insertQueryTemplateString = string.Format(insertQueryTemplateString,
                    procedureColumnsString.Trim(new char[] { ',' }),
                    procedureParamterString.Trim(new char[] { ',' }));

                cmd.CommandText = insertQueryTemplateString;

                object returnValue = null;

                try
                {
                    returnValue = cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                // After an error posted to a shared connection returnValue is still null, so the
                // method returns 0.
                var id = 0;
                if (returnValue != null && int.TryParse(returnValue.ToString(), out id))
                {
                    return id;
                }
                else return 0;

            }
            #endregion Bulk
        }

        #endregion Insert

        #region Update

        public static bool UpdateMultipleData<T>(string connectionString, List<T> sourceModels, string tableName, List<string> ignoreColumns = null)
        {
            if (sourceModels == null || sourceModels.Count == 0)
            {
                return true;
            }

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            // Setup Dictionary
            var type = sourceModels[0].GetType();
            var columnDictionary = GetColumnMapping(conn, type, tableName, ignoreColumns, true);

            // Setup IdentityColumn to return result from destination table
            var keyColumName = CacheableExtension.GetKeyPropertyName(type);
            // Without a key name no WHERE clause can be built, so the method stops before updating
            // anything.
            if (string.IsNullOrWhiteSpace(keyColumName))
            {
                return false;
            }

            try
            {
                // The SET list excludes the key while the parameters include it, so the key
                // appears only in the WHERE clause.
                using (var updateCmd = GetUpdateCommand(columnDictionary, tableName, keyColumName))
                {
                    updateCmd.Connection = conn;
                    foreach (var item in sourceModels)
                    {
                        if (item != null)
                        {
                            BuildCommandParameters(updateCmd, columnDictionary, item);

                            // ExecuteNonQuery returns the number of rows affected; 0 means no row
                            // had this model's key.
                            var returnValue = updateCmd.ExecuteNonQuery();
                            if (returnValue == 0)
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // After an error posted to a shared connection the method ends in return false.
                ThrowTransactionException(ex);
            }
            finally
            {
                if (!ConnectionHelper.Instance.HasConnectionOpen)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            return false;
        }

        /// <summary>
        /// Updates one model by its key and returns true when at least one row changed. sourceModel
        /// must be non-null because its runtime type is read first. Returns false when the type has
        /// no key name or after an error posted to a shared connection.
        /// </summary>
        public static bool UpdateData<T>(string connectionString, T sourceModel, string tableName, List<string> ignoreColumns = null)
        {
            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            var type = sourceModel.GetType();
            // shouldInsertKey is true so the key property stays in the mapping and its parameter
            // feeds the WHERE clause.
            var columnDictionary = GetColumnMapping(conn, type, tableName, ignoreColumns, true);

            var keyColumName = CacheableExtension.GetKeyPropertyName(type);

            if (string.IsNullOrWhiteSpace(keyColumName))
            {
                return false;
            }

            using (var updateCommand = GetUpdateCommand(columnDictionary, sourceModel, tableName, keyColumName))
            {
                updateCommand.Connection = conn;
                try
                {
                    return updateCommand.ExecuteNonQuery() > 0;
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                finally
                {
                    if (!ConnectionHelper.Instance.HasConnectionOpen)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates the row of tableName whose ID column equals identityValue with the DataRow's
        /// values, using the same column filtering and parameter typing as BulkInsert. Without a
        /// shared connection, cn is closed and reopened before use; with one, cn is used as it is.
        /// Returns true when a row changed, false when none did, and true after an error posted to
        /// a shared connection.
        /// </summary>
        public static bool BulkUpdate(SqlConnection cn, DataRow row, string tableName, int identityValue, List<string> ignoreColumns = null)
        {
            if (!ConnectionHelper.Instance.HasConnectionOpen)
            {
                cn.Close();
                cn.Open();
            }

            var tableColumns = GetSchemaByTableName(cn, tableName);

            #region Bulk

            var procedure = "UPDATE [" + tableName + "] SET {0} WHERE {1} ";

            var procedureColumnsString = string.Empty;
            var identityColumnName = "ID";

            using (var cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                foreach (var dataMappingObject in tableColumns)
                {
                    var columnName = dataMappingObject.Name;
                    if (row.Table.Columns.Contains(columnName))
                    {
                        if (columnName == "DBTimeStamp".ToLower()) continue;

                        // Add column into Proc Columns
                        if (ignoreColumns != null &&
                            ignoreColumns.FirstOrDefault(x => x.ToLower() == columnName.ToLower()) != null)
                        {
                            continue;
                        }

                        // ID is left out of the SET list because it is the column used in the
                        // WHERE clause.
                        if (columnName == "ID".ToLower()) continue;

                        var columnType = row.Table.Columns[columnName].DataType.ToString();
                        var procColumnValue = row[columnName];

                        if (columnType == "System.DateTime")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.DateTime).Value = procColumnValue;
                        }
                        else if (columnType == "System.String")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.NVarChar, dataMappingObject.MaximumLength).Value = procColumnValue == DBNull.Value ? string.Empty : procColumnValue;
                        }
                        else if (columnType == "System.Boolean")
                        {
                            if (procColumnValue != DBNull.Value)
                            {
                                procColumnValue = (bool)procColumnValue ? 1 : 0;
                            }
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Bit).Value = procColumnValue;

                        }
                        else if (columnType == "System.Decimal")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Money).Value = procColumnValue;
                        }
                        else if (columnType == "System.Single" || columnType == "System.Double")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Float).Value = procColumnValue;
                        }
                        else if (columnType == "System.Byte[]")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Binary).Value = procColumnValue;
                        }
                        else if (columnType == "System.Guid")
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.UniqueIdentifier).Value = procColumnValue;
                        }
                        else
                        {
                            cmd.Parameters.Add("@" + columnName, SqlDbType.Int).Value = procColumnValue;
                        }

                        if (sqlKeywords.Contains(columnName.ToLower()))
                        {
                            columnName = "[" + columnName + "]";
                        }

                        var param = columnName.Replace("[", string.Empty).Replace("]", string.Empty);

                        // Each kept column adds name= @param with a comma, for example qty= @qty,;
                        // the trailing comma is trimmed below.
                        procedureColumnsString = procedureColumnsString + columnName + "= @" + param + ",";
                    }
                }

                // identityValue is an int and goes straight into the SQL text; for example 42
                // gives WHERE ID=42.
                var procedureWhereString = identityColumnName + "=" + identityValue.ToString();
                procedureColumnsString = procedureColumnsString.TrimEnd(new char[] { ',' });

                procedure = string.Format(procedure, procedureColumnsString, procedureWhereString);
                cmd.CommandText = procedure;

                try
                {
                    return cmd.ExecuteNonQuery() > 0;
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }

            }
            #endregion Bulk

            return true;
        }

        #endregion Update

        #region InserOrUpdate Data

        /// <summary>
        /// Upserts one model matched by uniqueKey rather than by its key property: a row with the
        /// same uniqueKey value is updated and its key read back, otherwise a new row is inserted.
        /// Returns -1 for a null model or blank uniqueKey, the resulting key (also written to the
        /// model's key property) when one comes back, and 0 otherwise. uniqueKey must name a mapped
        /// property, since its parameter comes from the mapping.
        /// </summary>
        public static int InsertOrUpdateDataByUniqueKey<T>(string connectionString, T sourceModel, string tableName, string uniqueKey)
        {
            if (sourceModel == null || string.IsNullOrWhiteSpace(uniqueKey))
            {
                return -1;
            }

            var type = sourceModel.GetType();
            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            var entityKeyColumn = CacheableExtension.GetKeyPropertyName(type);
            // The entity key is passed as an ignored column, so it is neither set on update nor
            // supplied on insert; the database provides it.
            var columnDictionary = GetColumnMapping(conn, type, tableName, new List<string>() { entityKeyColumn }, true);

            // shouldInsertKey is false here, which together with the ignore list keeps the key out
            // of the INSERT.
            using (var insertOrUpdateCommand = GetInsertOrUpdateByUniqueKeyCommand(columnDictionary, sourceModel, tableName, entityKeyColumn, uniqueKey, false))
            {
                insertOrUpdateCommand.Connection = conn;
                object returnValue = null;

                try
                {
                    returnValue = insertOrUpdateCommand.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                finally
                {
                    if (!ConnectionHelper.Instance.HasConnectionOpen)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }

                var id = 0;
                if (returnValue != null && Int32.TryParse(returnValue.ToString(), out id) && !string.IsNullOrWhiteSpace(entityKeyColumn))
                {
                    try
                    {
                        sourceModel.GetType().GetProperty(entityKeyColumn).SetValue(sourceModel, id);
                    }
                    catch
                    {

                    }
                    return id;
                }

                return 0;
            }
        }

        /// <summary>
        /// Upserts one model by its key property: a row whose key equals the model's key is updated
        /// and that key returned; otherwise the model is inserted and SCOPE_IDENTITY returned.
        /// Example: Id 12 present in the table updates row 12 and returns 12; Id 0 with no such row
        /// inserts, returns the new identity and writes it to Id. Returns -1 for a null model and 0
        /// when nothing parses as an int.
        /// </summary>
        public static int InsertOrUpdateData<T>(string connectionString, T sourceModel, string tableName, string ignoreColumn = null, bool shouldInsertKey = false)
        {
            if (sourceModel == null)
            {
                return -1;
            }

            var type = sourceModel.GetType();

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            // The key is always mapped here so @key exists for the existence check; the
            // shouldInsertKey argument only decides whether it is also inserted.
            var columnDictionary = GetColumnMapping(conn, type, tableName, new List<string> { ignoreColumn }, true);

            var keyColumName = CacheableExtension.GetKeyPropertyName(type);

            using (var insertOrUpdateCommand = GetInsertOrUpdateCommand(columnDictionary, sourceModel, tableName, keyColumName, shouldInsertKey))
            {
                insertOrUpdateCommand.Connection = conn;
                object returnValue = null;

                try
                {
                    returnValue = insertOrUpdateCommand.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                finally
                {
                    if (!ConnectionHelper.Instance.HasConnectionOpen)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }

                var id = 0;
                if (returnValue != null && Int32.TryParse(returnValue.ToString(), out id) && !string.IsNullOrWhiteSpace(keyColumName))
                {
                    try
                    {
                        sourceModel.GetType().GetProperty(keyColumName).SetValue(sourceModel, id);
                    }
                    catch
                    {

                    }
                    return id;
                }

                return 0;
            }
        }

        /// <summary>
        /// Runs the key-based upsert for each non-null model on one reused command and writes the
        /// returned key back when it is a writable int. Unlike the single-model methods, the
        /// mapping and key lookup use typeof(T) rather than an element's runtime type. Returns true
        /// for empty input, after all rows, and after an error posted to a shared connection.
        /// </summary>
        public static bool InsertOrUpdateMultipleData<T>(string connectionString, List<T> sourceModels, string tableName, string ignoreColumn = null, bool shouldInsertKey = false)
        {
            if (sourceModels == null || !sourceModels.Any())
            {
                return true;
            }

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            // Setup Dictionary
            var type = typeof(T);
            var columnDictionary = GetColumnMapping(conn, type, tableName, new List<string> { ignoreColumn }, true);

            // Setup IdentityColumn to return result from destination table
            var keyColumName = CacheableExtension.GetKeyPropertyName(typeof(T));
            var identityPropertyInfo = string.IsNullOrWhiteSpace(keyColumName)
              ? null
              : type.GetProperty(keyColumName);

            if (identityPropertyInfo != null)
            {
                if (!identityPropertyInfo.CanWrite || identityPropertyInfo.PropertyType != typeof(Int32))
                {
                    identityPropertyInfo = null;
                }
            }

            try
            {
                // One command text serves every model; its parameters are replaced for each item
                // by BuildCommandParameters.
                using (var insertOrUpdateCmd = GetInsertOrUpdateCommand(columnDictionary, tableName, keyColumName, shouldInsertKey))
                {
                    insertOrUpdateCmd.Connection = conn;
                    foreach (var item in sourceModels)
                    {
                        if (item != null)
                        {
                            BuildCommandParameters(insertOrUpdateCmd, columnDictionary, item);

                            object returnValue = null;

                            returnValue = insertOrUpdateCmd.ExecuteScalar();

                            var id = 0;
                            if (identityPropertyInfo != null && returnValue != null && Int32.TryParse(returnValue.ToString(), out id))
                            {
                                try
                                {
                                    identityPropertyInfo.SetValue(item, id);
                                }
                                catch
                                {

                                }

                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ThrowTransactionException(ex);
            }
            finally
            {
                if (!ConnectionHelper.Instance.HasConnectionOpen)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            return true;
        }

        #endregion InserOrUpdate Data

        #region Delete Data

        /// <summary>
        /// Deletes rows where column tableID equals value and returns true if any row was removed.
        /// Both go straight into the SQL text; example: table Item, value 7 and the default tableID
        /// give DELETE [Item] WHERE ID = 7.
        /// </summary>
        public static bool DeleteData(string connectionString, string tableName, int value, string tableID = "ID")
        {
            var deleteQuery = string.Format("DELETE [" + tableName + "] WHERE {0} = {1} ", tableID, value);

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            using (var SourceCommand = new SqlCommand(deleteQuery, conn))
            {
                try
                {
                    return SourceCommand.ExecuteNonQuery() > 0;
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                finally
                {
                    if (!ConnectionHelper.Instance.HasConnectionOpen)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the row whose key equals the model's key value, using the query from
        /// GetDeleteDataQuery; returns true when a row was removed and throws when the type has no
        /// key property.
        /// </summary>
        public static bool DeleteData<T>(string connectionString, string tableName, T sourceModel)
        {
            var deleteQuery = GetDeleteDataQuery(tableName, sourceModel);

            SqlConnection conn = null;

            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                conn = ConnectionHelper.Instance.Connection;
            }
            else
            {
                conn = new SqlConnection(connectionString);
                conn.Open();
            }

            using (var SourceCommand = new SqlCommand(deleteQuery, conn))
            {
                try
                {
                    return SourceCommand.ExecuteNonQuery() > 0;
                }
                catch (Exception ex)
                {
                    ThrowTransactionException(ex);
                }
                finally
                {
                    if (!ConnectionHelper.Instance.HasConnectionOpen)
                    {
                        conn.Close();
                        conn.Dispose();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes models one at a time and stops at the first model that removes no row, returning
        /// false; rows deleted before it stay deleted. Null models are skipped, and each DeleteData
        /// call obtains its own connection when no shared one is open.
        /// </summary>
        public static bool DeleteMultipleData<T>(string connectionString, List<T> sourceModels, string tableName, List<string> ignoreColumns = null)
        {
            if (sourceModels == null || sourceModels.Count == 0)
            {
                return true;
            }

            foreach (var model in sourceModels)
            {
                if (model != null && DeleteData(connectionString, tableName, model) == false)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion Delete Data

        #region Helper methods

        /// <summary>
        /// Builds DELETE [table] WHERE key = 'value' from the model's key property; the value is
        /// turned into text and single quotes are doubled so it stays inside the literal. Example:
        /// key Code with value A'B gives WHERE Code = 'A''B'; an int key 5 gives WHERE Id = '5',
        /// which SQL Server converts for the comparison. Returns an empty string for a null model.
        /// </summary>
        public static string GetDeleteDataQuery<T>(string tableName, T sourceModel)
        {
            if (sourceModel == null)
            {
                return string.Empty;
            }

            var deleteQueryTemplate = "DELETE [" + tableName + "] WHERE {0} = '{1}'";

            var type = sourceModel.GetType();
            var properties = type.GetProperties();

            var keyPropertyName = CacheableExtension.GetKeyPropertyName(type);
            var primaryKeyPropertyInfo = properties.FirstOrDefault(o => keyPropertyName == o.Name);

            // Models whose type has no key property cannot be deleted this way; the message points
            // to the overload that takes an explicit column and value.
            if (primaryKeyPropertyInfo == null)
            {
                throw new Exception(
                    "Cannot found the Primary Key, please use the method DeleteData(string connectionString, string tableName, int value, string tableID).");
            }

            return string.Format(deleteQueryTemplate, primaryKeyPropertyInfo.Name,
                Convert.ToString(primaryKeyPropertyInfo.GetValue(sourceModel)).Replace("'", "''"));
        }

        /// <summary>
        /// Reads propName from src's runtime type, so properties declared on a subclass are found;
        /// src must be non-null and the property must exist.
        /// </summary>
        private static object GetPropValue(object src, string propName)
        {
            return src.GetType().GetProperty(propName).GetValue(src, null);
        }

        /// <summary>
        /// Check if this property is a column on database
        /// 
        /// eg: 
        /// [IsColumn (false)]
        /// public string ID { get; set }
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        private static bool ColumnCanInsert(PropertyInfo prop)
        {
            // Only the first attribute returned, inherited ones included, is inspected: if it is
            // an IsColumnAttribute its IsColumn flag decides, otherwise the property counts as a
            // column, as does one with no attributes.
            var attributes = prop.GetCustomAttributes(true);

            if (!attributes.Any())
            {
                return true;
            }
            else
            {
                var attribute = attributes[0] as IsColumnAttribute;
                if (attribute == null)
                {
                    return true;
                }
                else
                {
                    return attribute.IsColumn;
                }
            }
        }

        /// <summary>
        /// Returns the full type name with Nullable&lt;&gt; removed, so int? and int both give
        /// System.Int32; BuildCommandParameters uses this to pick one SqlDbType for both.
        /// </summary>
        private static string GetTypeNameIncludedNullable(PropertyInfo propertyInfo)
        {
            var columnType = propertyInfo.PropertyType;
            if (columnType.IsGenericType && columnType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                columnType = columnType.GetGenericArguments()[0];
            }

            return columnType.FullName;
        }

        #endregion Helper methods

        #region SQL

        /// <summary>
        /// The Columns schema restrictions are catalog, schema and table name, so this returns the
        /// columns of every table called tableName in the current database, whatever its schema.
        /// </summary>
        private static List<DataMappingColumn> GetSchemaByTableName(SqlConnection conn, string tableName)
        {
            return GetColumnList(conn.GetSchema("Columns", new[] { null, null, tableName }));
        }

        /// <summary>
        /// Every COLUMN_NAME is lower-cased so later lookups can compare against
        /// pInfo.Name.ToLower(). When CHARACTER_MAXIMUM_LENGTH is not an int, such as DBNull for
        /// numeric columns, int.MaxValue is used as the string parameter size.
        /// </summary>
        private static List<DataMappingColumn> GetColumnList(DataTable table)
        {
            var columns = new List<DataMappingColumn>();
            foreach (DataRow row in table.Rows)
            {
                var f = new DataMappingColumn()
                {
                    Name = row["COLUMN_NAME"].ToString().ToLower(),
                    MaximumLength =
                        row["CHARACTER_MAXIMUM_LENGTH"] is int ? (int)row["CHARACTER_MAXIMUM_LENGTH"] : int.MaxValue
                };

                columns.Add(f);
            }
            return columns;
        }

        #endregion SQL

        #region Mapping

        /// <summary>
        /// Pairs each public property of modelType with the schema column of the same name,
        /// compared in lower case, keyed by PropertyInfo. A property is left out when the table has
        /// no such column, when its name is in ignoreColumns (null entries skipped, case ignored),
        /// when it is the key property and shouldInsertKey is false, or when it is named exactly
        /// DBTimeStamp. Example: properties Id, Name and Total against columns id and name with
        /// shouldInsertKey false give only Name.
        /// </summary>
        private static Dictionary<PropertyInfo, DataMappingColumn> GetColumnMapping(SqlConnection cn, Type modelType, string tableName, List<string> ignoreColumns = null, bool shouldInsertKey = false)
        {
            var tableColumns = GetSchemaByTableName(cn, tableName);

            var modelProperties = modelType.GetProperties();
            var columnDictionary = new Dictionary<PropertyInfo, DataMappingColumn>();

            var primaryKeyColumnName = CacheableExtension.GetKeyPropertyName(modelType);

            foreach (var pInfo in modelProperties)
            {
                var column = tableColumns.FirstOrDefault(o => o.Name == pInfo.Name.ToLower());

                if (column == null)
                {
                    continue;
                }

                if (ignoreColumns != null && ignoreColumns.Any(a => a != null && a.Equals(column.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                if (!shouldInsertKey && pInfo.Name == primaryKeyColumnName)
                {
                    //ignore identity column
                    continue;
                }
                // Compared case-sensitively against the property name, unlike the lower-case
                // checks in BulkInsert and BulkUpdate.
                if (pInfo.Name == "DBTimeStamp")
                {
                    continue;
                }

                columnDictionary.Add(pInfo, column);
            }

            return columnDictionary;
        }

        /// <summary>
        /// Builds the INSERT text and fills parameters from one model; the caller still has to set
        /// Connection.
        /// </summary>
        private static SqlCommand GetInsertCommand(Dictionary<PropertyInfo, DataMappingColumn> properties, object sourceModel, string tableName)
        {
            SqlCommand insertCommand = GetInsertCommand(properties, tableName);
            BuildCommandParameters(insertCommand, properties, sourceModel);

            return insertCommand;
        }

        private static SqlCommand GetInsertCommand(Dictionary<PropertyInfo, DataMappingColumn> properties, string tableName)
        {
            // Example: properties Name and Price on table Item give INSERT INTO [Item]
            // ([Name],[Price]) VALUES (@Name,@Price); SELECT SCOPE_IDENTITY(); so the single
            // scalar result is the new identity.
            var insertQueryTemplateString = "INSERT INTO [" + tableName + "] ({0}) VALUES ({1}); SELECT SCOPE_IDENTITY();";

            var procedureColumnsString = string.Join(",",
                properties.Keys.Select(o => string.Format("[{0}]", o.Name)));

            var procedureParamterString = string.Join(",",
                properties.Keys.Select(o => String.Format("@{0}", o.Name)));

            var insertCommand = new SqlCommand();

            insertQueryTemplateString = string.Format(insertQueryTemplateString,
                procedureColumnsString.Trim(new char[] { ',' }),
                procedureParamterString.Trim(new char[] { ',' }));

            insertCommand.CommandText = insertQueryTemplateString;
            return insertCommand;
        }

        private static void BuildCommandParameters(SqlCommand cmd, Dictionary<PropertyInfo, DataMappingColumn> properties,
      object sourceModel)
        {
            // Without clearing, a second model would add a duplicate @name for every column.
            cmd.Parameters.Clear();
            foreach (var pInfo in properties.Keys)
            {
                var column = properties[pInfo];
                var columnName = pInfo.Name;
                var columnValue = GetPropValue(sourceModel, columnName);
                var columnType = GetTypeNameIncludedNullable(pInfo);

                if (columnValue == null)
                {
                    columnValue = DBNull.Value;
                }

                // BaseType is Enum only for non-nullable enums; a nullable enum property falls
                // through to the final branch and is sent as Int with its raw value.
                if (pInfo.PropertyType.BaseType.FullName == "System.Enum")
                {
                    columnValue = EnumHelpes.GetIndexByEnum(columnValue);
                    cmd.Parameters.Add("@" + columnName, SqlDbType.Int).Value = columnValue;
                }
                else if (columnType == "System.DateTime")
                {
                    cmd.Parameters.Add("@" + columnName, SqlDbType.DateTime).Value = columnValue;
                }
                else if (columnType == "System.String")
                {
                    // The size comes from the schema column's maximum length found by
                    // GetColumnList.
                    cmd.Parameters.Add("@" + columnName, SqlDbType.NVarChar, column.MaximumLength).Value = columnValue == DBNull.Value ? string.Empty : columnValue;
                }
                else if (columnType == "System.Boolean")
                {
                    // The DBNull test comes first because casting DBNull to bool would throw.
                    if (columnValue != DBNull.Value)
                    {
                        columnValue = (bool)columnValue ? 1 : 0;
                    }
                    cmd.Parameters.Add("@" + columnName, SqlDbType.Bit).Value = columnValue;
                }
                else if (columnType == "System.Decimal")
                {
                    cmd.Parameters.Add("@" + columnName, SqlDbType.Money).Value = columnValue;
                }
                else if (columnType == "System.Single" || columnType == "System.Double")
                {
                    cmd.Parameters.Add("@" + columnName, SqlDbType.Float).Value = columnValue;
                }
                else if (columnType == "System.Byte[]")
                {
                    cmd.Parameters.Add("@" + columnName, SqlDbType.Binary).Value = columnValue;
                }
                else if (columnType == "System.Guid")
                {
                    cmd.Parameters.Add("@" + columnName, SqlDbType.UniqueIdentifier).Value = columnValue;
                }
                else
                {
                    cmd.Parameters.Add("@" + columnName, SqlDbType.Int).Value = columnValue;
                }
            }
        }

        private static SqlCommand GetUpdateCommand(Dictionary<PropertyInfo, DataMappingColumn> properties,
            object sourceModel, string tableName, string identityColumnName)
        {
            SqlCommand updateCommand = GetUpdateCommand(properties, tableName, identityColumnName);
            BuildCommandParameters(updateCommand, properties, sourceModel);

            return updateCommand;
        }

        private static SqlCommand GetUpdateCommand(Dictionary<PropertyInfo, DataMappingColumn> properties,
            string tableName, string identityColumnName)
        {
            var updateCommand = new SqlCommand();

            var updateSqlTemplate = "UPDATE [" + tableName + "] SET {0} WHERE {1} ";

            var procedureColumnsString = string.Join(",",
                properties.Keys.Where(o => o.Name != identityColumnName).Select(o => string.Format("[{0}] = @{0}", o.Name)));

            // The key is matched through its own parameter, so its value comes from the model
            // through BuildCommandParameters like any other column.
            var primaryKeyParameterString = string.Format("[{0}] = @{0}", identityColumnName);

            updateSqlTemplate = string.Format(updateSqlTemplate, procedureColumnsString, primaryKeyParameterString);
            updateCommand.CommandText = updateSqlTemplate;

            return updateCommand;
        }

        /// <summary>
        /// Builds the key-based upsert text and fills its parameters from one model, ready for a
        /// connection.
        /// </summary>
        private static SqlCommand GetInsertOrUpdateCommand(Dictionary<PropertyInfo, DataMappingColumn> properties,
            object sourceModel, string tableName, string identityColumnName, bool shouldInsertKey)
        {
            SqlCommand insertOrUpdateCommand = GetInsertOrUpdateCommand(properties, tableName, identityColumnName, shouldInsertKey);
            BuildCommandParameters(insertOrUpdateCommand, properties, sourceModel);

            return insertOrUpdateCommand;
        }

        /// <summary>
        /// Builds an IF EXISTS upsert keyed by uniqueKeyName: the update path sets every mapped
        /// column except the identity and the unique key and then selects the identity column of
        /// the first matching row; the insert path inserts the mapped columns and selects
        /// SCOPE_IDENTITY. Either way the command returns one scalar that the caller parses as the
        /// key. Parameters are filled from sourceModel before returning.
        /// </summary>
        private static SqlCommand GetInsertOrUpdateByUniqueKeyCommand(Dictionary<PropertyInfo, DataMappingColumn> properties, object sourceModel, string tableName, string identityColumnName, string uniqueKeyName, bool shouldInsertKey)
        {
            var insertOrUpdateCommand = new SqlCommand();
            var whereClause = string.Format("[{0}] = @{0}", uniqueKeyName);
            var columnNameList = string.Join(",",
              properties.Keys.Where(o => o.Name != identityColumnName && o.Name != uniqueKeyName)
                  .Select(o => string.Format("[{0}] = @{0}", o.Name)));

            // With shouldInsertKey false the identity column is kept out of the INSERT; the
            // update's SET list always excludes it.
            var insertColumns = string.Join(",",
                 properties.Keys
                     .Where(o => shouldInsertKey || o.Name != identityColumnName).Select(o => string.Format("[{0}]", o.Name)));
            var insertParameters = string.Join(",",
                properties.Keys.Where(o => shouldInsertKey || o.Name != identityColumnName).Select(o => String.Format("@{0}", o.Name)));
            // The existence check and the key SELECT read with NOLOCK, so they take no shared
            // locks while reading the table.
            string ignoreLockHint = "WITH (NOLOCK)";
            string sqlCommand =
                @"
                            IF EXISTS(SELECT 1 FROM [" + tableName + "] " + ignoreLockHint + " WHERE " + whereClause + @")
                                BEGIN            
                                    UPDATE [" + tableName + "] SET " + columnNameList + " WHERE " + whereClause + @";
                                    SELECT TOP 1 " + identityColumnName + " FROM [" + tableName + "] " + ignoreLockHint + " WHERE " + whereClause + @";
                                END
                            ELSE
                                BEGIN            
                                    INSERT INTO [" + tableName + "] (" + insertColumns + ") VALUES (" + insertParameters + @");
                                    SELECT SCOPE_IDENTITY();
                                END";
            insertOrUpdateCommand.CommandText = sqlCommand;
            BuildCommandParameters(insertOrUpdateCommand, properties, sourceModel);
            return insertOrUpdateCommand;
        }

        private static SqlCommand GetInsertOrUpdateCommand(Dictionary<PropertyInfo, DataMappingColumn> properties, string tableName, string identityColumnName, bool shouldInsertKey)
        {
            var insertOrUpdateCommand = new SqlCommand();
            // Example: key Id gives [Id] = @Id, used in both the existence check and the UPDATE.
            var whereClause = string.Format("[{0}] = @{0}", identityColumnName);
            var columnNameList = string.Join(",",
              properties.Keys.Where(o => o.Name != identityColumnName).Select(o => string.Format("[{0}] = @{0}", o.Name)));

            var insertColumns = string.Join(",",
                 properties.Keys.Where(o => shouldInsertKey || (!shouldInsertKey && o.Name != identityColumnName)).Select(o => string.Format("[{0}]", o.Name)));
            var insertParameters = string.Join(",",
              properties.Keys.Where(o => shouldInsertKey || (!shouldInsertKey && o.Name != identityColumnName)).Select(o => String.Format("@{0}", o.Name)));

            string sqlCommand =
                @"
                            IF EXISTS(SELECT 1 FROM [" + tableName + "] WITH (NOLOCK) WHERE " + whereClause + @")
                                BEGIN            
                                    UPDATE [" + tableName + "] SET " + columnNameList + " WHERE " + whereClause +
                                    @";
                                    SELECT @" + identityColumnName + @";
                                END
                            ELSE
                                BEGIN            
                                    INSERT INTO [" + tableName + "] (" + insertColumns + ") VALUES (" + insertParameters + @");
                                    SELECT SCOPE_IDENTITY();
                                END";
            insertOrUpdateCommand.CommandText = sqlCommand;

            return insertOrUpdateCommand;
        }
        #endregion Mapping

        #region Helper for timestamp

        /// <summary>
        /// Turns an 8-byte rowversion into a ulong; SQL Server sends the bytes most significant
        /// first while BitConverter reads them in the machine's order, little-endian on common
        /// platforms, so they are reversed first. Example: 00 00 00 00 00 00 07 D1 reversed reads
        /// as 2001. Reverse works in place, so the array passed in is left reversed. Input that is
        /// not a byte array, or an empty array, gives 0.
        /// </summary>
        private static ulong TimeStampToULong(object timeStamp)
        {
            if (timeStamp != null && timeStamp is Byte[])
            {
                Byte[] bytes = timeStamp as Byte[];
                if (bytes.Length > 0)
                {
                    System.Array.Reverse(bytes);
                    return BitConverter.ToUInt64(bytes, 0);
                }
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// With a shared connection open, the exception goes to ConnectionHelper.PostFail and this
        /// method returns normally, so callers continue to their own fallback return; without one
        /// it is rethrown to the caller.
        /// </summary>
        private static void ThrowTransactionException(Exception ex)
        {
            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                ConnectionHelper.Instance.PostFail(ex);
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lower-case column names that BulkInsert and BulkUpdate wrap in brackets; they are
        /// compared against the already lower-cased schema names.
        /// </summary>
        static string[] sqlKeywords = new string[4] { "open", "shift", "close", "count" };
    }
}
