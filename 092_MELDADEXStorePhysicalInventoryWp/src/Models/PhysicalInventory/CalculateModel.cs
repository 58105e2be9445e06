namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models.PhysicalInventory
{
    using System;
    using MELDADEX.APP.Core.Shared.Contracts;
    using SelneRia.POS.Core.Shared.BaseClasses;

    /// <summary>
    /// The calculate model class.
    /// </summary>
    public class CalculateModel : BaseModel, IItemQuantity
    {
        /// <summary>
        /// Gets or sets the item id.
        /// </summary>
        /// <value>The Item id.</value>
        public int ItemId { get; set; }

        /// <summary>
        /// Gets or sets the item lookup code.
        /// </summary>
        /// <value>The item lookup code.</value>
        public string ItemLookupCode { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the counted quantity.
        /// </summary>
        /// <value>The counted quatity.</value>
        public double Counted { get; set; }

        /// <summary>
        /// Gets or sets the expected quantity.
        /// </summary>
        /// <value>The expected quantity.</value>
        public double Expected { get; set; }

        /// <summary>
        /// Gets or sets the delta.
        /// </summary>
        /// <value>The delta.</value>
        public double Delta { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public double Quantity { get; set; }

        /// <summary>
        /// Gets or sets the delta percentage.
        /// </summary>
        /// <value>The delta percantage.</value>
        public string DeltaPercentage { get; set; }

        /// <summary>
        /// Gets or sets the count time.
        /// </summary>
        /// <value>The count time.</value>
        public System.Nullable<System.DateTime> CountTime { get; set; }
    }
}
