/*
 * Decides what the transaction's info panel shows and when it is visible. The constructor
 * subscribes to the transaction's customer selected, updated and cleared events. Their handlers
 * set TransactionViewModel.ShowInfoPanel from whether a customer is present and whether the view
 * model already holds panel contents. LoadContents builds the content list from the imported
 * extensions, adding a built-in customer panel in front when none of them fills that role.
 * OnDispose removes the three subscriptions again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using SelneRia.POS.Views.InfoPanel.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.InfoPanels;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Views.InfoPanel
{
    /// <summary>
    /// The MEF export lets hosts import this controller through its IInfoPanelController contract.
    /// </summary>
    [ExtensionMetadata("InfoPanelController", "The controller for Info Panel", "SelneRia", "2F3CC7F3-643E-4832-811C-E0F9D0A49F75", 1, 0, 1)]
    [Export(typeof(IInfoPanelController))]
    public class InfoPanelController : UIBase, IInfoPanelController
    {
        #region Core Members
        public InfoPanelController()
            : base()
        {
            this.Transaction.CustomerEvent_Selected += new CustomerEventSelectedHandler(Transaction_CustomerEvent_Selected);
            this.Transaction.CustomerEvent_Updated += new CustomerEventUpdatedHandler(Transaction_CustomerEvent_Updated);
            this.Transaction.CustomerEvent_Cleared += new CustomerEventClearedHandler(Transaction_CustomerEvent_Cleared);
        }

        #endregion

        #region Import

        /// <summary>
        /// MEF fills this with every exported ICustomInfoPanelContent; the property keeps its
        /// default null if composition never runs, which LoadContents guards against.
        /// </summary>
        [ImportMany(typeof(ICustomInfoPanelContent))]
        IEnumerable<ICustomInfoPanelContent> CustomInfoPanelContents { get; set; }

        #endregion

        #region Public Members

        private CustomerInfoView _customerInfoView;
        public CustomerInfoView CustomerInfoView
        {
            get
            {
                if (_customerInfoView == null)
                {
                    _customerInfoView = new CustomerInfoView();
                }

                return _customerInfoView;
            }
        }

        public IEnumerable<ICustomInfoPanelContent> LoadContents()
        {
            // Null imports give an empty list; entries whose InfoPanelContent is null are dropped,
            // and checking that reads each entry's getter once.
            var result = (this.CustomInfoPanelContents == null ? new List<ICustomInfoPanelContent>() : 
                this.CustomInfoPanelContents.Where(o => o.InfoPanelContent != null).ToList());

            // Example: imports A (null content) and B give [B]; none of them is an
            // ICustomerInfoPanelView, so the result becomes [CustomerInfoPanel, B] with the
            // default customer panel first.
            if (!result.Any(o => o is ICustomerInfoPanelView))
            {
                result.Insert(0, new CustomerInfoPanel());
            }

            return result;
        }

        #endregion

        #region Dispose

        protected override void OnDispose()
        {
            // Removing with new delegates works because delegate equality compares target and
            // method. Without this, the transaction's events keep the controller reachable and its
            // handlers running after disposal.
            this.Transaction.CustomerEvent_Selected -= new CustomerEventSelectedHandler(Transaction_CustomerEvent_Selected);
            this.Transaction.CustomerEvent_Updated -= new CustomerEventUpdatedHandler(Transaction_CustomerEvent_Updated);
            this.Transaction.CustomerEvent_Cleared -= new CustomerEventClearedHandler(Transaction_CustomerEvent_Cleared);

            base.OnDispose();
        }

        #endregion

        #region Transaction Events

        private void Transaction_CustomerEvent_Selected(ICustomer customer, EventArgs e)
        {
            // Visible only when a customer was selected and the view model's content list is
            // non-null and non-empty; this reads the view model's list, not this controller's
            // imports.
            this.TransactionViewModel.ShowInfoPanel =
                customer != null
                && this.TransactionViewModel.CustomInfoPanelContents != null
                && this.TransactionViewModel.CustomInfoPanelContents.Any();
        }

        private void Transaction_CustomerEvent_Updated(ICustomer oldCustomer, ICustomer newCustomer, EventArgs e)
        {
            this.TransactionViewModel.ShowInfoPanel =
                newCustomer != null
                && this.TransactionViewModel.CustomInfoPanelContents != null
                && this.TransactionViewModel.CustomInfoPanelContents.Any();
        }

        private void Transaction_CustomerEvent_Cleared(EventArgs e)
        {
            this.TransactionViewModel.ShowInfoPanel = false;
        }

        #endregion
    }
}
