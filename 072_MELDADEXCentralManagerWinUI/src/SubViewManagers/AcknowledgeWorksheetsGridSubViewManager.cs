/*
 * Lists worksheets with a check box per row and acknowledges all checked rows in one batch.
 * Initialize binds to the parent GridForm, adds an "Acknowledge" ribbon button and hides the
 * standard add, edit, delete and copy tools, which is why those record methods do nothing.
 * OnListGridInitializeLayoutAsync captures the grid, adds an unbound status image column filled
 * per row, and configures the visible columns. The grid has to be captured there before the button
 * is clicked, because the click handler reads its rows to collect the checked IDs, sends them to
 * the detail controller, shows any error text and reloads the data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.APP.Resources;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;


namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// Grid sub-view for acknowledging worksheets, driven by the grid form through the
    /// IGridSubViewManger calls.
    /// </summary>
    public class AcknowledgeWorksheetsGridSubViewManager : IGridSubViewManger
    {
        #region Class fields
        Form _parentForm;
        AcknowledgeWorksheetsDetailController _AcknowledgeWorksheetsDetailController;
        IGridController _controller;
        UltraToolbarsManager toolbar;
        GridForm gridForm;
        /// <summary>
        /// Captured in OnListGridInitializeLayoutAsync; OnButtonClick reads its rows.
        /// </summary>
        UltraGrid grdAcknowledgeWrsh;
        #endregion

        #region Constructor
        public AcknowledgeWorksheetsGridSubViewManager(AcknowledgeWorksheetsDetailController AcknowledgeWorksheetsDetailController)
        {
            _AcknowledgeWorksheetsDetailController = AcknowledgeWorksheetsDetailController;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Adding, copying and editing do nothing here; the matching ribbon tools are hidden in
        /// Initialize.
        /// </summary>
        public void AddRecord()
        {
            return;
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            return;
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            return;
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotSupportedException();
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            grdAcknowledgeWrsh = (UltraGrid)layout.Grid;

            // ExtendLastColumn stretches the last visible column to fill the grid's width.
            // AllowUpdate is enabled so the Select check boxes can be changed, while the other
            // visible columns are locked one by one with NoEdit.
            layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            layout.ViewStyleBand = ViewStyleBand.Vertical;
            layout.Override.CellClickAction = CellClickAction.CellSelect;
            layout.Override.AllowUpdate = DefaultableBoolean.True;

            // The Exists check keeps a second Image column from being added if layout
            // initialization runs again on the same band.
            if (!layout.Bands[0].Columns.Exists("Image"))
            {
                var colImage = layout.Bands[0].Columns.Add("Image");
                colImage.DataType = typeof (Image);
                layout.Bands[0].Columns["Image"].CellAppearance.ImageHAlign = HAlign.Center;
            }

            // Every row gets its status image from this handler as the grid initializes it.
            grdAcknowledgeWrsh.InitializeRow += GrdAcknowledgeWrsh_InitializeRow;

            foreach (var b in layout.Bands[0].Columns)
            {
                switch (b.Key)
                {
                    case "Select":
                        b.Header.Caption = AppResource.MNU_SELECT;
                        // The header check box lets the user check or clear Select on all rows at
                        // once; it appears because the column uses the CheckBox style set below.
                        layout.Bands[0].Columns["Select"].Header.CheckBoxVisibility = HeaderCheckBoxVisibility.WhenUsingCheckEditor;
                        b.Style = ColumnStyle.CheckBox;
                        b.CellActivation = Activation.AllowEdit;
                        b.Header.VisiblePosition = 0;
                        break;
                    case "ID":
                        b.Header.Caption = CentralResource.LBL_REFERENCE;
                        b.Header.VisiblePosition = 1;
                        b.CellActivation = Activation.NoEdit;
                        b.Width = 100;
                        break;
                    case "Image":
                        b.Header.Caption = CentralResource.LBL_STATUS;
                        b.Header.VisiblePosition = 2;
                        b.Width = 50;
                        b.CellAppearance.TextHAlign = HAlign.Center;
                        break;
                    case "Style":
                        b.Header.Caption = CentralResource.LBL_STYLE;
                        b.Header.VisiblePosition = 3;
                        b.CellActivation = Activation.NoEdit;
                        b.Width = 150;
                        break;
                    case "Title":
                        b.Header.Caption = CentralResource.LBL_TITLE;
                        b.Header.VisiblePosition = 4;
                        b.CellActivation = Activation.NoEdit;
                        b.Width = 500;
                        break;
                    case "EffectiveDate":
                        b.Header.Caption = CentralResource.LBL_EFFECTIVE_DATE;
                        b.Header.VisiblePosition = 5;
                        b.CellActivation = Activation.NoEdit;
                        b.Width = 100;
                        break;
                    case "FromDate":
                        b.Header.Caption = AppResource.UPDATEPO_LBL_FROMDATE;
                        b.Hidden = true;
                        break;
                    // Status, SyncGuid and any unlisted column are hidden and kept out of the
                    // column chooser, whereas FromDate is hidden but can still be shown from the
                    // chooser.
                    case "Status":
                    case "SyncGuid":
                    default:
                        b.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        b.Hidden = true;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Sets the same completed icon on every row, whatever the row's data, converting a new
        /// bitmap for each row.
        /// </summary>
        private void GrdAcknowledgeWrsh_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            Image status = Properties.Resources.CompletedSuccessfully.ToBitmap();
            e.Row.Cells["Image"].Value = status;
        }

        #region Private methods
        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;

            gridForm = (GridForm)_parentForm;
            toolbar = (UltraToolbarsManager)gridForm.ToolBar;

            // Add Done button
            var toolDone = new ButtonTool("AcknowledgeWRS");
            toolDone.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
            toolDone.SharedProps.Caption = "Acknowledge";
            // This sets the preferred size for the whole DATAOPT group, so it affects every tool
            // in that group.
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].PreferredToolSize = RibbonToolSize.Large;
            toolDone.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            toolDone.SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Add_new_record_1_48;
            toolDone.SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.Add_new_record_1_48;
            toolDone.SharedProps.Visible = true;
            // The handler is attached to this tool's own ToolClick rather than to the toolbar, so
            // other tools never reach it.
            toolDone.ToolClick += new ToolClickEventHandler(OnButtonClick);

            toolbar.Tools.Add(toolDone);
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool("AcknowledgeWRS");
            // The standard record tools are hidden because this view only supports the batch
            // acknowledge action.
            toolbar.Tools["RecAdd"].SharedProps.Visible = false;
            toolbar.Tools["RecEdit"].SharedProps.Visible = false;
            toolbar.Tools["RecDel"].SharedProps.Visible = false;
            toolbar.Tools["RecCopy"].SharedProps.Visible = false;


        }

        private async void OnButtonClick(object sender, ToolClickEventArgs e)
        {
            // Commits a pending edit, such as a check box still in edit mode, to the data before
            // the Select values are read; without it the last clicked box could be read with its
            // old value.
            grdAcknowledgeWrsh.PerformAction(UltraGridAction.CommitRowCellListRecordUpdate);
            if (e.Tool.Key == "AcknowledgeWRS")
            {
                var arryID = new List<int>();
                foreach (var row in grdAcknowledgeWrsh.Rows)
                {
                    // A null cell value converts to false and counts as unchecked. For rows with
                    // IDs 3, 7 and 9 where 3 and 9 are checked, the list becomes [3, 9].
                    if (Convert.ToBoolean(row.Cells["Select"].Value))
                    {
                        arryID.Add(Convert.ToInt32(row.Cells["ID"].Value));
                    }
                }
                // A null or empty result means success; an empty list is still passed to the
                // controller.
                var errorMessage = await _AcknowledgeWorksheetsDetailController.TrySaveOrGetErrorMessageAsync(arryID);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    MessageBox.Show(_parentForm, errorMessage);
                }
                // The grid reloads its data whether or not the save reported an error.
                await _controller.RefreshDataAsync();
            }
        }
        #endregion
    }
}
