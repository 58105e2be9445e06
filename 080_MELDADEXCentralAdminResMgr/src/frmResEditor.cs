/*
 * A Windows Forms editor that loads a resource document through DocResourceEditor, shows one of
 * its resource files at a time in a grid of key, current value and editable new value, and writes
 * the edits back. The constructor builds a ribbon tab with load, filter, file-selector, export and
 * save tools, and ToolbarClicked dispatches their clicks. A successful load stores the document in
 * _resFile, fills the selector, switches keyboard input to the chosen culture, and enables filter,
 * export and save only when the grid then has rows. Every cell edit sets the document's IsDirty
 * flag, which the save tool and the closing prompt read. When the user chooses Yes at the closing
 * prompt, _saveToFile carries that choice from FormClosing to FormClosed.
 */
using System;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Forms;

namespace MELDADEX.Central.Admin.ResMgr
{
    public class frmResEditor : frmBaseList
    {
        /// <summary>
        /// Together with MENU_NAME, this key is passed to ResFormRM.Text to get the caption of the
        /// ribbon group.
        /// </summary>
        private const string FRM_KEY = "FRMRESEDIT"; // Form Name
        private const string FRM_HELP = "120";
        private const string MENU_NAME = "RESOURCE";

        #region -> Toolbar Item
        /// <summary>
        /// These keys are used when the tools are created, when they are placed in the ribbon
        /// group, and in the ToolbarClicked switch, so all three must match.
        /// </summary>
        private const string TOOL_RES_LOD = "RESOURCE_LOD";
        private const string TOOL_RES_FIL = "RESOURCE_FIL";
        private ButtonTool btnLoad;
        private ButtonTool btnFilter;

        /// <summary>
        /// Chooses which resource file of the loaded document is bound to the grid; its item list
        /// is rebuilt on each successful load.
        /// </summary>
        private ComboBoxTool cmbBoxResourceList;

        #endregion

        /// <summary>
        /// Set from the load dialog at the start of each load attempt, including one that then
        /// fails.
        /// </summary>
        private string _culture;
        /// <summary>
        /// Null until a load succeeds; each later successful load replaces it as a whole.
        /// </summary>
        private DocResourceEditor _resFile = null;
        /// <summary>
        /// Set by FormClosing when the user answers Yes to the save prompt, and read by FormClosed.
        /// </summary>
        private bool _saveToFile;

