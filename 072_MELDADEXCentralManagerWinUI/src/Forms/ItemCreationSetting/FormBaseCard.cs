/*
 * Provides a base card form for editing one record, with a ribbon of save, refresh, navigation and
 * close tools; subclasses supply the record logic by overriding the virtual hooks. OpenRecord
 * first runs InitForm to set tool captions and visibility, then InitRecord to store the action and
 * load data. Tool clicks go through ultraTB_ToolClick to ToolbarClicked. That method, the Closing
 * handler and CheckChanges all use Validate, HasChanges and SaveRecordBase. SaveRecordBase commits
 * pending editor input, calls SaveRecord and then tells the owning form to resync. The last
 * control that passed validation is kept in cachedActiveControl.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Entities.ExtendedProperties;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;
using UiHelper = MELDADEX.Entities.ExtendedProperties.UIHelper;
using FrmBase = MELDADEX.APP.Forms.frmBase;
using Dialog = MELDADEX.APP.Forms.Dialog;
using ValidationException = MELDADEX.APP.Core.ValidationException;
using CancellException = MELDADEX.APP.Core.CancelException;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Card form base class
    /// </summary>
    public class FormBaseCard : FrmBase, MELDADEX.APP.Forms.IChildForm
    {
        #region Declarations
        /// <summary>
        /// Navigator is a settable property that nothing in this class reads or writes.
        /// </summary>
        public IParentNavigator Navigator { get; set; }
        #endregion

        public FormBaseCard()
        {
            InitializeComponent();
            // Handlers are attached on Shown, not in the constructor, so controls that a subclass
            // adds during its own construction are included in the walk.
            this.Shown += new EventHandler(FrmBaseCard_Shown);
        }

        /// <summary>
        /// Walks every top-level control so that each leaf control in the tree gets the Validated
        /// hook.
        /// </summary>
        private void FrmBaseCard_Shown(object sender, EventArgs e)
        {
            foreach (Control c in this.Controls)
            {
                LoadControls(c);
            }
        }

        /// <summary>
        /// Only leaf controls, those with no child controls, are subscribed. A container such as a
        /// panel or grid gets no handler itself, only its innermost children do.
        /// </summary>
        private void LoadControls(Control ctlParent)
        {
            if (ctlParent.Controls != null && ctlParent.Controls.Count > 0)
            {
                foreach (Control c in ctlParent.Controls)
                {
                    LoadControls(c);
                }
            }
            else
            {
                ctlParent.Validated += LeaveControl;
            }
        }

        /// <summary>
        /// Records which control was last validated. For a grid, a bare control reference is not
        /// enough, so the active row and column are captured as well.
        /// </summary>
        private void LeaveControl(object sender, EventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGrid grid = sender as Infragistics.Win.UltraWinGrid.UltraGrid;
            // Editors hosted inside an UltraGrid are children of the grid, so the parent is
            // checked to map them back to the grid.
            if (grid == null)
                grid = ((Control)sender).Parent as Infragistics.Win.UltraWinGrid.UltraGrid;

            if (grid != null)
            {
                // Both values become null when the grid has no active row or cell. For example, a
                // grid with row 3 and cell "Qty" active is cached as (grid, 3, "Qty").
                int? rowIndex = grid.ActiveRow != null ? grid.ActiveRow.Index : (int?)null;
                string columnKey = grid.ActiveCell != null && grid.ActiveCell.Column != null ? grid.ActiveCell.Column.Key : null;
                cachedActiveControl = Tuple.Create<object, int?, string>(grid, rowIndex, columnKey);
                return;
            }

            // Any non-grid control is cached as the sender itself, so consumers must test whether
            // the cached value is a Tuple or a control.
            cachedActiveControl = sender;
        }

        #region Form Stuff
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tool keys created here ("SAVE1", "SAVE2", "SAVE3", "REFRESH", "CLOSE", "FIRST" and
        /// so on) are the keys that InitForm, HideMenu and ToolbarClicked look up. Renaming one
        /// breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab4 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup12 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("SAVE");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("REFRESH");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup13 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEW");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EDIT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELETE");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("COPY");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup14 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("NAV");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FIRST");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PREV");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEXT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LAST");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup15 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EXIT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FIRST");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PREV");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEXT");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LAST");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("REFRESH");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEW");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EDIT");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELETE");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("COPY");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaseCard));
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this._frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.errPRV = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errPRV)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Enabled = false;
            this.cmdCancel.Location = new System.Drawing.Point(12, 40);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Visible = false;
            // 
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            this._frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 112);
            this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraTB;
            // 
            // ultraTB
            // 
            this.ultraTB.DesignerFlags = 1;
            this.ultraTB.DockWithinContainer = this;
            this.ultraTB.DockWithinContainerBaseType = typeof(FrmBase);
            this.ultraTB.Office2007UICompatibility = false;
            this.ultraTB.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15});
            buttonTool16.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            this.ultraTB.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool16,
            buttonTool17,
            buttonTool18});
            appearance4.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance4;
            appearance7.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance7;
            ribbonTab4.Caption = AppResource.LBL_HOME;
            ribbonGroup12.Caption = "Save";
            buttonTool25.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool26.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool27.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool28.InstanceProps.IsFirstInGroup = true;
            buttonTool28.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup12.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28});
            ribbonGroup13.Caption = AppResource.LBL_DATA_OPT;
            buttonTool29.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool30.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool31.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool32.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup13.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32});
            ribbonGroup13.Visible = false;
            ribbonGroup14.Caption = "Navigate";
            buttonTool33.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool33.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            buttonTool34.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool35.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool36.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup14.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36});
            ribbonGroup15.Caption = "";
            buttonTool37.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup15.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool37});
            ribbonTab4.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup12,
            ribbonGroup13,
            ribbonGroup14,
            ribbonGroup15});
            appearance1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ribbonTab4.GroupSettings.CaptionAppearance = appearance1;
            this.ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab4});
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ShowFullMenusDelay = 500;
            this.ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            appearance2.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.exit_10_48;
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance2;
            appearance3.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.exit_10_24;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool6.SharedPropsInternal.Caption = "Close";
            buttonTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance8.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Close_8_48;
            buttonTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance8;
            appearance9.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Close_8_24;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool7.SharedPropsInternal.Caption = "Save And Close";
            appearance10.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___New_2_48;
            buttonTool8.SharedPropsInternal.AppearancesLarge.Appearance = appearance10;
            appearance11.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___New_2_24;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool8.SharedPropsInternal.Caption = "Save And New";
            appearance12.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Edit_5_48;
            buttonTool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
            appearance13.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Edit_5_24;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool9.SharedPropsInternal.Caption = "Save And Edit";
            appearance14.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.FIRST_2_24;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool10.SharedPropsInternal.Caption = "First";
            appearance15.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.PREVIOUS_5_24;
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool11.SharedPropsInternal.Caption = "Prev";
            appearance16.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.NEXT_2_24;
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool12.SharedPropsInternal.Caption = "Next";
            appearance17.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.LAST_3_24;
            buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool13.SharedPropsInternal.Caption = "Last";
            appearance18.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Refresh_4_48;
            buttonTool14.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            appearance19.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Refresh_4_24;
            buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool14.SharedPropsInternal.Caption = "Refresh";
            appearance20.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_48;
            buttonTool19.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            appearance21.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_24;
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool19.SharedPropsInternal.Caption = "New";
            buttonTool19.SharedPropsInternal.Visible = false;
            appearance22.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Edit_record_6_48;
            buttonTool20.SharedPropsInternal.AppearancesLarge.Appearance = appearance22;
            appearance23.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Edit_record_6_24;
            buttonTool20.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            buttonTool20.SharedPropsInternal.Caption = "Edit";
            buttonTool20.SharedPropsInternal.Visible = false;
            appearance24.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_48;
            buttonTool21.SharedPropsInternal.AppearancesLarge.Appearance = appearance24;
            appearance25.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_24;
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            buttonTool21.SharedPropsInternal.Caption = "Delete";
            buttonTool21.SharedPropsInternal.Visible = false;
            appearance26.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.copy_record_4_24;
            buttonTool22.SharedPropsInternal.AppearancesLarge.Appearance = appearance26;
            appearance27.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.copy_record_2_24;
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonTool22.SharedPropsInternal.Caption = "Copy";
            buttonTool22.SharedPropsInternal.Visible = false;
            this.ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22});
            this.ultraTB.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(488, 151);
            this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 112);
            this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 263);
            this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(496, 8);
            this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(496, 151);
            this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraTB;
            // 
            // errPRV
            // 
            this.errPRV.ContainerControl = this;
            // 
            // FormBaseCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(496, 271);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBaseCard";
            this.Text = "Card";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBaseCard_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errPRV)).EndInit();
            this.ResumeLayout(false);

        }

        private UltraButton cmdCancel;
        /// <summary>
        /// Protected so that subclasses can add or adjust their own ribbon tools. _toolBar exposes
        /// the same instance.
        /// </summary>
        protected UltraToolbarsManager ultraTB;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private ErrorProvider errPRV;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Runs for every close, whether it comes from the Close tool, Escape or a DialogResult set
        /// by a tool. Setting e.Cancel keeps the form open.
        /// </summary>
        private void frmBaseCard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            try
            {
                // The flag is reset on every close attempt, so a "save and new" state never
                // outlives the form.
                GlobalRMS.blnFormStatusNew = false;
                if (ReadOnly) return;
                // Invalid input blocks closing even if the user would discard changes, because
                // validation runs before the save prompt.
                if (!Validate())
                {
                    e.Cancel = true; return;
                }

                // Without save access, or when HasChanges is false (the base default), the form
                // closes without asking.
                if (!_hasSaveAccess) return;

                if (!HasChanges) return;

                System.Windows.Forms.DialogResult result = MessageBox.Show(AppResource.MSG_ASK_SAVE, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                // Cancel keeps the form open, No closes it and discards the changes, and Yes
                // closes it only if the save succeeds.
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (result == DialogResult.Yes)
                {
                    if (!SaveRecordBase(0)) e.Cancel = true;
                }

                // Reached on Yes, No and Cancel alike. On a successful close the cached control is
                // therefore cleared, and it is also cleared when the form stays open.
                cachedActiveControl = null;

            }
            catch (CancellException)
            {
                // A CancelException raised during validation or saving keeps the form open and
                // shows no message.
                e.Cancel = true;
            }
            catch (ValidationException ex)
            {
                e.Cancel = true;
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure also keeps the form open, so an unexpected error never
                // silently discards data.
                e.Cancel = true;
                Dialog.HandleError(this, ex);
            }

        }

        /// <summary>
        /// This is the single entry point for ribbon clicks. A CancelException is swallowed without
        /// a message, a ValidationException shows its text, and any other exception goes to the
        /// error dialog.
        /// </summary>
        private void ultraTB_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            try
            {
                ToolbarClicked(e);
            }
            catch (CancellException)
            { }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Returns false if InitForm or InitRecord declines, or if anything throws; the error is
        /// shown before returning.
        /// </summary>
        public bool OpenRecord(CardFormAction action, object obj)
        {
            bool blnOk = false;
            try
            {
                // Passing true puts the form into read-only layout, which hides the save tools.
                if (InitForm(action == CardFormAction.Read))
                {
                    blnOk = InitRecord(action, obj);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            return blnOk;
        }

        /// <summary>
        /// Opens the record in Edit mode. The int overload is chosen because an int argument is an
        /// exact match.
        /// </summary>
        public bool OpenDrillDownRecord(int ID)
        {
            if (OpenRecord(CardFormAction.Edit, ID))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the object overload, this one also builds the extended-properties helper from the
        /// session connection string and the current extendedObject, after the record step and
        /// regardless of its result.
        /// </summary>
        public bool OpenRecord(CardFormAction action, int ID)
        {
            bool blnOk = false;
            try
            {
                if (InitForm(action == CardFormAction.Read))
                {
                    blnOk = InitRecord(action, ID);
                }
                extPropertiesHelper = new UiHelper(GlobalRMS.DbRms.Session.ConnectionString, extendedObject, this, ID);
                extPropertiesHelper.LoadExtendedPropertiesTab();

            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            return blnOk;
        }

        /// <summary>
        /// Perform formatting on extended properties.
        /// 
        /// </summary>
        protected void PerformFormattingOnExtendedProperties()
        {
            // Does nothing unless both the extended object and its helper exist, so forms opened
            // through the object overload skip formatting.
            if (extendedObject == null || extPropertiesHelper == null) return;
            extPropertiesHelper.PerformFormattingOnExtendedProperties();
        }

        /// <summary>
        /// The key of the clicked tool selects the action. Keys that match no case are ignored, and
        /// subclasses can override this method to handle their own tools.
        /// </summary>
        protected virtual void ToolbarClicked(Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // The flag is reset on each click; only "SAVE2" sets it back to true before saving.
            GlobalRMS.blnFormStatusNew = false;
            switch (e.Tool.Key)
            {
                //Save
                case "SAVE1":
                    // "Save and close": setting DialogResult to OK closes a modally shown form,
                    // and closing runs frmBaseCard_Closing again.
                    if (Validate())
                        if (SaveRecordBase(0))
                        {
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                    break;
                case "SAVE2":
                    GlobalRMS.blnFormStatusNew = true;
                    // "Save and new": after a successful save the form reinitialises as a blank
                    // Add record with ID 0. If that fails, Abort closes the form.
                    if (Validate())
                        if (SaveRecordBase(0))
                            if (!InitRecord(CardFormAction.Add, 0))
                                DialogResult = System.Windows.Forms.DialogResult.Abort;
                    break;
                case "SAVE3":
                    // "Save and edit": after saving, the same record is reloaded in Edit mode
                    // using RecordID.
                    if (Validate())
                        if (SaveRecordBase(0))
                            if (!InitRecord(CardFormAction.Edit, RecordID))
                                DialogResult = System.Windows.Forms.DialogResult.Abort;
                    break;

                case "REFRESH":
                    // Asks for confirmation with No as the default button, then reloads the
                    // record, discarding unsaved edits.
                    if (System.Windows.Forms.MessageBox.Show(GlobalRMS.DbRms.Session.TextRms["MSG_ASK_SURE"],
                        CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // The reload keeps the current mode: a new record restarts blank, and an
                        // existing one is fetched again by RecordID.
                        if (_action == CardFormAction.Add)
                        {
                            if (!InitRecord(CardFormAction.Add, 0))
                                DialogResult = System.Windows.Forms.DialogResult.Abort;
                        }
                        else
                        {
                            if (!InitRecord(CardFormAction.Edit, RecordID))
                                DialogResult = System.Windows.Forms.DialogResult.Abort;
                        }
                    }
                    break;
                case "CLOSE":
                    // With _noCommit set, the form closes only after the input passes validation;
                    // otherwise it closes directly. Either way the Closing handler still runs.
                    if (_noCommit)
                    {
                        if (Validate())
                            DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                    else
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;
                case "Filter":
                    SetFilter();
                    break;
                case "RemoveFilter":
                    DelFilter();
                    break;
                // Navigation is passed to the Navigate hook as a code: 1 for first, 2 for
                // previous, 3 for next and 4 for last.
                case "FIRST":
                    Navigate(1);
                    break;
                case "PREV":
                    Navigate(2);
                    break;
                case "NEXT":
                    Navigate(3);
                    break;
                case "LAST":
                    Navigate(4);
                    break;
                // "Add" and "Remove" delegate to the row hooks AddNewRow and RemoveSelRow, which
                // do nothing and return false unless overridden.
                case "Add":
                    AddRow();
                    break;
                case "Remove":
                    RemoveRow();
                    break;
            }
        }

        /// <summary>
        /// Returns exactly what RemoveSelRow returns.
        /// </summary>
        protected bool RemoveRow()
        {
            if (!RemoveSelRow()) return false;
            return true;
        }

        /// <summary>
        /// Returns exactly what AddNewRow returns.
        /// </summary>
        protected bool AddRow()
        {
            if (!AddNewRow()) return false;
            return true;
        }

        #endregion

        #region Control Events

        #region Public
        /// <summary>
        /// Record Owner Form
        /// </summary>
        public MELDADEX.APP.Forms.IParentForm RecordOwner
        {
            // The owner is notified through SynchRecord after each successful save, so the parent
            // form can refresh its view.
            get { return _lowner; }
            set { _lowner = value; }
        }

        /// <summary>
        /// Data Stamp
        /// </summary>
        public DateTime LastStamp
        {
            get { return _lastStamp; }
            set { _lastStamp = value; }
        }

        /// <summary>
        /// Initialize Stamp
        /// </summary>
        public void InitStamp()
        {
            // Uses local time, which matches the _lastStamp field it sets.
            _lastStamp = DateTime.Now;
        }

        /// <summary>
        /// Record ID
        /// </summary>
        public virtual int RecordID
        {
            // The base form returns 0. Subclasses must override it for "SAVE3", "REFRESH" and
            // CheckChanges to reload the right record.
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Defaults to RecordID. It is the ID sent to the owner's SynchRecord and stored on the
        /// extended properties.
        /// </summary>
        public virtual int ParentRecordID
        {
            get
            {
                return RecordID;
            }
        }

        /// <summary>
        /// Has Changes flags
        /// </summary>
        protected virtual bool HasChanges
        {
            // The base returns false, so closing never prompts to save unless a subclass reports
            // its changes here.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Readonly Mode Flags
        /// </summary>
        /// <remarks>This flag is used to determine if the form is readonly</remarks>
        public bool ReadOnly
        {
            get
            {
                // Derived from the stored action, so it is only meaningful after InitRecord has
                // run.
                return (_action == CardFormAction.Read);
            }
        }

        /// <summary>
        /// Form Action
        /// </summary>
        public CardFormAction Action
        {
            get
            {
                return _action;
            }
        }

        /// <summary>
        /// The argument is assigned directly to Visible, so passing true shows the "SAVE2" and
        /// "SAVE3" tools and false hides them.
        /// </summary>
        public void HideMenu(bool blnh)
        {
            this.ultraTB.Tools["SAVE2"].SharedProps.Visible = blnh;
            this.ultraTB.Tools["SAVE3"].SharedProps.Visible = blnh;

        }

        #endregion

        #region Protected
        protected UltraToolbarsManager _toolBar
        {
            get
            {
                return this.ultraTB;
            }
        }

        protected ErrorProvider _errPRV
        {
            get
            {
                return this.errPRV;
            }
        }

        #endregion

        #endregion

        #region Virtual Methods

        protected virtual void Navigate(int action)
        {
        }

        /// <summary>
        /// Returning false stops OpenRecord before InitRecord is called. Overrides should call the
        /// base to keep the tool captions and visibility.
        /// </summary>
        protected virtual bool InitForm(bool readOnly)
        {

            this.ultraTB.Tools["SAVE1"].SharedProps.Caption = AppResource.TOOL_BTN_SAVE1;
            this.ultraTB.Tools["SAVE2"].SharedProps.Caption = AppResource.TOOL_BTN_SAVE2;
            this.ultraTB.Tools["SAVE3"].SharedProps.Caption = AppResource.TOOL_BTN_SAVE3;
            this.ultraTB.Tools["REFRESH"].SharedProps.Caption = AppResource.LBL_REFRESH;
            this.ultraTB.Ribbon.Tabs["HOME"].Groups["SAVE"].Caption = AppResource.TOOL_RIBBON_SAVE;
            this.ultraTB.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Caption = AppResource.LBL_DATA_OPT;
            this.ultraTB.Tools["FIRST"].SharedProps.Caption = AppResource.TOOL_BTN_FIRST;
            this.ultraTB.Tools["PREV"].SharedProps.Caption = AppResource.TOOL_BTN_PREV;
            this.ultraTB.Tools["NEXT"].SharedProps.Caption = AppResource.TOOL_BTN_NEXT;
            this.ultraTB.Tools["LAST"].SharedProps.Caption = AppResource.TOOL_BTN_LAST;

            this.ultraTB.Tools["CLOSE"].SharedProps.Caption = AppResource.CMD_CLOSE;

            this.ultraTB.Tools["COPY"].SharedProps.Caption = AppResource.BTN_COPY;
            this.ultraTB.Tools["NEW"].SharedProps.Caption = AppResource.LBL_NEW;
            this.ultraTB.Tools["EDIT"].SharedProps.Caption = AppResource.ATN_Edit;
            this.ultraTB.Tools["DELETE"].SharedProps.Caption = AppResource.ATN_Delete;

            // Save tools are enabled and visible only when the form is editable.
            this.ultraTB.Tools["SAVE1"].SharedProps.Enabled = !readOnly;
            this.ultraTB.Tools["SAVE1"].SharedProps.Visible = !readOnly;
            this.ultraTB.Tools["SAVE2"].SharedProps.Enabled = !readOnly;
            this.ultraTB.Tools["SAVE2"].SharedProps.Visible = !readOnly;
            this.ultraTB.Tools["SAVE3"].SharedProps.Enabled = !readOnly;
            this.ultraTB.Tools["SAVE3"].SharedProps.Visible = !readOnly;
            this.ultraTB.Tools["REFRESH"].SharedProps.Enabled = !readOnly;
            // Refresh is always hidden here, whatever the mode; a subclass must make it visible
            // again to offer it.
            this.ultraTB.Tools["REFRESH"].SharedProps.Visible = false;
            this.ultraTB.Ribbon.Tabs["HOME"].Groups["SAVE"].Visible = !readOnly;
            this.ultraTB.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
            this.ultraTB.Tools["COPY"].SharedProps.Visible = false;
            this.ultraTB.Tools["NEW"].SharedProps.Visible = false;
            this.ultraTB.Tools["EDIT"].SharedProps.Visible = false;
            this.ultraTB.Tools["DELETE"].SharedProps.Visible = false;
            this.ultraTB.Tools["COPY"].SharedProps.Enabled = false;
            this.ultraTB.Tools["NEW"].SharedProps.Enabled = false;
            this.ultraTB.Tools["EDIT"].SharedProps.Enabled = false;
            this.ultraTB.Tools["DELETE"].SharedProps.Enabled = false;
            this.ultraTB.Ribbon.Tabs["HOME"].Caption = AppResource.LBL_HOME;

            // In read-only mode the hidden cmdCancel becomes the cancel button, returning
            // DialogResult.Cancel. Escape is already caught by ProcessCmdKey.
            this.CancelButton = readOnly ? cmdCancel : null;

            // Marks data as not yet loaded, so a subclass can tell when its own loading has
            // finished.
            _objLoaded = false;
            return true;
        }

        /// <summary>
        /// Stores the action that drives ReadOnly and the "REFRESH" branch. Overrides must call the
        /// base, or ReadOnly will not reflect the requested mode.
        /// </summary>
        protected virtual bool InitRecord(CardFormAction action, int ID)
        {

            _action = action;
            _objLoaded = false;
            return true;
        }

        protected virtual bool InitRecord(CardFormAction action, object obj)
        {

            _action = action;
            _objLoaded = false;
            return true;
        }

        protected virtual void SetFilter()
        {
        }

        protected virtual void DelFilter()
        { }

        protected virtual void InitRecordControl()
        { }

        /// <summary>
        /// The base reports failure, so saving always fails until a subclass overrides this method.
        /// </summary>
        protected virtual bool SaveRecord(int action)
        {
            return false;
        }

        protected virtual bool AddNewRow()
        {
            return false;
        }

        protected virtual bool RemoveSelRow()
        {
            return false;
        }
        #endregion

        #region Protected
        /// <summary>
        /// _objLoaded is reset by InitForm and InitRecord; subclasses set it once their data is
        /// loaded.
        /// </summary>
        protected bool _objLoaded;
        /// <summary>
        /// When true, the Close tool requires valid input before the form closes.
        /// </summary>
        protected bool _noCommit;
        private MELDADEX.APP.Forms.IParentForm _lowner;
        private CardFormAction _action;
        /// <summary>
        /// DateTime.MinValue marks a stamp or fetch time that has never been set.
        /// </summary>
        protected DateTime _lastStamp = DateTime.MinValue;
        protected DateTime _lastFetch = DateTime.MinValue;
        protected MELDADEX.APP.Forms.frmFilter _formFilter;
        /// <summary>
        /// True by default. When a subclass sets it to false, closing skips the save prompt
        /// entirely.
        /// </summary>
        protected bool _hasSaveAccess = true;
        protected rrTableView _listView;
        protected rrFilterConditions _userflt;
        protected bool _dataloaded;
        protected bool _keepFilter = false;
        protected System.Data.DataSet _listData, _listCopy;
        protected System.Windows.Forms.CurrencyManager _listMng;
        protected bool _lookupMode;
        bool hasSaveRights = false;

        private UiHelper extPropertiesHelper;
        protected EntityExtendedProperties extendedObject = null;
        /// <summary>
        /// Written by LeaveControl, as either a control or a (grid, row index, column key) tuple,
        /// and cleared on close.
        /// </summary>
        protected object cachedActiveControl;

        /// <summary>
        /// Overrides the Winform's process cmdKey  functionality.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape always routes through Close, so the save prompt in the Closing handler still
            // applies. Returning true stops further handling of the key.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Forces editors to commit pending input, so that SaveRecord sees values that are still
        /// being typed.
        /// </summary>
        protected void InitUltraGridBeforeSave()
        {
            foreach (Control c in this.Controls)
            {
                UpdateExitEdit(c);
            }
        }

        /// <summary>
        /// Walks the control tree depth-first. A grid is told to leave edit mode, and its children
        /// are not visited.
        /// </summary>
        private void UpdateExitEdit(Control ctl)
        {
            Infragistics.Win.UltraWinGrid.UltraGrid ultraGridCtl = ctl as Infragistics.Win.UltraWinGrid.UltraGrid;
            if (ultraGridCtl != null)
            {
                ultraGridCtl.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
                return;
            }

            // ExitEditMode(true, true) forces the numeric editor out of edit mode and applies its
            // value. Its child controls are still walked afterwards.
            Infragistics.Win.UltraWinEditors.UltraNumericEditor numeditor = ctl as Infragistics.Win.UltraWinEditors.UltraNumericEditor;
            if (numeditor != null)
                if (numeditor.Editor != null)
                    numeditor.Editor.ExitEditMode(true, true);

            foreach (Control c in ctl.Controls)
            {
                UpdateExitEdit(c);
            }
        }

        /// <summary>
        /// Returns true only when SaveRecord succeeds and the extended properties save without a
        /// database exception. Other exceptions propagate to the calling handler.
        /// </summary>
        protected virtual bool SaveRecordBase(int action)
        {
            bool isSaved = false;

            try
            {
                // Clearing focus makes the current control validate and hand over its value before
                // the save begins.
                ActiveControl = null;

                InitUltraGridBeforeSave();

                // This return exits inside the try block, so the InitRecordControl step below does
                // not run when SaveRecord simply returns false.
                if (!SaveRecord(action))
                    return false;

                SaveExtendedProperties();

                isSaved = true;
            }
            catch (System.Data.DBConcurrencyException)
            {
                // A concurrency conflict shows the localised message and leaves isSaved false.
                Dialog.HandleError(GlobalRMS.DbRms.Session.TextRms["ERR_CONCURRENCY"]);
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                Dialog.HandleError(sqlex.Message);
            }

            // Only a successful save notifies the owner, passing ParentRecordID and 0.
            if (isSaved)
            {
                if (_lowner != null) _lowner.SynchRecord(ParentRecordID, 0);
            }
            else
            {
                // Reached only after a caught concurrency or SQL exception, so the subclass can
                // reset its controls.
                InitRecordControl();
            }

            return isSaved;
        }
        /// <summary>
        /// Runs only when an extended object is set, and uses the helper created by the int
        /// OpenRecord overload.
        /// </summary>
        protected void SaveExtendedProperties()
        {
            if (extendedObject != null)
            {
                // The ID is read after SaveRecord has run, so the properties are stored against
                // the ID current at that point.
                extPropertiesHelper.recId = ParentRecordID;
                extPropertiesHelper.SaveExtendedProperties();
            }
        }

        /// <summary>
        /// Returns true when the caller may go on: the form is read-only, has no changes, or saved
        /// successfully. It returns false when validation fails, the user answers No, or the save
        /// fails.
        /// </summary>
        protected bool CheckChanges(bool init)
        {
            if (ReadOnly) return true;

            if (!Validate()) return false;

            if (!HasChanges) return true;

            // Unlike the Closing handler, answering No here returns false instead of discarding
            // the changes.
            if (MessageBox.Show(AppResource.MSG_ASK_SAVE, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return false;
            }

            if (!SaveRecordBase(0)) return false;

            // With init set, the saved record is reloaded in Edit mode. If that fails,
            // DialogResult becomes Abort, which closes the form.
            if (init)
                if (!InitRecord(CardFormAction.Edit, RecordID))
                {
                    DialogResult = DialogResult.Abort;
                    return false;
                }

            return true;
        }
        #endregion
    }
}
