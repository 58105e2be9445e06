using System;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using Model = MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class WorksheetDetailViewManager : IViewManager<WorksheetDetailForm>, Model.IWorksheetDetailViewModel, Model.IWorksheetItemsSalesTax, Model.IEntityPickerViewModel, Model.IWorksheetPODetailViewModel
    {
        /// <summary>
        /// The formula applies to an editable price cell (the button goes off again when the cell is left); the cell
        /// goes into edit mode.
        /// </summary>
        private void _grdContents_AfterCellActivate(object sender, EventArgs e)
        {
            var cell = _grdContents.ActiveCell;
            if (cell == null || _grdContents.ActiveRow == null) return;
            _btnFormula.Enabled = cell.Column.CellActivation == Activation.AllowEdit && _PriceInList.Any(p => p._Name == cell.Column.Key);
            SetCursor();
        }
    }
}
