/*
 * Shows a window that lists license holders (terminals or users) in a grid and lets the user
 * enable each one against a limited number of seats. Initialize builds the grid, an
 * "enabled/limit" counter and a ribbon with Save and Close, and wires the grid, toolbar and form
 * events. SetContext supplies the license type, product and seat limit. The form's Load event then
 * prepares the controller's tables and awaits InitializeAsync, which binds rows back through the
 * ILicensingHolderViewModel.DataSource setter. That setter records each row's Selected state by
 * Code, so later checkbox changes can tell whether the enabled set differs from what was loaded.
 * Unchecking goes through the controller before it takes effect, checking past the seat limit is
 * undone, and Save persists through the controller and shows a restart notice when the set
 * changed.
 */
using MELDADEX.ProdLicense.Rules;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.License;
using CYVANO.MultiLicensingManager.Properties;
using CYVANO.MultiLicensingManager.Shared;
using CYVANO.MultiLicensingManager.UiControllers;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.WinBase;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using MELDADEX.Central.WinUI.Shared.Forms;

namespace CYVANO.MultiLicensingManager.ViewManagers
{
    public sealed class LicensingTerminalListFormViewManager : IViewManager<LicensingTerminalListDetailForm>, ILicensingHolderViewModel
    {
        /// <summary>
        /// Set to true when an uncheck of the Selected box begins, and back to false when the
        /// controller refuses the deactivation.
        /// </summary>
        private  bool _isUpdating=false;
        /// <summary>
        /// Drives the captions: store gives "Terminals" titles, member gives the "Users:" label,
        /// and it is passed to the controller on load.
        /// </summary>
        private LicenseProductType _licenseType;
        /// <summary>
        /// Backing field for productID, which _form_Load fills from _product.ID.
        /// </summary>
        int ProdID;
        /// <summary>
        /// Backing field for RegisterID, which holds the RecID of the last row whose uncheck was
        /// attempted.
        /// </summary>
        int RegID;
        /// <summary>
        /// Product given to SetContext. Its ID picks column captions, the tables prepared on load
        /// and the restart message, and the product itself is passed to the controller on load,
        /// save and renew.
        /// </summary>
        public RRAppKeyModel _product;
        /// <summary>
        /// Seat limit. It is the ceiling enforced in the cell-change handler and the right-hand
        /// number of the txtSeats counter.
        /// </summary>
        int _terminalsAvailable = 0;
        /// <summary>
        /// Becomes true the first time a loaded row's Selected value differs from its snapshot in
        /// oStatusList. Nothing in this class sets it back to false, so one change followed by an
        /// undo still triggers the restart notice on Save.
        /// </summary>
        bool ischangeLicenseHolderList;
        bool firstStatus;
        /// <summary>
        /// Only stores the collaborators; no controls exist until Initialize is called with the
        /// form.
        /// </summary>
        public LicensingTerminalListFormViewManager(BaseCardViewManagerShared cardViewManager,
                                                      LicensingTerminalDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }
        /// <summary>
        /// Runs when the grid binds its data. Every column starts as ActivateOnly, which makes it
        /// read-only, and only "Selected" is then made an editable checkbox captioned "Enabled".
        /// RecID, RegisterID and any column not listed, such as Reassign, are hidden but stay
        /// readable by code through Cells[...]. For product ID 30431, the Name and Code headers
        /// read "Device Name" and "Serial" instead of the resource labels.
        /// </summary>
        private async void GrdUserList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.DefaultRowHeight = 30;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            // Replaces the OutlookGroupBy style set in Initialize, so the bound grid shows no
            // group-by area.
            grdUserList.DisplayLayout.ViewStyleBand = ViewStyleBand.Basic;
            // The edit-validation handler is attached at layout time, so unchecks are intercepted
            // only once data has been bound.
            grdUserList.BeforeCellUpdate += GrdUserList_BeforeCellUpdate;

