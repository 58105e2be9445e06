/*
 * Lets grids and views insert, update, delete, look up and create models without knowing their
 * factories. Each call gets a factory from ModelHelper, using either the model's runtime type or
 * the generic argument, and forwards the work to it. Many of these calls return null or false when
 * no factory is found. Change tracking, commit, reload and cleanup are handed to
 * DataManager.Instance. As a result, HasDataChanged and the Inserted, Updated and Deleted
 * dictionaries are read from DataManager rather than held by this object.
 */
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelneRia.CustomExtension.Framework.Data
{
    public class TransactionModelBase : ModelBase
    {
        #region Events

        public event EventHandler OnDataReloaded;

        #endregion Events

        #region Constructors

        public TransactionModelBase()
        {
        }

        #endregion Constructors

        /// <summary>
        /// Reads DataManager.Instance on every access; nothing is cached in this object.
        /// </summary>
        public bool HasDataChanged => DataManager.Instance.HasChanged;

        public ReadOnlyDictionary<Type, IFactory> TableFactory => DataManager.Instance.TableFactory;

        public ReadOnlyDictionary<string, List<IModel>> InsertedObjects => DataManager.Instance.InsertedObjects;

        public ReadOnlyDictionary<string, List<IModel>> UpdatedObjects => DataManager.Instance.UpdatedObjects;

        public ReadOnlyDictionary<string, List<IModel>> DeletedObjects => DataManager.Instance.DeletedObjects;

        /// <inheritDoc/>
        public bool InsertModel(IModel model)
        {
            // The factory is looked up by the model's runtime type, not by the static type of the
            // argument.
            var factory = ModelHelper.GetFactory(model.GetType());
            if (factory == null)
            {
                return false;
            }
            return factory.Insert(model);
        }

        /// <inheritDoc/>
        public bool UpdateModel<T>(T model) where T : IModel
        {
            var factory = ModelHelper.GetFactory(model.GetType());
            if (factory == null)
            {
                return false;
            }
            return factory.Update(model);
        }

        /// <inheritDoc/>
        public bool DeleteModel<T>(T model) where T : IModel
        {
            return this.OnDelete(model);
        }

        /// <inheritDoc/>
        public bool DeleteModels<T>(IEnumerable<T> models) where T : IModel
        {
            return this.OnDelete<T>(models);
        }

        /// <inheritDoc/>
        public ReadOnlyObservableCollection<T> GetCollection<T>() where T : IModel
        {
            return this.OnGetCollection<T>();
        }

        /// <inheritDoc/>
        public IEnumerable<T> GetItems<T>(Func<T, bool> predicate) where T : IModel
        {
            // The generic overloads get the factory from T rather than from an instance, so they
            // can be called before any model of that type exists.
            var factory = ModelHelper.GetFactory<T>();
            return factory?.GetItems(predicate);
        }

        /// <inheritDoc/>
        public IEnumerable<T> GetItems<T>() where T : IModel
        {
            var factory = ModelHelper.GetFactory<T>();
            return factory?.GetItems();
        }

        /// <inheritDoc/>
        public IEnumerable<IModel> GetAllModels(Type type)
        {
            var factory = ModelHelper.GetFactory(type);
            return factory?.GetAllModels();
        }

        /// <inheritDoc/>
        public T GetNewItem<T>() where T : IModel, new()
        {
            return ModelHelper.GetFactory<T>().GetNewSpecificItem();
        }

        /// <inheritDoc/>
        public IModel GetNewItem(Type type)
        {
            var factory = ModelHelper.GetFactory(type);
            return factory?.GetNewItem();
        }

        /// <inheritDoc/>
        public T GetNewItemAndInsert<T>() where T : IModel, new()
        {
            var result = this.GetNewItem<T>();
            // The insert result is not checked; the new item is returned whether or not the
            // factory accepted it.
            this.InsertModel(result);
            return result;
        }

        /// <inheritDoc/>
        public IModel GetNewItemAndInsert(Type type)
        {
            var result = this.GetNewItem(type);
            this.InsertModel(result);
            return result;
        }

        /// <inheritDoc/>
        public T GetItemByKey<T>(object key) where T : IModel
        {
            return ModelHelper.GetFactory<T>().GetSpecificItemByKey(key);
        }

        public List<T> GetItemsByKey<T>(System.Collections.IEnumerable keys) where T : IModel
        {
            var factory = ModelHelper.GetFactory<T>();
            var list = new List<T>();
            // OfType<object>() drops null keys, and keys the factory does not resolve are also
            // left out, so the list can be shorter than the input. The order follows the keys. For
            // example, keys {1, null, 99}, where 99 is unknown, give only the item for 1.
            foreach (var item in keys.OfType<object>())
            {
                var model = factory.GetSpecificItemByKey(item);
                if (model != null)
                {
                    list.Add(model);
                }
            }
            return list;
        }

        /// <inheritDoc/>
        public IModel GetItemByKey(Type type, object key)
        {
            var factory = ModelHelper.GetFactory(type);
            return factory?.GetItemByKey(key);
        }

        /// <summary>
        /// CommitData and CommitDataWithoutSync both call DataManager.Commit, and CommitSyncData
        /// does nothing. All three are virtual, so a derived model can override each one
        /// separately.
        /// </summary>
        public virtual void CommitData()
        {
            DataManager.Instance.Commit();
        }

        public virtual void CommitSyncData()
        {
        }

        public virtual void CommitDataWithoutSync()
        {
            DataManager.Instance.Commit();
        }

        public void ReloadData()
        {
            DataManager.Instance.ReloadData();
            // The event is raised only after DataManager has finished reloading, so handlers see
            // the reloaded data.
            this.OnDataReloaded?.Invoke(this, new EventArgs());
        }

        public void CleanChanges()
        {
            DataManager.Instance.CleanChanges();
        }

        /// <inheritDoc/>
        public bool HasTable<T>() where T : IModel
        {
            return ModelHelper.GetFactory<T>().HasTable();
        }

        /// <inheritDoc/>
        public bool HasTable(Type type)
        {
            return ModelHelper.GetFactory(type).HasTable();
        }

        public void CleanupData<T>() where T : IModel
        {
            ModelHelper.GetFactory<T>().CleanUpData();
        }

        #region Methods

        protected virtual ReadOnlyObservableCollection<T> OnGetCollection<T>() where T : IModel
        {
            var factory = ModelHelper.GetFactory<T>();
            return factory?.Models;
        }

        protected virtual bool OnDelete<T>(T model) where T : IModel
        {
            var factory = ModelHelper.GetFactory<T>();
            // The short-circuit returns false without calling Delete when no factory is found.
            return factory != null && factory.Delete(model);
        }

        protected virtual bool OnDelete<T>(IEnumerable<T> models) where T : IModel
        {
            var factory = ModelHelper.GetFactory<T>();
            if (factory != null)
            {
                // The results of the individual Delete calls are not checked. The batch returns
                // true whenever a factory exists, including for an empty sequence.
                foreach (var model in models)
                {
                    factory.Delete(model);
                }
                return true;
            }
            return false;
        }

        #endregion Methods
    }
}
