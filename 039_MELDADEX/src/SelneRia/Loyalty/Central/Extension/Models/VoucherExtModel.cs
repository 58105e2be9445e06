using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace SelneRia.Loyalty.Central.Extension.Models
{
    /// <summary>
    /// Links one points-history entry to one sold item, storing the price, quantity and points
    /// recorded for that sale.
    /// </summary>
    public class VoucherExtModel : IModel, INotifyPropertyChanged
    {
        [Key]
        public Guid ID { get; set; }
        public Guid PointsHistoryID { get; set; }
        public int ItemId { get; set; }
        public Guid ItemSyncGuid { get; set; }
        public decimal SalePrice { get; set; }
        public double PointsTotal { get; set; }
        public string AppliedRuleSet { get; set; }

        public double Quantity { get; set; }
        public Guid SyncGuid { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;        

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public string this[string columnName] => null;

        /// <summary>
        /// Gets the error message for this model.
        /// </summary>
        public string Error { get; }

        /// <summary>
        /// Asks the model if it has an error.
        /// </summary>
        public bool HasError()
        {
            // Every instance counts as valid: this always returns false and the indexer always
            // returns null.
            return false;
        }

        /// <summary>
        /// Clears the error status of this model.
        /// </summary>
        public void ClearErrorStatus()
        {
        }

        /// <summary>
        /// Plain settable flags; nothing in this class updates them when another property changes.
        /// </summary>
        public bool HasChanged { get; set; }
        public ModelState ModelState { get; set; }
    }
}
