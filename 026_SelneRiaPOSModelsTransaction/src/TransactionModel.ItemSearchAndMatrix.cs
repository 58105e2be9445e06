using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel
    {
        #region TransactionItem_Method

        /// <summary>
        ///  Adds a random weight item from a scanned barcode with an embedded value.
        ///                12 digit: UPC, lead in 0 or 2 + item code + embedded value.
        ///                13 digit: EAN13, lead in 02 or 20 - 29 + item code + embedded value,
        ///                          or read by the EAN13 mask setting when it is set.
        /// </summary>
        private bool TransactionItem_AddEmbedWeightItem(string code)
        {
            // Only 12- and 13-digit codes go on. Anything shorter returns false here, and anything
            // longer returns false below, before any lookup.
            if (code.Length < 12)
                return false;

            // This value is overwritten in both accepted branches below.
            var randomWeightCode = UtilizeRandomWeightCodesEnum.UtilizeEANCodes;
            // ONLY [UPC]
            if(code.Length == 12)
            {
                // A 12-digit code is turned away only when EAN codes are on and UPC codes are off.
                // With both settings on, or both off, it is still read as UPC.
                if (Configuration.ConfigurationOptions.POS_UtilizeRandomWeightEANCodes == true && Configuration.ConfigurationOptions.POS_UtilizeRandomWeightUPCCodes == false)
                {
                    return false;
                }
                else
                {
                    randomWeightCode = UtilizeRandomWeightCodesEnum.UtilizeUPCCodes;
                }
            }
            // ONLY [EAN13 ]
            else if(code.Length == 13)
            {
                // The same rule applies to 13 digits: the code is refused only when UPC codes are
                // on and EAN codes are off.
                if (Configuration.ConfigurationOptions.POS_UtilizeRandomWeightUPCCodes == true && Configuration.ConfigurationOptions.POS_UtilizeRandomWeightEANCodes == false)
                {
                    return false;
                }
                else
                {
                    randomWeightCode = UtilizeRandomWeightCodesEnum.UtilizeEANCodes;
                }
            }
            else
            {
                return false;
            }

            var scaleItemCode = code;

            //----------------------------------
            decimal scaleItemPrice;
            string scalePriceStr = string.Empty;
            string embeddedValue;

            if (randomWeightCode == UtilizeRandomWeightCodesEnum.UtilizeUPCCodes)
            {
                string leadIn = code.Substring(0, 1);
                // A UPC random weight code must start with 0 or 2.
                if (leadIn != "0" && leadIn != "2")
                {
                    return false;
                }

                // The UPC item code is the first six digits, lead-in included. The digit at index
                // 6 and the last digit are not read, and the value is the four digits at indices 7
                // to 10.
                scaleItemCode = code.Substring(0, 6);

                embeddedValue = code.Substring(7, 4);

                    scalePriceStr = embeddedValue;
            }
            else
            {
                // The EAN13 lead-in is two digits: 02, or 20 through 29.
                var leadIn = code.Substring(0, 2);

                switch (leadIn)
                {
                    case "02":
                    case "20":
                    case "21":
                    case "22":
                    case "23":
                    case "24":
                    case "25":
                    case "26":
                    case "27":
                    case "28":
                    case "29":

                        if (!string.IsNullOrEmpty(Configuration.CodeRandomWeightEAN13))
                        {
                            var maskFormat = string.Empty;
                            var plu = string.Empty;
                            // Example: 
                            // CodeFormatEAN13:          2CCCCC QQQQQ V
                            //                           2123450 01999 1
                            // Mask Apply:          CODEQQQQQ + '00000' 
                            //                           2123450 01999 00000
                            var resultOfReadMaskSetting = TransactionItem_ReadEAN13MaskSetting(code, Configuration.CodeRandomWeightEAN13, out maskFormat, out plu);

                            // A mask that cannot be read rejects the scan, and the false result is
                            // returned as is.
                            if (!resultOfReadMaskSetting)
                            {
                                return resultOfReadMaskSetting;
                            }

                            // The mask result is used directly, and the padding below is skipped
                            // for it.
                            scaleItemCode = maskFormat;
                            scalePriceStr = plu;
                        }
                        else
                        {
                            // Without a mask setting, the EAN13 item code is the first seven
                            // digits and the value is the five digits at indices 7 to 11. The last
                            // digit is not read.
                            scaleItemCode = code.Substring(0, 7);

                            embeddedValue = code.Substring(7, 5);

                            scalePriceStr = embeddedValue;
                        }

                        break;
                    default:
                        return false;
                }
            }

            // Pad the item code unless it was read by the EAN13 mask setting
            if (randomWeightCode == UtilizeRandomWeightCodesEnum.UtilizeUPCCodes || string.IsNullOrEmpty(Configuration.CodeRandomWeightEAN13))
            {
                // Six zeros bring the lookup key back to the scanned length. Six UPC digits become
                // twelve and seven EAN digits become thirteen, so "212345" is searched as
                // "212345000000". Codes read through the mask setting keep the mask result
                // unchanged.
                scaleItemCode = scaleItemCode + "000000";
            }

            var retailItem = BaseItemFactory.Instance.GetByUsingFreeSearch(scaleItemCode);
            if(retailItem == null)
            {
                return false;
            }

            var item = Item_GetByID(retailItem.ID);
            if (item == null)
            {
                return false;
            }

            item.IsRandomWeightItem = true;

            // The catalogue price is passed as the default price. The price source returned here
            // is copied onto the new line only if the add succeeds.
            Tuple<decimal, PriceSource> priceEffectiveObj = Item_GetEffectivePrice(item, PriceCalculationRule.Undefined, item.Price);

            decimal scaleItemEffectivePrice = priceEffectiveObj.Item1;

            // A value that does not parse is taken as zero instead of rejecting the scan.
            if (!decimal.TryParse(scalePriceStr, out scaleItemPrice))
            {
                scaleItemPrice = 0;
            }

            scaleItemPrice = SetPriceWithNoOfDigitsAfterDecimal(scaleItemPrice);

            double quantity;

            if (scaleItemEffectivePrice != 0)
            {
                // Quantity is the scaled embedded value divided by the catalogue price, rounded to
                // item.DecimalPoint places with halves away from zero. A value of 5.00, a price of
                // 2.00 and DecimalPoint 3 give 2.500. With no catalogue price the effective price
                // that the test above checked is the divisor.
                quantity = Math.Round((double)(scaleItemPrice / (item.Price != 0 ? item.Price : scaleItemEffectivePrice)), item.DecimalPoint, MidpointRounding.AwayFromZero);

                item.IsRandomWeightItemWithEvenPrice = true;
            }
            else
            {
                // With no effective price the scan counts as one unit. The embedded value becomes
                // the item's price only when the catalogue price is zero; a non-zero catalogue
                // price is kept.
                quantity = 1;

                if (item.Price == 0)
                {
                    item.Price = scaleItemPrice;
                }
            }

            item.IsScaleItem = true;

            var transactionItem = TransactionItem_AddRandomWeightItem(item, quantity);

            // A null result means the item was not added, and the method reports false.
            if (transactionItem != null)
            {
                transactionItem.PriceSource = priceEffectiveObj.Item2;
                return true;
            }

            return false;
        }

        /// <summary>
        /// using ItemClassID to get components for matrix item ( item consists of 3 dimensions i.e. Detail1,Detail2,Detail3 somehow looks like 3D Item)
        /// </summary>
        public Tuple<ObservableCollection<string>, ObservableCollection<string>, ObservableCollection<string>> TransactionItem_Get3DimensionListForMatrixItem(int itemClassId)
        {
            return ItemFactory.Instance.Get3DimensionListForMatrixItem(itemClassId);
        }

        public IEnumerable<IItemClassComponent> TransactionItem_GetAllComponentsForMatrixItem(int itemClassId)
        {
            return ItemClassComponentFactory.Instance.GetComponentsByItemClassID(itemClassId);
        }

        /// <summary>
        /// using ItemClassID and Item Dimensions: Detail1, Detail2, Detail3 to get the item
        /// </summary>
        public IItem Item_GetMatrixItemComponentByDimension(int itemClassId, string detail1, string detail2, string detail3)
        {
            return ItemFactory.Instance.GetComponentFullItemByCriteria(itemClassId, detail1, detail2, detail3);
        }

        public List<IItem> Item_GetMatrixItemComponentByItemClassID(int itemClassId)
        {
            return new List<IItem>(ItemFactory.Instance.GetCollectionComponentFullByItemClassID(itemClassId));
        }

        /// <summary>
        /// called to invoke the ItemMatrixList which will prepare and publish events via MEF Event Aggregator
        /// which helps to display Item Matrix.
        /// </summary>
        public void TransactionItem_InvokeLookupMatrix(string searchCriteria)
        {
            try
            {
                // While the view model is busy, the call does nothing.
                if (TransactionViewModel.IsBusy)
                    return;

                // The collection is filled before the dialog event is raised, so the dialog opens
                // on every item matrix. searchCriteria is only handed to the dialog.
                Item_GetAllItemMatrixForLookupMatrixView();

                OnItemEvent_InvokeLookupMatrixDialog(searchCriteria);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, and the caller is not told that the dialog
                // did not open.
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// called to invoke the ItemList by DepCategory which will prepare and publish events via MEF Event Aggregator 
        /// which helps to display dep category in ItemLookup View.
        /// </summary>
        public void TransactionItem_InvokeLookupByDepCat(string depCat)
        {
            if (TransactionViewModel.IsBusy)
                return;

            // Unlike the matrix lookups, this has no try/catch, so an exception from the event
            // reaches the caller.
            this.OnItemEvent_InvokeDepCatLookupDialog(depCat);
        }

        /// <summary>
        /// called to invoke the ItemList by DepCode which will prepare and publish events via MEF Event Aggregator 
        /// which helps to display dep code in ItemLookup View.
        /// </summary>
        public void TransactionItem_InvokeLookupByDepartment(string depCode)
        {
            if (TransactionViewModel.IsBusy)
                return;

            // Department and category codes raise the same lookup event.
            OnItemEvent_InvokeLookupDialog(depCode);
        }

        /// <summary>
        /// called to invoke the ItemList by CatCode which will prepare and publish events via MEF Event Aggregator 
        /// which helps to display cat code in ItemLookup View.
        /// </summary>
        public void TransactionItem_InvokeLookupByCategory(string catCode)
        {
            if (TransactionViewModel.IsBusy)
                return;

            OnItemEvent_InvokeLookupDialog(catCode);
        }

        #region Item Class - Matrix

        /// <summary>
        /// using ItemClassID to get ItemClass required by Item_InvokeLookupMatrix(IItemClass itemClass) with parameter is not null
        /// to populate Matrix View. 
        /// called to invoke the Item Matrix List which will prepare and publish events via MEF Event Aggregator 
        /// which helps to display on ItemLookupMaxtrix View.
        /// </summary>
        public void TransactionItem_InvokeLookupMatrix(IItemClass itemClass)
        {
            try
            {
                if (TransactionViewModel.IsBusy)
                    return;

                // The lookup holds just this one item class. A null itemClass throws here and is
                // only logged below.
                TransactionItem_GetItemMatrixForLookupMatrixView(itemClass.ID);

                // Empty criteria are passed because the collection is already narrowed to one
                // class.
                OnItemEvent_InvokeLookupMatrixDialog(string.Empty);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// called to invoke the ItemMatrix View for menu Master File where users can
        /// maintain (View, Add, Edit, Delete) Item Matrix.
        /// </summary>
        private void TransactionItem_InvokeItemMatrixView(IItemClass itemClass)
        {
            try
            {
                if (TransactionViewModel.IsBusy)
                    return;

                OnItemEvent_InvokeItemMatrixDialog(itemClass);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        public void TransactionItem_InvokeLotMatrixSelectionView(IItemClass itemClass)
        {
            try
            {
                if (TransactionViewModel.IsBusy)
                    return;

                OnItemEvent_InvokeLotMatrixSelectionDialog(itemClass);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Invoked by TransactionLookupMatrixViewModel to search Items Matrix.
        /// </summary>
        public void TransactionItem_SearchMatrixByCriteria(string itemLookupCriteria)
        {
            try
            {
                // Blank criteria reload every item matrix.
                if (!string.IsNullOrWhiteSpace(itemLookupCriteria))
                {
                    ItemMatrixLookupCollection =
                        new ObservableCollection<IItemClass>(
                            ItemClassFactory.Instance.GetItemMatrixByCriteria(itemLookupCriteria));
                }
                else
                {
                    Item_GetAllItemMatrixForLookupMatrixView();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Invoked by TransactionLookupViewModel to search Items.
        /// </summary>
        public void TransactionItem_SearchByCriteria(string itemLookupCriteria)
        {
            try
            {
                // Blank or whitespace criteria show all active items instead of an empty result.
                if (!string.IsNullOrWhiteSpace(itemLookupCriteria))
                {
                    ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetCollectionByCriteria(itemLookupCriteria));
                }
                else
                {
                    TransactionItem_GetAllItemsForLookupView();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }


        /// <summary>
        /// Invoked by TransactionLookupViewModel to search Items.
        /// </summary>
        public void TransactionItem_SearchByMultipleTerm(string terms)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(terms))
                {
                    ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetCollectionByMultipleTerms(terms));
                }
                else
                {
                    TransactionItem_GetAllItemsForLookupView();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Invoked by ...ViewModel to get all Vouchers with Tender Media All Type.
        /// </summary>
        public ObservableCollection<IBaseItem> Item_GetAllVoucherItems()
        {
            try
            {
                return new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetAllVoucherItems());
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                // On failure the caller gets null, not an empty collection.
                return null;
            }
        }

        /// <summary>
        /// Invoked by ...ViewModel to get all Vouchers with Tender type All Type.
        /// </summary>
        public ObservableCollection<IBaseItem> Item_GetCollectionByTenderID(int tenderId)
        {
            try
            {
                return new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetCollectionByTenderID(tenderId));
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                // On failure the caller gets null, not an empty collection.
                return null;
            }
        }

        /// <summary>
        /// Invoked by TransactionLookupViewModel to search Items by dep category.
        /// </summary>
        public void TransactionItem_SearchByDepCat(string depCat)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(depCat))
                {
                    ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetCollectionByDepCat(depCat));
                }
                else
                {
                    TransactionItem_GetAllItemsForLookupView();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Invoked by TransactionLookupViewModel to search Items by dep code.
        /// </summary>
        public void TransactionItem_SearchByDepCode(string depCode)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(depCode))
                {
                    ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetCollectionByDepCode(depCode));
                }
                else
                {
                    TransactionItem_GetAllItemsForLookupView();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Invoked by TransactionLookupViewModel to search Items by cat code.
        /// </summary>
        public void TransactionItem_SearchByCatCode(string catCode)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(catCode))
                {
                    ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetCollectionByCatCode(catCode));
                }
                else
                {
                    TransactionItem_GetAllItemsForLookupView();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Invoked by TransactionLookupViewModel to search Substitute Items by item id.
        /// </summary>
        public void TransactionItem_SearchSubstituteItemByID(int itemID)
        {
            try
            {
                // An ID of zero or less leaves the current lookup collection as it is.
                if (itemID > 0)
                {
                    ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetAllSubstituteByItemID(itemID));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Invoked by TransactionLookupViewModel to search Items by both criteria and dep category.
        /// </summary>
        public void TransactionItem_SearchByCriteriaAndDepCat(string itemLookupCriteria, string depCat)
        {
            try
            {
                // When the criteria are blank, depCat is ignored and all active items are shown.
                if (!string.IsNullOrWhiteSpace(itemLookupCriteria))
                {
                    ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetCollectionByCriteriaAndDepCat(itemLookupCriteria, depCat));
                }
                else
                {
                    TransactionItem_GetAllItemsForLookupView();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns all items.
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IBaseItem> Item_GetAll()
        {
            // This uses GetAll, where the lookup view uses GetAllActiveItems.
            return new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetAll());
        }

        /// <summary>
        /// Get all of active Master Items and populate ItemLookupCollection.
        /// This collection is used to call, create an event to invoke Item Lookup View.
        /// </summary>
        private void TransactionItem_GetAllItemsForLookupView()
        {
            ItemLookupCollection = new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.GetAllActiveItems());
        }

        private void Item_GetAllItemMatrixForLookupMatrixView()
        {
            ItemMatrixLookupCollection = new ObservableCollection<IItemClass>(ItemClassFactory.Instance.GetAllMatrixItems());
        }

        private void TransactionItem_GetItemMatrixForLookupMatrixView(int ID)
        {
            ItemMatrixLookupCollection = new ObservableCollection<IItemClass>();

            ItemMatrixLookupCollection.Add(ItemClassFactory.Instance.GetByID(ID));
        }

        private IItemClass TransactionItem_GetItemMatrixForItemMatrixView(int ID)
        {
            return ItemClassFactory.Instance.GetByID(ID);
        }
        #endregion

        #region Store item
        public IEnumerable<IItem> TransactionItem_GetAllVoucherItem()
        {
            return ItemFactory.Instance.GetAllVoucherItem();
        }
        public IItemClass ItemClass_GetByItemLookupCode(string itemLookupCode)
        {          
            return ItemClassFactory.Instance.GetByItemLookupCode(itemLookupCode);
        }

        /// <summary>
        /// Get effective price of item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="calculationRule"> </param>
        /// <param name="defaultPrice"> </param>
        /// <returns>
        /// 1st element: price of item
        /// 2nd element: Specifies effective price.
        /// </returns>
        public Tuple<decimal, PriceSource> Item_GetEffectivePrice(IItem item, PriceCalculationRule calculationRule = PriceCalculationRule.Undefined, decimal? defaultPrice = null)
        {
            // This takes the same path as the quantity-discount overload, but without a set price
            // or a quantity discount price.
            return Item_GetEffectivePrice_Process(item, calculationRule, defaultPrice, true, true);
        }

        /// <summary>
        /// Get effective price of transaction item
        /// </summary>
        /// <param name="transactionItem"></param>
        /// <param name="discountPrice"> </param>
        /// <returns>
        /// 1st element: price of item
        /// 2nd element: Specifies effective price.
        /// </returns>
        private Tuple<decimal, PriceSource> Item_GetEffectivePrice_In_QuantityDiscount_Processing(ITransactionItem transactionItem, decimal? discountPrice)
        {
            decimal? currentSetPrice = null;
            // Only an override-old-price line passes its current effective price on as the set
            // price. Every other source passes null.
            if (transactionItem.PriceSource == PriceSource.OverridOldPrice)
            {
                currentSetPrice = transactionItem.EffectivePrice;
            }

            var calculationRule = PriceCalculationRule.Undefined;

            // The default is the line's current effective price. For an entered price or an
            // override with reason, the catalogue price is used instead.
            var defaultPrice = transactionItem.EffectivePrice;
            if (transactionItem.PriceSource == PriceSource.EnteredEffectivePrice || transactionItem.PriceSource == PriceSource.OverrideReason
                 )
                defaultPrice = transactionItem.Item.Price;

            return Item_GetEffectivePrice_In_QuantityDiscount_Processing
                    (transactionItem.Item, calculationRule, defaultPrice, currentSetPrice, discountPrice);
        }


        /// <summary>
        /// Get effective price of item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="calculationRule"> </param>
        /// <param name="defaultPrice"> </param>
        /// <param name="currentSetPrice"> </param>
        /// <param name="qtyDiscountPrice">qty discount price</param>
        /// <returns>
        /// 1st element: price of item
        /// 2nd element: Specifies effective price.
        /// </returns>
        private Tuple<decimal, PriceSource> Item_GetEffectivePrice_In_QuantityDiscount_Processing(IItem item, PriceCalculationRule calculationRule = PriceCalculationRule.Undefined, decimal? defaultPrice = null, decimal? currentSetPrice = null, decimal? qtyDiscountPrice = null)
        {
            return Item_GetEffectivePrice_Process(item, calculationRule, defaultPrice, true, true, currentSetPrice, qtyDiscountPrice);
        }

        /// <summary>
        /// Get effective price of item - force to a non-employee Discount Level
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// 1st element: price of item
        /// 2nd element: Specifies effective price.
        /// </returns>
        private Tuple<decimal, PriceSource> Item_GetEffectivePrice_ForSchemaDicountLevel0(IItem item)
        {
            // This passes false for isEmployeeDiscountLevel and gives no default price.
            return Item_GetEffectivePrice_Process(item, PriceCalculationRule.Undefined, null);
        }

        #region Private member

        private bool CanCustomerApplyDiscount(IItem item)
        {
            // Outside the employee discount level, the item's not-discountable flag alone decides.
            if (IsCustomerIsAnEmployeeDiscountLevel == false)
            {
                return !item.ItemNotDiscountable;
            }
            else 
            {
                // An employee-level customer who is an employee with a positive current discount
                // may be discounted even on items marked not discountable. Any other customer
                // falls back to the item's own flag.
                if (this.Customer != null && (this.Customer.CurrentDiscount > 0) && this.Customer.Employee == true)
                {
                    return true;
                }
                else
                {
                    return !item.ItemNotDiscountable;
                }
            }
        }

        #endregion

        #endregion
    }
}
