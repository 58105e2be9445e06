/*
 * Drives the dialog shown when stock cannot cover a requested item quantity. It offers a
 * substitute lookup, a back order, accepting the out-of-stock sale, or cancelling. OnInit copies
 * the request from an InitItemOutOfStockControlArgs, reads available, on-hold and reserved
 * quantities from the shared Transaction, and adds any existing transaction line's quantity into
 * RequestedQuantity. Each command handler closes the dialog with a true or false result, and most
 * of them also hide the transaction dashboard. The work then goes to Transaction: substitute
 * lookup, switching to back order and adding or resizing a line, or adding an accepted back-order
 * line. The commands rely on Item, RequestedQuantity and CurrentTransactionItem, so OnInit must
 * run first.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
      /// <summary>
      /// Dialog view model whose close result (true or false) is the only outcome the caller sees
      /// from the cancel and decline paths, since those paths change no transaction lines.
      /// </summary>
      public class ItemOutOfStockViewModel : RHDialogViewModelBase
      {

            // Private Fields. 
            private IItem _item;
            /// <summary>
            /// After OnInit, holds the total quantity the line should reach: the newly requested
            /// amount plus any quantity already on CurrentTransactionItem.
            /// </summary>
            private Double _requestedQuantity;

            /// <summary>
            /// Available, on-hold and reserved quantities are read once from Transaction in OnInit
            /// for display, and are not refreshed while the dialog is open.
            /// </summary>
            private Double _availableValue;
            private Boolean _isIncreaseItemQuantity;
            private RelayCommand listSubstitutesCommand;

            private RelayCommand backOrderCommand;

            private RelayCommand acceptRequestCommand;

            private double _reservedValue;
            private double _onHoldValue;

            /// <summary>
            /// Initializes a new instance of the <see cref="ItemOutOfStockViewModel"/> class.
            /// </summary>
            public ItemOutOfStockViewModel()
            {

            }

            /// <summary>
            /// IsIgnoreRollUp, PriceSource and Price are copied as they stand from the init
            /// arguments in OnInit.
            /// </summary>
            public bool IsIgnoreRollUp { set; get; }

            public PriceSource PriceSource { set; get; }
            public Nullable<decimal> Price { set; get; }

            // Properties

            public IItem Item
            {
                  get => _item;
                  set => _item = value;
            }

            public bool IsEnableBackOrder
            {
                  // Returns false instead of throwing when the transaction has no Configuration;
                  // otherwise it reflects the store's back-order option.
                  get { return (this.Transaction.Configuration != null && this.Transaction.Configuration.ConfigurationOptions.POS_EnableBackOrders); }
            }

            /// <summary>
            /// Gets or sets the RequestedQuantity
            /// </summary>
            public Double RequestedQuantity
            {
                  get { return _requestedQuantity; }
                  set
                  {
                        // Raises a change notification only when the value actually differs, so
                        // assigning the same quantity again updates no bindings.
                        if (_requestedQuantity != value)
                        {
                              _requestedQuantity = value;
                              NotifyPropertyChanged("RequestedQuantity");
                        }
                  }

            }

            /// <summary>
            /// Gets or sets the AvailableValue
            /// </summary>
            public Double AvailableValue
            {
                  get { return _availableValue; }
                  set
                  {
                        if (_availableValue != value)
                        {
                              _availableValue = value;
                              NotifyPropertyChanged("AvailableValue");
                        }
                  }

            }

            /// <summary>
            /// Gets or sets the ReservedValue
            /// </summary>
            public Double ReservedValue
            {
                  get { return _reservedValue; }
                  set
                  {
                        if (_reservedValue != value)
                        {
                              _reservedValue = value;
                              NotifyPropertyChanged("ReservedValue");
                        }
                  }

            }

            /// <summary>
            /// Gets or sets the OnHoldValue
            /// </summary>
            public Double OnHoldValue
            {
                  get { return _onHoldValue; }
                  set
                  {
                        if (_onHoldValue != value)
                        {
                              _onHoldValue = value;
                              NotifyPropertyChanged("OnHoldValue");
                        }
                  }

            }

            /// <summary>
            /// Gets or sets the IsIncreaseItemQuantity
            /// </summary>
            public Boolean IsIncreaseItemQuantity
            {
                  get => _isIncreaseItemQuantity;
                  set => _isIncreaseItemQuantity = value;
            }

            public ITransactionItem CurrentTransactionItem { get; private set; }

            // Methods
            protected override void OnInit(InitRHDialogArgument argument)
            {
                  base.OnInit(argument);

                  // The as-cast yields null for any other argument type, and the early return then
                  // leaves Item null and every quantity at zero.
                  InitItemOutOfStockControlArgs args = argument as InitItemOutOfStockControlArgs;
                  if (args == null)
                  {
                        return;
                  }

                  this.Item = args.Item;
                  this.RequestedQuantity = args.RequestedQuantity;
                  this.Price = args.Price;
                  this.PriceSource = args.PriceSource;
                  this.IsIgnoreRollUp = args.IsIgnoreRollUp;

                  // Item must already be assigned here, because all three stock queries take
                  // this.Item as their key.
                  this.AvailableValue = this.Transaction.Item_GetAvailableItemQuantity(this.Item);
                  this.OnHoldValue = this.Transaction.Item_GetOnHoldItemQuantity(this.Item);
                  this.ReservedValue = this.Transaction.Item_GetReservedItemQuantity(this.Item);
                  this.IsIncreaseItemQuantity = args.IsIncreaseItemQuantity;
                  this.CurrentTransactionItem = args.CurrentTransactionItem;

                  // When the request comes from an existing line, the line's quantity is folded
                  // in. For example, requesting 2 more on a line that holds 3 gives
                  // RequestedQuantity 5.
                  if (this.CurrentTransactionItem != null)
                  {
                        RequestedQuantity = RequestedQuantity + this.CurrentTransactionItem.Quantity;
                  }

            }

            public ICommand ListSubstitutesCommand
            {
                  get
                  {
                        if (listSubstitutesCommand == null)
                        {
                              // Created lazily on first access, and the same instance is returned
                              // afterwards, so bindings share one command.
                              listSubstitutesCommand = new RelayCommand(OnListSubstitutes);
                        }
                        return listSubstitutesCommand;
                  }
            }

            public void OnListSubstitutes(Object parameter)
            {
                  // Closes with true before starting the lookup, so the substitute dialog opens
                  // after this one has gone.
                  this.Close(true);

                  // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                  if (TransactionViewModel.IsDashboardVisible)
                  {
                        TransactionViewModel.IsDashboardVisible = false;
                  }

                  this.Transaction.OnItemEvent_InvokeLookupSubstituteDialog(this.Item);
            }


            public ICommand BackOrderCommand
            {
                  get
                  {
                        if (backOrderCommand == null)
                        {
                              // The button's enabled state comes from CanExecuteBackOrder, which
                              // follows the store's back-order option.
                              backOrderCommand = new RelayCommand(OnBackOrder, CanExecuteBackOrder);
                        }

                        return backOrderCommand;
                  }
            }

            public void OnBackOrder(Object parameter)
            {
                  // If the transaction is not yet a back order, it first tries to switch the type.
                  // Lines are changed only when the switch returns true, but the dialog still
                  // closes with true either way.
                  if (this.Transaction.Transaction_TransactionType != TransactionType.OnBackOrder)
                  {
                        if (this.Transaction.Transaction_ChangeTransactionType(TransactionType.OnBackOrder))
                        {
                              if (this.CurrentTransactionItem == null)
                              {
                                    // With no existing line, a new line is added for the full
                                    // RequestedQuantity.
                                    this.Transaction.TransactionItem_Add(this.Item, this.RequestedQuantity, false);
                              }
                              else
                              {
                                    // Outside a recalled work order, the requested total is split
                                    // between what the item has available and what goes on back
                                    // order.
                                    if (this.Transaction.RecallType != RecallType.WorkOrder)
                                    {
                                          // A zero request leaves the line's quantity and
                                          // back-order amount untouched.
                                          if (RequestedQuantity != 0)
                                          {
                                                // This uses Item.AvailableQuantity rather than
                                                // AvailableValue. With 3 available and 5 requested,
                                                // 3-5 is -2, so back order is 2 and the line holds
                                                // 3. With 5 available and 5 requested, the result is
                                                // 0, so back order is 0 and the line holds 5. With 8
                                                // available, back order is 0 and the line holds 5.
                                                if (this.Item.AvailableQuantity - RequestedQuantity <= 0)
                                                {
                                                      this.CurrentTransactionItem.QuantityOnBackOrder = RequestedQuantity - this.Item.AvailableQuantity;
                                                      this.CurrentTransactionItem.SetItemQuantity(this.Item.AvailableQuantity, true);
                                                }
                                                else
                                                {
                                                      this.CurrentTransactionItem.QuantityOnBackOrder = 0;
                                                      this.CurrentTransactionItem.SetItemQuantity(this.RequestedQuantity, true);
                                                }
                                          }
                                    }
                                    else
                                    {
                                          // For a recalled work order, the line simply takes the
                                          // whole requested total, with no back-order split.
                                          this.CurrentTransactionItem.SetItemQuantity(this.RequestedQuantity, true);
                                    }

                              }
                        }

                        this.Close(true);
                        // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                        if (TransactionViewModel.IsDashboardVisible)
                        {
                              TransactionViewModel.IsDashboardVisible = false;
                        }
                  }
                  else
                  {
                        // When the transaction is already a back order and this is a quantity
                        // increase, the dialog closes with false and adds nothing. Otherwise it
                        // closes with true and then adds a new line. This path leaves the
                        // dashboard as it is.
                        if (IsIncreaseItemQuantity)
                        {
                              this.Close(false);
                        }
                        else
                        {
                              this.Close(true);
                              this.Transaction.TransactionItem_Add(this.Item, this.RequestedQuantity, false);
                        }
                  }
            }

            private Boolean CanExecuteBackOrder(Object parameter)
            {
                  // This reads Configuration without the null check that IsEnableBackOrder uses.
                  return (this.Transaction.Configuration.ConfigurationOptions.POS_EnableBackOrders);
            }

            public ICommand AcceptRequestCommand
            {
                  get
                  {
                        if (acceptRequestCommand == null)
                        {
                              acceptRequestCommand = new RelayCommand(OnAcceptRequest, CanExecuteAcceptRequest);
                        }
                        return acceptRequestCommand;
                  }
            }

            public void OnAcceptRequest(Object parameter)
            {
                  // When the store forbids selling out-of-stock items, the cashier is warned and
                  // the dialog closes with true, without adding any line.
                  if (this.Transaction.Configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock)
                  {
                        SelneRia.POS.Core.BaseDialogs.SelvaRel.Show(SharedConstants.ITEM_ACTION_OUTOFSTOCKITEMNOTALLOWED_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                        this.Close(true);
                        // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                        if (TransactionViewModel.IsDashboardVisible)
                        {
                              TransactionViewModel.IsDashboardVisible = false;
                        }
                  }
                  else
                  {
                        // Only a back-order transaction adds the line here, through the
                        // accepted-back-order path. Any other transaction type closes with false,
                        // and acting on that result is left to the caller.
                        if (this.Transaction.Transaction_TransactionType == TransactionType.OnBackOrder)
                        {
                              this.Transaction.TransactionItem_Add_ByAcceptedOnBackOrder(this.Item, this.RequestedQuantity, false, true);
                              this.Close(true);
                        }
                        else
                        {
                              this.Close(false);
                        }

                        // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                        if (TransactionViewModel.IsDashboardVisible)
                        {
                              TransactionViewModel.IsDashboardVisible = false;
                        }
                  }
            }

            /// <summary>
            /// Enabled only when out-of-stock sales are allowed and a cashier is present whose
            /// NotAcceptOutOfStockItem is unset or false. A null cashier, or the store option being
            /// set, disables it.
            /// </summary>
            private Boolean CanExecuteAcceptRequest(Object parameter)
            {

                  if (!this.Transaction.Configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock)
                  {
                        if (this.Transaction.Cashier != null)
                        {
                              if (this.Transaction.Cashier.NotAcceptOutOfStockItem.HasValue)
                              {
                                    return (!this.Transaction.Cashier.NotAcceptOutOfStockItem.Value);
                              }
                              else
                              {
                                    return true;
                              }
                        }
                        else
                        {
                              return false;
                        }
                  }
                  else
                  {
                        return false;
                  }
            }


            protected override void OnExecuteCancelCommand(Object parameter)
            {
                  // Cancel closes with true, the same result as a completed back order, and then
                  // hides the dashboard.
                  this.Close(true);
                  // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                  if (TransactionViewModel.IsDashboardVisible)
                  {
                        TransactionViewModel.IsDashboardVisible = false;
                  }
            }
      }
}
