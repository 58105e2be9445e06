using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Discount applied to a whole transaction. The name and the percent and price-level flags have
    /// no setters; only DiscountType and Discount can be assigned through this contract.
    /// </summary>
    public interface ITransactionDiscountMethod : IModel, INotifyPropertyChanged
    {
        #region member description comments

        /// <summary>
        /// Gets or sets transaction discount type.
        /// </summary>
        TransactionDiscountType DiscountType { get; set; }

        /// <summary>
        /// Gets discount name.
        /// </summary>
        string DiscountName { get; }

        /// <summary>
        /// Gets or sets discount.
        /// </summary>
        decimal Discount { get; set; }

        /// <summary>
        /// Gets whether percent discount is set.
        /// </summary>
        bool IsPercentDiscount { get; }

        /// <summary>
        /// Gets whether price level discount is set.
        /// </summary>
        bool IsPriceLevelDiscount { get; }

        #endregion
    }
}
