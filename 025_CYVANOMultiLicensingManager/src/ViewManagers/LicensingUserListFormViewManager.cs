/*
 * Builds a license-holder list window on a form it is given and keeps it in step with a licensing
 * controller. It shows holders in a grid with an Enabled checkbox, a read-only "enabled/available"
 * seat counter, and a ribbon with Save, Add and Close buttons. SetContext has to run before
 * Initialize and before the form loads, because Initialize reads the license type for captions and
 * the Load handler reads the product. On load the controller receives this object as its
 * ILicensingHolderViewModel, through which grid rows and running-instance labels can be set.
 * Checkbox edits are checked by the controller, seats beyond capacity open a registration dialog,
 * and Save warns when the enabled set differs from the snapshot taken at binding.
 */
using MELDADEX.ProdLicense.Rules;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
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
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.WinUI.Shared.Forms;

namespace CYVANO.MultiLicensingManager.ViewManagers
{
    /// <summary>
    /// Serves two roles: it builds and wires the form's controls as its view manager, and it is the
    /// surface the controller reads and writes through ILicensingHolderViewModel.
    /// </summary>
    public sealed class LicensingUserListFormViewManager : IViewManager<LicensingUserListDetailForm>,
        ILicensingHolderViewModel
    {
        /// <summary>
        /// Set to true as soon as an Enabled box is being cleared. While it is true,
        /// SetActiveInactiveInstances leaves every Name cell alone. It is put back to false only
        /// when the controller refuses the deactivation.
        /// </summary>
        private bool _isUpdating = false;

        private  LicenseProductType _licenseType;
        private  RRAppKeyModel _product = null;
        /// <summary>
        /// Seat capacity, shown as the number after the slash in txtSeats. SetContext sets it, and
        /// RENEWUSERS replaces it with the refreshed total.
        /// </summary>
        private int _terminalsAvailable;
        /// <summary>
        /// Backing field for productID, which the Load handler fills from the product.
        /// </summary>
        private int _ProdID;
        /// <summary>
        /// Backing field for RegisterID.
        /// </summary>
        private int RegID;

        /// <summary>
        /// Becomes true once any row's Enabled value differs from its snapshot in oStatusList.
        /// Nothing here sets it back to false, so one change is enough to trigger the restart
        /// notice on Save.
        /// </summary>
        private bool ischangeLicenseHolderList = false;
        /// <summary>
        /// Snapshot of each holder's Selected flag keyed by Code, rebuilt whenever DataSource is
        /// assigned. Dictionary.Add throws if two holders share a Code.
        /// </summary>
        Dictionary<string, bool> oStatusList = new Dictionary<string, bool>();
        /// <summary>
        /// Only stores dependencies. No controls exist until Initialize runs.
        /// </summary>
        public LicensingUserListFormViewManager(
            BaseCardViewManagerShared cardViewManager,
            LicensingUsersDetailController controller
            )
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }
        
        /// <summary>
        /// Assigned in Initialize; the handlers below rely on it being set.
        /// </summary>
        private LicensingUserListDetailForm _form;
        private LicensingUsersDetailController _controller;
        private BaseCardViewManagerShared _cardViewManager;
        private UltraGrid grdUserList;
        private UltraLabel lblSeats;
        private UltraTextEditor txtSeats;
        private UltraPanel frmTerminalList_Fill_Panel;
        private UltraToolbarsManager ToolBar;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Top;
        private bool firstStatus = false;
        /// <summary>
        /// Runs when the grid binds its data. It overrides some Initialize settings: view style
        /// becomes Horizontal instead of OutlookGroupBy, and clicks select the row instead of
        /// editing text. It also attaches the BeforeCellUpdate check.
        /// </summary>
        private void GrdUserList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.DefaultRowHeight = 30;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            this.grdUserList.DisplayLayout.ViewStyleBand = ViewStyleBand.Horizontal;
            this.grdUserList.BeforeCellUpdate += GrdUserList_BeforeCellUpdate;
            
