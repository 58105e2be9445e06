/*
 * Declares the inventory order settings screen that InventoryOrderSettingDetailController fills
 * and reads back. Order rules and hide-cost flags are booleans, sort and matrix layout values are
 * integers, and the document number masks come as a list.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The inventory order settings screen: order rules, document number masks and matrix layout.
    /// </summary>
    public interface IInventoryOrderSettingViewModel
    {
        bool PlaceOrderOnRelease { get; set; }
        int SortEntries { get; set; }
        bool BlockShippingTO { get; set; }
        bool DisableOrderNumberEditing { get; set; }
        bool BlockPurchaseOrder { get; set; }
        bool ItemChildReorder { get; set; }
        bool ItemKitReorder { get; set; }
        bool ItemCheckMPQ { get; set; }
        /// <summary>
        /// Stored inverted: the controller keeps 0 for ascending and 1 for descending.
        /// </summary>
        bool Ascending { get; set; }
        /// <summary>
        /// When loaded, the controller raises this to at least 2, whatever the stored value.
        /// </summary>
        int MatixLayoutCol { get; set; }
        int MatixLayout2 { get; set; }
        int MatixLayout3 { get; set; }
        bool HideMatrixGeader { get; set; }
        bool IsEnableAdvPOP { get; set; }
        List<MaskViewModel> Mask { get; set; }
        bool HideCostInformationInPurchaseOrder { get; set; }
        bool HideCostInformationInTransferIn { get; set; }
        bool HideCostInformationInTransferOut { get; set; }
        bool DoNotAllowChangePOWhenShipped { get; set; }
    }
}
