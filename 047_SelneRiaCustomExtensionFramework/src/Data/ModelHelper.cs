using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using System;

namespace SelneRia.CustomExtension.Framework.Data
{
    /// <summary>
    /// The registry the loyalty parts share: the service provider their factories and transaction
    /// models are registered in (under IFactory&lt;TModel&gt;), and the database they work on.
    /// </summary>
    public static class ModelHelper
    {
        private static string connectionString;
        private static int? storeID;

        public static ServiceProvider ServiceProvider => ServiceProvider.Instance;

        /// <summary>
        /// The connection string set by the program, else the POS settings' (RMHPOS.config).
        /// </summary>
        public static string ConnectionString => string.IsNullOrWhiteSpace(connectionString) ? RHSettingsBase.ConnectionString : connectionString;

        /// <summary>
        /// The store number of the database (its Configuration row); 0 where it has none, as at
        /// central.
        /// </summary>
        public static int StoreID
        {
            get
            {
                if (!storeID.HasValue)
                {
                    int value;
                    storeID = DbHelper.TBL_Exists("Configuration", ConnectionString)
                        && int.TryParse(DbHelper.ExecuteScalar(ConnectionString, "SELECT TOP 1 [StoreID] FROM [Configuration]"), out value) ? value : 0;
                }
                return storeID.Value;
            }
        }

        public static void SetConnectionString(string value)
        {
            connectionString = value;
            storeID = null;
        }

        public static IFactory<T> GetFactory<T>() where T : IModel
        {
            return GetFactory(typeof(T)) as IFactory<T>;
        }

        /// <summary>
        /// The factory registered for the model type, or for its nearest base type that has one;
        /// null when there is none.
        /// </summary>
        public static IFactory GetFactory(Type type)
        {
            for (var modelType = type; modelType != null && typeof(IModel).IsAssignableFrom(modelType); modelType = modelType.BaseType)
            {
                var factoryType = typeof(IFactory<>).MakeGenericType(modelType);
                if (ServiceProvider.IsRegistered(factoryType))
                {
                    return ServiceProvider.GetService(factoryType) as IFactory;
                }
            }
            return null;
        }
    }
}
