/*
 * Base class for a custom extension entry point implementing ICustomExtension. The constructor
 * calls RegisterComponents so that subclasses put their services into the shared
 * ModelHelper.ServiceProvider. Transaction and MainWindow are resolved lazily from that provider
 * and cached once found. GetConnectionString defaults to ModelHelper's connection string.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public abstract class ExtensionControllerBase : ICustomExtension
    {
        public ExtensionControllerBase()
        {
            // This virtual call runs before the derived constructor body, so an override cannot
            // rely on fields set in that body.
            RegisterComponents();
        }

        private ITransaction transaction;
        public ITransaction Transaction
        {
            get
            {
                // While the service is unregistered this returns null and the lookup is tried
                // again on the next access. Once the service is found, it is kept.
                if (transaction == null && ModelHelper.ServiceProvider.IsRegistered(typeof(ITransaction)))
                {
                    transaction = (ITransaction)ModelHelper.ServiceProvider.GetService(typeof(ITransaction));
                }
                return transaction;
            }
        }

        private IPOSMainWindow mainWindow;
        public IPOSMainWindow MainWindow
        {
            get
            {
                if(mainWindow == null && ModelHelper.ServiceProvider.IsRegistered(typeof(IPOSMainWindow)))
                {
                    mainWindow = (IPOSMainWindow)ModelHelper.ServiceProvider.GetService(typeof(IPOSMainWindow));
                }
                return mainWindow;
            }
        }
        
        /// <summary>
        /// Return the connect string to the database.
        /// </summary>
        protected virtual string GetConnectionString()
        {
            return ModelHelper.ConnectionString;
        }

        /// <summary>
        ///	Register all neccessary components in this method. It may be DataProvider or other components
        /// that need to be initailized at start.
        /// </summary>
        protected virtual void RegisterComponents()
        {
        }

        /// <summary>
        /// Register Service
        /// </summary>
        protected virtual void RegisterComponent<T>(T component)
        {
            // The first registration for a type wins, and later calls for the same T are ignored.
            // The key is the compile-time T, so RegisterComponent<IFoo>(x) registers x under IFoo.
            if (!ModelHelper.ServiceProvider.IsRegistered(typeof(T)))
            {
                ModelHelper.ServiceProvider.RegisterService(typeof(T), component);
            }
        }
    }
}
