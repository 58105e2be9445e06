/*
 * Abstract base that gives UI classes on-demand access to the current transaction, the transaction
 * view model and the configuration through the shared ServiceProvider. Each of these is looked up
 * the first time it is read and then cached in a field. Until its type is registered, the getter
 * returns null and tries again on the next read. Dispose forwards to a virtual OnDispose that is
 * empty here.
 */
namespace SelneRia.POS.Core.Shared.BaseClasses
{
    #region

    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Contracts.ViewModels;

    using ServiceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider;

    #endregion

    /// <summary>
    ///     The ui base class.
    /// </summary>
    public abstract class UIBase : NotifyPropertyChangedBase  ,System.IDisposable
    {
        
        #region Fields

        /// <summary>
        ///     The transaction.
        /// </summary>
        private ITransaction transaction;

        /// <summary>
        ///     The transaction view model.
        /// </summary>
        private ITransactionViewModel transactionViewModel;

        /// <summary>
        ///     The POS config.
        /// </summary>
        private IConfiguration configuration;

        #endregion

        #region Public Properties

        /// <summary>
        /// The transaction.
        /// </summary>
        public ITransaction Transaction
        {
            // Resolves on first use and caches; once set, later re-registrations of ITransaction
            // are not seen by this instance.
            get
            {
                // The IsRegistered check keeps GetService from being asked for an unregistered
                // type; while the type is unregistered the field stays null, so each read checks
                // again.
                if (this.transaction == null && ServiceProvider.IsRegistered(typeof(ITransaction)))
                {
                    this.transaction = 
                        (ITransaction)ServiceProvider.GetService(typeof(ITransaction));
                }
                

                return this.transaction;
            }
        }

        /// <summary>
        /// The transaction view model.
        /// </summary>
        public ITransactionViewModel TransactionViewModel
        {
            get
            {
                // Same lazy resolve-and-cache rule as Transaction, applied to
                // ITransactionViewModel.
                if (this.transactionViewModel == null
                    && ServiceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    this.transactionViewModel = 
                        (ITransactionViewModel)ServiceProvider.GetService(typeof(ITransactionViewModel));
                }               

                return this.transactionViewModel;
            }
        }

        /// <summary>
        /// The POS config.
        /// </summary>
        public IConfiguration Configuration
        {
            get
            {
                // Same lazy resolve-and-cache rule, applied to IConfiguration.
                if (this.configuration == null
                    && ServiceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    this.configuration = 
                        (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
                }

                return this.configuration;
            }
        }

        /// <summary>
        /// Gets the service provider.
        /// </summary>
        public ServiceProvider ServiceProvider
        {
            get
            {
                // Exposes the shared singleton, so every UIBase instance sees the same provider.
                return ServiceProvider.Instance;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The on dispose.
        /// </summary>
        public void Dispose()
        {
            // Only calls the hook, so cleanup lives entirely in subclass overrides of OnDispose.
            OnDispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The on dispose.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        #endregion
    }
}
