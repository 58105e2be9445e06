/*
 * Gives display data for one item on a transaction: stock on hand, current and retail prices, sale
 * flag, price source, item type, bin location and unit of measure. The formatted price properties
 * choose their precision from ItemType.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class TransactionItemInfoModel : BaseModel, ITransactionItemInfo
    {
        #region Properties

        public double QuantityOnHand { get; set; }
        public decimal CurrentPrice { get; set; }
        /// <summary>
        /// SCALE items use C3, three decimals in the current culture's currency format, so 2.5
        /// shows as $2.500 under en-US. Other items use the culture's default digits and show
        /// $2.50.
        /// </summary>
        public string CurrentPriceFormatted
        {
            get
            {
                if (ItemType == ItemType.SCALE)
                    return string.Format("{0:C3}", CurrentPrice);
                else
                    return string.Format("{0:C}", CurrentPrice);
            }
        }
        public bool IsOnSale { get; set; }
        public PriceSource PriceSource { get; set; }
        public decimal RetailPrice { get; set; }
        /// <summary>
        /// Same precision rule as CurrentPriceFormatted, applied to RetailPrice.
        /// </summary>
        public string RetailPriceFormatted
        {
            get
            {
                if (ItemType == ItemType.SCALE)
                    return string.Format("{0:C3}", RetailPrice);
                else
                    return string.Format("{0:C}", RetailPrice);
            }
        }
        public ItemType ItemType { get; set; }

        public string BinLocation { get; set; }
        public string UnitOfMeasure { get; set; }

        #endregion
    }
}
