/*
 * Assigns and recalculates taxes on the lines of a point-of-sale transaction: turning an item's
 * tax on or off, applying one tax across the whole transaction, picking a destination tax from the
 * customer's address or custom text fields, and splitting line taxes by the quantity marked RTD.
 * Every assignment path ends the same way: the chosen IItemTax is set on the line with
 * Set_ItemTax, TransactionItem_PopuplateSalesTax rebuilds the line's TransactionSalesTax entries
 * from that tax's sales taxes, and the line then recalculates and rechecks its VAT state. Shared
 * state is TransactionItemTax, _destinationTax, _noItemTax, the lazily filled TaxLookupCollection
 * and the transaction-level SalesTaxDisabledCollection. Where "auto" is wanted, a tax with ID -1
 * stands for "use each item's own default tax".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Models.Transaction.Factories;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel
    {
        #region Methods

        /// <summary>
        /// Toggles one line between taxed and untaxed. A line counts as untaxed when its tax is
        /// null, is _noItemTax, or has ID -1. An untaxed line whose item has a default TaxID gets
        /// that default back; an untaxed line with TaxID 0 opens the tax lookup instead. A taxed
        /// line is switched to _noItemTax in both cases.
        /// </summary>
        public void ItemTax_ToggleForItem(ITransactionItem transactionItem)
        {
            // Check for user privilege.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.ModifyTaxOnItems))
            {
                // Without the ModifyTaxOnItems privilege the user only sees a warning and the line
                // is left unchanged.
                SelvaRel.Show(SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (transactionItem != null)
            {
                // TaxID 0 means the item has no default tax, so there is nothing to restore and
                // the user must pick one from the lookup.
                if (transactionItem.Item.TaxID != 0)
                {
                    if (transactionItem.ItemTax == null || transactionItem.ItemTax == _noItemTax || transactionItem.ItemTax.ID == -1)
                    {
                        ItemTax_ApplyToItem(transactionItem.Item.ItemTax, transactionItem);
                    }
                    else
                    {
                        ItemTax_ApplyToItem(_noItemTax, transactionItem);
                    }
                }
                else
                {
                    // Apply on/off tax item specific
                    if (transactionItem.ItemTax == null || transactionItem.ItemTax == _noItemTax || transactionItem.ItemTax.ID == -1)
                    {
                        // The lookup is opened with false, which is taken here as not applying to
                        // the whole transaction; the chosen tax is applied outside this method.
                        ItemTax_InvokeLookup(false);
                    }
                    else
                    {
                        ItemTax_ApplyToItem(_noItemTax, transactionItem);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between a customer destination tax and the normal transaction tax. The
        /// destination path runs only when the tax basis is Destination and the customer has a
        /// manually set ship-to. It also requires that a lookup tax matches the configured customer
        /// field. In every other case, including no match, ItemTax_ApplyItemTaxForTransaction runs
        /// instead.
        /// </summary>
        private void ItemTax_ApplyCustomerTaxForTransaction()
        {
            // Get tax custom by tax basis.
            if (Configuration.TaxBasis == TaxBasisEnum.Destination && Customer != null && Customer.SetShipToManually)
            {
                var customerItemTax = ItemTax_GetByCustomerTaxField(Customer, Configuration);
                // On a match the tax is stored both as the transaction tax and in _destinationTax,
                // and then pushed onto every taxable line.
                if (customerItemTax != null)
                {
                    // Assign the transaction to the tax.
                    TransactionItemTax = _destinationTax = customerItemTax;

                    // Set the tax for all transaction items
                    foreach (var transactionItem in TransactionItemCollection)
                    {
                        // Lines without an item or whose item is not taxable keep their current
                        // tax and sales tax entries.
                        if (transactionItem.Item != null && transactionItem.Item.Taxable)
                        {
                            // The collection is replaced before populating because
                            // TransactionItem_PopuplateSalesTax only appends entries; reusing the
                            // old collection would double the line's taxes.
                            transactionItem.TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();
                            transactionItem.Set_ItemTax(customerItemTax);
                            TransactionItem_PopuplateSalesTax(transactionItem);
                            transactionItem.CalculateSalesTax();
                            transactionItem.Validate_IsNoTaxVAT();
                        }
                    }

                    // The event is raised once, after every line has been recalculated.
                    OnItemTaxEvent_TransactionTaxChanged(customerItemTax);
                }
                else
                {
                    ItemTax_ApplyItemTaxForTransaction();
                }
            }
            else
            {
                ItemTax_ApplyItemTaxForTransaction();
            }
        }

        private void ItemTax_GetAllForLookup()
        {
            // Replaces the cached lookup with a fresh copy from the factory.
            // ItemTax_GetByCustomerTaxField calls this only when the cache is null or empty.
            TaxLookupCollection = new ObservableCollection<IItemTax>(ItemTaxFactory.Instance.GetAll());
        }

        private void SaleTax_GetAllForLookup()
        {
            // Every loaded sales tax is marked enabled.
            SalesTaxLookupCollection = new ObservableCollection<ISalesTax>(SalesTaxFactory.Instance.GetAll());

            foreach (var item in SalesTaxLookupCollection)
            {
                item.IsEnable = true;
            }
        }

        public ObservableCollection<IItemTax> ItemTax_GetAll()
        {
            // Returns a new collection on each call and does not touch TaxLookupCollection.
            return new ObservableCollection<IItemTax>(ItemTaxFactory.Instance.GetAll());
        }

        #region Process tax item

        /// <summary>
        /// Prompts for a tax-change reason code only when the configuration asks for it. For a
        /// transaction-wide change no line is passed; otherwise the currently selected line is
        /// passed. Whether a code is required comes from ReasonCode_ReasonCodeRequiredOnTaxChanges.
        /// </summary>
        private void ShowReasonCodeForItemTaxChange(bool applyToTransaction, bool isApplyingSelectedItems = false)
        {
            if (Configuration != null && Configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnTaxChanges)
            {
                ITransactionItem transactionItem = null;
                if (!applyToTransaction)
                {
                    transactionItem = this.SelectedItem;
                }

                OnReasonCodeEvent_InvokeTaxChangeReasonCodeDialog(new List<ReasonCodeType> { ReasonCodeType.TaxChangesReasonCodes }, Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnTaxChanges, false, transactionItem, isApplyingSelectedItems);
            }
        }

        /// <summary>
        /// Sets a new tax on a single line and rebuilds its sales tax entries. The privilege check
        /// runs only when isTaxableChecking is true. Exempt lines are normally left on their
        /// current tax. The exception is a line that holds a real tax (ID other than -1) being
        /// given an ID -1 tax, which is applied. Passing bypassExemptTax as true applies itemTax
        /// regardless of exemption.
        /// </summary>
        private void ItemTax_ApplyItemTaxForItem(ITransactionItem transactionItem, IItemTax itemTax, bool isNewItem = false, bool isTaxableChecking = true, bool bypassExemptTax = false)
        {
            // The line's sales tax entries are emptied first, so even the early return below
            // leaves the line with no entries.
            transactionItem.TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();

            // If it's not a new item (exist in SearchItemCollection) then we need to reset the tax on it first. Start by subtracting off of current item values.
            if (!isNewItem && transactionItem.ItemTax != null && transactionItem.ItemTax.SalesTaxCollection != null)
            {
                foreach (var salesTax in transactionItem.TransactionSalesTaxCollection)
                {
                    RemoveToTransactionSalesTaxTotalsCollection(salesTax.SalesTax, salesTax.Amount, transactionItem.IsExemptTax);
                }
            }

            // The single & evaluates both sides, but the result is the same as &&: the warning and
            // return happen only when the privilege is missing and isTaxableChecking is true.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.ModifyTaxOnItems) & isTaxableChecking)
            {
                SelvaRel.Show(SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (!bypassExemptTax)
            {
                // Apply on/off tax 
                if (!transactionItem.IsExemptTax)
                {
                    // Non-exempt line: the requested tax is always applied.
                    transactionItem.Set_ItemTax(itemTax);
                }

                //// If tax is exempt, and item has tax entity and the choose tax entity is selection = no, set back the tax is item
                if (transactionItem.IsExemptTax && (transactionItem.ItemTax != null && transactionItem.ItemTax.ID != -1)
                    && (itemTax != null && itemTax.ID == -1))
                {
                    // Exempt line: only the switch from a real tax to the ID -1 tax gets through;
                    // any other tax request leaves the exempt line's tax unchanged.
                    transactionItem.Set_ItemTax(itemTax);
                }
            }
            else
            {
                // Apply the tax for the override case only.
                transactionItem.Set_ItemTax(itemTax);
            }

            // Rebuilding the entries also recalculates them; Validate_IsNoTaxVAT then rechecks the
            // line against its new entries.
            TransactionItem_PopuplateSalesTax(transactionItem);
            transactionItem.Validate_IsNoTaxVAT();
        }

        /// <summary>
        /// Calculate sales tax for items
        /// </summary>
        public List<ITransactionSalesTax> Transaction_CalculateSalesTaxForRTD()
        {
            // Returns each sales tax's share for the quantity marked RTD, summed across lines and
            // keyed by sales tax ID. A line's share is its tax amount divided by Quantity +
            // QuantityOnBackOrder + QuantityRTD, times QuantityRTD, rounded to 7 places. Lines
            // with QuantityRTD of zero or less are skipped.
            var taxRTDForTransaction = new List<ITransactionSalesTax>();

            foreach (var item in TransactionItemCollection.Where(x => x.QuantityRTD > 0))
            {
                if (item.TransactionSalesTaxCollection != null && item.TransactionSalesTaxCollection.Any())
                {
                    foreach (var salesTax in item.TransactionSalesTaxCollection)
                    {
                        // Example: amount 3.00, Quantity 2, back order 0, RTD 1 gives 3.00 / 3 * 1
                        // = 1.0000000. Dividing before multiplying is why the 7-place rounding is
                        // applied.
                        var taxTotalDivideQuantity = Math.Round(salesTax.Amount / (decimal)(item.Quantity + item.QuantityOnBackOrder + item.QuantityRTD) * (decimal)item.QuantityRTD, 7, MidpointRounding.AwayFromZero);

                        // When a sales tax is already in the result, only its Amount grows; the
                        // OnReceipt value of the first line to add that tax is kept.
                        var salesTaxExists = taxRTDForTransaction.FirstOrDefault(x => x.SalesTax.ID == salesTax.SalesTax.ID);
                        if (salesTaxExists != null)
                        {
                            salesTaxExists.Amount += taxTotalDivideQuantity;
                        }
                        else
                        {
                            taxRTDForTransaction.Add(new TransactionSalesTax
                            {
                                Amount = taxTotalDivideQuantity,
                                SalesTax = salesTax.SalesTax,
                                OnReceipt = salesTax.OnReceipt
                            });
                        }
                    }
                }
            }

            return taxRTDForTransaction;
        }

        /// <summary>
        /// Returns an empty TransactionSalesTax, for callers that need an instance through the
        /// ITransactionSalesTax interface.
        /// </summary>
        public ITransactionSalesTax ItemTax_CreateNewTransactionSalesTax()
        {
            return new TransactionSalesTax();
        }

        /// <summary>
        /// Appends one TransactionSalesTax to the line for each sales tax of its current IItemTax,
        /// skipping taxes disabled at transaction level. Callers replace or clear
        /// TransactionSalesTaxCollection first, since nothing here removes old entries. The line's
        /// CalculateSalesTax always runs at the end, even when the tax has no sales taxes.
        /// </summary>
        private void TransactionItem_PopuplateSalesTax(ITransactionItem transactionItem)
        {
            // Calculate the values for each item
            if (transactionItem.ItemTax != null && transactionItem.ItemTax.SalesTaxCollection != null && transactionItem.ItemTax.SalesTaxCollection.Any())
            {
                // The disabled list is rebuilt only when the tax has sales taxes; otherwise the
                // previous list is left as it was.
                transactionItem.SalesTaxDisabledList = new List<ISalesTax>();

                foreach (var salesTax in transactionItem.ItemTax.SalesTaxCollection)
                {
                    // Check whether disable sales tax at the transaction level.
                    var salesTaxDisabled = SalesTaxDisabledCollection.FirstOrDefault(x => x.ID == salesTax.ID);
                    // A disabled sales tax creates no entry and is only remembered on the line.
                    // Because it is remembered, re-enabling it later at transaction level can
                    // re-add it to every affected line.
                    if (salesTaxDisabled != null)
                    {
                        // If this item is disabled on the transaction level, then disable it for the item.
                        // This mechanism will allow us to reverse the disabled tax at the transaction level
                        // and update all items again for that tax.
                        if (!transactionItem.SalesTaxDisabledList.Contains(salesTax))
                        {
                            transactionItem.SalesTaxDisabledList.Add(salesTax);
                        }
                    }
                    else
                    {
                        // Each entry copies the sales tax's rate settings and all eleven brackets,
                        // so the line calculates from its own copy.
                        var isCheckTaxShowOnReceipt = CheckTaxShowOnReceipt(transactionItem, salesTax);

                        var transactionSalesTax = new TransactionSalesTax();
                        transactionSalesTax.SalesTax = salesTax;
                        transactionSalesTax.OnReceipt = isCheckTaxShowOnReceipt;
                        // The item tax's Options value is cast directly to ComputeTaxType, so the
                        // two must use the same numeric values.
                        transactionSalesTax.ComputeTaxType = (ComputeTaxType)transactionItem.ItemTax.Options;
                        transactionSalesTax.IncludePreviousTax = salesTax.IncludePreviousTax;
                        transactionSalesTax.ItemMaximum = salesTax.ItemMaximum;
                        transactionSalesTax.ItemMinimum = salesTax.ItemMinimum;
                        transactionSalesTax.ApplyOverMinimum = salesTax.ApplyOverMinimum;
                        transactionSalesTax.UsePartialDollar = salesTax.UsePartialDollar;
                        transactionSalesTax.Bracket00 = salesTax.Bracket00;
                        transactionSalesTax.Bracket01 = salesTax.Bracket01;
                        transactionSalesTax.Bracket02 = salesTax.Bracket02;
                        transactionSalesTax.Bracket03 = salesTax.Bracket03;
                        transactionSalesTax.Bracket04 = salesTax.Bracket04;
                        transactionSalesTax.Bracket05 = salesTax.Bracket05;
                        transactionSalesTax.Bracket06 = salesTax.Bracket06;
                        transactionSalesTax.Bracket07 = salesTax.Bracket07;
                        transactionSalesTax.Bracket08 = salesTax.Bracket08;
                        transactionSalesTax.Bracket09 = salesTax.Bracket09;
                        transactionSalesTax.Bracket10 = salesTax.Bracket10;

                        // The entry is also added to the transaction-level totals, grouped with
                        // the same receipt flag.
                        transactionItem.TransactionSalesTaxCollection.Add(transactionSalesTax);

                        // Now set transaction-levels totals
                        AddToTransactionSalesTaxTotalsCollection(salesTax, transactionSalesTax.Amount, isCheckTaxShowOnReceipt);
                    }
                }
            }

            transactionItem.CalculateSalesTax();
        }

        /// <summary>
        /// Check for tax whether show on receipt.
        /// </summary>
        private bool CheckTaxShowOnReceipt(ITransactionItem transactionItem, ISalesTax salesTax)
        {
            // Scans the item tax's ten slots by property name; for i = 3 it reads TaxID03 and
            // ShowOnReceipt03. It returns true at the first slot whose positive ID equals the
            // sales tax ID and whose flag is set. The casts require those properties to hold int
            // and bool values.
            for (int i = 1; i <= 10; i++)
            {
                var taxPropertyName = "TaxID" + i.ToString("00");
                var taxShowOnReceiptPropertyName = "ShowOnReceipt" + i.ToString("00");

                var taxID = (int)transactionItem.ItemTax.GetPropertyValue(taxPropertyName);
                var isTaxShowOnReceipt = (bool)transactionItem.ItemTax.GetPropertyValue(taxShowOnReceiptPropertyName);
                if ((taxID > 0 && salesTax.ID == taxID) && isTaxShowOnReceipt)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reapplies the transaction-level tax to every taxable line. First it decides the tax for
        /// this pass. A null TransactionItemTax becomes either the customer's destination tax or an
        /// ID -1 auto marker (Origin basis, no customer, or no match). An explicit ID -1
        /// transaction tax becomes null. Any other value is used as is.
        /// </summary>
        private void ItemTax_ApplyItemTaxForTransaction(bool forceTaxExcemptByPreviousCustomer = false)
        {
            var taxByShipping = ItemTax_GetByCustomerTaxField(Customer, Configuration);
            IItemTax currentTax = null;

            // Check if the tax is null, then set the tax to auto.
            if (TransactionItemTax == null)
            {
                // With Origin basis the customer's address is ignored even when it would match a
                // tax.
                if (Configuration.TaxBasis == TaxBasisEnum.Origin)
                {
                    currentTax = new ItemTaxModel { ID = -1 };
                }
                else if (Customer == null)
                {
                    currentTax = new ItemTaxModel { ID = -1 };
                }
                else if (taxByShipping != null)
                {
                    currentTax = taxByShipping;
                }
                else
                {
                    currentTax = new ItemTaxModel { ID = -1 };
                }
            }
            else if (TransactionItemTax.ID == -1)
            {
                // This pass then sets null as the tax of every taxable line.
                currentTax = null;
            }
            else
            {
                currentTax = TransactionItemTax;
            }

            foreach (var transactionItem in TransactionItemCollection)
            {
                // Every line, taxable or not, loses its sales tax entries; non-taxable lines are
                // not refilled.
                transactionItem.TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();

                if (transactionItem.Item.Taxable)
                {
                    // When the previous customer forced exemption, the exemption is lifted and the
                    // item's default tax is restored. The entries that restore produced are then
                    // cleared before the line is set again below.
                    if (forceTaxExcemptByPreviousCustomer && transactionItem.IsExemptTax)
                    {
                        transactionItem.IsExemptTax = false;
                        ItemTax_ApplyToItem_Process(transactionItem.Item.ItemTax, transactionItem, isTaxableChecking: false);
                        transactionItem.TransactionSalesTaxCollection.Clear();
                    }

                    var tempTax = currentTax;

                    // The auto marker resolves per line: each line gets its own item's default
                    // tax, so different lines can end up with different taxes.
                    if (currentTax != null && (currentTax.ID == -1 && transactionItem.Item != null))
                    {
                        tempTax = transactionItem.Item.ItemTax;
                    }

                    transactionItem.Set_ItemTax(tempTax);
                    TransactionItem_PopuplateSalesTax(transactionItem);
                    transactionItem.CalculateSalesTax();
                    transactionItem.Validate_IsNoTaxVAT();
                }
            }
        }

        /// <summary>
        /// Marks every line exempt and sets it to _noItemTax, skipping the privilege check.
        /// </summary>
        private void ItemTax_ApplyExemptTaxForSelectedCustomer()
        {
            foreach (var transactionItem in TransactionItemCollection)
            {
                transactionItem.IsExemptTax = true;
                ItemTax_ApplyToItem_Process(_noItemTax, transactionItem, isTaxableChecking: false);
            }
        }

        /// <summary>
        /// Undoes the customer exemption: only exempt lines are touched, each getting its item's
        /// default tax back without a privilege check.
        /// </summary>
        private void ItemTax_ApplyTaxForSelectedCustomer()
        {
            foreach (var transactionItem in TransactionItemCollection)
            {
                if (transactionItem.IsExemptTax)
                {
                    transactionItem.IsExemptTax = false;
                    ItemTax_ApplyToItem_Process(transactionItem.Item.ItemTax, transactionItem, isTaxableChecking: false);
                }
            }
        }

        /// <summary>
        /// Returns the customer value named by the configured TaxField. It returns null for no
        /// customer and an empty string for any TaxField without a case.
        /// </summary>
        private string ItemTax_GetCustomerField(ICustomer customer, IConfiguration configuration)
        {
            if (customer == null)
            {
                return null;
            }

            // Existing: If there is no ShipTo, then lets build one:
            IShippingAddress shippingAddressCurrent = customer.ShipTo;
            // A customer without a ShipTo gets a temporary address built from their own State,
            // Country, Zip and City; it is not stored on the customer.
            if (shippingAddressCurrent == null)
            {
                shippingAddressCurrent = new ShippingAddressModel();
                shippingAddressCurrent.State = customer.State;
                shippingAddressCurrent.Country = customer.Country;
                shippingAddressCurrent.Zip = customer.Zip;
                shippingAddressCurrent.City = customer.City;
            }

            switch (configuration.TaxField)
            {
                case TaxField.ShipToState:
                    return shippingAddressCurrent.State;
                case TaxField.ShipToCountry:
                    return shippingAddressCurrent.Country;
                case TaxField.ShipToZIPCode:
                    return shippingAddressCurrent.Zip;
                case TaxField.ShipToCity:
                    return shippingAddressCurrent.City;
                // The BillTo options read from the same address object as the ShipTo options.
                case TaxField.BillToState:
                    return shippingAddressCurrent.State;
                case TaxField.BillToCountry:
                    return shippingAddressCurrent.Country;
                case TaxField.BillToZIPCode:
                    return shippingAddressCurrent.Zip;
                case TaxField.BillToCity:
                    return shippingAddressCurrent.City;
                case TaxField.CustomerText1:
                    return customer.CustomText1;
                case TaxField.CustomerText2:
                    return customer.CustomText2;
                case TaxField.CustomerText3:
                    return customer.CustomText3;
                case TaxField.CustomerText4:
                    return customer.CustomText4;
                case TaxField.CustomerText5:
                    return customer.CustomText5;
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds the lookup tax whose Code equals the customer value selected by TaxField. It
        /// returns null when there is no customer, when the ship-to was not set manually, or when
        /// nothing matches. SingleOrDefault throws if more than one tax shares the matching Code.
        /// </summary>
        private IItemTax ItemTax_GetByCustomerTaxField(ICustomer customer, IConfiguration configuration)
        {
            if (customer == null || (customer != null && !customer.SetShipToManually))
            {
                return null;
            }

            // Loads the lookup on first use, or again if it is empty.
            if (TaxLookupCollection == null || (TaxLookupCollection != null && !TaxLookupCollection.Any()))
            {
                ItemTax_GetAllForLookup();
            }

            // Existing: If there is no ShipTo, then lets build one:
            IShippingAddress currentShippingAddress = customer.ShipTo;
            // The ship-to is built from the customer's own address the same way as in
            // ItemTax_GetCustomerField.
            if (currentShippingAddress == null)
            {
                currentShippingAddress = new ShippingAddressModel();
                currentShippingAddress.State = customer.State;
                currentShippingAddress.Country = customer.Country;
                currentShippingAddress.Zip = customer.Zip;
                currentShippingAddress.City = customer.City;
            }

            switch (configuration.TaxField)
            {
                case TaxField.ShipToState:
                    // ShipTo options refuse blank values, so an empty state never matches a tax.
                    return TaxLookupCollection.SingleOrDefault(x => !string.IsNullOrWhiteSpace(currentShippingAddress.State) && x.Code == currentShippingAddress.State);
                case TaxField.ShipToCountry:
                    return TaxLookupCollection.SingleOrDefault(x => !string.IsNullOrWhiteSpace(currentShippingAddress.Country) && x.Code == currentShippingAddress.Country);
                case TaxField.ShipToZIPCode:
                    return TaxLookupCollection.SingleOrDefault(x => !string.IsNullOrWhiteSpace(currentShippingAddress.Zip) && x.Code == currentShippingAddress.Zip);
                case TaxField.ShipToCity:
                    return TaxLookupCollection.SingleOrDefault(x => !string.IsNullOrWhiteSpace(currentShippingAddress.City) && x.Code == currentShippingAddress.City);
                case TaxField.BillToState:
                    // BillTo options have no blank check; their null check is always true here
                    // because the address was built above.
                    return TaxLookupCollection.SingleOrDefault(x => currentShippingAddress != null && x.Code == currentShippingAddress.State);
                case TaxField.BillToCountry:
                    return TaxLookupCollection.SingleOrDefault(x => currentShippingAddress != null && x.Code == currentShippingAddress.Country);
                case TaxField.BillToZIPCode:
                    return TaxLookupCollection.SingleOrDefault(x => currentShippingAddress != null && x.Code == currentShippingAddress.Zip);
                case TaxField.BillToCity:
                    return TaxLookupCollection.SingleOrDefault(x => currentShippingAddress != null && x.Code == currentShippingAddress.City);
                case TaxField.CustomerText1:
                    // Custom text is compared as is, so a null CustomText1 matches a tax whose
                    // Code is null.
                    return TaxLookupCollection.SingleOrDefault(x => x.Code == customer.CustomText1);
                case TaxField.CustomerText2:
                    return TaxLookupCollection.SingleOrDefault(x => x.Code == customer.CustomText2);
                case TaxField.CustomerText3:
                    return TaxLookupCollection.SingleOrDefault(x => x.Code == customer.CustomText3);
                case TaxField.CustomerText4:
                    return TaxLookupCollection.SingleOrDefault(x => x.Code == customer.CustomText4);
                case TaxField.CustomerText5:
                    return TaxLookupCollection.SingleOrDefault(x => x.Code == customer.CustomText5);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Applies one tax to the whole transaction. A null tax does nothing. When
        /// isCheckPrivileges is true and the privilege is missing, the user gets a warning and
        /// nothing changes.
        /// </summary>
        private void ItemTax_ApplyToTransaction_Process(IItemTax itemTax, bool isCheckPrivileges = true)
        {
            if (itemTax == null)
            {
                return;
            }

            // Check for user privilege.
            if (isCheckPrivileges && !Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.ModifyTaxOnItems))
            {
                SelvaRel.Show(SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Storing the tax first matters because ItemTax_ApplyItemTaxForTransaction reads
            // TransactionItemTax to decide what each line gets.
            TransactionItemTax = itemTax;

            ItemTax_ApplyItemTaxForTransaction();

            // The reason-code prompt runs after all lines are recalculated and before listeners
            // are told of the change.
            ShowReasonCodeForItemTaxChange(true);

            OnItemTaxEvent_TransactionTaxChanged(itemTax);
        }

        #endregion Process tax item

        #endregion
    }
}
