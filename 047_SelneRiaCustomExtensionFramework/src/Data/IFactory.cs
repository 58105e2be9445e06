/*
 * Declares a per-table source of models. The non-generic IFactory serves callers that know the
 * model type only at run time. IFactory<T> adds typed lookup, deletion and a read-only observable
 * Models view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelneRia.CustomExtension.Framework.Data
{
    public interface IFactory
    {
        string TableName { get; }

        string ConnectionString { get; }

        bool ShouldInsertKey { get; }

        bool LazyLoad { get; }

        bool Update(IModel model);

        bool Insert(IModel model);

        IModel GetNewItem();

        IModel GetItemByKey(object key);

        IEnumerable<IModel> GetAllModels();

        bool HasTable();

        void ReloadData();

        void CleanUpData();
    }

    public interface IFactory<T> : IFactory
        where T : IModel
    {
        ReadOnlyObservableCollection<T> Models { get; }

        /// <summary>
        /// Insert(T) and Update(T) overload the IModel versions, so the static type of the argument
        /// at the call site decides which overload runs.
        /// </summary>
        bool Insert(T model);

        bool Update(T model);

        bool Delete(T model);

        IEnumerable<T> GetItems(System.Func<T, bool> predicate);

        IEnumerable<T> GetItems();

        ObservableCollection<T> GetAll();

        T GetSpecificItemByKey(object key);

        T GetNewSpecificItem();
    }
}