        /// <summary>
        /// The base form's ribbon groups, command and search panels are hidden, and a new "DB" tab
        /// is built; each tool is added to _toolBar.Tools before the group places it by key, and
        /// the tab exists before its group is added.
        /// </summary>
        public frmResEditor()
        {
            InitializeComponent();


            _toolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
            _toolBar.Ribbon.Tabs["HOME"].Groups["REFRESH"].Visible = false;
            _toolBar.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = false;
            _toolBar.Tools["FltAdd"].SharedProps.Visible = false;
            _toolBar.Tools["FltDel"].SharedProps.Visible = false;

            pnlCommand.Visible = false;
            pnlSearch.Visible = false;
            _listGrid.DisplayLayout.GroupByBox.Hidden = true;

            RibbonGroup ribGrpResMgr = new RibbonGroup("RESMGR", "Resource Manager");

            ribGrpResMgr.PreferredToolSize = RibbonToolSize.Large;

            _toolBar.Ribbon.Tabs.Add("DB");
            _toolBar.Ribbon.Tabs["DB"].Groups.Add(ribGrpResMgr);

            this.btnLoad = new ButtonTool(TOOL_RES_LOD);
            this.btnLoad.SharedProps.Caption = CentralResource.CMD_LOAD;
            this.btnLoad.SharedProps.Visible = true;
            this.btnLoad.SharedProps.AppearancesSmall.Appearance.Image = ImgMenuApp.ResMgrLoad;

            this.btnFilter = new ButtonTool(TOOL_RES_FIL);
            this.btnFilter.SharedProps.Caption = CentralResource.LBL_FILTER;
            this.btnFilter.SharedProps.Visible = true;
            this.btnFilter.SharedProps.AppearancesSmall.Appearance.Image = ImgMenuApp.ResMgrFilter;
            this.btnFilter.SharedProps.Enabled = false;

            LabelTool lblResrouceList = new LabelTool("resourceLabel");
            lblResrouceList.SharedProps.Caption = ("Resources");

            ComboBoxTool cmbBoxResourceList = new ComboBoxTool("resourceList");
            this.cmbBoxResourceList = cmbBoxResourceList;
            this.cmbBoxResourceList.ToolValueChanged += new ToolEventHandler(CmbBoxResourceList_ToolValueChanged);
            cmbBoxResourceList.SharedProps.Enabled = false;

            ButtonTool btExport = new ButtonTool("Export");
            btExport.SharedProps.Caption = CentralResource.CMD_EXPORT;

            ButtonTool btSave = new ButtonTool("save");
            btSave.SharedProps.Caption = CentralResource.CMD_SAVE;
            btSave.SharedProps.AppearancesLarge.Appearance.Image = Resource1.Save_8_48;

            // Registering the tools here is what lets AddToolRange below find them by their keys.
            _toolBar.Tools.AddRange(new ToolBase[]
            {
                this.btnLoad,
                this.btnFilter,
                lblResrouceList,
                cmbBoxResourceList,
                btExport,
                btSave
            });

            // Menu
            _toolBar.Ribbon.Tabs["HOME"].Visible = false;
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Caption = ResFormRM.Text(FRM_KEY, MENU_NAME);
            // Each key in this array must match a key registered above, or the tool cannot be
            // placed in the group.
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools.AddToolRange(new[]
            { TOOL_RES_LOD, TOOL_RES_FIL,"resourceLabel", "resourceList",
              "Export", "save" });

            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["Export"].SharedProps.AppearancesLarge.Appearance.Image = Resource1.GeneratResources;
            // Export and save start disabled; only fload_LoadResouce enables them, after a load
            // leaves rows in the grid.
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["Export"].SharedProps.Enabled = false;
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["save"].SharedProps.Enabled = false;
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["resourceLabel"].InstanceProps.IsFirstInGroup = true;
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["resourceLabel"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["resourceList"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["save"].InstanceProps.IsFirstInGroup = true;
            _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["Export"].InstanceProps.IsFirstInGroup = true;

            // Row colouring, column layout, dirty tracking, ValueData skipping and Enter
            // navigation are all wired to the grid here.
            this._listGrid.InitializeRow +=
                new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.InitializeGridRow);

            this._listGrid.InitializeLayout += _listGrid_InitializeLayout;
            this._listGrid.AfterCellUpdate += _listGrid_AfterCellUpdate;
            this._listGrid.BeforeCellActivate += _listGrid_BeforeCellActivate;
            this._listGrid.KeyDown += _listGrid_KeyDown;

            this.FormClosed += FrmResEditor_FormClosed;
            this.FormClosing += FrmResEditor_FormClosing;
        }

        /// <summary>
        /// The first Enter from any other column moves to the active row's NewValues cell and
        /// starts editing it; a further Enter while in NewValues moves to the next row's NewValues
        /// cell, so values can be typed row after row. Nothing happens when there is no active row.
        /// </summary>
        private void _listGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (_listGrid.ActiveRow != null)
                {
                    if (_listGrid.ActiveCell == null || _listGrid.ActiveCell.Column.Key != "NewValues")
                    {
                        _listGrid.ActiveCell = _listGrid.ActiveRow.Cells["NewValues"];
                        _listGrid.PerformAction(UltraGridAction.EnterEditMode);
                    }
                    else
                    {
                        _listGrid.PerformAction(UltraGridAction.NextRow);
                        _listGrid.ActiveCell = _listGrid.ActiveRow.Cells["NewValues"];
                        _listGrid.PerformAction(UltraGridAction.EnterEditMode);
                    }
                }
            }
        }

