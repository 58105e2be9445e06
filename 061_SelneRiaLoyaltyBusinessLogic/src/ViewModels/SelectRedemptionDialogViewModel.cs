/*
 * Drives the dialog where the user picks redemptions across several loyalty programs. It
 * subscribes to PropertyChanged on each SufficientLoyaltyModel in Loyalties, both while the dialog
 * is active and whenever the list is replaced. When a program's SelectedRedemption changes, save
 * availability is refreshed at once. A deferred check then compares that program's redeem items
 * with those of every other selected program whose redemption type cannot be combined with it. Any
 * shared item brings up a message listing the items and clears the new selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.BusinessLogic.Views;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Windows.Threading;
using SelneRia.Loyalty.Common.Models.Enums;
using System.Windows;

namespace SelneRia.Loyalty.BusinessLogic.ViewModels
{
    public class SelectRedemptionDialogViewModel : RHDialogViewModelBase
    {
        #region [Fields]

        private List<SufficientLoyaltyModel> loyalties;
        private string title;
        private ICustomer customer;
        #endregion

        #region [Construction]
        public SelectRedemptionDialogViewModel() : this(new SelectRedemptionDialogView()) { }

        public SelectRedemptionDialogViewModel(SelectRedemptionDialogView view) : base(view)
        {
        }
        #endregion

        #region [Public properties]
        public ICustomer Customer
        {
            get
            {
                return this.customer;
            }
            set
            {
                if (this.customer != value)
                {
                    this.customer = value;
                    this.OnPropertyChanged("Customer");
                }
            }
        }
        public List<SufficientLoyaltyModel> Loyalties
        {
            get
            {
                return this.loyalties;
            }
            set
            {
                if (this.loyalties != value)
                {
                    // The old list is unhooked before the field changes, so its models no longer
                    // reach this view model.
                    if (this.loyalties != null)
                    {
                        this.RemoveHandler(this.loyalties);
                    }
                    this.loyalties = value;
                    if (this.loyalties != null)
                    {
                        this.AddHandler(this.loyalties);
                    }
                    this.OnPropertyChanged("Loyalties");
                }
            }
        }
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                if (this.title != value)
                {
                    this.title = value;
                    this.OnPropertyChanged("Title");
                }
            }
        }

        #endregion

        #region [Override methods]

        protected override bool OnCanExecuteSaveCommand(object parameter)
        {
            // Save is enabled when at least one program has a selection, and an empty list
            // disables it.
            return this.Loyalties.Any(o => o.SelectedRedemption != null);
        }

        /// <summary>
        /// Re-hooks on activation because OnDeactive unhooks. AddHandler removes first, so a list
        /// already hooked by the setter is not hooked twice.
        /// </summary>
        protected override void OnActive()
        {
            if (this.Loyalties != null)
            {
                this.AddHandler(this.Loyalties);
            }
            base.OnActive();
        }

        protected override void OnDeactive()
        {
            base.OnDeactive();
            if (this.Loyalties != null)
            {
                this.RemoveHandler(this.Loyalties);
            }
        }
        #endregion

        #region [Hooking events]

        private void AddHandler(List<SufficientLoyaltyModel> loyalties)
        {
            // Removing before adding leaves each model with one subscription, however often this
            // is called for the same list.
            this.RemoveHandler(loyalties);

            foreach (SufficientLoyaltyModel loyalty in loyalties)
            {
                loyalty.PropertyChanged += this.Loyalty_PropertyChanged;
            }
        }

        private void RemoveHandler(List<SufficientLoyaltyModel> loyalties)
        {
            foreach (SufficientLoyaltyModel loyalty in loyalties)
            {
                loyalty.PropertyChanged -= this.Loyalty_PropertyChanged;
            }
        }

        private void Loyalty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedRedemption")
            {
                // The overlap check is queued at Background priority on the current thread's
                // dispatcher, so it runs after this notification returns, while the can-execute
                // refresh below runs first. If the check resets SelectedRedemption to null, this
                // handler fires again and refreshes the command. The queued check for that reset
                // then finds no selection and does nothing.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.ToogleRedemption(sender as SufficientLoyaltyModel);
                }));
                this.SaveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region [Methods]

        private void ToogleRedemption(SufficientLoyaltyModel currentLoyalty)
        {
            // Only a new selection is checked, because clearing one cannot conflict.
            if (currentLoyalty.SelectedRedemption != null)
            {
                foreach (SufficientLoyaltyModel loyalty in this.loyalties)
                {
                    // Pairs that CanCombine accepts and programs with no selection are skipped.
                    // The changed program's type is passed as the first argument.
                    if (loyalty != currentLoyalty
                        && !this.CanCombine(currentLoyalty.Loyalty.RedemptionSchedule.RedemptionType, loyalty.Loyalty.RedemptionSchedule.RedemptionType)
                        && loyalty.SelectedRedemption != null)
                    {
                        // Intersect uses the items' default equality and yields each shared item
                        // once.
                        var interseptItems = currentLoyalty.Loyalty.RedeemItems.Intersect(loyalty.Loyalty.RedeemItems);
                        if (interseptItems.Any())
                        {
                            var msg = $@"There are some items that overlap with program: ""{loyalty.Loyalty.Loyalty.Name}""";
                            foreach (var item in interseptItems)
                            {
                                msg += $"\r\n  - {item.ItemLookupCode}: {item.Description}";
                            }
                            MessageBox.Show(msg);
                            // Only the program just changed loses its selection. The loop keeps
                            // going, so later programs can still show further messages for this
                            // change after the reset.
                            currentLoyalty.SelectedRedemption = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether two redemption types may apply together. Value, Percent and Serving pair
        /// with LineItem, Buy, SpendGet and Mixed. LineItem, Buy and SpendGet pair with Value,
        /// Percent, Serving and Mixed. Mixed pairs with anything, and any other first type gives
        /// false. For example, Value with LineItem gives true, Value with Percent gives false, and
        /// LineItem with Buy gives false.
        /// </summary>
        private bool CanCombine(RedemptionType type1, RedemptionType type2)
        {
            switch (type1)
            {
                case RedemptionType.Value:
                case RedemptionType.Percent:
                case RedemptionType.Serving:
                    switch (type2)
                    {
                        case RedemptionType.LineItem:
                        case RedemptionType.Buy:
                        case RedemptionType.SpendGet:
                        case RedemptionType.Mixed:
                            return true;
                        default:
                            return false;
                    }
                case RedemptionType.LineItem:
                case RedemptionType.Buy:
                case RedemptionType.SpendGet:
                    switch (type2)
                    {
                        case RedemptionType.Value:
                        case RedemptionType.Percent:
                        case RedemptionType.Serving:
                        case RedemptionType.Mixed:
                            return true;
                        default:
                            return false;
                    }
                case RedemptionType.Mixed:
                    return true;
                default:
                    return false;
            }
        }

        #endregion
    }
}
