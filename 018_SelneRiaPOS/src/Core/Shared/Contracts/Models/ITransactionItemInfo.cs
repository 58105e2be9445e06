using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Per-item pricing and stock snapshot. An item line keeps one as TransactionItemInfo and
    /// several in TransactionItemInfoCollection, one per promotion level plus the base entry.
    /// </summary>
    public interface ITransactionItemInfo : IModel, INotifyPropertyChanged
    {
        #region member description comments

        /// <summary>
        /// Gets or sets quantity on hand number.
        /// </summary>
        double QuantityOnHand { get; set; }

        /// <summary>
        /// Gets or sets current price.
        /// </summary>
        decimal CurrentPrice { get; set; }

        /// <summary>
        /// Gets or sets whether the item is set on promotional level.
        /// </summary>    
        bool IsOnSale { get; set; }

        /// <summary>
        /// Gets or sets price source.
        /// </summary>
        PriceSource PriceSource { get; set; }

        /// <summary>
        /// Gets or sets retail item price.
        /// </summary>
        decimal RetailPrice { get; set; }

        /// <summary>
        /// Gets or sets bin location.
        /// </summary>
        string BinLocation { get; set; }

        ItemType ItemType { get; set; }

        /// <summary>
        /// Gets or sets unit of measure.
        /// </summary>
        string UnitOfMeasure { get; set; }

        #endregion
    }
}
