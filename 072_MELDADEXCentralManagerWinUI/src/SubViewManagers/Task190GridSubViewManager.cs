/*
 * Configures a grid that compares central and store quantities per item, lets the user edit only
 * the new-quantity columns, and commits the edits through the controller. Initialize requires a
 * Task190GridController, seeds its default store and show-differences flag from application
 * settings, and then builds the toolbar. The tools are created at once, placed into ribbon groups
 * on Load, and the store combo is selected on Shown, so these steps run in that order around the
 * form's first display. One ToolClick handler routes both the commit button and the
 * show-differences toggle; the toggle refreshes the data through the controller after updating its
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.APP.Resources;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class Task190GridSubViewManager : IGridSubViewManger
    {
        private Form parentForm;
        /// <summary>
        /// Typed controller that holds the default store, the show-differences flag, and the
        /// refresh and commit operations.
        /// </summary>
        private Task190GridController controller;

        /// <summary>
        /// The interface members are implemented explicitly, so they can be reached only through
        /// IGridSubViewManger.
        /// </summary>
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            this.parentForm = parentForm;
            // The as cast yields null for any other controller type, and the next line then throws
            // NullReferenceException; a Task190GridController is required.
            this.controller = controller as Task190GridController;

            this.controller.DefaultStoreIndex  = Properties.Settings.Default.Task190Store;
            this.controller.ShowDifferentOnly = Properties.Settings.Default.Task190ShowDifferent;

            UpdateToolbar(this.parentForm);
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // The layout-wide settings allow updates and edit-on-click, but each column is set to
            // NoEdit below, so only columns switched back to AllowEdit can be changed.
            layout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            // Read-only cells get a gray background; the editable columns set theirs to
            // Transparent so they stand apart.
            layout.Override.ReadOnlyCellAppearance.BackColor = Color.Gainsboro;
            layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;

            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                // Set before the switch so that every column, including keys not listed, starts
                // read-only.
                column.CellActivation = Activation.NoEdit;
                switch (column.Key)
                {
                    
                    // Hidden and removed from the column chooser, so the user cannot bring these
                    // columns back.
                    case "ID":
                    case "SyncGuid":

                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;

                    case "StoreID":
                        column.Header.Caption = AppResource.FRM_LIST_GRID1;
                        break;

                    case "ItemLookupCode":
                        column.Header.Caption = AppResource.ITEM_COLCAP_ITEMLC;
                        break;
                    case "Description":
                        column.Header.Caption = AppResource.FLD_ITEM_DESC;
                        break;
                    case "SnapShotTime":
                        column.Header.Caption = CentralResource.LBL_AS_OF_DATE;
                        break;
                    case "Quantity":
                        column.Header.Caption = CentralResource.LBL_CENTRAL_QTY;
                        break;
                    case "QuantityCommitted":
                        column.Header.Caption = CentralResource.LBL_CENTRAL_QTY_COMMITTED;
                        break;
                    case "SnapShotQuantity":
                        column.Header.Caption = CentralResource.LBL_STOREQTY;
                        break;
                    case "SnapShotQuantityCommitted":
                        column.Header.Caption = CentralResource.LBL_STORE_QTY_COMMITTED;
                        break;
                    case "DifferentQuantity":
                        column.Header.Caption = CentralResource.LBL_DIFF_QTY;
                        break;
                    case "DifferentQuantityCommitted":
                        column.Header.Caption = CentralResource.LBL_DIFF_QTY_COMMITTED;
                        break;
                    case "NewQuantity":
                        column.Header.Caption = CentralResource.LBL_NEW_CENTRAL_QTY;
                        column.CellActivation = Activation.AllowEdit;
                        column.CellAppearance.BackColor = Color.Transparent;
                        break;
                    case "NewQuantityCommitted":
                        // Hidden even though it is editable; unlike ID and SyncGuid, it is not
                        // excluded from the column chooser.
                        column.Hidden = true;
                        column.Header.Caption = CentralResource.LBL_NEW_CENTRAL_QTY_COMMITTED;
                        column.CellActivation = Activation.AllowEdit;
                        column.CellAppearance.BackColor = Color.Transparent;
                        break;


                }
            }

            // The layout changes are synchronous, so a completed task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        #region REFREASH
        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
        }

        void IGridSubViewManger.AddRecord()
        {
        }

        void IGridSubViewManger.DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }
        #endregion


        private void UpdateToolbar(Form parentForm)
        {
            GridForm form = (GridForm)parentForm;
            UltraToolbarsManager toolbar = (UltraToolbarsManager)form.ToolBar;

            var btnCommit = new ButtonTool("btnCommit");
            var chkShowDiff = new StateButtonTool("chkShowDiff");
            toolbar.Tools.Add(btnCommit);
            btnCommit.SharedProps.Caption = CentralResource.BTN_COMMIT;
            btnCommit.SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.commit_1_48;

            // The initial checked state and icon follow the flag loaded from settings in
            // Initialize, which must have run first.
            chkShowDiff.Checked = controller.ShowDifferentOnly;
            chkShowDiff.SharedPropsInternal.AppearancesSmall.Appearance
                = new Infragistics.Win.Appearance { Image = chkShowDiff.Checked ? Properties.Resources.check_01_24 : Properties.Resources.uncheck_01_24 };


            chkShowDiff.SharedPropsInternal.Caption = CentralResource.LBL_SHOW_QTY_DIFF_ONLY;
            // Added to toolbar.Tools here; placement into a ribbon group waits for Load.
            toolbar.Tools.Add(chkShowDiff);

            // Placement uses the DATAOPT and Filter groups of the HOME tab, which must exist by
            // Load; btnCommit goes first in DATAOPT.
            parentForm.Load += (s, e) =>
            {
                toolbar.Tools["RecAdd"].SharedProps.Visible = false;
                toolbar.Tools["RecCopy"].SharedProps.Visible = false;
                toolbar.Tools["RecDel"].SharedProps.Visible = false;
                toolbar.Tools["RecEdit"].SharedProps.Visible = false;
                toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.InsertTool(0, "btnCommit");
                toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnCommit"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
                toolbar.Ribbon.Tabs["HOME"].Groups["Filter"].Tools.AddTool("chkShowDiff");
                toolbar.Ribbon.Tabs["HOME"].Groups["Filter"].Tools["chkShowDiff"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            };

            parentForm.Shown += (s, e) =>
            {
                // The cast requires cmbStoreList to be a ComboBoxTool.
                var cmbStore = (ComboBoxTool)toolbar.Tools["cmbStoreList"];
                cmbStore.SharedProps.Visible = true;

                int index = -1;
                // DefaultStoreIndex is compared as text with each item's DataValue, not used as a
                // position. The loop does not stop at a match, so the last matching item wins. For
                // example, DataValues 5, 7 and 9 with DefaultStoreIndex 7 give index 1.
                for (int i = 0; i < cmbStore.ValueList.ValueListItems.Count; i++)
                {
                    if (cmbStore.ValueList.ValueListItems[i].DataValue.ToString() == controller.DefaultStoreIndex.ToString())
                    {
                        index = i;
                    }
                }

                // With no match, index stays -1. The first item is then chosen only if the list is
                // not empty and nothing is selected yet; an empty list leaves the selection
                // unchanged.
                if (index >= 0 && index < cmbStore.ValueList.ValueListItems.Count)
                {
                    cmbStore.SelectedIndex = index;
                }
                else if (cmbStore.ValueList.ValueListItems.Count > 0 && cmbStore.SelectedIndex < 0)
                {
                    cmbStore.SelectedIndex = 0;
                }

            };

            // Handles clicks for every tool on this toolbar; keys not matched below are ignored.
            toolbar.ToolClick += Toolbar_ToolClick;
        }

        private async void Toolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "btnCommit":
                    await Commit();
                    break;
                case "chkShowDiff":
                    // The Checked value read here is taken as the new filter state; the icon, the
                    // controller flag and the data refresh all follow it.
                    var chkShowDiff = (StateButtonTool)e.Tool;
                    bool check = chkShowDiff.Checked;
                    chkShowDiff.SharedPropsInternal.AppearancesSmall.Appearance.Image
                        = check ? Properties.Resources.check_01_24 : Properties.Resources.uncheck_01_24;
                    controller.ShowDifferentOnly = check;
                    // Reloads the grid so that the controller's ShowDifferentOnly flag takes
                    // effect.
                    await controller.RefreshDataAsync();
                    break;
                default:
              
                    break;
            }
        }

        private async Task Commit()
        {
            GridForm form = (GridForm)parentForm;
                       
            // The success message and the closing happen only after the commit task completes.
            await controller.CommittedDataAsync();

            MessageBox.Show(this.parentForm, CentralResource.MSG_DATA_COMMIT_SUCCESS, CentralResource.LBL_TASK190, MessageBoxButtons.OK);

            // Closes the grid form once the user dismisses the message.
            parentForm.Close();
        }
    }
}
