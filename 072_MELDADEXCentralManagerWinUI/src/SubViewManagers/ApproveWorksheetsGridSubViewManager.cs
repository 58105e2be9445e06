/*
 * Turns the list grid into a worksheet approval screen: rows get a check box column and a status
 * image, and a ribbon button sends the IDs of the checked rows to the approval controller.
 * Initialize must receive a GridForm as parent, because it casts the form to reach its toolbar,
 * adds the Approve button and hides the standard add, edit, delete and copy tools.
 * OnListGridInitializeLayoutAsync stores the grid that the button handler later reads, so the
 * layout must be initialized before the button is clicked. After a successful approval the grid
 * controller reloads the data.
 */
namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolbars;
    using MELDADEX.APP.Common;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Manager.WinUI.Forms.Layout;
    using MELDADEX.Central.Manager.WinUI.Helper;
    using MELDADEX.Central.Manager.WinUI.Properties;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

    public class ApproveWorksheetsGridSubViewManager : IGridSubViewManger
    {
        #region Fields

        /// <summary>
        /// Injected controller that saves the approval for a list of worksheet IDs and reports any
        /// failure as a message string.
        /// </summary>
        private readonly ApproveWorksheetsDetailController _approveWorksheetsDetailController;

        private Form _parentForm;
        private IGridController _controller;
        private UltraToolbarsManager toolbar;

        private GridForm gridForm;

        /// <summary>
        /// Set from the layout in OnListGridInitializeLayoutAsync and read by the Approve button
        /// handler; it is null until the layout has been initialized.
        /// </summary>
        private UltraGrid grdApproveWrsh;

        #endregion Fields

        #region Constructors

        public ApproveWorksheetsGridSubViewManager(ApproveWorksheetsDetailController approveWorksheetsDetailController)
        {
            _approveWorksheetsDetailController = approveWorksheetsDetailController;
        }

        #endregion Constructors

        #region Methods

        public void AddRecord()
        {
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
        }

        public Task OnListGridInitializeLayoutAsync(Infragistics.Win.UltraWinGrid.UltraGridLayout layout)
        {
            grdApproveWrsh = (UltraGrid)layout.Grid;
            // Stretches the last visible column to fill the grid width and makes cells editable on
            // click, which the Select check boxes rely on.
            layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            layout.ViewStyleBand = ViewStyleBand.Vertical;
            //Cell Click Action
            layout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            // Image is an unbound column added to the first band. The Exists check stops a
            // repeated layout initialization from adding a second column with the same key, which
            // the columns collection would reject.
            if (!layout.Bands[0].Columns.Exists("Image"))
            {
                var imageColumn = layout.Bands[0].Columns.Add("Image");
                imageColumn.DataType = typeof(System.Drawing.Image);
                imageColumn.CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            }
            // This handler fills in each row's status image as the grid initializes the row.
            grdApproveWrsh.InitializeRow += GrdApproveWrsh_InitializeRow;

            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "Select":
                        col.Header.Caption = AppResource.MNU_SELECT;
                        // Shows a check box in the Select header as well, so the user can check or
                        // clear the column for all rows at once.
                        layout.Bands[0].Columns["Select"].Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Always;
                        col.Style = ColumnStyle.CheckBox;
                        // Of the columns set here, only Select is marked AllowEdit. ID, Style,
                        // Title and EffectiveDate are NoEdit, so clicking them does not change
                        // data even though the layout allows updates.
                        col.CellActivation = Activation.AllowEdit;
                        col.Header.VisiblePosition = 0;
                        break;

                    case "ID":
                        col.Header.Caption = CentralResource.LBL_REFERENCE;
                        col.Header.VisiblePosition = 1;
                        col.CellActivation = Activation.NoEdit;
                        col.Width = 100;
                        break;

                    case "Image":
                        col.Header.Caption = CentralResource.LBL_STATUS;
                        col.Header.VisiblePosition = 2;
                        col.Width = 50;
                        break;

                    case "Style":
                        col.Header.Caption = CentralResource.LBL_STYLE;
                        col.Header.VisiblePosition = 3;
                        col.CellActivation = Activation.NoEdit;
                        col.Width = 150;
                        break;

                    case "Title":
                        col.Header.Caption = CentralResource.LBL_TITLE;
                        col.Header.VisiblePosition = 4;
                        col.CellActivation = Activation.NoEdit;
                        col.Width = 500;
                        break;

                    case "EffectiveDate":
                        col.Header.Caption = CentralResource.LBL_EFFECTIVE_DATE;
                        col.Header.VisiblePosition = 5;
                        col.CellActivation = Activation.NoEdit;
                        col.Width = 100;
                        break;

                    case "FromDate":
                        col.Header.Caption = AppResource.UPDATEPO_LBL_FROMDATE;
                        col.Hidden = true;
                        break;

                    // Status, SyncGuid and any column not named above are hidden and kept out of
                    // the column chooser. FromDate is also hidden, but it keeps a caption and
                    // stays in the chooser.
                    case "Status":
                    case "SyncGuid":
                    default:
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;
                }
            }
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        private void GrdApproveWrsh_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Every row gets the same not-yet-approved icon, converted to a bitmap to match the
            // Image column's data type; no row value is consulted.
            var newWorksheetImage = Properties.Resources.NotYetApproved.ToBitmap();
            e.Row.Cells["Image"].Value = newWorksheetImage;
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
            // The cast throws an InvalidCastException unless the parent is a GridForm, which is
            // what supplies the ribbon toolbar.
            gridForm = (GridForm)_parentForm;
            toolbar = gridForm.ToolBar;
            var approveWorksheet = new ButtonTool("APPROVEWRS");
            approveWorksheet.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            approveWorksheet.SharedProps.Caption = "Approve";
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].PreferredToolSize = RibbonToolSize.Large;
            approveWorksheet.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            approveWorksheet.SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Add_new_record_1_48;
            approveWorksheet.SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.Add_new_record_1_48;
            approveWorksheet.SharedProps.Visible = true;
            approveWorksheet.ToolClick += OnButtonClick;
            // The tool must be in the manager's root Tools collection before AddTool can place an
            // instance of it by key in the HOME tab's DATAOPT group.
            toolbar.Tools.Add(approveWorksheet);
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool("APPROVEWRS");

            toolbar.Tools["RecAdd"].SharedProps.Visible = false;

            toolbar.Tools["RecEdit"].SharedProps.Visible = false;

            toolbar.Tools["RecDel"].SharedProps.Visible = false;

            toolbar.Tools["RecCopy"].SharedProps.Visible = false;
        }

        private async void OnButtonClick(object sender, ToolClickEventArgs e)
        {
            // Ends any open cell edit first, so a check box the user has just clicked is committed
            // to its cell value before the Select values are read.
            grdApproveWrsh.PerformAction(UltraGridAction.ExitEditMode);
            if (e.Tool.Key == "APPROVEWRS")
            {
                List<long> selectedReportIds = new List<long>();
                foreach (var row in grdApproveWrsh.Rows)
                {
                    // Convert.ToBoolean treats a null cell value as false, so rows whose Select
                    // cell was never set are skipped. For example, checked rows with IDs 12 and 40
                    // produce the list [12, 40], in grid row order.
                    if (Convert.ToBoolean(row.Cells["Select"].Value))
                    {
                        selectedReportIds.Add(Convert.ToInt64(row.Cells["ID"].Value));
                    }
                }
                // A null or empty message means success. Any other text is shown over the parent
                // form, and the grid is then not refreshed.
                var errorMessage = await _approveWorksheetsDetailController.TrySaveOrGetErrorMessageAsync(selectedReportIds);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(_parentForm, errorMessage);
                    return;
                }
                await _controller.RefreshDataAsync();
            }
        }

        #endregion Methods
    }
}
