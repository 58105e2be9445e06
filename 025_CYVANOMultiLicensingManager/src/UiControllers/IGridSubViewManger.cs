/*
 * Declares a helper that adds a sub-view to a grid form, given the parent form and the grid
 * controller. Beyond that setup it adapts the Infragistics grid layout when the grid initializes,
 * and opens a record for editing.
 */
using Infragistics.Win.UltraWinGrid;

using CYVANO.MultiLicensingManager.ViewModels;

using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public interface IGridSubViewManger
    {
        void Initialize(Form parentForm, IGridController controller);

        Task OnListGridInitializeLayoutAsync(UltraGridLayout layout);

        /// <summary>
        /// Row data comes as a column-key-to-value dictionary, the same shape IGridController uses.
        /// </summary>
        void EditRecord(IDictionary<string, object> rowData);
    }
}
