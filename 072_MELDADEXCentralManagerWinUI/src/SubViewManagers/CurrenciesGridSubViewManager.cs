/*
 * Ties a currency list grid to a modal detail form and supplies both a column definition and
 * runtime captions for that grid. Most interface members are implemented explicitly, so they can
 * only be reached through IGridSubViewManger. GetGridLayout and DeleteRecord are public. AddRecord
 * and EditRecord both open CurrencyDetailForm with a data context that the stored controller
 * builds from a row ID, with AddRecord passing 0.
 */
using rrGrid = MELDADEX.APP.Forms.rrListLayout;

using System.Collections.Generic;
using System.Threading.Tasks;

using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;

using CMResources = MELDADEX.APP.Resources.AppResource;
using Form = System.Windows.Forms.Form;
using MessageBox = System.Windows.Forms.MessageBox;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class CurrenciesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }        

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // There is no default branch, so columns other than the four named ones keep whatever
            // visibility the grid gave them. Code, HQID and LocaleID are left as they are.
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "ID":
                        // Hiding ID and removing it from the column chooser means the user has no
                        // way to show it again.
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;

                    case "Description":
                        column.Header.Caption = CMResources.FRM_PRINT_LST_FLD2;
                        break;

                    case "ConversionRate":
                        column.Header.Caption = CMResources.COL_CONVERSION_RATE;
                        break;

                    case "ExchangeRate":
                        column.Header.Caption = CMResources.COL_EXCHANGE_RATE;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrGrid GetGridLayout()
        {
            // Declares a single band with seven columns, in the order they are added.
            var grid = new rrGrid();
            var currencyGridBand = grid.AddBand();
            currencyGridBand.AddColumn("ID", 100, false, false, false);
            currencyGridBand.AddColumn("Description", 100, true, false, false);
            currencyGridBand.AddColumn("ExchangeRate", 150, true, false, false);
            currencyGridBand.AddColumn("Code", 200, false, false, false);
            currencyGridBand.AddColumn("HQID", 100, false, false, false);
            currencyGridBand.AddColumn("LocaleID", 200, false, false, false);
            currencyGridBand.AddColumn("ConversionRate", 150, true, false, false);
            return grid;
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // The ID in the row data must be a boxed int. Otherwise the unboxing throws.
            OpenAddOrEditCurrencyForm((int)rowData["ID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Currency hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditCurrencyForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Needs Initialize to have stored the controller. The dialog is modal and owned by the
        /// parent form, so this call returns only after the dialog closes.
        /// </summary>
        private void OpenAddOrEditCurrencyForm(int CurrencyID)        {
            var currencyDataContext = _controller.GenerateDataContextForRowWithId(CurrencyID);
            var currencyForm = new CurrencyDetailForm(currencyDataContext)
            {
                Owner = _parentForm
            };

            currencyForm.ShowDialog();
        }
    }
}
