/*
 * Keeps one process-wide unit of work. Factories register by model type, and models report
 * themselves through AddChange and RemoveChange into three change sets grouped by state and table
 * name. Commit opens a connection from ModelHelper and writes every pending delete, insert and
 * update inside one transaction. The SQL is built from each table's columns and the model's
 * matching properties. Commit then resets the written models and empties the sets. ReloadData
 * discards pending work and asks every factory to reload.
 */
using SelneRia.CustomExtension.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace SelneRia.CustomExtension.Framework.Data
{
    /// <summary>
    /// The change sets that every factory records its inserts, updates and deletes in, per table,
    /// and the commit that writes them all in one database transaction.
    /// </summary>
    public sealed class DataManager
    {
        /// <summary>
        /// Created once, when the class is first used; with the constructor private, every caller
        /// shares these change sets and factories.
        /// </summary>
        private static readonly DataManager instance = new DataManager();

        private readonly Dictionary<Type, IFactory> tableFactory = new Dictionary<Type, IFactory>();
        /// <summary>
        /// Keys compare ignoring case, so "Item" and "ITEM" share one list.
        /// </summary>
        private readonly Dictionary<string, List<IModel>> insertedObjects = new Dictionary<string, List<IModel>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<IModel>> updatedObjects = new Dictionary<string, List<IModel>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<IModel>> deletedObjects = new Dictionary<string, List<IModel>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// GetValues fills this on the first write to each table, and the entry lasts for the
        /// instance's lifetime. CleanChanges and ReloadData leave it alone, so a table altered
        /// while the program runs keeps the column list first read.
        /// </summary>
        private readonly Dictionary<string, List<string>> tableColumns = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        private DataManager()
        {
            // These public views wrap the same dictionaries, so they always show the current sets.
            // The lists inside them are the live, writable lists.
            TableFactory = new ReadOnlyDictionary<Type, IFactory>(tableFactory);
            InsertedObjects = new ReadOnlyDictionary<string, List<IModel>>(insertedObjects);
            UpdatedObjects = new ReadOnlyDictionary<string, List<IModel>>(updatedObjects);
            DeletedObjects = new ReadOnlyDictionary<string, List<IModel>>(deletedObjects);
        }

        public static DataManager Instance => instance;

        public ReadOnlyDictionary<Type, IFactory> TableFactory { get; }

        public ReadOnlyDictionary<string, List<IModel>> InsertedObjects { get; }

        public ReadOnlyDictionary<string, List<IModel>> UpdatedObjects { get; }

        public ReadOnlyDictionary<string, List<IModel>> DeletedObjects { get; }

        /// <summary>
        /// RemoveChange drops a table's entry once its list is empty, which lets this fall back to
        /// false when nothing is pending.
        /// </summary>
        public bool HasChanged => insertedObjects.Count > 0 || updatedObjects.Count > 0 || deletedObjects.Count > 0;

        /// <summary>
        /// Writes the deletes, then the inserts, then the updates; all or none. Afterwards the
        /// models are unchanged and the change sets empty.
        /// </summary>
        public void Commit()
        {
            if (!HasChanged)
            {
                return;
            }
            using (var connection = new SqlConnection(ModelHelper.ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // An exception in any of these loops leaves the transaction uncommitted, and
                    // disposing it rolls every statement back. The change sets stay as they were,
                    // because they are cleared only after the commit.
                    foreach (var pair in deletedObjects)
                    {
                        foreach (var model in pair.Value)
                        {
                            Delete(connection, transaction, pair.Key, model);
                        }
                    }
                    foreach (var pair in insertedObjects)
                    {
                        foreach (var model in pair.Value)
                        {
                            Insert(connection, transaction, pair.Key, model);
                        }
                    }
                    foreach (var pair in updatedObjects)
                    {
                        foreach (var model in pair.Value)
                        {
                            Update(connection, transaction, pair.Key, model);
                        }
                    }
                    transaction.Commit();
                }
            }
            // Only inserted and updated models are reset here; deleted models keep their state.
            // Inserted models already hold the identity that Insert wrote back.
            foreach (var model in insertedObjects.Values.Concat(updatedObjects.Values).SelectMany(o => o))
            {
                model.ModelState = ModelState.None;
                model.HasChanged = false;
            }
            CleanChanges();
        }

        public void ReloadData()
        {
            CleanChanges();
            // The factories are copied to a list first, so a registration made during a reload
            // does not disturb the loop.
            foreach (var factory in tableFactory.Values.ToList())
            {
                factory.ReloadData();
            }
        }

        public void CleanChanges()
        {
            insertedObjects.Clear();
            updatedObjects.Clear();
            deletedObjects.Clear();
        }

        internal void RegisterFactory(Type modelType, IFactory factory)
        {
            tableFactory[modelType] = factory;
        }

        /// <summary>
        /// Any state other than Inserted or Deleted lands in the updated set. Contains stops a
        /// model from being listed twice. Nothing here takes the model out of a set it entered
        /// under an earlier state; RemoveChange clears it from all three.
        /// </summary>
        internal void AddChange(string tableName, IModel model)
        {
            var changes = model.ModelState == ModelState.Inserted ? insertedObjects
                : model.ModelState == ModelState.Deleted ? deletedObjects : updatedObjects;
            if (!changes.TryGetValue(tableName, out var list))
            {
                changes[tableName] = list = new List<IModel>();
            }
            if (!list.Contains(model))
            {
                list.Add(model);
            }
        }

        /// <summary>
        /// Dropping the table's entry once its list is empty is what lets HasChanged return to
        /// false.
        /// </summary>
        internal void RemoveChange(string tableName, IModel model)
        {
            foreach (var changes in new[] { insertedObjects, updatedObjects, deletedObjects })
            {
                if (changes.TryGetValue(tableName, out var list) && list.Remove(model) && list.Count == 0)
                {
                    changes.Remove(tableName);
                }
            }
        }

        /// <summary>
        /// Yields the table's pending inserts and then its pending updates; deletes are left out.
        /// The sequence is lazy and reads the live lists when enumerated.
        /// </summary>
        internal IEnumerable<IModel> GetChanges(string tableName)
        {
            return new[] { insertedObjects, updatedObjects }.SelectMany(o => o.TryGetValue(tableName, out var list) ? list : Enumerable.Empty<IModel>());
        }

        private void Insert(SqlConnection connection, SqlTransaction transaction, string tableName, IModel model)
        {
            var keyName = model.GetKeyPropertyName();
            var factory = ModelHelper.GetFactory(model.GetType());
            var insertKey = factory == null || factory.ShouldInsertKey;
            var values = GetValues(connection, transaction, tableName, model)
                .Where(o => insertKey || !string.Equals(o.Key, keyName, StringComparison.OrdinalIgnoreCase)).ToList();
            using (var command = new SqlCommand(string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", tableName,
                string.Join(", ", values.Select(o => "[" + o.Key + "]")), string.Join(", ", values.Select((o, i) => "@p" + i))), connection, transaction))
            {
                AddParameters(command, values);
                if (insertKey)
                {
                    command.ExecuteNonQuery();
                    return;
                }
                command.CommandText += " SELECT SCOPE_IDENTITY()";
                // The key property is matched by its exact name here, while GetValues matches
                // columns ignoring case. First throws when no property has that name.
                var key = model.GetType().GetProperties().First(o => o.Name == keyName);
                var identity = command.ExecuteScalar();
                if (key != null && identity != null && !(identity is DBNull))
                {
                    key.SetValue(model, Convert.ChangeType(identity, Nullable.GetUnderlyingType(key.PropertyType) ?? key.PropertyType));
                }
            }
        }

        private void Update(SqlConnection connection, SqlTransaction transaction, string tableName, IModel model)
        {
            var keyName = model.GetKeyPropertyName();
            var values = GetValues(connection, transaction, tableName, model)
                .Where(o => !string.Equals(o.Key, keyName, StringComparison.OrdinalIgnoreCase)).ToList();
            using (var command = new SqlCommand(string.Format("UPDATE [{0}] SET {1} WHERE [{2}] = @key", tableName,
                string.Join(", ", values.Select((o, i) => "[" + o.Key + "] = @p" + i)), keyName), connection, transaction))
            {
                AddParameters(command, values);
                command.Parameters.AddWithValue("@key", ToParameter(model.GetType().GetProperties().First(o => o.Name == keyName).GetValue(model)));
                command.ExecuteNonQuery();
            }
        }

        private static void Delete(SqlConnection connection, SqlTransaction transaction, string tableName, IModel model)
        {
            var keyName = model.GetKeyPropertyName();
            using (var command = new SqlCommand(string.Format("DELETE FROM [{0}] WHERE [{1}] = @key", tableName, keyName), connection, transaction))
            {
                command.Parameters.AddWithValue("@key", ToParameter(model.GetType().GetProperties().First(o => o.Name == keyName).GetValue(model)));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The model's values for the columns that the table has, by property name.
        /// </summary>
        private List<KeyValuePair<string, object>> GetValues(SqlConnection connection, SqlTransaction transaction, string tableName, IModel model)
        {
            if (!tableColumns.TryGetValue(tableName, out var columns))
            {
                columns = new List<string>();
                // TOP 0 returns the table's shape without any rows. The command runs on the open
                // transaction, because a command on that connection must be enlisted in it.
                // Columns read as byte arrays, such as rowversion or varbinary, are never listed
                // and so are never written.
                using (var command = new SqlCommand(string.Format("SELECT TOP 0 * FROM [{0}]", tableName), connection, transaction))
                using (var reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (reader.GetFieldType(i) != typeof(byte[]))
                        {
                            columns.Add(reader.GetName(i));
                        }
                    }
                }
                tableColumns[tableName] = columns;
            }
            var result = new List<KeyValuePair<string, object>>();
            // Columns with no readable, non-indexed property of the same name are skipped, and
            // properties with no matching column are ignored. The result follows the table's
            // column order.
            foreach (var column in columns)
            {
                var property = model.GetType().GetProperties().FirstOrDefault(o => string.Equals(o.Name, column, StringComparison.OrdinalIgnoreCase));
                if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    result.Add(new KeyValuePair<string, object>(column, property.GetValue(model)));
                }
            }
            return result;
        }

        private static void AddParameters(SqlCommand command, List<KeyValuePair<string, object>> values)
        {
            for (int i = 0; i < values.Count; i++)
            {
                command.Parameters.AddWithValue("@p" + i, ToParameter(values[i].Value));
            }
        }

        /// <summary>
        /// Null becomes DBNull. An enum goes as its number, so a member with value 3 is sent as 3;
        /// a value outside the int range throws OverflowException.
        /// </summary>
        private static object ToParameter(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            return value is Enum ? Convert.ToInt32(value) : value;
        }
    }
}
