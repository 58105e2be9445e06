/*
 * Declares the layout settings for an item grid: visibility flags for item columns, a read-only
 * flag for quantity, and methods to restore the defaults and notify. Unlike its sibling models, it
 * extends neither IModel nor INotifyPropertyChanged.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// IGridLayout
	/// </summary>
	[MetaData.InterfaceMetadata("IGridLayout", "IGridLayout", "adabcdf9-d80c-434e-ba60-29f6b46ad3fc", true, false, "Model")]
	public interface IGridLayout
	{
		#region Item visible

		bool IsVisibleItemLookupCode { get; set; }
		bool IsVisibleDescription { get; set; }
        bool IsVisibleEffectivePrice { get; set; }
        bool IsVisibleQuantityRTD { get; set; }
        bool IsVisibleQuantityOnBackOrder { get; set; }
        bool IsVisibleQuantityOnOrder { get; set; }
		bool IsVisibleExtendedPrice { get; set; }
		bool IsVisibleQuantity { get; set; }
		bool IsVisibleTaxAmount { get; set; }
		bool IsVisibleKey { get; set; }
        bool IsVisiblePriceSource { get; set; }
        bool IsReadOnlyQuantity { get; set; }

		#endregion

        #region Method

        /// <summary>
        /// Restore the default layout
        /// </summary>
        void ResetLayout();

        /// <summary>
        /// Takes no parameters and returns nothing; since this interface does not extend
        /// INotifyPropertyChanged, how change notification is raised is left to the implementer.
        /// </summary>
        void NotifyAll();

        #endregion
	}
}
