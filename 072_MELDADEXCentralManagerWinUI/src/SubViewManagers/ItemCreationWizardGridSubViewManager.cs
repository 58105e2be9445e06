/*
 * Turns a shared grid form into an in-place editor for a batch of new items. It makes cells
 * editable, adds Save, Undo, Clear Batch and Commit buttons to the ribbon, and disables the form's
 * filter, print, export and grid-option tools. Initialize must run first: it resolves a second,
 * wizard-specific controller from the service factory and subscribes to the toolbar's click event.
 * Undo reloads the grid through the general controller. Clear Batch and Commit call the wizard
 * controller after a confirmation box. Commit is serialized through a static semaphore and is
 * followed by a reload.
 */
using rrGrid = MELDADEX.APP.Forms.rrListLayout;

using CMResources = MELDADEX.APP.Resources.AppResource;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Form = System.Windows.Forms.Form;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;
using Cursors = System.Windows.Forms.Cursors;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.IoC;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class ItemCreationWizardGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;
        /// <summary>
        /// Wizard-specific controller resolved in Initialize. It carries the batch clear and commit
        /// calls, while _controller builds data contexts and refreshes the grid.
        /// </summary>
        private ItemCreationWizardGridController _ICWcontroller;

        /// <summary>
        /// The parent form held as a GridForm, so that CommitEvent can set and reset its cursor.
        /// </summary>
        private GridForm gridForm;
        private UltraToolbarsManager toolbar;

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _ICWcontroller = ServiceFactory.Default.Resolve<ItemCreationWizardGridController>();
            _parentForm = parentForm;
            _controller = controller;
            // The parent must be a GridForm whose ToolBar is an UltraToolbarsManager. Any other
            // form makes these casts throw InvalidCastException.
            gridForm = (GridForm) parentForm;
            toolbar = (UltraToolbarsManager)gridForm.ToolBar;

            // These keys are the strings matched in OnToolBarToolClick and used to place the tools
            // in the ribbon, so all three uses must stay in step.
            var SaveButton = new ButtonTool("btnSave");
            var UndoButton = new ButtonTool("btnUndo");
            var ClearButton = new ButtonTool("btnClearBatch");
            var CommitButton = new ButtonTool("btnCommit");

            SaveButton.SharedProps.Caption = CMResources.CMD_SAVE;
            UndoButton.SharedProps.Caption = CMResources.LBL_UNDO;
            ClearButton.SharedProps.Caption = CMResources.TAB_CLEAR_BATCH;
            CommitButton.SharedProps.Caption = CMResources.LBL_COMMIT;

            // Each button gets its own Appearance object carrying its image, assigned as the
            // button's small appearance.
            var SaveImage = new Infragistics.Win.Appearance();
            SaveImage.Image = Resources.Save_2_48;
            SaveButton.SharedProps.AppearancesSmall.Appearance = SaveImage;

            var UndoImage = new Infragistics.Win.Appearance();
            UndoImage.Image = Resources.undo_7_24;
            UndoButton.SharedProps.AppearancesSmall.Appearance = UndoImage;

            var ClearImage = new Infragistics.Win.Appearance();
            ClearImage.Image = Resources.Batch_List_3_16;
            ClearButton.SharedProps.AppearancesSmall.Appearance = ClearImage;

            var CommitImage = new Infragistics.Win.Appearance();
            CommitImage.Image = Resources.commit_1_48;
            CommitButton.SharedProps.AppearancesSmall.Appearance = CommitImage;

            // The tools must be in the manager's collection before InsertTool can place them by
            // key. Positions 0 to 3 put them, in this order, ahead of the DATAOPT group's existing
            // tools on the HOME tab.
            toolbar.Tools.AddRange(new ToolBase[] { SaveButton, UndoButton, ClearButton, CommitButton });
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.InsertTool(0, "btnSave");
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.InsertTool(1, "btnUndo");
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.InsertTool(2, "btnClearBatch");
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.InsertTool(3, "btnCommit");

            // Sets the ribbon size separately for each of the four inserted instances.
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnSave"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnUndo"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnClearBatch"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnCommit"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;

            // Hides the filter group and disables the filtering, printing, export, grid option,
            // view, layout save, sort and find tools by key, leaving only the data buttons usable.
            toolbar.Ribbon.Tabs["HOME"].Groups["Filter"].Visible = false;
            toolbar.Tools["FltAdd"].SharedProps.Enabled = false;
            toolbar.Tools["FltDel"].SharedProps.Enabled = false;
            toolbar.Tools["cmbFilter"].SharedProps.Enabled = false;
            toolbar.Tools["GridPrint"].SharedProps.Enabled = false;
            toolbar.Tools["GridExport1"].SharedProps.Enabled = false;
            toolbar.Tools["GridExport2"].SharedProps.Enabled = false;
            toolbar.Tools["GridOpt"].SharedProps.Enabled = false;
            toolbar.Tools["GridView"].SharedProps.Enabled = false;
            toolbar.Tools["GridSave"].SharedProps.Enabled = false;
            toolbar.Tools["GridFilt"].SharedProps.Enabled = false;
            toolbar.Tools["GridSort"].SharedProps.Enabled = false;
            toolbar.Tools["ListFind"].SharedProps.Enabled = false;

            // The handler receives every tool click on this toolbar, including clicks on the
            // form's own tools, which fall into the default branch.
            toolbar.ToolClick += OnToolBarToolClick;           
        }

        /// <summary>
        /// The semaphore is static with a count of 1, so commits are serialized across every
        /// instance of this manager in the process, not just within one form.
        /// </summary>
        private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The method is async void to fit the event signature. Each case awaits its work, and in
        /// WinForms the handler resumes on the UI thread afterwards.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                // Save not necessary
                case "btnSave":
                    break;

                // Undo the batch that is being worked
                case "btnUndo":
                    // Undo works by reloading the grid's data from the controller, which drops
                    // edits made since the last load.
                    await _controller.RefreshDataAsync();
                    break;

                // Clear the batch that is being worked
                case "btnClearBatch":
                    await ClearBatch();
                    break;

                case "btnCommit":
                    // lock and wait for the semaphore
                    await semaphoreSlim.WaitAsync();
                    // A second Commit click made while a commit is running waits at WaitAsync
                    // until the first one releases, then shows its own confirmation.
                    try
                    {
                        await CommitEvent();
                        // The refresh also runs when the user cancels the confirmation, because
                        // CommitEvent returns normally in that case.
                        await _controller.RefreshDataAsync();
                    }
                    catch (Exception Ex)
                    {
                        throw Ex;
                    }
                    finally
                    {
                        // Releasing in finally means a failed commit doesn't leave later commits
                        // waiting forever.
                        semaphoreSlim.Release();
                    }
                    break;

                default:
                    break;
            }
        }

        public rrGrid GetGridLayout()
        {
            // Declares one band of 21 columns for the item grid. The runtime captions, widths and
            // visibility are set later in OnListGridInitializeLayoutAsync.
            var grid = new rrGrid();
            var itemCreationGridBand = grid.AddBand();
            itemCreationGridBand.AddColumn("ItemLookupCode", 150, true, true, true);
            itemCreationGridBand.AddColumn("ItemType", 50, false, false, false);
            itemCreationGridBand.AddColumn("Description", 200, true, true, false);
            itemCreationGridBand.AddColumn("SubDescription1", 120, false, true, false);
            itemCreationGridBand.AddColumn("SubDescription2", 120, false, true, false);
            itemCreationGridBand.AddColumn("SubDescription3", 120, false, true, false);
            itemCreationGridBand.AddColumn("Cost", 85, true, false, false);
            itemCreationGridBand.AddColumn("ReplacementCost", 85, false, false, false);
            itemCreationGridBand.AddColumn("Price", 80, true, false, false);
            itemCreationGridBand.AddColumn("PriceA", 80, false, false, false);
            itemCreationGridBand.AddColumn("PriceB", 80, false, false, false);
            itemCreationGridBand.AddColumn("PriceC", 80, false, false, false);
            itemCreationGridBand.AddColumn("ReorderPoint", 70, false, false, false);
            itemCreationGridBand.AddColumn("RestockLevel", 70, false, false, false);
            itemCreationGridBand.AddColumn("Weight", 70, false, false, false);
            itemCreationGridBand.AddColumn("BinLocation", 100, false, true, false);
            itemCreationGridBand.AddColumn("ExtendedDescription", 300, true, true, false);
            itemCreationGridBand.AddColumn("ItemClassCode", 120, false, true, false);
            itemCreationGridBand.AddColumn("ItemClassDetail1", 100, false, true, false);
            itemCreationGridBand.AddColumn("ItemClassDetail2", 100, false, true, false);
            itemCreationGridBand.AddColumn("ItemClassDetail3", 100, false, true, false);
            return grid;
        }

        /// <summary>
        /// Shows an OK/Cancel confirmation. Only OK sets the wait cursors and awaits the wizard
        /// controller's commit. The finally block restores the default cursors whether the user
        /// cancelled, the commit finished or it threw.
        /// </summary>
        private async Task CommitEvent()
        {
            try
            {
                if (DialogResult.OK == MessageBox.Show(CMResources.LBL_COMMIT_BATCH, CMResources.ITEMPROFILE_MSG_HEADER, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {

                    toolbar.Cursor = Cursors.WaitCursor;
                    gridForm.Cursor = Cursors.WaitCursor;

                    await _ICWcontroller._CommitEvent(); 
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                toolbar.Cursor = Cursors.Default;
                gridForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the batch only after the user confirms, then reloads the grid so that it reflects
        /// the cleared data. Cancel leaves both the data and the grid untouched.
        /// </summary>
        private async Task ClearBatch()
        {
            if (DialogResult.OK == MessageBox.Show(CMResources.LBL_CLEAR_BATCH, CMResources.ITEMPROFILE_MSG_HEADER, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                await _ICWcontroller._clearBatch();                
                await _controller.RefreshDataAsync();
            }
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Allowing updates grid-wide, together with click-to-edit that selects the cell text,
            // lets visible cells be edited in place.
            layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            layout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            foreach (var column in layout.Bands[0].Columns)
            {
                // Every column is made editable first and the switch then overrides that setting.
                // As a result ItemLookupCode ends up Disabled while the other shown columns stay
                // editable.
                column.CellActivation = Activation.AllowEdit;
                switch (column.Key)
                {
                    case "ID":
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;

                    case "ItemLookupCode":
                        column.Header.Caption = CMResources.LBL_LOOKUP_CODE;
                        column.Width = 200;
                        column.CellActivation = Activation.Disabled;
                        break;

                    case "Description":
                        column.Header.Caption = CMResources.DESCRIPTION_CAPTION;
                        column.Width = 300;
                        break;

                    case "Cost":
                        column.Header.Caption = CMResources.FLD_ITEM_COST;
                        column.Width = 100;
                        column.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        // Values display as currency with two decimals, while the mask accepts up
                        // to nine integer digits and three decimal digits. A third decimal that is
                        // typed in is stored but displayed rounded to two places. Raw mode shows
                        // the value without mask literals.
                        column.Format = "c2";
                        column.MaskInput = "{double:9.3}";
                        column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
                        break;

                    case "Price":
                        column.Header.Caption = CMResources.FLD_ITEM_PRICE;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
                        column.Format = "c2";
                        column.MaskInput = "{double:9.3}";
                        column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
                        break;

                    case "ExtendedDescription":
                        column.Header.Caption = CMResources.LBL_EXT_DESC;
                        break;

                    // ItemType falls through to the next case and gets the same caption as
                    // SubDescription1.
                    case "ItemType":
                    case "SubDescription1":
                        column.Header.Caption = CMResources.LBL_SUBDESCRIPTION1;
                        break;

                    case "SubDescription2":
                        column.Header.Caption = CMResources.LBL_SUBDESCRIPTION2;
                        break;

                    case "SubDescription3":
                        column.Header.Caption = CMResources.LBL_SUBDESCRIPTION3;
                        break;


                    default:
                        // Columns not named above are hidden and also removed from the column
                        // chooser, so the user can't show them.
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }
            return Task.FromResult(0);
        }

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditItemCreationWizardForm(0);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Item Creation wizard hasn't been implemented yet");
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // The ID in the row data must be a boxed int. Otherwise the unboxing throws.
            OpenAddOrEditItemCreationWizardForm((int)rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new System.NotImplementedException();
        }

        private void OpenAddOrEditItemCreationWizardForm(int id)
        {
            var ICWDataContext = _controller.GenerateDataContextForRowWithId(id);
            // The controller's data context is cast to MaskDetailContex. A controller that returns
            // any other type makes this cast throw. The form opens modally and is owned by the
            // parent form.
            var ICWForm = new ItemCreationWizardDetailForm((MaskDetailContex)ICWDataContext,OpenFormType.Modal)
            {
                Owner = _parentForm
            };

            ICWForm.ShowDialog();
        }
    }
}