            // Every column starts as activate-only, so only the Selected column can be edited.
            // Columns other than Selected, Name, StoreID, StoreName and Code are hidden, including
            // RecID, which other handlers still read.
            foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.ActivateOnly;

                switch (column.Key)
                {
                    case "Selected":
                        column.Header.Caption = "Enabled";
                        column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                        column.CellActivation = Activation.AllowEdit;
                        column.CellClickAction = CellClickAction.Edit;
                        break;
                    case "Name":
                        column.CellMultiLine = DefaultableBoolean.True;
                        break;
                    case "StoreID":
                        column.Header.Caption = "Store ID";
                        break;
                    case "StoreName":
                        column.Header.Caption = "Store Name";
                        break;
                    case "Code":
                        break;
                    default:
                        column.Hidden = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Guards only the Selected column, and only when a box is being cleared. Checking a box is
        /// never blocked here; capacity is checked in CellChange instead.
        /// </summary>
        private void GrdUserList_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Key != "Selected") return;

            // A boolean converts to 1 for true and 0 for false, so 0 means the holder is being
            // disabled.
            int newValue = Convert.ToInt16(e.NewValue);
            if (newValue == 0)
            {
                _isUpdating = true; // set flag 

                // Reads the hidden RecID column to get the holder id the controller expects.
                short id = Convert.ToInt16(e.Cell.Row.Cells["RecID"].Value);

                // A null or empty result means the deactivation went through. Otherwise the
                // message is shown and the edit is cancelled, so the box stays checked.
                string errorMessage = this._controller.TryDeactivatingOrGetErrorMessage(id);
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    System.Windows.Forms.MessageBox.Show(errorMessage, "Warning");
                    e.Cancel = true;
                    _isUpdating = false;
                }
            }
        }
        //Check validate if users 
        private async void ultraGrid1_CellChange(object sender, CellEventArgs e)
        {
            // Commits the pending checkbox edit so the bound objects' Selected values include this
            // click before they are counted.
            this.grdUserList.PerformAction(UltraGridAction.ExitEditMode);

            int enabledSeats = 0;
            var row = e.Cell.Row;
            // Assumes the grid source is the LicenseHolderViewModel sequence that the DataSource
            // setter assigns.
            var s = (IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource;
            enabledSeats = s.Count(x => x.Selected == true);

      
            // we cant use cell update so need to evaluate before we continue
            if (enabledSeats > _terminalsAvailable)
            {
                //Controller to update Seats
                var confirm = await this._controller.OpenRegisterLicenseAsync(_product, 1);
                // Example: capacity 3, three enabled, and the user checks a fourth, so the count
                // is 4 > 3 and the dialog asks for 1 seat. Confirming saves at once; declining
                // takes the else branch.
                if (confirm)
                {
                    await this._controller.TrySaveOrGetErrorMessageAsync();
                }
                else
                {
                    // Resets the first cell of the active row and lowers the count by one, so with
                    // the example above the counter reads 3/3.
                    this.grdUserList.ActiveRow.Cells[0].Value = 0;
                    enabledSeats--;
                }
            }
            // The capacity shown here is unchanged even after a confirmed registration.
            this.txtSeats.Text = enabledSeats + "/" + _terminalsAvailable;
            // Compares the row's current Selected value with its snapshot by Code. Once the flag
            // is true, the inner check skips further comparisons. Example: unchecking a row that
            // was enabled sets the flag, and checking it again does not clear it.
            if (oStatusList.ContainsKey(Convert.ToString(e.Cell.Row.Cells["Code"].Value)))
                if (!ischangeLicenseHolderList)
                    ischangeLicenseHolderList = (Convert.ToBoolean(e.Cell.Row.Cells["Selected"].Value) != oStatusList[Convert.ToString(e.Cell.Row.Cells["Code"].Value)]);
        }

        /// <summary>
        /// Needs SetContext to have run first, because _product starts as null. It records the
        /// product id, then hands this object and the context to the controller. The title set last
        /// replaces the "Store List"/"User List" caption that Initialize wrote.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            this.productID = this._product.ID;
            await this._controller.InitializeAsync(this, _licenseType, _product.ID);
            this._form.Text = "PDA Terminal";
        }

        /// <summary>
        /// Fluent setter that returns this so it can be chained before Initialize. A
        /// terminalsAvailable of 0 falls back to product.ExtData. Example: passing 0 with ExtData 5
        /// gives a capacity of 5.
        /// </summary>
        public LicensingUserListFormViewManager SetContext(LicenseProductType licenseType, RRAppKeyModel product, int terminalsAvailable)
        {
            this._licenseType = licenseType;
            this._product = product;
            // this is for the old mixx
            this._terminalsAvailable = terminalsAvailable == 0 ? product.ExtData : terminalsAvailable;
            return this;
        }
        
        private async void ToolBar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Commits any checkbox still in edit mode before saving or counting, so the last click
            // is included.
            this.grdUserList.PerformAction(UltraGridAction.ExitEditMode);
        
            switch (e.Tool.Key)
            {
                case "SAVE":
                    {
                        // A null message means the save succeeded. Any other message is shown as
                        // an error and the form stays open.
                        string message = await this._controller.TrySaveOrGetErrorMessageAsync();
                        if (message != null)
                        {
                            System.Windows.Forms.MessageBox.Show(message,
                                Resource1.LBL_StockTake, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            break;
                        }

                        // The restart notice appears only if the enabled set changed since
                        // binding. Either way the form then closes.
                        if (ischangeLicenseHolderList)
                        {
                            // display warning to user wind changes need restart of service
                            MessageBox.Show("Restart Server and Client service to enable data synchronization", Resource1.LBL_StockTake, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        this._form.Close();
                        break;
                    }

                case "RENEWUSERS":
                    {
                        // The number of seats requested is the number of highlighted grid rows
                        // minus the number of enabled rows. Example: six rows highlighted and four
                        // enabled gives a request for 2. If the dialog returns false, nothing
                        // changes.
                        int enabledSeats = ((IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource).Count(x => x.Selected == true);
                        int requestedSeats = this.grdUserList.Selected.Rows.Count - enabledSeats;
                        if (!await this._controller.OpenRegisterLicenseAsync(_product, requestedSeats))
                            break;

                        // After the form raises the refresh event, the value left in
                        // refreshArgs.TotalSeats becomes the new capacity, and the counter is
                        // recomputed from the grid.
                        RefreshLicenseEvnetArgs refreshArgs = new RefreshLicenseEvnetArgs();
                        this._form.RaiseEvent_RefreshLicense(refreshArgs);
                        this._terminalsAvailable = refreshArgs.TotalSeats;

                        int seatsInUse = ((IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource).Count(x => x.Selected == true);
                        this.txtSeats.Text = string.Format("{0}/{1}", seatsInUse, _terminalsAvailable);
                        break;
                    }

                case "CLOSE":
                    {
                        // The controller is told before the form closes; SAVE closes without this
                        // call.
                        _controller.PrepareClose();
                        this._form.Close();
                        break;
                    }
                        
            }
        }

        #region ILicensingHolderViewModel
        /// <summary>
        /// The getter casts the grid source back. The setter replaces null with an empty array so
        /// binding and counting still work, rebuilds the snapshot, and updates the counter.
        /// Example: four holders, two selected, capacity 5 gives "2/5". It must run after
        /// Initialize, which creates the grid.
        /// </summary>
        IEnumerable<LicenseHolderViewModel> ILicensingHolderViewModel.DataSource
        {
            get
            {
                return (IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource;
            }
            set
            {
                var dataSource = value ?? Array.Empty<LicenseHolderViewModel>();
                this.grdUserList.DataSource = dataSource;
                // A fresh snapshot for each assignment, so change tracking compares against the
                // latest data. The change flag itself is not reset here.
                oStatusList = new Dictionary<string, bool>();
                foreach (LicenseHolderViewModel sr in dataSource)
                    oStatusList.Add(sr.Code, sr.Selected);
                ;
                this.txtSeats.Text = dataSource.Count(s => s.Selected == true).ToString() + "/" + _terminalsAvailable.ToString();

            }
        }

        /// <summary>
        /// Setting this after Initialize does not update the captions and title that were already
        /// built from it.
        /// </summary>
        LicenseProductType ILicensingHolderViewModel.LicenseProductType
        {
            get
            {
                return this._licenseType;
            }
            set
            {
                this._licenseType = value;
            }
        }



        /// <summary>
        /// Filled by the Load handler from the product id. RegisterID is only stored here.
        /// </summary>
        public int productID { get { return this._ProdID; } set { this._ProdID = value; } }
        public int RegisterID { get { return this.RegID; } set { this.RegID = value; } }

        /// <summary>
        /// Builds every control onto the given form and wires all handlers, so it should run once
        /// per form, after SetContext. The container owns the toolbar manager. Setup sits between
        /// BeginInit/SuspendLayout and EndInit/ResumeLayout so properties are applied as one batch.
        /// The ribbon tools are added after that.
        /// </summary>
        public void Initialize(LicensingUserListDetailForm form , System.ComponentModel.IContainer container)
        {
            this._form = form;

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
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            // Its key "HOME" is what the ribbon-group code at the end looks up through
            // Tabs["HOME"].
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");

            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicensingUserListDetailForm));
            this.grdUserList = new UltraGrid();
            this.lblSeats = new Infragistics.Win.Misc.UltraLabel();
            this.txtSeats = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.frmTerminalList_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this._frmTerminalList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ToolBar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
            this._frmTerminalList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmTerminalList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmTerminalList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).BeginInit();
            this.frmTerminalList_Fill_Panel.ClientArea.SuspendLayout();
            this.frmTerminalList_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this._form.SuspendLayout();

            // 
            // ultraGrid1
            // 
            this.grdUserList.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;

            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdUserList.DisplayLayout.Appearance = appearance1;
            this.grdUserList.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.grdUserList.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdUserList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdUserList.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.Horizontal;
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
            this.grdUserList.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.grdUserList.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = TextTrimming.EllipsisCharacter;
            this.grdUserList.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdUserList.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            this.grdUserList.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = GradientAlignment.Element;
            appearance9.BackGradientStyle = GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdUserList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdUserList.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            this.grdUserList.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdUserList.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdUserList.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdUserList.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.grdUserList.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.grdUserList.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.grdUserList.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            // The InitializeLayout handler runs later, at binding, and overrides some of the
            // settings above.
            this.grdUserList.InitializeLayout += this.GrdUserList_InitializeLayout;
      
            this.grdUserList.Location = new System.Drawing.Point(6, 32);
            this.grdUserList.Name = "ultraGrid1";
            this.grdUserList.Size = new System.Drawing.Size(528, 221);
            this.grdUserList.TabIndex = 0;
            this.grdUserList.Text = "ultraGrid1";
            // CellChange carries the seat-capacity check and the change tracking.
            this.grdUserList.CellChange += this.ultraGrid1_CellChange;

            // 
            // lblUsers
            // 
            this.lblSeats.Location = new System.Drawing.Point(6, 6);
            this.lblSeats.Name = "lblUsers";
            this.lblSeats.Size = new System.Drawing.Size(73, 23);
            this.lblSeats.TabIndex = 1;
            // The app license type shows "Users:"; every other type shows "Stores".
            this.lblSeats.Text = (this._licenseType == LicenseProductType.app) ? "Users:" : "Stores";
            // 
            // txtSeats
            // 
            this.txtSeats.Location = new System.Drawing.Point(98, 6);
            this.txtSeats.Name = "txtSeats";
            // Read-only because only code writes the enabled/available count.
            this.txtSeats.ReadOnly = true;
            this.txtSeats.RightToLeft = RightToLeft.Yes;
            this.txtSeats.Size = new System.Drawing.Size(81, 21);
            this.txtSeats.TabIndex = 2;
            // 
            // frmTerminalList_Fill_Panel
            // 
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.txtSeats);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.lblSeats);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.grdUserList);
            this.frmTerminalList_Fill_Panel.Cursor = Cursors.Default;
            this.frmTerminalList_Fill_Panel.Dock = DockStyle.Fill;
            this.frmTerminalList_Fill_Panel.Location = new System.Drawing.Point(8, 151);
            this.frmTerminalList_Fill_Panel.Name = "frmTerminalList_Fill_Panel";
            this.frmTerminalList_Fill_Panel.Size = new System.Drawing.Size(540, 259);
            this.frmTerminalList_Fill_Panel.TabIndex = 0;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Left
            this._frmTerminalList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            // All four dock areas use the same background and are bound to ToolBar, so the ribbon
            // can dock on any edge of the form.
            this._frmTerminalList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._frmTerminalList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Left.Name = "_frmTerminalList_Toolbars_Dock_Area_Left";
            this._frmTerminalList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolBar;
            // 
            // ToolBar
            // 
            this.ToolBar.DesignerFlags = 1;
            // Docks the ribbon inside the form passed to Initialize.
            this.ToolBar.DockWithinContainer = this._form;
            this.ToolBar.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ToolBar.Office2007UICompatibility = false;
            ribbonTab1.Caption = "Home";
            this.ToolBar.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] {
            ribbonTab1});
            this.ToolBar.Ribbon.Visible = true;
            this.ToolBar.Style = ToolbarStyle.Office2013;
            // ToolClick dispatches on the tool keys "SAVE", "RENEWUSERS" and "CLOSE", which must
            // match the ButtonTool keys created below.
            this.ToolBar.ToolClick += this.ToolBar_ToolClick;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Right
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._frmTerminalList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(548, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Right.Name = "_frmTerminalList_Toolbars_Dock_Area_Right";
            this._frmTerminalList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolBar;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Top
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._frmTerminalList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmTerminalList_Toolbars_Dock_Area_Top.Name = "_frmTerminalList_Toolbars_Dock_Area_Top";
            this._frmTerminalList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(556, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolBar;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Bottom
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 410);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Name = "_frmTerminalList_Toolbars_Dock_Area_Bottom";
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(556, 8);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolBar;
            // 
            // frmUsersList
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(556, 418);
            this._form.Controls.Add(this.frmTerminalList_Fill_Panel);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Left);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Right);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Bottom);
            this._form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Top);
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.Icon = Resource1.TerminalList;
            this._form.Location = new System.Drawing.Point(8, 151);
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "frmUsersList";
            this._form.StartPosition = FormStartPosition.CenterScreen;
            // A temporary title; the Load handler replaces it after controller initialization.
            this._form.Text = ((this._licenseType == LicenseProductType.store)? "Store" : "User") + " List";
            // Load triggers controller initialization, which needs SetContext to have run.
            this._form.Load += this._form_Load;

            ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).EndInit();
            this.frmTerminalList_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmTerminalList_Fill_Panel.ClientArea.PerformLayout();
            this.frmTerminalList_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            // Layout resumes here, before the ribbon groups and tools are added.
            this._form.ResumeLayout(false);

            #region Ribbon Styling
            //
            // Put you main items in this RibboGroup
            //
            RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("FUNC");
            // Looks up the tab created earlier by its key; the lookup depends on the key matching.
            ToolBar.Ribbon.Tabs["HOME"].Groups.Add(ribbonGroup2);
            ribbonGroup2.Caption = "Save";

            // The key "SAVE" routes clicks to the save branch in ToolClick.
            var SaveTool = new ButtonTool("SAVE");
            SaveTool.SharedProps.AppearancesLarge.Appearance.Image = Resource1.Save_8_48;
            SaveTool.SharedProps.AppearancesSmall.Appearance.Image = Resource1.Save_8_24;
            SaveTool.SharedProps.Caption = "Save";

            ToolBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { SaveTool });
            ribbonGroup2.Tools.AddToolRange(new string[] {
                            "SAVE"});
            ribbonGroup2.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            //
            // New Record Tool.
            //

            RibbonGroup grpRenew = new Infragistics.Win.UltraWinToolbars.RibbonGroup("GRPRENEW");
            ToolBar.Ribbon.Tabs["HOME"].Groups.Add(grpRenew);
            grpRenew.Caption = "";
            // The key "RENEWUSERS" routes to the seat-request branch. Its caption follows the
            // license type, for example "Add Store".
            var renewUsersTool = new ButtonTool("RENEWUSERS");
            renewUsersTool.SharedProps.AppearancesLarge.Appearance.Image = Resource1.register_license_2_48a;
            renewUsersTool.SharedProps.AppearancesSmall.Appearance.Image = Resource1.register_license_2__24a;
            renewUsersTool.SharedProps.Caption = "Add " + ((this._licenseType == LicenseProductType.store)? "Store" : "User");

            ToolBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { renewUsersTool });

            grpRenew.Tools.AddToolRange(new string[] {
                            "RENEWUSERS"});
            grpRenew.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;

            //
            // close group
            //
            RibbonGroup grpClose = new Infragistics.Win.UltraWinToolbars.RibbonGroup("GRPCLOSE");
            ToolBar.Ribbon.Tabs["HOME"].Groups.Add(grpClose);
            grpClose.Caption = "";

            // The key "CLOSE" routes to PrepareClose and then closes the form. Only a large image
            // is set for this tool.
            var closeTool = new ButtonTool("CLOSE");
            closeTool.SharedProps.AppearancesLarge.Appearance.Image = Resource1.exit_10_4811;
            closeTool.SharedProps.Caption = "Close";
            ToolBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { closeTool });
            grpClose.Tools.AddToolRange(new string[] {
                            "CLOSE"} );
            grpClose.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            #endregion
        }


        /// <summary>
        /// Rewrites each row's Name as a base name plus a status line: "(Running)" if its RecID is
        /// in runningInstances, otherwise "(Turned off)" if it is enabled. Rows that match neither
        /// case are not written to.
        /// </summary>
        void ILicensingHolderViewModel.SetActiveInactiveInstances(IEnumerable<short> runningInstances)
        {
            if (this.grdUserList.Rows == null)
            {
                return;
            }
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.grdUserList.Rows)
            {
                // While a deactivation is pending, every row is skipped.
                if (!_isUpdating)
                {
                    string name = Convert.ToString(row.Cells["Name"].Value);
                    // Strips everything after the first CRLF so a new status replaces the old one
                    // instead of stacking. InitializeLayout makes Name multi-line so the second
                    // line shows.
                    if (name.Contains("\r\n"))
                    {
                        name = name.Substring(0, name.IndexOf("\r\n"));
                    }
                    // RecID is converted to short to match the element type of runningInstances.
                    if (runningInstances.Contains(Convert.ToInt16(row.Cells["RecID"].Value)))
                    {
                        row.Cells["Name"].Value = $"{name}\r\n\t\t(Running)";
                    }
                    else if (Convert.ToInt16(row.Cells["Selected"].Value) == 1)
                    {
                        row.Cells["Name"].Value = $"{name}\r\n\t\t(Turned off)";
                    }
                }
            }
        }
        #endregion
    }
}
