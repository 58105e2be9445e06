using Telerik.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// The grid of the POS dialogs (PART_DataGrid, TenderGridView ...).
    /// </summary>
    public class CustomGridView : RadGridView
    {
    }
}
