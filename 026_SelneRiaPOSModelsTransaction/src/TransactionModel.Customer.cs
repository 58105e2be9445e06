/*
 * Attaches charges and customers to the current transaction and keeps the customer-dependent state
 * consistent: ship-to address, tax, price level and discount, and sales rep. Charges are added
 * either from a code match or from a lookup dialog, and a zero price makes the user enter one
 * before the item is added. Every customer change, including clearing, goes through
 * Customer_AddProcess. That method sets Customer, resolves the ship-to and decides whether the
 * customer's pricing replaces the transaction discount, prompting when the two conflict. It then
 * re-applies tax, resets the cached discount schema and applies the sales rep. Saving runs through
 * Customer_SaveProcess, which raises before/after events, persists the customer, can re-attach it,
 * and refreshes CustomerLookupCollection. Search helpers log exceptions and return null or an
 * empty collection instead of throwing.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
    partial class TransactionModel
    {
        /// <summary>
        /// Gets the sales tax by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public ISalesTax SalesTax_GetByID(int id)
        {
            return SalesTaxFactory.Instance.GetByID(id);
        }

        /// <summary>
        /// Gets all sales tax.
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<ISalesTax> SalesTax_GetAll()
        {
            // The ObservableCollection constructor copies the factory's items into a new list on
            // every call, so adding or removing entries here leaves the factory's own list
            // unchanged.
            return new ObservableCollection<ISalesTax>(SalesTaxFactory.Instance.GetAll());
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <returns></returns>
        public IConfiguration Configuration_Get()
        {
            return ConfigurationFactory.Instance.Configuration_Get();
        }

        /// <summary>
        /// Configurations the increment next automatic account number.
        /// </summary>
        public void Configuration_IncrementNextAutoAccountNumber()
        {
            // Passes the Configuration property the model already holds, not a freshly loaded one
            // from Configuration_Get, to the factory that advances the next automatic account
            // number.
            ConfigurationFactory.Instance.IncreaseNextAutoAccountNumberAfterCreateNewCustomer(this.Configuration);
        }

        #region Charge

        /// <summary>
        /// Charges the get by identifier.
        /// </summary>
        /// <param name="itemID">The identifier.</param>
        /// <returns></returns>
        public IItem Charge_GetByItemID(int itemID, decimal price)
        {
            // Item IDs for charges are the charge IDs negated, so the lookup flips the sign back:
            // an item ID of -5 reads charge 5. The resulting item always has quantity 1 and the
            // given price.
            var charge = ChargeFactory.Instance.GetByID(itemID * -1);
            return Item_CreateFromCharge(charge, 1, price);
        }

        /// <summary>
        /// Charges the add.
        /// </summary>
        /// <param name="code">The code.</param>
        public void Charge_Add(string code, decimal price)
        {
            // A blank or whitespace-only code skips the code lookup entirely and falls through to
            // the lookup dialog, as does a code that matches no charge.
            if (!string.IsNullOrWhiteSpace(code))
            {
                //firstly find most fit charge
                var charge = ChargeFactory.Instance.GetChargeByCode(code);

                if (charge != null)
                {
                    Item_AddChargeIntoTransaction(charge, price);
                    // Returning here is what keeps the lookup dialog from opening after a charge
                    // was found and added.
                    return;
                }
            }

            // Show Lookup dialog
            Charge_InvokeLookupEvent(price);
        }

        /// <summary>
        /// Charges the add no template.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="price">The price.</param>
        public void Charge_AddNoTemplate(string description, decimal price)
        {
            // Charges added without the discountable flag stay discountable.
            Charge_AddNoTemplate(description, price, true);
        }

        /// <summary>
        /// Charges the add no template.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="price">The price.</param>
        /// <param name="discountable">if set to <c>true</c> [discountable].</param>
        public void Charge_AddNoTemplate(string description, decimal price, bool discountable)
        {
            // Builds the charge from an empty factory instance with only Description set, so no
            // code lookup or stored template is involved.
            var currentCharge = ChargeFactory.Instance.GetNew();
            currentCharge.Description = description;
            Item_AddChargeIntoTransaction(currentCharge, price, discountable);
        }

        /// <summary>
        /// Charges the invoke lookup event.
        /// </summary>
        public void Charge_InvokeLookupEvent(decimal price = 0)
        {
            // While the view model is busy, neither the lookup collection is refreshed nor the
            // dialog event raised.
            if (TransactionViewModel.IsBusy)
            {
                return;
            }

            // The full charge list is reloaded into ChargeLookupCollection before the event is
            // raised, so the dialog opens on current data; the price is forwarded so a charge
            // picked there can be added at that price.
            this.ChargeLookupCollection = new ObservableCollection<ICharge>(ChargeFactory.Instance.GetAll());
            this.OnChargeEvent_InvokeLookupDialog(price);
        }

        /// <summary>
        /// Items the add charge into transaction.
        /// </summary>
        /// <param name="charge">The charge.</param>
        private void Item_AddChargeIntoTransaction(ICharge charge, decimal price, bool discountable = true)
        {
            // Every charge enters the transaction as one unit.
            var newItem = TransactionItem_CreateFromCharge(charge, 1, price);
            // A price of 0 means no price was supplied: the user must enter one, and if the dialog
            // returns false the charge is dropped and no Added event is raised.
            if (price == 0)
            {
                if (!OnItemEvent_InvokeEnterPriceDialog(newItem))
                    return;
                // Copies the price the dialog produced back onto the underlying item so both
                // agree.
                newItem.Item.Price = newItem.EffectivePrice;
            }
            else
            {
                TransactionItem_SetPriceInternal(newItem, price);
            }

            // The flag is the inverse of discountable: Charge_AddNoTemplate(description, price,
            // false) marks the item with IsCancelDiscount true.
            newItem.IsCancelDiscount = !discountable;
            TransactionItem_AddToTransaction(newItem);
            // The Added event fires only after the item is already in the transaction.
            OnChargeEvent_Added(charge);
        }
        #endregion

        #region Customer

        /// <summary>
        /// Customers the clear.
        /// </summary>
        public void Customer_Clear()
        {
            // Clearing is refused while the view model is busy; a missing view model does not
            // block it.
            if (this.TransactionViewModel != null && TransactionViewModel.IsBusy)
            {
                return;
            }
            
            // The cast is needed to pick the ICustomer overload over the string one. With two
            // arguments C# resolves to Customer_Add(ICustomer, bool), but no replace prompt can
            // appear because the customer is null. Passing false skips the discount block;
            // AddProcess still strips customer pricing because Customer becomes null.
            Customer_Add((ICustomer)null, false);
            this.OnCustomerEvent_Cleared();
        }

        /// <summary>
        /// Customers the add.
        /// </summary>
        /// <param name="customer">The customer.</param>
        public ICustomer Customer_Add(ICustomer customer, bool isApplyCustomerDiscount = true, bool isOverridePrompt = false)
        {
            // Reached only when all three arguments are given, so the caller controls whether
            // replacing a different customer prompts.
            return Customer_AddProcess(customer, isApplyCustomerDiscount, isOverridePrompt);
        }

        /// <summary>
        /// Customers the add.
        /// </summary>
        /// <param name="customer">The customer.</param>
        public ICustomer Customer_Add(ICustomer customer, bool isApplyCustomerDiscount = true)
        {
            // Two-argument calls resolve to this overload because it needs no default filled in.
            // That makes isOverridePrompt true for Customer_AddForRecalling, Customer_AddNew and
            // the int overload.
            return Customer_AddProcess(customer, isApplyCustomerDiscount, true);
        }

        /// <summary>
        /// Customers the add.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private ICustomer Customer_AddForRecalling(ICustomer customer, bool isApplyCustomerDiscount = true, int shipToID = 0)
        {
            // With a non-null customer the add process runs twice. The first pass, through the
            // prompting overload, may ask about replacing the current customer. After the ship-to
            // is set, the final call sees matching IDs and a ShipTo already present, so it neither
            // prompts about the swap nor replaces the ship-to. A null customer is processed only
            // once, which clears the customer.
            if (customer != null)
            {
                customer.IsOverridedTransactionDiscount = true;
                Customer_Add(customer, isApplyCustomerDiscount);
                if (shipToID != 0)
                {
                    // A recalled ship-to replaces whatever the first pass resolved and is flagged
                    // as manual.
                    customer.ShipTo = ShippingAddress_GetByID(shipToID);
                    customer.SetShipToManually = true;
                }
            }

            return Customer_AddProcess(customer, isApplyCustomerDiscount, true);
        }

        /// <summary>
        /// Order matters throughout: Customer and its ship-to are settled before tax and discount
        /// are worked out, and tax is re-applied after pricing. It returns null only when the user
        /// declines to replace the current customer; otherwise it returns the customer argument,
        /// which may itself be null.
        /// </summary>
        private ICustomer Customer_AddProcess(ICustomer customer, bool isApplyCustomerDiscount, bool isOverridePrompt)
        {
            #region Set Customer and ship to
            // Captured before Customer is overwritten, so it is true only when the transaction had
            // no customer before this call.
            var isFirstCallFromTransaction = this.Customer == null;
            var isCustomerOverriden = false;
            var previousIsTaxExempt = this.Customer != null && this.Customer.TaxExempt;

            // The replace prompt appears only when a different, already existing customer is
            // swapped in. Answering No returns null before anything changes, so the previous
            // customer stays attached.
            if (isOverridePrompt && this.Customer != null && customer != null && this.Customer.ID != customer.ID && !customer.IsNewCustomer)
            {
                if (SelvaRel.Show(Strings.CUSTOMER_ADD_PROMT,
                   SharedConstants.GLOBAL_RMHPOS_TITLE,
                   MessageBoxButton.YesNo,
                   MessageBoxImage.Exclamation,
                   MessageBoxResult.No, false) == MessageBoxResult.No)
                {
                    return null;
                }

                // Remembers whether the customer being replaced had its own price level or
                // discount; that later forces the discount prompt even if the new customer has
                // none.
                isCustomerOverriden = this.Customer != null && (this.Customer.PriceLevel != 0 || this.Customer.CurrentDiscount > 0);
            }
            this.Customer = customer;
            // The primary ship-to is loaded only when no ShipTo is set yet, and it is accepted
            // only if it belongs to this customer's ID.
            if (this.Customer != null && this.Customer.PrimaryShipToID != 0 && this.Customer.ShipTo == null)
            {
                var shippingAddress = ShippingAddress_GetByID(this.Customer.PrimaryShipToID);
                if (shippingAddress != null && shippingAddress.CustomerID == this.Customer.ID)
                {
                    this.Customer.ShipTo = shippingAddress;
                }
            }

            // When no valid primary address was found, the customer gets a ship-to built from its
            // own details.
            if (this.Customer != null && this.Customer.ShipTo == null)
            {
                var newShippingAddress = ShippingAddress_CreateFull(this.Customer);
                this.Customer.ShipTo = newShippingAddress;
            }

            // Runs for null customers too, after the ship-to has been settled.
            ItemTax_ApplyCustomerTaxForTransaction();

            #endregion Set Customer and ship to

            #region Set Discount

            if (isApplyCustomerDiscount)
            {
                // True when items already carry customer pricing from an earlier customer.
                var havePriceLevelDiscountInTransaction = TransactionItemCollection.Any(x => x.IsCustomerDiscount);

                var isCustomerHavePriceLevelOrDiscount = this.Customer != null && (this.Customer.PriceLevel != 0 || this.Customer.CurrentDiscount > 0);

                var isTransactionOrItemHaveDiscount = this.Transaction_DiscountMethod != null && this.Transaction_DiscountMethod.IsPriceLevelDiscount;
                var isTransactionHaveNormalDiscount = this.Transaction_DiscountMethod != null
                    && this.Transaction_DiscountMethod.IsPercentDiscount
                    && this.Transaction_DiscountMethod.Discount > 0;
                // Quantity-based discounts on items (buy-X, pack, mix-and-match or pricing table)
                // also count as a conflict with customer pricing.
                var ItemHaveQuantityDiscount = TransactionItemCollection.Any(x => x.IsBuyXQuantityDiscountItem || x.IsBuyXQuantityDiscountPackItem
                || x.IsMixMatchOrPricingTableQuantityDiscountItem);

                var isOverrideDiscount = false;

                // The user is asked whether customer pricing overrides the transaction discount
                // when a customer is present and there is a conflict. A conflict means items
                // already carry customer pricing, or the replaced customer had pricing, or the new
                // customer has pricing while the transaction has a price-level discount, a
                // positive percent discount or quantity-discount items. For example, a PriceLevel2
                // customer added to a sale with a 10% transaction discount prompts; answering No
                // leaves the 10% in place and applies nothing.
                if (this.Customer != null
                    && (havePriceLevelDiscountInTransaction || isCustomerOverriden 
                    || (isCustomerHavePriceLevelOrDiscount
                    && (isTransactionOrItemHaveDiscount || isTransactionHaveNormalDiscount || ItemHaveQuantityDiscount))))
                {
                    if (SelvaRel.Show(
                    SharedConstants.CUSTOMER_ACTION_DOYOUWANTCUSTOMERDISCOUNTTOOVERRIDETHETRANSACTIONDISCOUNT_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                     MessageBoxButton.YesNo,
                     MessageBoxImage.Asterisk,
                     false) == MessageBoxResult.Yes)
                    {
                        isOverrideDiscount = true;
                    }
                }
                //Apply automatically in this case
                else if (this.Customer != null && isFirstCallFromTransaction && isCustomerHavePriceLevelOrDiscount)
                {
                    isOverrideDiscount = true;
                }
                else if (((this.Customer != null && customer != null && this.Customer.ID == customer.ID)) && isCustomerHavePriceLevelOrDiscount)
                {
                    isOverrideDiscount = true;
                }

                if (isOverrideDiscount)
                {
                    // The transaction discount is rebuilt only when it was a price-level discount
                    // and the customer has a price level. Its type is mapped from the customer's
                    // level 1–3; any other level leaves the fresh TransactionDiscount's type as
                    // constructed.
                    if (isTransactionOrItemHaveDiscount && this.Customer.PriceLevel != 0)
                    {
                        this.Transaction_DiscountMethod = new TransactionDiscount();
                        switch (this.Customer.PriceLevel)
                        {
                            case PriceLevel.PriceLevel1:
                                this.Transaction_DiscountMethod.DiscountType = TransactionDiscountType.TransactionPriceLevel1;
                                break;

                            case PriceLevel.PriceLevel2:
                                this.Transaction_DiscountMethod.DiscountType = TransactionDiscountType.TransactionPriceLevel2;
                                break;

                            case PriceLevel.PriceLevel3:
                                this.Transaction_DiscountMethod.DiscountType = TransactionDiscountType.TransactionPriceLevel3;
                                break;
                        }
                    }

                    this.Customer.IsOverridedTransactionDiscount = true;
                    // Re-prices the items with the customer's level and discount once the decision
                    // to override is made.
                    TransactionItem_ApplyCustomerPriceLevelAndDiscount(this.Customer);
                }
            }
            #endregion Discount

            if (this.Customer != null)
            {
                // The Selected event is raised before tax is re-applied below.
                OnCustomerEvent_Selected(customer);
            }

            if (this.Customer == null)
            {
                // With no customer, item pricing is recalculated without customer pricing. This
                // runs even when isApplyCustomerDiscount is false, which is how Customer_Clear
                // strips customer pricing.
                TransactionItem_ApplyCustomerPriceLevelAndDiscount(null);
            }
           

            //Apply to tax        
            if (this.Customer != null && this.Customer.TaxExempt)
            {
                // Tax-exempt customers get exempt tax; the destination-tax bookkeeping below is
                // left untouched in that case.
                ItemTax_ApplyExemptTaxForSelectedCustomer();
            }
            else
            {
                // If the transaction tax is the one taken from the previous destination (matched
                // by ID), it is dropped so the new customer's tax can be worked out from scratch.
                if (_destinationTax != null && this.TransactionItemTax != null && _destinationTax.ID == this.TransactionItemTax.ID)
                {
                    this.TransactionItemTax = null;
                }
                _destinationTax = null;
                ItemTax_ApplyTaxForSelectedCustomer();
                ItemTax_ApplyItemTaxForTransaction(false);
            }

            // The item discount schema cache is replaced on every call, so entries computed before
            // the customer change are not reused.
            _itemDiscountSchemaDictionaryGeneral = new Dictionary<string, Dictionary<SchemaDicountLevel, Tuple<decimal, PriceSource>>>();

            //Apply Sales Rep
            if (this.Customer != null && this.Customer.SalesRep != null)
            {
                // Remembers which rep came from the customer so it can be told apart from a rep
                // chosen by hand.
                _customer_SalesRep = this.Customer.SalesRep;
                SalesRep_ApplyToTransaction(this.Customer.SalesRep);
            }
            else if (_customer_SalesRep != null && _customer_SalesRep == SalesRep)
            {
                _customer_SalesRep = SalesRep = null;
                SalesRep_ApplyToTransaction(SalesRep);
            }
            return this.Customer;
        }

        /// <summary>
        /// Refuses a customer change only for orders that already have a customer and where
        /// Transaction_IsRecbraneNiader is set. It then blocks when a deposit was taken or any
        /// history entry has a non-zero transaction number, after telling the user why.
        /// </summary>
        private bool CheckIfCanChangeCustomerForOrderProcess()
        {
            if (this.IsOrder && Customer != null)
            {
                if (this.Transaction_IsRecbraneNiader)
                {
                    if (this.Order_PreviousDeposit > 0 || (this.OrderHistoryCollection != null && this.OrderHistoryCollection.FirstOrDefault(a => a.TransactionNumber != 0) != null))
                    {
                        SelvaRel.Show(Strings.CUSTOMER_CUSTOMERCANNOTCHANGEDFORTHISTRANSACTION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, false);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Customers the add.
        /// </summary>
        /// <param name="accountNumber">The customer account.</param>
        /// <returns></returns>
        public ICustomer Customer_Add(string accountNumber, bool isApplyCustomerDiscount = true)
        {
            return Customer_Add(accountNumber, isApplyCustomerDiscount, true);
        }

        /// <summary>
        /// Customers the add.
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <param name="isApplyCustomerDiscount">if set to <c>true</c> [is apply customer discount].</param>
        /// <param name="isOverridePrompt">if set to <c>true</c> [is override prompt].</param>
        /// <returns></returns>
        public ICustomer Customer_Add(string accountNumber, bool isApplyCustomerDiscount, bool isOverridePrompt)
        {
            // The string overloads load the full customer by account number and run the
            // employee-discount permission check before attaching it.
            var customer = CustomerFactory.Instance.GetCustomerFull(accountNumber);

            if (!CheckPermissionToSellToEmployeeDiscount(customer))
            {
                // A denied permission also clears any customer already on the transaction, not
                // just the one being added.
                Customer_Clear();
                return null;
            }

            Customer_Add(customer, isApplyCustomerDiscount, isOverridePrompt);

            // Returns Customer rather than the add result, so if the replace prompt is declined
            // the caller gets the previous customer that is still attached.
            return this.Customer;
        }

        /// <summary>
        /// Customers the add new.
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <returns></returns>
        public ICustomer Customer_AddNew(string accountNumber, bool isApplyCustomerDiscount = true)
        {
            // The account number must resolve to a customer, since IsNewCustomer is set without a
            // null check. Marking it new suppresses the replace-customer prompt in AddProcess.
            var customer = CustomerFactory.Instance.GetCustomerFull(accountNumber);
            customer.IsNewCustomer = true;

            if (!CheckPermissionToSellToEmployeeDiscount(customer))
            {
                Customer_Clear();
                return null;
            }

            Customer_Add(customer, isApplyCustomerDiscount);

            return this.Customer;
        }

        /// <summary>
        /// Customers the lookup.
        /// </summary>
        public void Customer_Lookup()
        {
            // Opens the lookup dialog with empty search text.
            OnCustomerEvent_InvokeLookupDialog(string.Empty, false);
        }

        /// <summary>
        /// Customers the add.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public ICustomer Customer_Add(int id, bool isApplyCustomerDiscount = true)
        {
            var customer = CustomerFactory.Instance.GetCustomerFull(id);
            Customer_Add(customer, isApplyCustomerDiscount);

            return this.Customer;
        }

        /// <summary>
        /// Customers the add.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private ICustomer Customer_AddForRecalling(int id, bool isApplyCustomerDiscount = true, int shipToID = 0)
        {
            // Loads by ID, then recalls with the optional ship-to; see the ICustomer overload for
            // the double add.
            var customer = CustomerFactory.Instance.GetCustomerFull(id);
            return Customer_AddForRecalling(customer, isApplyCustomerDiscount, shipToID);
        }

        /// <summary>
        /// Saves the customer unless the save is cancelled before closing.
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="isReselectCustomer"></param>
        /// <param name="isOverridePrompt"></param>
        /// <param name="canClose"></param>
        public void Customer_Save(ICustomer customer, bool isReselectCustomer, bool isOverridePrompt, out bool canClose)
        {
            // The dialog may close unless a SaveBeforeNoClose handler returns true; in that case
            // canClose is false, SaveCancelled is raised, and nothing is saved.
            canClose = true;
            if (this.OnCustomerEvent_SaveBeforeNoClose(customer))
            {
                canClose = false;
                this.OnCustomerEvent_SaveCancelled(customer);
                return;
            }
            Customer_SaveProcess(customer, isReselectCustomer, true, isOverridePrompt);
        }

        /// <summary>
        /// Customers the save.
        /// </summary>
        /// <param name="customer">The customer.</param>
        public void Customer_Save(ICustomer customer, bool isReselectCustomer = true)
        {
            Customer_Save(customer, isReselectCustomer, true);
        }

        /// <summary>
        /// Customer_s the save.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <param name="isReselectCustomer">if set to <c>true</c> [is reselect customer].</param>
        /// <param name="isOverridePrompt">if set to <c>true</c> [is override prompt].</param>
        public void Customer_Save(ICustomer customer, bool isReselectCustomer, bool isOverridePrompt)
        {
            Customer_SaveProcess(customer, isReselectCustomer, true, isOverridePrompt);
        }

        /// <summary>
        /// Customers the save.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void Customer_SaveProcess(ICustomer customer, bool isReselectCustomer = true, bool canRaiseEvent = true, bool isOverridePrompt = true)
        {
            // The SaveBefore event is raised on every call because it is evaluated first. A true
            // result cancels the save only when canRaiseEvent is true, which every caller shown
            // passes.
            if (this.OnCustomerEvent_SaveBefore(customer) && canRaiseEvent)
            {
                this.OnCustomerEvent_SaveCancelled(customer);
                return;
            }            

            // ID 0 marks a customer never stored, captured before Save so it reflects the state
            // before persisting; LastUpdated uses local time.
            bool isNewCustomer = customer.ID == 0;
            customer.LastUpdated = DateTime.Now;

            // SaveNew or SaveEdit fire only after a successful save; a failed save shows an error
            // and skips events, reselection and the lookup refresh.
            if (CustomerFactory.Instance.Save(customer))
            {
                if (canRaiseEvent)
                {
                    if (isNewCustomer)
                    {
                        this.OnCustomerEvent_SaveNew(customer);
                    }
                    else
                    {
                        this.OnCustomerEvent_SaveEdit(customer);
                    }
                }

                if (isReselectCustomer)
                {
                    // A new customer is re-attached through Customer_AddNew, which reloads it by
                    // account number without the replace prompt. An existing one goes through the
                    // string overload with the caller's prompt setting.
                    if (isNewCustomer)
                    {
                        Customer_AddNew(customer.AccountNumber);
                    }
                    else
                    {
                        Customer_Add(customer.AccountNumber, true, isOverridePrompt);
                    }
                }

                UpdateCustomerLookupCollectionAfterSave(isNewCustomer, customer);
            }
            else
            {
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_CANNOTSAVECUSTOMER_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
            }
        }

        /// <summary>
        /// Checks the permission to sell to employee discount.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <returns></returns>
        private bool CheckPermissionToSellToEmployeeDiscount(ICustomer customer)
        {
            // Only employees with a positive current discount are checked. If no ISecurity service
            // is registered the sale is allowed; if the user lacks the privilege a message is
            // shown and false is returned.
            if (customer != null && customer.Employee && customer.CurrentDiscount > 0)
            {
                ISecurity security = null;

                if (this.serviceProvider.IsRegistered(typeof(ISecurity)))
                {
                    security = (ISecurity)this.serviceProvider.GetService(typeof(ISecurity));
                }

                if (security != null && !security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.SellToEmployeeWithDiscount))
                {
                    SelvaRel.Show(
                       SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOSELLTOEMPLOYEESWITHDISCOUNTS_MESSAGE,
                       SharedConstants.GLOBAL_RMHPOS_TITLE,
                       MessageBoxButton.OK,
                       MessageBoxImage.Exclamation,
                       false);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Updates the customer lookup collection after save.
        /// </summary>
        /// <param name="isNewCustomer">if set to <c>true</c> [is new customer].</param>
        /// <param name="customer">The customer.</param>
        private void UpdateCustomerLookupCollectionAfterSave(bool isNewCustomer, ICustomer customer)
        {
            // The lookup list is patched only when it already holds entries; an empty or null list
            // is left for the next search to fill.
            if (this.CustomerLookupCollection != null && this.CustomerLookupCollection.Any())
            {
                var baseCustomer = Customer_ConvertToBase(customer);
                if (isNewCustomer)
                {
                    this.CustomerLookupCollection.Add(baseCustomer);
                }
                else
                {
                    // An edited customer replaces the entry with the same account number. If none
                    // is found, the edited customer is not added.
                    var oldBaseCustomer = this.CustomerLookupCollection.FirstOrDefault(x => x.AccountNumber == customer.AccountNumber);
                    if (oldBaseCustomer != null)
                    {
                        this.CustomerLookupCollection.Remove(oldBaseCustomer);
                        this.CustomerLookupCollection.Add(baseCustomer);
                    }
                }
                // Re-sorting by account number builds a new collection and reassigns the property,
                // so anything bound to it receives a new instance.
                this.CustomerLookupCollection = new ObservableCollection<IBaseCustomer>(this.CustomerLookupCollection.OrderBy(x => x.AccountNumber));
            }
        }

        /// <summary>
        /// Customer_s the convert to base.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <returns></returns>
        private IBaseCustomer Customer_ConvertToBase(ICustomer customer)
        {
            // Copies only the fields the lookup list shows; the result carries no ship-to, pricing
            // or tax data.
            return new BaseCustomerModel
            {
                ID = customer.ID,
                AccountNumber = customer.AccountNumber,
                State = customer.State,
                FirstName = customer.FirstName,
                LastName = customer.LastName,
                Address = customer.Address,
                City = customer.City,
                Zip = customer.Zip,
                PhoneNumber = customer.PhoneNumber,
                Company = customer.Company
            };
        }

        /// <summary>
        /// Customers the search by account number.
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <returns></returns>
        public IBaseCustomer Customer_Search_By_AccountNumber(string accountNumber)
        {
            // A blank account number returns null without calling the factory, and any factory
            // exception is logged and also yields null.
            try
            {
                if (!string.IsNullOrWhiteSpace(accountNumber))
                {
                    return BaseCustomerFactory.Instance.SearchBaseCustomerByAccountNumber(accountNumber);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Customerses the search by alias.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <returns></returns>
        public IBaseCustomer Customer_Search_By_Alias(string alias)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(alias))
                {
                    return BaseCustomerFactory.Instance.SearchBaseCustomerByAlias(alias);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Customerses the search.
        /// </summary>
        /// <param name="criteria">The customer search.</param>
        /// <returns></returns>
        public ObservableCollection<IBaseCustomer> Customer_Search(string criteria)
        {
            // Never returns null: blank criteria or a logged exception both give an empty
            // collection.
            try
            {
                if (!string.IsNullOrWhiteSpace(criteria))
                {
                    return BaseCustomerFactory.Instance.GetLookupCollection(criteria);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            return new ObservableCollection<IBaseCustomer>();
        }

        #region  CustomerLookup

        /// <summary>
        /// Customers the lookup search.
        /// </summary>
        /// <param name="customerLookupCriteria">The customer lookup criteria.</param>
        public void Customer_LookupSearch(string customerLookupCriteria)
        {
            try
            {
                // Null or empty criteria loads every customer, while whitespace-only text changes
                // nothing and leaves the current lookup list as it is.
                if (!string.IsNullOrEmpty(customerLookupCriteria))
                {
                    if (!string.IsNullOrWhiteSpace(customerLookupCriteria))
                    {
                        this.CustomerLookupCollection = BaseCustomerFactory.Instance.GetLookupCollection(customerLookupCriteria);
                    }
                }
                else
                {
                    GetAllCustomersForLookup();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Customers the create new customer with account number.
        /// </summary>
        /// <returns></returns>
        public ICustomer Customer_CreateNewCustomerWithAccountNumber()
        {
            var customer = CustomerFactory.Instance.Create();
            // The same generated number is stored as both DefaultAccountNumber and AccountNumber.
            customer.DefaultAccountNumber = customer.AccountNumber = CustomerFactory.Instance.GetDefaultAccountNumber();

            return customer;
        }

        /// <summary>
        /// Customerses this instance.
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<ICustomer> Customer_GetAll()
        {
            return new ObservableCollection<ICustomer>(CustomerFactory.Instance.GetAll());
        }

        /// <summary>
        /// Checks whether the account number is unique.
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <returns></returns>
        public bool Customer_CheckAccountNumberIsUnique(string accountNumber)
        {
            // Both the event handlers and a lookup must agree; because of short-circuiting,
            // Customer_Get is skipped when the handlers already report a duplicate.
            return this.OnCustomerEvent_CheckAccountNumberIsUnique(accountNumber) && Customer_Get(accountNumber) == null;
        }
        #endregion CustomerLookup

        /// <summary>
        /// Sets the ship to of the current customer.
        /// Apply Customer Tax Exempt To Selected Ship To.
        /// </summary>
        /// <param name="selectedShippingAddress"></param>
        public void Customer_SetShipTo(IShippingAddress selectedShippingAddress)
        {
            // Ignored when no customer is attached; otherwise the chosen address is flagged manual
            // and customer tax is re-applied for it.
            if (this.Customer != null)
            {
                this.Customer.ShipTo = selectedShippingAddress;
                this.Customer.SetShipToManually = true;
                ItemTax_ApplyCustomerTaxForTransaction();
            }
        }

        /// <summary>
        /// Remove ship to.
        /// </summary>
        /// <returns></returns>
        public void Customer_RemoveShipTo()
        {
            if (this.Customer != null)
            {
                this.Customer.ShipTo = null;
                this.Customer.SetShipToManually = false;
                // The transaction tax is cleared only if it is the very object taken from the
                // destination; both references are reset together before item tax is re-applied.
                if (_destinationTax != null && this.TransactionItemTax == _destinationTax)
                {
                    this.TransactionItemTax = _destinationTax = null;
                }
                ItemTax_ApplyItemTaxForTransaction(false);
            }
        }

        /// <summary>
        /// Customers the payment on account.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <returns></returns>
        public void Customer_PaymentOnAccount(ICustomer customer)
        {
            // The payment dialog opens only if cancelling the current transaction succeeds, and
            // the transaction type is switched first so the payment is recorded under that type.
            if (Transaction_CancelTransaction(false))
            {
                Transaction_TransactionType = TransactionType.ACH_ReceivePayment;
                OnCustomerEvent_InvokeEnterAmountToPayDialog(customer);
            }
        }

        #endregion Customer

        private void GetAllCustomersForLookup()
        {
            // Replaces the lookup list with every base customer the factory returns.
            CustomerLookupCollection = BaseCustomerFactory.Instance.GetAll();
        }

        #region CustomerAlias

        /// <summary>
        /// Customers the alias save.
        /// </summary>
        /// <param name="customerAlias">The customer alias.</param>
        /// <returns></returns>
        public bool CustomerAlias_Save(ICustomerAlias customerAlias)
        {
            // The alias methods pass straight through to the alias factory and return its result
            // unchanged.
            return CustomerAliasFactory.Instance.Save(customerAlias);
        }

        /// <summary>
        /// Customers the alias create.
        /// </summary>
        /// <returns></returns>
        public ICustomerAlias CustomerAlias_Create()
        {
            return CustomerAliasFactory.Instance.Create();
        }

        /// <summary>
        /// Customers the alias delete.
        /// </summary>
        /// <param name="customerAlias">The customer alias.</param>
        /// <returns></returns>
        public bool CustomerAlias_Delete(ICustomerAlias customerAlias)
        {
            return CustomerAliasFactory.Instance.Delete(customerAlias);
        }

        /// <summary>
        /// Customers the alias check duplicated.
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <param name="alias">The alias.</param>
        /// <returns></returns>
        public bool CustomerAlias_CheckDuplicatedAlias(string accountNumber, string alias)
        {
            return CustomerAliasFactory.Instance.CheckDuplicatedAlias(accountNumber, alias);
        }
        #endregion CustomerAlias


        #region FindCustomer
        /// <summary>
        /// Get customer by account number or alias
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public IBaseCustomer Customer_GetByAccountNumberOrAlias(string criteria)
        {
            // Unlike the search helpers, this lookup has no blank-criteria guard or exception
            // handling.
            return BaseCustomerFactory.Instance.GetByAccountNumberOrAlias(criteria);
        }

        /// <summary>
        /// Get all attribute for find customer
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IFindCustomerColumn> Customer_GetAllAttribute()
        {
            return FindCustomerFactory.Customer_GetAllAttribute();
        }

        /// <summary>
        /// Search base customer by criteria and list attriubte for find customer case
        /// </summary>
        /// <param name="searchCriteria"></param>
        /// <param name="listAttribute"></param>
        /// <returns></returns>
        public ObservableCollection<IBaseCustomer> Customer_SearchBaseCustomerByCriteriaAndListAttribute(string searchCriteria, List<string> listAttribute)
        {
            // The attribute list limits which customer fields the criteria are matched against.
            return FindCustomerFactory.Customer_SearchBaseCustomerByCriteriaAndListAttribute(searchCriteria, listAttribute);
        }


        /// <summary>
        /// Init process on customer
        /// </summary>
        public void Customer_InitCompleted(Guid syncGuid)
        {
            // Forwards the sync identifier unchanged to the init-completed handlers.
            this.OnCustomerEvent_InitCompleted(syncGuid);
        }
        #endregion

        #region Default AccountNumber
        /// <summary>
        /// Gets the default account number.
        /// </summary>
        /// <returns></returns>
        public string Customer_GetDefaultAccountNumber()
        {
            // Same generator used by Customer_CreateNewCustomerWithAccountNumber.
            return CustomerFactory.Instance.GetDefaultAccountNumber();
        }
        #endregion
    }
}
