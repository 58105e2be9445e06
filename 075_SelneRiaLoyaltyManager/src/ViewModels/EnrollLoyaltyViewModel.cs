/*
 * Dialog view model for choosing one or more loyalty programs to enroll a customer in, each choice
 * becoming a LoyaltyBatchModel. The programs offered are the ones valid for Model.AccountNumber,
 * minus those already tied to the customer's batches. BuildModel copies the chosen program's ID
 * into the model built by the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.Loyalty.Resources;
using SelneRia.Loyalty.Common.Helpers;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class EnrollLoyaltyViewModel : ManagerEditorDialogViewModelBase<LoyaltyBatchModel>
    {
        #region Fields
        private ICollectionView items;
        #endregion

        #region Constructors
        public EnrollLoyaltyViewModel()
            : this(new EnrollLoyaltyView())
        {
        }
        public EnrollLoyaltyViewModel(EnrollLoyaltyView view)
            : base(view)
        {
            this.SupportMultipleSelection = true;
        }
        #endregion

        #region Binding Properties
        /// <summary>
        /// A new default view is built on every read, so each binding refresh runs the loyalty
        /// queries for the current Model.AccountNumber again.
        /// </summary>
        public ICollectionView Items
        {
            get
            {
                this.items = System.Windows.Data.CollectionViewSource.GetDefaultView(this.GetValidLoyalties());
                return this.items;
            }
        }

        #endregion

        #region Methods
        protected override LoyaltyBatchModel BuildModel(object selectedItem)
        {
            var model = base.BuildModel(selectedItem);

            var loyalty = selectedItem as LoyaltyModel;
            // base.BuildModel has already run at this point, but its result is discarded and null
            // is returned when the selection is not a LoyaltyModel.
            if (loyalty == null) return null;

            model.LoyaltyProgramID = loyalty.ID;
            return model;
        }
        #endregion

        #region Private
        private IEnumerable<LoyaltyModel> GetValidLoyalties()
        {
            // exclude loyalties that customer is currently being joined
            var openedIDs = LoyaltyTransactionModel.GetBatchByCustomer(Model.AccountNumber, true).Select(o => o.LoyaltyProgramID);
            
            // openedIDs is not materialised, so each Contains call enumerates the projected batch
            // sequence again for every candidate program.
            return LoyaltyTransactionModel.GetValidLoyaltyForCustomer(Model.AccountNumber).Where(o => !openedIDs.Contains(o.ID));
        }
        #endregion
    }
}
