using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Models.Transaction.Extensions;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Models.Transaction.Helpers;
using SelneRia.POS.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
  /// <summary>
  /// TransactionModel
  /// </summary>
  public partial class TransactionModel : BaseModel, ITransaction
  {
    #region Methods Item

    /// <summary>
    /// Shows the out of stock message for recall back order when pickup entire.
    /// </summary>
    /// <returns></returns>
    public bool Item_ShowOutOfStockMessageForRecallBackOrderWhenPickupEntire()
    {
      // Unlike the validate methods below, this returns true to continue and false to stop.
      if (Transaction_IsRecbraneNiader && Transaction_TransactionType == Core.Shared.Enumerations.TransactionType.StandardOrder && TransactionItemCollection != null)
      {
        // Stock minus the back-ordered quantity counts as out of stock at zero, not only below it.
        var item = TransactionItemCollection.Any(x => x.Item != null && x.Item.ItemType != Core.Shared.Enumerations.ItemType.NonStockItem && x.Item.Quantity - x.QuantityOnBackOrder <= 0);

        if (item)
        {
          if (Configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock)
          {
            SelvaRel.Show(Strings.ITEM_OUT_OF_STOCK, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Stop, false);
            return false;
          }
          else if (Configuration.ConfigurationOptions.Item_DisplayOutOfStock)
          {
            // The sale continues only if the cashier answers Yes.
            return SelvaRel.Show(Strings.ITEMS_MESSAGEBOX_OUTOFSTOCK, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning, false) == MessageBoxResult.Yes;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Items the validate out of stock for recall quote entire.
    /// </summary>
    /// <returns></returns>
    public bool Item_ValidateOutOfStockForRecallQuoteWhenPickupEntire()
    {
      // Quotes and orders run the same entire-pickup check over the whole item collection.
      return Item_ValidateOutOfStockForRecallOrder(true);
    }

    /// <summary>
    /// Items the validate out of stock for recall order entire.
    /// </summary>
    /// <returns></returns>
    public bool Item_ValidateOutOfStockForRecallOrderWhenPickupEntire()
    {
      return Item_ValidateOutOfStockForRecallOrder(true);
    }

    /// <summary>
    /// Items the validate out of stock for recall order partial.
    /// </summary>
    /// <param name="transactionItems">The transaction items.</param>
    /// <returns></returns>
    public bool Item_ValidateOutOfStockForRecallOrderWhenPickupPartial(IEnumerable<ITransactionItem> transactionItems)
    {
      return Item_ValidateOutOfStockForRecallOrder(transactionItems, false);
    }

    /// <summary>
    /// Items the validate out of stock for recall order entire.
    /// </summary>
    /// <param name="isEntire">if set to <c>true</c> [is entire].</param>
    /// <returns></returns>
    private bool Item_ValidateOutOfStockForRecallOrder(bool isEntire)
    {
      return Item_ValidateOutOfStockForRecallOrder(TransactionItemCollection, isEntire);
    }

    /// <summary>
    /// Items the validate out of stock for recall order.
    /// </summary>
    /// <param name="transactionItems">The transaction items.</param>
    /// <param name="isEntire">if set to <c>true</c> [is entire].</param>
    /// <returns></returns>
    private bool Item_ValidateOutOfStockForRecallOrder(IEnumerable<ITransactionItem> transactionItems, bool isEntire)
    {
      if (transactionItems == null)
      {
        return true;
      }

      // Kits are left out of the quantity test here because they are judged by their components in
      // the loop below.
      List<ITransactionItem> items = transactionItems.Where(x => x.Item != null && x.Item.ItemType != ItemType.NonStockItem && x.Item.ItemType != ItemType.Kit).ToList();

      if (isEntire == false)
      {
        // Partial pickup checks only lines being picked up now, against the pickup quantity. Stock
        // equal to the pickup passes: stock 3 and pickup 3 gives 0 and is not flagged, while
        // pickup 4 gives -1 and is.
        items = items.Where(x => x.PickUpQuantity > 0 && x.Item.Quantity - x.PickUpQuantity < 0).ToList();
      }
      else
      {
        // Entire pickup checks the full line quantity against stock, with the same strict
        // below-zero rule.
        items = items.Where(x => x.Item.Quantity - x.Quantity < 0).ToList();
      }

      // This reads the unfiltered input, so a kit line is flagged from its components whether or
      // not it passed the pickup filter above.
      foreach (var i in transactionItems.Where(x => x.Item != null && x.Item.ItemType == ItemType.Kit))
      {
        if (CheckOutOfStockForKitItem(i.Item, i.KitItems))
        {
          items.Add(i);
        }
      }

      // The return value means "block the sale", so false here lets the pickup go ahead when
      // nothing is short.
      if (items.Any() == false)
      {
        return false;
      }

      string itemsMessage = Strings.ITEM_OUT_OF_STOCK;
      itemsMessage += Environment.NewLine;
      foreach (var item in items)
      {
        itemsMessage += string.Format("{0} - {1}", item.ItemLookupCode, item.Description);
        itemsMessage += Environment.NewLine;
      }

      if (Configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock)
      {
        SelvaRel.Show(itemsMessage, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Stop, false);
        // With sales of out-of-stock items disallowed, the cashier only gets an OK box and the
        // pickup is always blocked.
        return true;
      }
      else if (Configuration.ConfigurationOptions.Item_DisplayOutOfStock)
      {
        // Answering No blocks the pickup, and Yes returns false so the sale continues.
        return SelvaRel.Show(itemsMessage, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning, false) == MessageBoxResult.No;
      }

      // With neither stock option set, short items are not reported and the pickup proceeds.
      return false;
    }

    /// <summary>
    /// Items the class_ get item collection by item class ilc.
    /// </summary>
    /// <param name="itemClassItemLookupCode">The item class item lookup code.</param>
    /// <returns></returns>
    public ObservableCollection<IBaseItem> ItemClass_GetItemCollectionByItemClassILC(string itemClassItemLookupCode)
    {
      return new ObservableCollection<IBaseItem>(BaseItemFactory.Instance.ItemClass_GetItemCollectionByItemClassILC(itemClassItemLookupCode));
    }

    /// <summary>
    /// Items the get latest item value logs.
    /// </summary>
    /// <returns></returns>
    public List<IItemValueLog> Item_GetLatestItemValueLogs()
    {
      return ItemValueLogFactory.Instance.SelectLatestLogs().ToList();
    }

    /// <summary>
    /// Transaction_s the item_ add random fo test.
    /// </summary>
    public void TransactionItem_AddRandomFoTest()
    {
      this.TransactionItem_AddOrLookup(BaseItemFactory.Instance.GetRandomItem().ItemLookupCode);
    }

    #endregion Methods Item

    #region Discounting

    /// <summary>
    /// Vouchers the format number_ save.
    /// </summary>
    /// <param name="voucherFormatNumber">The voucher format number.</param>
    public void VoucherFormatNumber_Save(IVoucherFormatNumber voucherFormatNumber)
    {
      ((IFactory<IVoucherFormatNumber>)VoucherFormatNumberFactory.Instance).Save(voucherFormatNumber);
    }

    /// <summary>
    /// Transaction_Update_SchemaDiscount
    /// </summary>
    /// <param name="itemModel">The item model.</param>
    public void TransactionItem_UpdateSchemaDiscount(IItem itemModel)
    {
      ItemFactory.Instance.UpdateSchemaDiscount(itemModel);
    }

    /// <summary>
    /// Transaction_s the item_ add.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="quantity">The quantity.</param>
    /// <param name="extendedPrice">The extended price.</param>
    /// <returns></returns>
    public ITransactionItem TransactionItem_Add(IItem item, double quantity, decimal extendedPrice)
    {
      // The unit price is derived from the extended price and quantity, and the line is recorded
      // with an external-program price source.
      decimal priceFromQuantityAndExtendedPrice = this.TransactionItem_CalculatePriceByQuantityAndExtendedPrice(quantity, extendedPrice);

      return TransactionItem_Add(item, quantity, priceFromQuantityAndExtendedPrice, PriceSource.ExternalProgram, false, true);
    }

    /// <summary>
    /// Calculate Price By Quantity And Extended Price
    /// </summary>
    /// <param name="quantity">The quantity.</param>
    /// <param name="extendedPrice">The extended price.</param>
    public decimal TransactionItem_CalculatePriceByQuantityAndExtendedPrice(double quantity, decimal extendedPrice)
    {
      return PriceHelper.CalculatePriceByQuantityAndExtendedPrice(quantity, extendedPrice);
    }

    /// <summary>
    /// Transaction_s the item_ read EAN13 mask setting.
    /// </summary>
    /// <param name="code">The code.</param>
    /// <param name="codeRandomWeightEAN13">The random weight EAN13 mask.</param>
    /// <param name="lookupCodeFromEAN13">The lookup code from ean13.</param>
    /// <param name="quantityStringFromEAN13">The quantity string from ean13.</param>
    /// <returns></returns>
    private bool TransactionItem_ReadEAN13MaskSetting(
      string code,
      string codeRandomWeightEAN13,
      out string lookupCodeFromEAN13,
      out string quantityStringFromEAN13)
    {
      try
      {
        // Both out values are set first so that every early return leaves them assigned.
        lookupCodeFromEAN13 = string.Empty;
        quantityStringFromEAN13 = string.Empty;

        const int TotalBarcodeLen = 13;//EAN13 Total Barcode Length.
        const char PaddingString = '0';
        // A code that is not exactly 13 characters is not read as a weighed-item barcode. A null
        // code throws here.
        if (code.Length != TotalBarcodeLen)
        {
          return false;
        }

        if (string.IsNullOrEmpty(codeRandomWeightEAN13))
        {
          return false;
        }

        // Each mask splits the barcode into a lookup prefix and a quantity field that together end
        // at index 11, so the final check digit at index 12 is never read. In "4I-V-5P" and
        // "5I-V-4P" one digit between the two fields is skipped: for "5I-V-4P", index 7 is skipped
        // and the quantity is indexes 8 to 11.
        switch (codeRandomWeightEAN13)
        {
          case "4I-V-5P":
            lookupCodeFromEAN13 = code.Substring(0, 6);
            quantityStringFromEAN13 = code.Substring(7, 5);
            break;

          case "5I-V-4P":
            lookupCodeFromEAN13 = code.Substring(0, 7);
            quantityStringFromEAN13 = code.Substring(8, 4);
            break;

          case "6I-4P":
            lookupCodeFromEAN13 = code.Substring(0, 8);
            quantityStringFromEAN13 = code.Substring(8, 4);
            break;

          case "5I-5P":
            lookupCodeFromEAN13 = code.Substring(0, 7);
            quantityStringFromEAN13 = code.Substring(7, 5);
            break;

          case "4I-6P":
            lookupCodeFromEAN13 = code.Substring(0, 6);
            quantityStringFromEAN13 = code.Substring(6, 6);
            break;

          case "3I-7P":
            lookupCodeFromEAN13 = code.Substring(0, 5);
            quantityStringFromEAN13 = code.Substring(5, 7);
            break;

          case "2I-8P":
            lookupCodeFromEAN13 = code.Substring(0, 4);
            quantityStringFromEAN13 = code.Substring(4, 8);
            break;
        }
        // The prefix is padded to a full 13-character code so that it can be looked up like an
        // ordinary barcode. For example, "2012345" becomes "2012345000000".
        lookupCodeFromEAN13 = lookupCodeFromEAN13.PadRight(TotalBarcodeLen, PaddingString);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return true;
    }

    /// <summary>
    /// SetPriceWithNoOfDigitsAfterDecimal
    /// </summary>
    /// <param name="valueInput">Value input</param>
    /// <returns>Value output</returns>
    private decimal SetPriceWithNoOfDigitsAfterDecimal(decimal valueInput)
    {
      decimal valueOuput = valueInput;
      try
      {
        // The price digits from the barcode are whole minor units, scaled by the current culture's
        // currency decimals. With 2 decimals, 1234 becomes 12.34. With 1 decimal, 1234 becomes
        // 123.4. Cultures with more than 2 decimals are still divided by 100.
        switch (Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits)
        {
          case 0:
            valueOuput = valueInput;
            break;
          case 1:
            valueOuput = valueInput * (decimal)0.1;
            break;
          default:
            valueOuput = valueInput * (decimal)0.01;
            break;
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return valueOuput;
    }

    /// <summary>
    /// transactionModel_s the discount event_ check manually discount.
    /// </summary>
    /// <param name="transactionItem">The transaction item.</param>
    /// <param name="discountingPrice">The discounting price.</param>
    /// <param name="quantity">The quantity.</param>
    /// <param name="sender">The sender.</param>
    /// <param name="cancelEventArgs">The <see cref="System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
    private void TransactionModel_DiscountEvent_CheckManuallyDiscount(
     ITransactionItem transactionItem,
      decimal discountingPrice,
      double quantity,
      object sender,
      System.ComponentModel.CancelEventArgs cancelEventArgs)
    {
      if (transactionItem == null)
      {
        return;
      }

      /*Check if this transaction still be assigned... In case, cashier just manually add transaction items, */
      if (this.TransactionItemCollection.Count == 0 || this.TransactionItemCollection.Contains(transactionItem) == false)
      {
        return;
      }

      // A limit of zero means that kind of limit is not enforced.
      if (Cashier.MaximumDiscountAmount > 0 || Cashier.MaximumDiscountPercent > 0)
      {
        decimal totalDiscountPercent = 0;
        // The total is every other line's per-unit manual discount times its quantity, plus the
        // proposed per-unit reduction times the new quantity. For example, other lines at 2 × 1.50
        // = 3.00 and this line cut from 10 to 8 for 3 units give 3 + 6 = 9.
        decimal totalNewDiscount = this.TransactionItemCollection
                                       .Where(x => x.Key != transactionItem.Key)
                                       .Sum(x => x.ManuallyDiscountAmount * (decimal)x.Quantity)
                                   + (decimal)quantity * (transactionItem.Price - discountingPrice);

        // A negative total (a net markup) is always allowed.
        if (totalNewDiscount < 0)
        {
          cancelEventArgs.Cancel = false;
          return;
        }

        // The base is all lines at full price, with this line's current extended price swapped for
        // its price times the proposed quantity.
        var otherItemsPrice = this.TransactionItemCollection.Sum(x => x.Price * (decimal)x.Quantity) - transactionItem.ExtendedPrice;
        var thisItemPrice = transactionItem.Price * (decimal)quantity;
        if (this.TransactionItemCollection.Count > 0 && otherItemsPrice + thisItemPrice > 0)
        {
          // Continuing the example, other lines worth 40 plus this line at 10 × 3 = 30 give a base
          // of 70, so 9 / 70 × 100 ≈ 12.86%. A zero base leaves the percentage at 0, so the
          // percent limit cannot trip.
          totalDiscountPercent = (totalNewDiscount / (otherItemsPrice + thisItemPrice)) * 100;
        }

        // The amount limit is tested first, and when it trips the percent message is not shown.
        if (Cashier.MaximumDiscountAmount > 0 && totalNewDiscount > 0 && totalNewDiscount > Cashier.MaximumDiscountAmount)
        {
          SelvaRel.Show(
              string.Format(
                  SharedConstants.TRANSACTION_ACTION_MAXIMUMDISCOUNTAMOUNT_PROMPT,
                  Cashier.MaximumDiscountAmount),
              SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK,
              MessageBoxImage.Warning,
              false);

          cancelEventArgs.Cancel = true;
        }
        else if (Cashier.MaximumDiscountPercent > 0 && totalDiscountPercent > 0 && totalDiscountPercent > Cashier.MaximumDiscountPercent)
        {
          SelvaRel.Show(
                string.Format(
                    SharedConstants.TRANSACTION_ACTION_MAXIMUMDISCOUNTPERCENT_PROMPT,
                    Cashier.MaximumDiscountPercent),
            SharedConstants.GLOBAL_RMHPOS_TITLE,
            MessageBoxButton.OK,
            MessageBoxImage.Warning,
            false);

          cancelEventArgs.Cancel = true;
        }
        else
        {
          cancelEventArgs.Cancel = false;
        }
      }
    }

    /// <summary>
    /// Discounts the transaction_ set no discount.
    /// </summary>
    public void DiscountTransaction_SetNoDiscount()
    {
      // Clearing the discount passes zero and no reason code.
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.NoDiscount, decimal.Zero, (IReasonCode)null);
    }

    /*********************Discount Transaction**********************/

    /// <summary>
    /// Discounts the transaction_ set markup from cost.
    /// </summary>
    /// <param name="discountPercentage">The discount percentage.</param>
    public void DiscountTransaction_SetMarkupFromCost(decimal discountPercentage)
    {
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.MarkupFromCost, discountPercentage, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set price level default.
    /// </summary>
    /// <param name="discountPercentage">The discount percentage.</param>
    public void DiscountTransaction_SetPriceLevelDefault(decimal discountPercentage)
    {
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.PriceLevelDefault, discountPercentage, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set profit margin.
    /// </summary>
    /// <param name="discountPercentage">The discount percentage.</param>
    public void DiscountTransaction_SetProfitMargin(decimal discountPercentage)
    {
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.ProfitMargin, discountPercentage, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set from minimum price.
    /// </summary>
    /// <param name="discountPercentage">The discount percentage.</param>
    public void DiscountTransaction_SetFromMinimumPrice(decimal discountPercentage)
    {
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.DiscountFromMinimumPrice, discountPercentage, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set from retail price.
    /// </summary>
    /// <param name="discountPercentage">The discount percentage.</param>
    public void DiscountTransaction_SetFromRetailPrice(decimal discountPercentage)
    {
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.DiscountFromRetailPrice, discountPercentage, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set price level A.
    /// </summary>
    public void DiscountTransaction_SetPriceLevelA()
    {
      // Price levels A to C carry no percentage, so zero is passed.
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.PriceLevelA, 0, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set price level B.
    /// </summary>
    public void DiscountTransaction_SetPriceLevelB()
    {
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.PriceLevelB, 0, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set price level C.
    /// </summary>
    public void DiscountTransaction_SetPriceLevelC()
    {
      this.DiscountTransaction_SetDiscount(TransactionDiscountType.PriceLevelC, 0, (IReasonCode)null);
    }

    /// <summary>
    /// Discounts the transaction_ set manually.
    /// </summary>
    /// <param name="transactionDiscountType">Type of the transaction discount.</param>
    /// <param name="discount">The discount.</param>
    /// <param name="reasonCode">The reason code.</param>
    public void DiscountTransaction_SetDiscount(TransactionDiscountType transactionDiscountType, decimal discount, string reasonCode)
    {
      // The reason code is resolved as an item manual-discount reason before the discount is
      // applied.
      var reasonCodeModel = ReasonCode_GetByCode(reasonCode, ReasonCodeType.ItemManuallyDiscount);
      this.DiscountTransaction_SetDiscount(transactionDiscountType, discount, reasonCodeModel);
    }

    #endregion Discounting
  }
}