        /// <summary>
        /// Activation of a ValueData cell is cancelled, and focus moves on as if Tab were pressed,
        /// so typing always lands in another column.
        /// </summary>
        private void _listGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            //DON'T allow edit value, so that data is place in new values
            if (e.Cell.Column.Key == "ValueData")
            {
                e.Cancel = true;

                _listGrid.PerformAction(UltraGridAction.NextCellByTab);

            }
        }

        /// <summary>
        /// The resource file whose FileName equals the selected text has its Data bound to the
        /// grid; the first match by name is used.
        /// </summary>
        private void CmbBoxResourceList_ToolValueChanged(object sender, ToolEventArgs e)
        {
            ComboBoxTool resourceFileCombo = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)e.Tool;

            var resFile = _resFile.Resources.FirstOrDefault(r => r.FileName == Convert.ToString(resourceFileCombo.SelectedItem));

            _listGrid.DataSource = resFile.Data;
        }

        /// <summary>
        /// Any single cell edit marks the whole document dirty; setting a cell back to its old text
        /// does not clear the flag.
        /// </summary>
        private void _listGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
            _resFile.IsDirty = true;
        }

        /// <summary>
        /// When nothing is loaded, the form closes with no prompt. A dirty document gets a
        /// Yes/No/Cancel prompt: Cancel keeps the form open, No closes without saving, and Yes
        /// saves.
        /// </summary>
        private void FrmResEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_resFile == null)
            {
                return;
            }

            // Reset on every close attempt, so a Yes from an earlier attempt is not reused.
            _saveToFile = false;
            if (_resFile.IsDirty)
            {
                DialogResult result = MessageBox.Show(CentralResource.MSG_CONFIRM_SAVE_CHANGES, CentralResource.STORE_OPR_ADMIN, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.No)
                {
                    return;
                }

                // The document is saved here, and the flag also makes FormClosed call
                // SaveChangesToFile after the form has closed.
                this._saveToFile = true;
                DocResourceEditor.SaveChangesToFile(this._resFile);
            }
        }

        /// <summary>
        /// Puts the input language back to the one that matches the current culture, reversing
        /// changeInputLanguage, then runs the save requested at closing, if any.
        /// </summary>
        private void FrmResEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Restore current window InputLanguage		
            InputLanguage.CurrentInputLanguage = InputLanguage.FromCulture(CultureInfo.CurrentCulture);

            if (_saveToFile)
            {
                DocResourceEditor.SaveChangesToFile(this._resFile);
            }
        }

        /// <summary>
        /// Runs whenever the grid builds its layout, such as after a new DataSource is bound, so
        /// column rules are applied to each file that is shown.
        /// </summary>
        private void _listGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            LayoutGrid(e.Layout);

            //Assign Grid links
            rrGridBand rrBand = new rrListLayout().AddBand();

            rrBand.AddColumn("KeyName", 50, true, true, false);
            rrBand.AddColumn("ValueData", 100, true, true, false);
            rrBand.AddColumn("NewValues", 150, true, true, false);
        }

        /// <summary>
        /// Every column is first disabled. ValueData is shown greyed, and NewValues is shown and is
        /// the only editable column. Any other column, KeyName included, is hidden. The same rules
        /// apply to every band.
        /// </summary>
        protected void LayoutGrid(UltraGridLayout layout)
        {
            layout.Override.TemplateAddRowAppearance.BackColor
                                    = Color.FromArgb(245, 250, 255);
            layout.Override.AddRowAppearance.BackColor
                                    = Color.FromArgb(245, 250, 255);

            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            layout.TabNavigation = TabNavigation.NextCell;
            layout.Override.AllowUpdate = DefaultableBoolean.True;
            layout.ViewStyle = ViewStyle.MultiBand;
            layout.TabNavigation = TabNavigation.NextCell;
            layout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            layout.Override.AllowUpdate = DefaultableBoolean.True;
            layout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Default;

            foreach (UltraGridBand band in layout.Bands)
            {
                foreach (UltraGridColumn col in band.Columns)
                {
                    // Disabling each column first means that only the case below that turns
                    // editing back on can make a column editable.
                    col.CellActivation = Activation.Disabled;

                    switch (col.Key)
                    {
                        case "ValueData":
                            col.Header.Caption = CentralResource.LBL_VAL_DATA;
                            col.CellAppearance.BackColor = Color.LightGray;
                            break;
                        case "NewValues":
                            col.Header.Caption = CentralResource.LBL_NEW_VALUES;// "New Values";
                            col.CellActivation = Activation.AllowEdit;
                            break;

                        default:
                            // KeyName reaches this branch, since only ValueData and NewValues have
                            // cases.
                            col.Hidden = true;
                            break;
                    }
                }
            }

            // Runs after hiding, so the resize skips the hidden columns.
            AutoResizeUltraGrid(layout);
        }

        /// <summary>
        /// Only the first band is sized. Each visible column whose Tag is null is fitted to its
        /// content, and a column with any Tag keeps its width.
        /// </summary>
        public static void AutoResizeUltraGrid(UltraGridLayout l)
        {
            UltraGridBand band = l.Bands[0];
            foreach (UltraGridColumn colData in band.Columns)
            {
                if (!colData.Hidden && colData.Tag == null)
                {
                    colData.PerformAutoResize();
                }
            }
        }

        /// <summary>
        /// Keys not handled here go to the base class, so the base form's tools still respond.
        /// </summary>
        protected override void ToolbarClicked(ToolClickEventArgs e)
        {
            string strToolKey = e.Tool.Key;

            switch (strToolKey)
            {
                case TOOL_RES_LOD:
                    // The dialog is modal, so its LoadResouce event runs fload_LoadResouce while
                    // ShowDialog is open, before the dialog is disposed.
                    using (frmLoadResource fload = new frmLoadResource())
                    {
                        fload.LoadResouce += new frmLoadResource.LoadHandler(fload_LoadResouce);
                        fload.ShowDialog();
                    }
                    break;

                case TOOL_RES_FIL:

                    // Filtering works the same way: the dialog raises LoadFilter, which runs
                    // ffilter_LoadFilter while the dialog is still open.
                    using (frmFilterResource ffilter = new frmFilterResource())
                    {
                        ffilter.LoadFilter += new frmFilterResource.LoadFilterHandler(ffilter_LoadFilter);
                        ffilter.ShowDialog();
                    }
                    break;
                case "Export":

                    string exportFolder;
                    // A non-empty SourceFilePath is used as the export location as it is;
                    // otherwise the user picks a folder, and cancelling the picker ends the click
                    // with no export.
                    string sourceFilePath = this._resFile.SourceFilePath;

                    if (!string.IsNullOrEmpty(sourceFilePath))
                    {
                        exportFolder = sourceFilePath;
                    }
                    else
                    {
                        //Prompt to user for Foldername.
                        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                        DialogResult dialogResult = folderBrowserDialog.ShowDialog();

                        if (dialogResult != DialogResult.OK)
                        {
                            return;
                        }
                        exportFolder = folderBrowserDialog.SelectedPath;
                    }
                    DocResourceEditor.ExportResourceData(this._resFile, exportFolder);

                    break;

                case "save":
                    // With nothing changed, save does nothing and shows no message.
                    if (this._resFile.IsDirty == false) break;
                    DocResourceEditor.SaveChangesToFile(this._resFile);
                    MessageBox.Show(CentralResource.MSG_SAVED_SUCCESSFULLY, CentralResource.STORE_OPR_ADMIN);
                    break;

                default:
                    base.ToolbarClicked(e);
                    break;
            }
        }

        /// <summary>
        /// Loads the named resource for the culture, then refreshes the selector, the input
        /// language and the tool states from the result.
        /// </summary>
        private void fload_LoadResouce(string resourceFileName, string cultureName, bool updateAll)
        {
            this._culture = cultureName;

            var loadedResFile = DocResourceEditor.LoadResource(resourceFileName, cultureName);

            // A failed load shows a message and leaves the previous document, grid and selector as
            // they were.
            if (loadedResFile == null)
            {
                MessageBox.Show(CentralResource.MSG_COULD_NOT_LOAD_RESOURCE, CentralResource.STORE_OPR_ADMIN);
                return;
            }

            this._resFile = loadedResFile;

            ValueList valueList = new ValueList();

            foreach (var resFile in this._resFile.Resources)
            {
                valueList.ValueListItems.Add(new ValueListItem(resFile.FileName));
            }

            cmbBoxResourceList.ValueList = valueList;
            cmbBoxResourceList.SelectedIndex = 0;
            // The selector is enabled only when there is a choice to make; for example, 1 file
            // leaves it disabled and 3 files enable it.
            cmbBoxResourceList.SharedProps.Enabled = (this._resFile.Resources.Count > 1);

            changeInputLanguage(cultureName); //Set the culture input language (default is English culture)

            // With zero rows, the tools keep their previous state, which is disabled after the
            // first load.
            if (this._listGrid.Rows.Count >= 1)
            {
                this.btnFilter.SharedProps.Enabled = true;
                _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["Export"].SharedProps.Enabled = true;
                _toolBar.Ribbon.Tabs["DB"].Groups["RESMGR"].Tools["save"].SharedProps.Enabled = true;
            }

        }


        #region Assign Column Color
        /// <summary>
        /// Each row's NewValues text is compared with its ValueData text: All shows every row,
        /// Modified shows only rows whose texts differ, and UnModified shows only rows whose texts
        /// match. For example, ValueData "Save" with an empty NewValues counts as modified here.
        /// </summary>
        private void ffilter_LoadFilter(filterType type)
        {
            foreach (UltraGridRow row in ultraGrid.Rows)
            {
                bool isMod = false;
                UltraGridCell gridNewValue = row.Cells["NewValues"];
                UltraGridCell gridActValue = row.Cells["ValueData"];

                //Check If Value Is Modified
                if (gridNewValue.Text != gridActValue.Text)
                {
                    isMod = true;
                }

                // Any other filter value leaves the row's visibility unchanged.
                switch (type)
                {
                    case filterType.All:
                        row.Hidden = false;
                        break;
                    case filterType.Modified:
                        row.Hidden = !isMod;
                        break;
                    case filterType.UnModified:
                        row.Hidden = isMod;
                        break;

                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Key and value cells are grey and the new-value cell is yellow, turning green only when
        /// it is non-empty and differs from ValueData. For example, "Save"/"Save" stays yellow,
        /// "Save"/"Store" turns green, and "Save"/"" stays yellow. Errors such as a missing column
        /// are shown in a message box rather than thrown.
        /// </summary>
        private void InitializeGridRow(object sender, InitializeRowEventArgs e)
        {
            try
            {
                UltraGridCell gridKeyCell = e.Row.Cells["KeyName"];
                UltraGridCell gridNewValue = e.Row.Cells["NewValues"];
                UltraGridCell gridActValue = e.Row.Cells["ValueData"];

                gridKeyCell.Appearance.BackColor = Color.LightGray;
                gridNewValue.Appearance.BackColor = Color.LightYellow;
                gridActValue.Appearance.BackColor = Color.LightGray;

                if (!string.IsNullOrEmpty(gridNewValue.Text) && gridNewValue.Text != gridActValue.Text)
                {
                    gridNewValue.Appearance.BackColor = Color.LightGreen;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region -> Change Input Language
        /// <summary>
        /// Turns the culture name into an input language and makes it current. An invalid culture
        /// name, or a culture with no installed input language, falls back to en-US.
        /// </summary>
        private void changeInputLanguage(string culture)
        {
            try
            {
                InputLanguage il = InputLanguage.FromCulture(new CultureInfo(culture));
                // Throwing here sends the not-installed case to the same catch as an invalid
                // culture name.
                if (InputLanguage.InstalledInputLanguages.IndexOf(il) == -1)
                {
                    throw new ArgumentOutOfRangeException();
                }

                InputLanguage.CurrentInputLanguage = il;
            }
            catch
            {
                // The fallback call runs inside the catch, so it has no further handler.
                InputLanguage.CurrentInputLanguage = InputLanguage.FromCulture(CultureInfo.CreateSpecificCulture("en-US")); //default
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer's components before the base form's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblFind;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.TableLayoutPanel tblFindAndReplace;

        /// <summary>
        /// The base grid is set up to allow no adds, deletes or updates and to offer a filter row,
        /// and a hidden table of find-and-replace labels and text boxes is added on top of the
        /// other controls.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTextEditor2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblFind = new Infragistics.Win.Misc.UltraLabel();
            this.tblFindAndReplace = new System.Windows.Forms.TableLayoutPanel();
            this.pnlGrid.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraSB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).BeginInit();
            this.tblFindAndReplace.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCommand
            // 
            this.pnlCommand.Location = new System.Drawing.Point(8, 479);
            // 
            // ultraGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid.DisplayLayout.Appearance = appearance1;
            this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Highlight;
            appearance3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            this.ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Copy;
            this.ultraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance4;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid.DisplayLayout.Override.CellAppearance = appearance5;
            this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGrid.DisplayLayout.Override.CellPadding = 0;
            this.ultraGrid.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Row;
            this.ultraGrid.DisplayLayout.Override.FilterOperandStyle = Infragistics.Win.UltraWinGrid.FilterOperandStyle.DynamicDropDown;
            this.ultraGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance6.BackColor = System.Drawing.SystemColors.Control;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance6;
            appearance7.TextHAlignAsString = "Left";
            this.ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance7;
            this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid.DisplayLayout.Override.RowAppearance = appearance8;
            this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
            this.ultraGrid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.ultraGrid.DisplayLayout.UseFixedHeaders = true;
            this.ultraGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ultraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid.Size = new System.Drawing.Size(866, 286);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(29, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Find:";
            // 
            // ultraTextEditor1
            // 
            this.tblFindAndReplace.SetColumnSpan(this.ultraTextEditor1, 2);
            this.ultraTextEditor1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraTextEditor1.Location = new System.Drawing.Point(3, 24);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.Size = new System.Drawing.Size(254, 21);
            this.ultraTextEditor1.TabIndex = 1;
            // 
            // ultraTextEditor2
            // 
            this.tblFindAndReplace.SetColumnSpan(this.ultraTextEditor2, 2);
            this.ultraTextEditor2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraTextEditor2.Location = new System.Drawing.Point(3, 52);
            this.ultraTextEditor2.Name = "ultraTextEditor2";
            this.ultraTextEditor2.Size = new System.Drawing.Size(254, 21);
            this.ultraTextEditor2.TabIndex = 4;
            // 
            // lblFind
            // 
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new System.Drawing.Point(53, 3);
            this.lblFind.Name = "lblFind";
            this.lblFind.Size = new System.Drawing.Size(33, 14);
            this.lblFind.TabIndex = 5;
            this.lblFind.Text = "Value";
            // 
            // tblFindAndReplace
            // 
            this.tblFindAndReplace.ColumnCount = 2;
            this.tblFindAndReplace.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tblFindAndReplace.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblFindAndReplace.Controls.Add(this.ultraTextEditor2, 0, 3);
            this.tblFindAndReplace.Controls.Add(this.lblFind, 1, 0);
            this.tblFindAndReplace.Controls.Add(this.ultraLabel1, 0, 0);
            this.tblFindAndReplace.Controls.Add(this.ultraTextEditor1, 0, 1);
            this.tblFindAndReplace.Location = new System.Drawing.Point(601, 132);
            this.tblFindAndReplace.Name = "tblFindAndReplace";
            this.tblFindAndReplace.RowCount = 4;
            this.tblFindAndReplace.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tblFindAndReplace.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblFindAndReplace.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tblFindAndReplace.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.tblFindAndReplace.Size = new System.Drawing.Size(260, 77);
            this.tblFindAndReplace.TabIndex = 6;
            this.tblFindAndReplace.Visible = false;
            // 
            // frmResEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(882, 531);
            this.Controls.Add(this.tblFindAndReplace);
            this.Name = "frmResEditor";
            this.Controls.SetChildIndex(this.ultraSB, 0);
            this.Controls.SetChildIndex(this.pnlCommand, 0);
            this.Controls.SetChildIndex(this.pnlSearch, 0);
            this.Controls.SetChildIndex(this.pnlEditCard, 0);
            this.Controls.SetChildIndex(this.pnlGrid, 0);
            this.Controls.SetChildIndex(this.tblFindAndReplace, 0);
            this.pnlGrid.ResumeLayout(false);
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraSB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).EndInit();
            this.tblFindAndReplace.ResumeLayout(false);
            this.tblFindAndReplace.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
