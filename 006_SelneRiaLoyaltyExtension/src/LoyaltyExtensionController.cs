/*
 * Hooks the loyalty logic into the point-of-sale transaction lifecycle and supplies a "Loyalty"
 * info panel. In offline mode the constructor and RegisterComponents both return at once.
 * Otherwise RegisterComponents picks a central or standard transaction model, and the constructor
 * creates data tables, subscribes to tender, customer and transaction events, then initializes the
 * shared business logic. Each handler forwards to the business-logic singleton, and most cancel
 * and customer handlers also refresh the lazily built panel view model. After a transaction posts,
 * the current coupons are captured and written, together with point data, into receipt custom-data
 * slots 0 and 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.BusinessLogic;
using SelneRia.Loyalty.BusinessLogic.Factory;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Extension.ViewModels;
using SelneRia.Loyalty.Extension.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Linq;
using SelneRia.POS.Core.Shared.Extensions;

namespace SelneRia.Loyalty.Extension
{
    /// <summary>
    /// Loyalty Extension
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ICustomExtension))]
    [System.ComponentModel.Composition.Export(typeof(ICustomInfoPanelContent))]
    [ExtensionMetadata("LoyaltyExtensionController", "Loyalty Extension Loader", "MELDADEX", "3225651E-BB43-4961-BAD0-BC6F6B6E1649", 1, 0, 0)]
    public class LoyaltyExtensionController : ExtensionControllerBase, ICustomInfoPanelContent
    {
        #region Member Variables

        /// <summary>
        /// Created on first access to InfoPanelContentViewModel; that one instance serves the panel
        /// and every event handler that refreshes it.
        /// </summary>
        private InfoPanelContentViewModel infoPanelContentViewModel;
        /// <summary>
        /// Used only to build receipt data, and it is a separate instance from the factory the
        /// panel view model creates for itself.
        /// </summary>
        private LoyaltyInfoFactory factory;
        /// <summary>
        /// Set by the post-after handler just before AddCustomDataToReceipt reads it, and null
        /// until the first posted transaction.
        /// </summary>
        private List<ICoupon> coupons;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoyaltyExtensionController"/> class.
        /// </summary>
        public LoyaltyExtensionController()
        {
            // In offline mode no data tables are created and no handler is subscribed, so for this
            // instance neither the panel refreshes nor the receipt additions ever run.
            if (Transaction.IsOfflineMode)
            {
                return;
            }

            BusinessLogic.BusinessLogic.Instance.LoyaltyTransactionModel.CreateDataTables();
            Transaction.TenderEvent_Before += Transaction_TenderEvent_Before;
            Transaction.TenderEvent_Cancelled += Transaction_TenderEvent_Cancelled;
            Transaction.TenderEvent_ActiveTenderChanged += Transaction_TenderEvent_ActiveTenderChanged;
            
            Transaction.CustomerEvent_Selected += Transaction_CustomerEvent_Selected;
            Transaction.CustomerEvent_DownloadCompleted += Transaction_CustomerEvent_DownloadCompleted;
            
            Transaction.TransactionEvent_Cancelled += Transaction_TransactionEvent_Cancelled;            
            Transaction.TransactionEvent_Completed += Transaction_TransactionEvent_Completed;           
            Transaction.TransactionEvent_TransactionSyncJobCreated += Transaction_TransactionEvent_TransactionSyncJobCreated;
            Transaction.TransactionEvent_PostedAfter += Transaction_TransactionEvent_PostedAfter;
            Transaction.TransactionEvent_PostFailed += Transaction_TransactionEvent_PostFailed;
            BusinessLogic.BusinessLogic.Instance.Initialize();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// ViewModel
        /// </summary>
        public InfoPanelContentViewModel InfoPanelContentViewModel
        {
            get
            {
                if (infoPanelContentViewModel == null)
                {
                    infoPanelContentViewModel = new InfoPanelContentViewModel(new InfoPanelContentView());
                }

                return infoPanelContentViewModel;
            }
        }

        public UIElement InfoPanelContent
        {
            get
            {
                // The as-cast yields null if the view model's view is not a WPF UIElement.
                return InfoPanelContentViewModel.View as UIElement;
            }
        }

        public string Title
        {
            get
            {
                return "Loyalty";
            }
        }

        protected LoyaltyInfoFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new LoyaltyInfoFactory();
                }

                return factory;
            }
        }

        #endregion Properties

        #region Override Methods

        protected override void RegisterComponents()
        {
            if (Transaction.IsOfflineMode)
            {
                return;
            }

            RegisterComponent<ILogger>(new TraceLogger("SelneRia.Loyalty.log"));

            LoyaltyTransactionModel loyaltyTransaction;

            // Central mode requires both a non-null central model and its CentralMode flag set; a
            // missing model falls back to the standard transaction model.
            if (CentralExtensionHelper.Instance.MeldadexCentralModel != null && CentralExtensionHelper.Instance.MeldadexCentralModel.CentralMode)
            {
                loyaltyTransaction = new CentralLoyaltyTransactionModel();
            }
            else
            {
                loyaltyTransaction = new LoyaltyTransactionModel();
            }

            // Registered under the base type, so both variants resolve under the same key; the
            // chosen model then registers its own components.
            RegisterComponent<LoyaltyTransactionModel>(loyaltyTransaction);
            loyaltyTransaction.RegisterComponents();
        }

        #endregion Override Methods

        #region Private Methods

        private void Transaction_TransactionEvent_Cancelled()
        {
            BusinessLogic.BusinessLogic.Instance.TransactionCancelled();
            InfoPanelContentViewModel.RefreshData();
        }

        private void Transaction_TenderEvent_Before(object sender, CancelEventArgs e)
        {
            BusinessLogic.BusinessLogic.Instance.TenderBefore();
            InfoPanelContentViewModel.RefreshData();
        }

        private void Transaction_TenderEvent_Cancelled()
        {
            BusinessLogic.BusinessLogic.Instance.TenderCancelled();
            InfoPanelContentViewModel.RefreshData();
        }

        /// <summary>
        /// Unlike the cancel handlers, completion does not refresh the panel; the session refresh
        /// runs after the completion call.
        /// </summary>
        private void Transaction_TransactionEvent_Completed()
        {
            BusinessLogic.BusinessLogic.Instance.TransactionCompleted();
            BusinessLogic.BusinessLogic.Instance.RefreshSession();
        }

        private void Transaction_TransactionEvent_TransactionSyncJobCreated()
        {
            BusinessLogic.BusinessLogic.Instance.LoyaltyTransactionModel.CommitSyncData();
        }

        /// <summary>
        /// A null selection means no tender is active and is treated as a tender cancellation,
        /// without a panel refresh; a change to a non-null tender does nothing.
        /// </summary>
        private void Transaction_TenderEvent_ActiveTenderChanged(ITenderEntry selectedTenderEntry)
        {
            if (selectedTenderEntry == null)
            {
                BusinessLogic.BusinessLogic.Instance.TenderCancelled();
            }
        }

        private void Transaction_TransactionEvent_PostedAfter(object sender, CancelEventArgs e)
        {
            // Coupons are read before TransactionPosted runs, so the receipt lists those current
            // at posting. The field must be set before AddCustomDataToReceipt, which reads it.
            coupons = BusinessLogic.BusinessLogic.Instance.GetCurrentCoupons();
            BusinessLogic.BusinessLogic.Instance.TransactionPosted();
            AddCustomDataToReceipt();
        }

        private void Transaction_CustomerEvent_Selected(ICustomer customer, EventArgs e)
        {
            BusinessLogic.BusinessLogic.Instance.RefreshSession();
            // The flag and customer are set before RefreshData because RefreshData reads Customer;
            // a null customer collapses the panel.
            InfoPanelContentViewModel.IsMELDADEXCentralEnabled = CentralExtensionHelper.Instance.MeldadexCentralModel != null && CentralExtensionHelper.Instance.MeldadexCentralModel.CentralMode;
            InfoPanelContentViewModel.Customer = customer;
            InfoPanelContentViewModel.RefreshData();
        }

        private void Transaction_CustomerEvent_DownloadCompleted(Guid customerSyncGuid)
        {
            // Blocks this handler until the server job for the downloaded customer finishes, so
            // the session refresh and point recalculation run only after it completes.
            CentralExtensionHelper.Instance.GetJobFromServer($"Extension/MeldadexLoyalty/GetCustomerPoint?syncguid={ customerSyncGuid }").GetAwaiter().GetResult();
            BusinessLogic.BusinessLogic.Instance.RefreshSession();
            BusinessLogic.BusinessLogic.Instance.RecalculatePointData(customerSyncGuid);
        }        

        private void Transaction_TransactionEvent_PostFailed()
        {
            BusinessLogic.BusinessLogic.Instance.TransactionCancelled();
            InfoPanelContentViewModel.RefreshData();
        }

        private void AddCustomDataToReceipt()
        {
            // Point data for the receipt is rebuilt for the transaction's customer with the
            // controller's own factory, not the panel's.
            Factory.Customer = Transaction.Customer;
            Factory.ReloadData();

            // Slot 0 receives point data only when the factory produced at least one model, and it
            // is given a list copy of the models.
            if (Factory.Models.Count > 0)
            {
                Transaction.ReceiptMessage_SetCustomMessage(0, "Loyalty Program Points");
                Transaction.Receipt_SetCustomData(0, Factory.Models.ToList());
            }

            // Slot 1 holds the coupons captured at posting. The heading is singular for exactly
            // one coupon and plural otherwise, e.g. 1 gives "Rewards Coupon" and 3 gives "Rewards
            // Coupons".
            if (coupons.Count > 0)
            {
                Transaction.ReceiptMessage_SetCustomMessage(1, coupons.Count > 1 ? "Rewards Coupons" : "Rewards Coupon");
                Transaction.Receipt_SetCustomData(1, coupons);
            }
        }

        #endregion Private Methods
    }
}