            grdUserList.InitializeRow += GrdUserList_InitializeRow;
            // Only the first band is configured; the holder list is flat.
            foreach (var col in e.Layout.Bands[0].Columns)
            {
                col.CellActivation = Activation.ActivateOnly;
                switch (col.Key)
                {
                    case "Selected":
                        col.Header.Caption = ("Enabled");
                        col.Style = ColumnStyle.CheckBox;
                        col.CellActivation = Activation.AllowEdit;
                        // Clicking a Selected cell edits it, while the band-wide RowSelect above
                        // makes clicks on any other cell select the whole row.
                        col.CellClickAction = CellClickAction.Edit;
                        break;
                    case "RecID":
                        col.Header.Caption = ("ID");
                        col.Hidden = true;
                        break;
                    case "Name":
                        col.Header.Caption = _product.ID==30431?"Device Name": Resource1.LBL_NAME;
                        col.CellMultiLine = DefaultableBoolean.True;
                        break;
                    case "Code":
                        col.Header.Caption = _product.ID == 30431 ? "Serial" :Resource1.LBL_NUMBER;
                        break;
                    case "LicenseType":
                        col.Header.Caption = ("License Type");
                        break;
                    case "Expiry":
                        col.Header.Caption = ("Expiry");
                        break;
                    case "RegisterID":
                        col.Header.Caption = ("Terminal ID");
                       col.Hidden = true;
                        break;
                    default:
                        // Any column not named above is hidden.
                        col.Hidden = true;
                        break;
                }
            }
        }
        private async void GrdUserList_InitializeRow(object sender, InitializeRowEventArgs e)
        {
        }
        /// <summary>
        /// Vetoes an uncheck of the Selected box when the controller cannot deactivate the row;
        /// checking is not handled here but in the cell-change handler. The new value goes through
        /// Convert.ToInt16, so false becomes 0 and only the uncheck path is taken.
        /// </summary>
        private void GrdUserList_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // check to see if this the particular cell being edited
            if (e.Cell.Column.Key != "Selected")
            {
                return;
            }
            if (Convert.ToInt16(e.NewValue) == 0)
            {
                _isUpdating = true;
                // RecID must fit in a short (-32768..32767), or Convert.ToInt16 throws before the
                // controller is asked.
                short RegRecID = Convert.ToInt16(e.Cell.Row.Cells["RecID"].Value);
                RegisterID = RegRecID;
                // A null or empty result means the deactivation was accepted and the uncheck goes
                // ahead.
                string errMsg = _controller.TryDeactivatingOrGetErrorMessage(RegRecID);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(errMsg, "Warning");
                    // Cancelling the update leaves the box checked, so the grid keeps matching
                    // what the controller allowed.
                    e.Cancel = true;
                    _isUpdating = false;
                }
            }
        }
        /// <summary>
        /// Runs on each toggle. It enforces the seat limit, offers to un-assign an existing
        /// license, refreshes the counter and updates the change flag.
        /// </summary>
        private async void ultraGrid1_CellChange(object sender, CellEventArgs e)
        {
            // Commits the pending checkbox edit so the bound Selected values include this toggle
            // before they are counted.
            grdUserList.PerformAction(UltraGridAction.ExitEditMode);
            int index = 0;
            var row = e.Cell.Row;
            // The cast relies on DataSource having been set through
            // ILicensingHolderViewModel.DataSource, which always assigns an
            // IEnumerable<LicenseHolderViewModel>.
            index = ((IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource).Count(x => x.Selected == true);
            // Example: a limit of 3 with 3 rows enabled; checking a fourth makes index 4, which is
            // more than 3, so the check is undone and the counter shows 3/3.
            if (index > _terminalsAvailable)
            {
                MessageBox.Show("Number of active terminals exceeds license.", Resource1.LBL_RR_LICENSING);
                e.Cell.Row.Cells["Selected"].Value = 0;
                // Keeps the counter in step with the reverted cell.
                index--;
            }
            else if (Convert.ToString(e.Cell.Row.Cells["Code"].Value) != "" && !Convert.ToBoolean(e.Cell.Row.Cells["Reassign"].Value) && Convert.ToString(e.Cell.Row.Cells["LicenseType"].Value) != "None" && Convert.ToString(e.Cell.Row.Cells["LicenseType"].Value) != "")
            {
                // Reached for any toggle within the limit on a row that has a non-empty Code, is
                // not yet marked Reassign and has a LicenseType other than "None" or empty.
                if (MessageBox.Show("Do you want to un-assign license?", Resource1.LBL_RR_LICENSING, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Marks the row so a later save can see it is to be un-assigned.
                    e.Cell.Row.Cells["Reassign"].Value = 1;
                }
                else
                {
                    // Declining puts the box back to checked.
                    e.Cell.Row.Cells["Selected"].Value = 1;
                }
            }
            // Shown as "enabled/limit", for example "2/5".
            txtSeats.Text = $"{index}/{_terminalsAvailable}";
            // Only rows present in the snapshot are compared, and once the flag is true the check
            // is skipped, so it never goes back to false.
            if (this.oStatusList.ContainsKey(Convert.ToString(e.Cell.Row.Cells["Code"].Value)) && !ischangeLicenseHolderList)
            {
                ischangeLicenseHolderList = !(Convert.ToBoolean(e.Cell.Row.Cells["Selected"].Value) == oStatusList[Convert.ToString(e.Cell.Row.Cells["Code"].Value)]);
            }
        }
        /// <summary>
        /// Prepares storage, then loads the data; _product must already be set by SetContext or the
        /// first line throws. Product IDs 30425, 30426 and 30427 use CheckandCreateTerminalTable,
        /// and every other ID uses CheckandCreateMLMTerminalTable. Both paths also prepare the
        /// subscription terminal table.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            productID = _product.ID;
            if (productID == 30425 || productID== 30426 || productID == 30427)
            {
                _controller.CheckandCreateTerminalTable();
                _controller.CheckandCreateSubscriptionTerminalTable();
            }
            else
            {
                _controller.CheckandCreateMLMTerminalTable();
                _controller.CheckandCreateSubscriptionTerminalTable();
            }
            // Passes this object as the ILicensingHolderViewModel so the controller can read the
            // license type and assign DataSource, which binds the grid and fills the snapshot.
            await _controller.InitializeAsync(this, _licenseType, _product);
            // Replaces the "... List" title set in Initialize.
            _form.Text = _licenseType == LicenseProductType.store ? "Terminals" : "Users";
        }
        /// <summary>
        /// Returns this, so it can be chained. A terminalsAvailable of 0 means "use the product's
        /// ExtData". For example, SetContext(store, p, 0) with p.ExtData = 5 gives a limit of 5,
        /// while SetContext(store, p, 2) gives 2. Initialize reads _licenseType for the label and
        /// title, so calling this first lets those captions reflect it.
        /// </summary>
        public LicensingTerminalListFormViewManager SetContext(LicenseProductType licenseType, RRAppKeyModel product, int terminalsAvailable)
        {
            _licenseType = licenseType;
            _product = product;
            _terminalsAvailable = terminalsAvailable == 0 ? product.ExtData : terminalsAvailable;
            return this;
        }
        private async void ToolBar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Commits any checkbox still in edit mode so Save and the counts see it.
            grdUserList.PerformAction(UltraGridAction.ExitEditMode);
            string errMsg = null;
            switch (e.Tool.Key)
            {
                case "SAVE":
                    // The controller returns null on success; any other string is shown and the
                    // window stays open.
                    if ((errMsg = await _controller.TrySaveOrGetErrorMessageAsync(_product))!=null)
                        MessageBox.Show(errMsg, Resource1.LBL_StockTake, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        // The restart notice appears only when the enabled set differs from what
                        // was loaded.
                        if (ischangeLicenseHolderList)
                        {
                            // Product ID 30431 gets the LBL_RESTART_STK text, and all others get
                            // LBL_RESTART_Terminal.
                            if (productID == 30431)
                            {
                                MessageBox.Show(Resource1.LBL_RESTART_STK, Resource1.LBL_StockTake, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(Resource1.LBL_RESTART_Terminal, Resource1.LBL_StockTake, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        _form.Close();
                    }
                    break;
              
                case "RENEWUSERS":
                    // Counts the enabled holders in the bound data, not the highlighted rows.
                    int index = ((IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource).Count(x => x.Selected == true);
                    // Highlighted rows minus enabled rows; for example, 2 highlighted and 5
                    // enabled gives -3, which is what the controller receives.
                    int comparison = grdUserList.Selected.Rows.Count - index;
                    bool isSuccess = await _controller.OpenRegisterLicenseAsync(_product, comparison);
                    if (isSuccess)
                    {
                        // The new seat total is read back from this args object after the event is
                        // raised, so a RefreshLicense handler must fill TotalSeats during the
                        // raise.
                        RefreshLicenseEvnetArgs1 renewlicense = new RefreshLicenseEvnetArgs1();
                        _form.RaiseEvent_RefreshLicense(renewlicense);
                        // The refreshed total becomes the new limit for later cell changes.
                        _terminalsAvailable = renewlicense.TotalSeats;
                        int index1 = ((IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource).Count(x => x.Selected == true);
                        // Recounts after the renewal so the counter shows the new limit.
                        this.txtSeats.Text = string.Format("{0}/{1}", index1, _terminalsAvailable);
                    }
                    break;
                case "CLOSE":
                    // Lets the controller tidy up before the window closes without saving.
                    _controller.PrepareClose();
                    _form.Close();
                    break;

            }
        }
        #region ILicensingHolderViewModel
        /// <summary>
        /// Binding point the controller uses to fill the grid.
        /// </summary>
        IEnumerable<LicenseHolderViewModel> ILicensingHolderViewModel.DataSource
        {
            get => (IEnumerable<LicenseHolderViewModel>)grdUserList.DataSource;
            set
            {
                // Null is treated as an empty list, so the counter then reads "0/limit".
                var source = value ?? new LicenseHolderViewModel[] { };
                this.grdUserList.DataSource = source;
                // A fresh snapshot replaces the old one, so change tracking compares against the
                // latest binding.
                this.oStatusList = new Dictionary<string, bool>();
                foreach (var x in source)
                {
                    // Dictionary.Add throws on a duplicate or null Code, so each holder's Code
                    // must be unique and non-null.
                    this.oStatusList.Add(x.Code, x.Selected);
                }
                // For example, 4 rows with 2 selected and a limit of 5 show "2/5".
                txtSeats.Text = string.Format("{0}/{1}",
                    source.Count(s => s.Selected == true),
                    _terminalsAvailable);
            }
        }

        /// <summary>
        /// Lets the controller read or change the license type that drives the captions.
        /// </summary>
        LicenseProductType ILicensingHolderViewModel.LicenseProductType
        {
            get => _licenseType;
            set => _licenseType = value;
        }
        /// <summary>
        /// Filled in _form_Load and read on Save to choose the restart message.
        /// </summary>
        public int productID
        {
            get => ProdID;
            set => ProdID = value;
        }
        /// <summary>
        /// Written in the uncheck handler with the row's RecID before the controller is asked.
        /// </summary>
        public int RegisterID
        {
            get => RegID;
            set => RegID = value;
        }
        #endregion

        /// <summary>
        /// Builds all controls for the given form and wires their events; it must run before the
        /// form loads, since it attaches the Load handler. The tool keys "SAVE" and "CLOSE" created
        /// at the end must match the cases in ToolBar_ToolClick.
        /// </summary>
        public void Initialize(LicensingTerminalListDetailForm form, System.ComponentModel.IContainer container)
        {

            // Stored first because the toolbar docking and layout calls below use it.
            _form = form;
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicensingUserListDetailForm));
            this.grdUserList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblSeats = new Infragistics.Win.Misc.UltraLabel();
            this.txtSeats = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.frmTerminalList_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this._frmTerminalList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            // Created with the container so it is disposed along with the form's other components.
            this.ToolBar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
            this._frmTerminalList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmTerminalList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmTerminalList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).BeginInit();
            // Layout is suspended while properties are set and resumed once, after every control
            // is configured.
            this.frmTerminalList_Fill_Panel.ClientArea.SuspendLayout();
            this.frmTerminalList_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this._form.SuspendLayout();
            // grdUserList
            this.grdUserList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdUserList.DisplayLayout.Appearance = appearance1;
            this.grdUserList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdUserList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdUserList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdUserList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdUserList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdUserList.DisplayLayout.MaxColScrollRegions = 1;
            this.grdUserList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdUserList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdUserList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdUserList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdUserList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdUserList.DisplayLayout.Override.CellAppearance = appearance8;
            // Replaced by RowSelect in the layout handler once data binds.
            this.grdUserList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdUserList.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdUserList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdUserList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdUserList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdUserList.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdUserList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdUserList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grdUserList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdUserList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            // Replaced by the Basic style in the layout handler once data binds.
            this.grdUserList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdUserList.Location = new System.Drawing.Point(6, 32);
            this.grdUserList.Name = "ultraGrid1";
            this.grdUserList.Size = new System.Drawing.Size(528, 221);
            this.grdUserList.TabIndex = 0;
            this.grdUserList.Text = "ultraGrid1";
            // Wired before any data is bound, so the first DataSource assignment runs the column
            // setup.
            grdUserList.InitializeLayout += GrdUserList_InitializeLayout;
            grdUserList.CellChange += ultraGrid1_CellChange;
            // lblUsers
            this.lblSeats.Location = new System.Drawing.Point(6, 6);
            this.lblSeats.Name = "lblUsers";
            this.lblSeats.Size = new System.Drawing.Size(73, 23);
            this.lblSeats.TabIndex = 1;
            // Reads _licenseType as it is at this moment.
            this.lblSeats.Text = _licenseType == LicenseProductType.member ? "Users:" : "Terminals";
            // txtSeats
            this.txtSeats.Location = new System.Drawing.Point(98, 6);
            this.txtSeats.Name = "txtSeats";
            // Read-only: the counter changes only through code.
            this.txtSeats.ReadOnly = true;
            this.txtSeats.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtSeats.Size = new System.Drawing.Size(81, 21);
            this.txtSeats.TabIndex = 2;
            // frmTerminalList_Fill_Panel
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.txtSeats);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.lblSeats);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.grdUserList);
            this.frmTerminalList_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmTerminalList_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmTerminalList_Fill_Panel.Location = new System.Drawing.Point(8, 151);
            this.frmTerminalList_Fill_Panel.Name = "frmTerminalList_Fill_Panel";
            this.frmTerminalList_Fill_Panel.Size = new System.Drawing.Size(540, 259);
            this.frmTerminalList_Fill_Panel.TabIndex = 0;
            // _frmTerminalList_Toolbars_Dock_Area_Left
            this._frmTerminalList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmTerminalList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Left.Name = "_frmTerminalList_Toolbars_Dock_Area_Left";
            this._frmTerminalList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolBar;
            // ToolBar
            this.ToolBar.DesignerFlags = 1;
            // Docks the ribbon to the form's own edges through the four dock areas below.
            this.ToolBar.DockWithinContainer = this._form;
            this.ToolBar.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ToolBar.Office2007UICompatibility = false;
            ribbonTab1.Caption = Resource1.LBL_HOME;
            this.ToolBar.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ToolBar.Ribbon.Visible = true;
            this.ToolBar.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            // All toolbar commands go through a single handler keyed by tool key.
            this.ToolBar.ToolClick += new ToolClickEventHandler(ToolBar_ToolClick);

            // _frmTerminalList_Toolbars_Dock_Area_Right
            this._frmTerminalList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmTerminalList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(548, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Right.Name = "_frmTerminalList_Toolbars_Dock_Area_Right";
            this._frmTerminalList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolBar;
            // _frmTerminalList_Toolbars_Dock_Area_Top
            this._frmTerminalList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmTerminalList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmTerminalList_Toolbars_Dock_Area_Top.Name = "_frmTerminalList_Toolbars_Dock_Area_Top";
            this._frmTerminalList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(556, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolBar;
            // _frmTerminalList_Toolbars_Dock_Area_Bottom
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 410);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Name = "_frmTerminalList_Toolbars_Dock_Area_Bottom";
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(556, 8);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolBar;
            // frmUsersList
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(556, 418);
            this._form.Controls.Add(this.frmTerminalList_Fill_Panel);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Left);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Right);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Bottom);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Top);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Icon = Resource1.TerminalList;
            this._form.Location = new System.Drawing.Point(8, 151);
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "frmUsersList";
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // Temporary title; _form_Load sets the final "Terminals" or "Users".
            this._form.Text = (_licenseType==LicenseProductType.store?"Terminals":"User")+" List";
            // Data loading is deferred to the form's Load event rather than done here.
            this._form.Load += new System.EventHandler(this._form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).EndInit();
            this.frmTerminalList_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmTerminalList_Fill_Panel.ClientArea.PerformLayout();
            this.frmTerminalList_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this._form.ResumeLayout(false);


            // Added after layout resumes. Tabs["HOME"] finds the tab by the key given to
            // ribbonTab1 above.
            RibbonGroup Func = new RibbonGroup("FUNC");
            this.ToolBar.Ribbon.Tabs["HOME"].Groups.Add(Func);
            Func.Caption = "Save";


            ButtonTool toolSave = new ButtonTool("SAVE");
            toolSave.SharedProps.AppearancesLarge.Appearance.Image = Resource1.Save_8_48;
            toolSave.SharedProps.AppearancesSmall.Appearance.Image = Resource1.Save_8_24;
            toolSave.SharedProps.Caption = "Save";
            // A tool must be registered in ToolBar.Tools before a ribbon group can reference it by
            // key.
            ToolBar.Tools.AddRange(new ToolBase[] { toolSave });

            Func.Tools.AddToolRange(new string[] { "SAVE" });
            Func.PreferredToolSize = RibbonToolSize.Large;

            RibbonGroup grpClose = new RibbonGroup("GRPCLOSE");
            this.ToolBar.Ribbon.Tabs["HOME"].Groups.Add(grpClose);
            grpClose.Caption = "";
            ButtonTool toolClose = new ButtonTool("CLOSE");
            toolClose.SharedProps.AppearancesLarge.Appearance.Image = Resource1.exit_10_4811;
            toolClose.SharedProps.Caption = "Close";
            ToolBar.Tools.AddRange(new ToolBase[] { toolClose });

            // Adds CLOSE by the key registered just above.
            grpClose.Tools.AddToolRange(new string[] { "CLOSE" });
            grpClose.PreferredToolSize = RibbonToolSize.Large;
        }

        private void GrdUserList_MouseMove(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// The form being managed; set by Initialize.
        /// </summary>
        private LicensingTerminalListDetailForm _form;
        private LicensingTerminalDetailController _controller;
        private BaseCardViewManagerShared _cardViewManager;
        /// <summary>
        /// Grid bound to LicenseHolderViewModel rows through the DataSource setter.
        /// </summary>
        private UltraGrid grdUserList;
        private Infragistics.Win.Misc.UltraLabel lblSeats;
        /// <summary>
        /// Read-only "enabled/limit" counter.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSeats;
        /// <summary>
        /// Selected state of each holder keyed by Code, taken when DataSource was last set. It
        /// starts empty, so no change is tracked before the first binding.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> oStatusList = new System.Collections.Generic.Dictionary<string, bool>();
        private Infragistics.Win.Misc.UltraPanel frmTerminalList_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolBar;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Top;

        void ILicensingHolderViewModel.SetActiveInactiveInstances(IEnumerable<short> runningInstances)
        {
            var rows = this.grdUserList.Rows;
        }
    }
}
