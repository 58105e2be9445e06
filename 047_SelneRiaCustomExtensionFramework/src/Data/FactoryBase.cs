using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SelneRia.CustomExtension.Framework.Data
{
    /// <summary>
    /// Per-table data access over the DataManager's change sets. The rows of the table (or of any
    /// query) are read into models column by column, onto the properties of the same name. Insert,
    /// Update and Delete only record the change; TransactionModelBase.CommitData writes them. A
    /// lazy factory loads its models on first use, the others on every reload.
    /// </summary>
    public abstract class FactoryBase<T> : IFactory<T> where T : IModel, new()
    {
        private readonly ObservableCollection<T> models = new ObservableCollection<T>();
        private readonly ReadOnlyObservableCollection<T> readOnlyModels;
        private bool isLoaded;

        protected FactoryBase()
        {
            readOnlyModels = new ReadOnlyObservableCollection<T>(models);
            if (IsDataFactory)
            {
                DataManager.Instance.RegisterFactory(typeof(T), this);
            }
        }

        public string TableName => GetTableName();

        public virtual string ConnectionString => ModelHelper.ConnectionString;

        public virtual bool ShouldInsertKey => true;

        public virtual bool LazyLoad => false;

        /// <summary>
        /// False for a factory whose models stand in no table.
        /// </summary>
        protected virtual bool IsDataFactory => true;

        /// <summary>
        /// The loaded models; the first use loads them.
        /// </summary>
        public ReadOnlyObservableCollection<T> Models
        {
            get
            {
                EnsureLoaded();
                return readOnlyModels;
            }
        }

        /// <summary>
        /// The models held so far, without loading the table.
        /// </summary>
        protected ObservableCollection<T> InternalModels => models;

        public bool Insert(T model)
        {
            return OnInsert(model);
        }

        public bool Update(T model)
        {
            return OnUpdate(model);
        }

        public bool Delete(T model)
        {
            return OnDelete(model);
        }

        public bool Delete(IEnumerable<T> models)
        {
            var result = true;
            foreach (var model in models.ToList())
            {
                result &= OnDelete(model);
            }
            return result;
        }

        /// <summary>
        /// Deletes the children of the given model, which is being deleted.
        /// </summary>
        public void ParentDeleted(IModel parent)
        {
            Delete(((parent as IParentModel)?.GetChildren() ?? Enumerable.Empty<IModel>()).OfType<T>().ToList());
        }

        public IEnumerable<T> GetItems(Func<T, bool> predicate)
        {
            return Models.Where(predicate);
        }

        public IEnumerable<T> GetItems()
        {
            return Models;
        }

        public ObservableCollection<T> GetAll()
        {
            return OnGetAll();
        }

        public T GetSpecificItemByKey(object key)
        {
            return OnGetItemByKey(key);
        }

        public T GetNewSpecificItem()
        {
            var model = new T();
            (model as ModelBase)?.SetFactory(this);
            model.HasChanged = false;
            return model;
        }

        public bool HasTable()
        {
            return IsDataFactory && DbHelper.TBL_Exists(TableName, ConnectionString);
        }

        /// <summary>
        /// Drops the loaded models; a factory that is not lazy loads them again at once.
        /// </summary>
        public void ReloadData()
        {
            CleanUpData();
            if (!LazyLoad)
            {
                EnsureLoaded();
            }
        }

        public virtual void CleanUpData()
        {
            models.Clear();
            isLoaded = false;
        }

        bool IFactory.Update(IModel model) => model is T typed && Update(typed);

        bool IFactory.Insert(IModel model) => model is T typed && Insert(typed);

        IModel IFactory.GetNewItem() => GetNewSpecificItem();

        IModel IFactory.GetItemByKey(object key) => GetSpecificItemByKey(key);

        IEnumerable<IModel> IFactory.GetAllModels() => Models.Cast<IModel>();

        #region Overridable

        protected abstract string GetTableName();

        protected abstract T OnGetItemByKey(object key);

        protected virtual ObservableCollection<T> OnGetAll()
        {
            return GetItems($"SELECT * FROM [{GetTableName()}] WITH(NOLOCK)");
        }

        /// <summary>
        /// Marks the model new and holds it until the commit.
        /// </summary>
        protected virtual bool OnInsert(T model)
        {
            if (model == null)
            {
                return false;
            }
            (model as ModelBase)?.SetFactory(this);
            model.ModelState = ModelState.Inserted;
            if (!models.Contains(model))
            {
                models.Add(model);
            }
            DataManager.Instance.AddChange(TableName, model);
            return true;
        }

        protected virtual bool OnUpdate(T model)
        {
            if (model == null || model.ModelState == ModelState.Deleted)
            {
                return false;
            }
            if (model.ModelState != ModelState.Inserted)
            {
                model.ModelState = ModelState.Updated;
                DataManager.Instance.AddChange(TableName, model);
            }
            return true;
        }

        /// <summary>
        /// A model inserted since the last commit is only forgotten; the others are deleted at the
        /// commit.
        /// </summary>
        protected virtual bool OnDelete(T model)
        {
            if (model == null)
            {
                return false;
            }
            var wasInserted = model.ModelState == ModelState.Inserted;
            DataManager.Instance.RemoveChange(TableName, model);
            model.ModelState = ModelState.Deleted;
            if (!wasInserted)
            {
                DataManager.Instance.AddChange(TableName, model);
            }
            models.Remove(model);
            return true;
        }

        #endregion

        #region Reading

        /// <summary>
        /// The models of the rows the query returns; they are not added to the loaded models.
        /// </summary>
        protected ObservableCollection<T> GetItems(string query)
        {
            var result = new ObservableCollection<T>();
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(query, connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    var properties = new PropertyInfo[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var property = typeof(T).GetProperties().FirstOrDefault(o => string.Equals(o.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase));
                        properties[i] = property != null && property.CanWrite && property.GetIndexParameters().Length == 0 ? property : null;
                    }
                    while (reader.Read())
                    {
                        var model = GetNewSpecificItem();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (properties[i] != null && !reader.IsDBNull(i))
                            {
                                properties[i].SetValue(model, ConvertValue(reader.GetValue(i), properties[i].PropertyType));
                            }
                        }
                        model.ModelState = ModelState.None;
                        model.HasChanged = false;
                        result.Add(model);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The models of this table that wait in the DataManager to be inserted or updated.
        /// </summary>
        protected IEnumerable<T> GetItemsFromDataManager(Func<T, bool> predicate)
        {
            return DataManager.Instance.GetChanges(TableName).OfType<T>().Where(o => o.ModelState != ModelState.Deleted).Where(predicate).ToList();
        }

        private void EnsureLoaded()
        {
            if (isLoaded)
            {
                return;
            }
            isLoaded = true;
            var pending = models.ToList();
            models.Clear();
            foreach (var model in OnGetAll())
            {
                models.Add(model);
            }
            foreach (var model in pending.Where(o => !models.Contains(o)))
            {
                models.Add(model);
            }
        }

        private static object ConvertValue(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return value is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(Guid))
            {
                return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
