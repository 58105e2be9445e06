/*
 * Builds and runs the WinForms window for editing one central user role: its code, its name and
 * its privilege set. Initialize places the Infragistics controls on a form supplied by the caller
 * and hooks the card view manager's toolbar. It then shows either a checkbox tree or a privileges
 * grid, depending on the context's privileges type. On form load the controller receives the
 * context and this object as its view model, and data moves both ways through the explicit
 * ICentralUserRoleDetailViewModel members. SetAccessRules rebuilds a fresh AccessRuleEditor and
 * both views from a '-'-joined string, and the Privileges getter reads the editor back out in the
 * same format. SetContext must run before Initialize, because Initialize reads the context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Framework;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the view manager that builds the form and as the view model that the
    /// controller reads and writes. The window's controls are fields of this class rather than of
    /// the form class.
    /// </summary>
    public class CentralUserRoleDetailFormViewManager : IViewManager<CentralUserRoleDetailForm>, ICentralUserRoleDetailViewModel
    {
        /// <summary>
        /// Loads, saves and navigates records. It receives this object as its view model in
        /// _form_Load and again after a successful "SAVE2".
        /// </summary>
        private CentralUserDetailController _controller;
        private CentralUserRoleDetailForm _form;

        /// <summary>
        /// Supplies the toolbar and the change tracking (save buttons, HasChanges, cache reset)
        /// that the handlers below update.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Shared with the controller. Its PrivilegesType selects tree or grid, its Rules feed the
        /// non-dynamic case, and "SAVE2" resets its ID to 0.
        /// </summary>
        private UserRolesDetailContext _context;

        private SplitContainer splitContainer1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
		private Infragistics.Win.Misc.UltraLabel lblName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
		private Infragistics.Win.Misc.UltraLabel lblCode;
        /// <summary>
        /// Checkbox tree used when the privileges type is not Dynamic. Its node keys are rule IDs,
        /// so GetNodeByKey can map editor changes back to nodes.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTree utAccess;
		protected Infragistics.Win.UltraWinTabControl.UltraTabControl TabPrivileges;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		protected Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageGeneral;
		/// <summary>
		/// Grid used when the privileges type is Dynamic. It is bound to ListOfRole and edited
		/// through its FullAccess and ViewOnly columns.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid grdPrivileges;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageExtendedProperties;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageOldTree;
		private Infragistics.Win.Misc.UltraLabel lblViewOnly;
		private Infragistics.Win.Misc.UltraLabel lblFullAccess;
        /// <summary>
        /// Deepest rule Level found by the last BuildRoleTree run. ConfigUltraGrid uses it as the
        /// last band index to format.
        /// </summary>
        private int ListOfRoleMaxLevel = 0;

        public CentralUserRoleDetailFormViewManager(BaseCardViewManager cardViewManager, CentralUserDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Returns this so that SetContext can be chained before Initialize. Initialize
        /// dereferences _context, so calling it first with no context throws.
        /// </summary>
        public CentralUserRoleDetailFormViewManager SetContext(UserRolesDetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Builds every control in code on the given form. The card view manager must be
        /// initialized first, because its ToolBar is subscribed to near the end of this method.
        /// </summary>
        public void Initialize(CentralUserRoleDetailForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);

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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode1 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode2 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode3 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.Override ultraTreeOverride1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CentralUserRoleDetailForm));

            this.ultraTabPageGeneral = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grdPrivileges = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblViewOnly = new Infragistics.Win.Misc.UltraLabel();
            this.lblFullAccess = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageExtendedProperties = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.utAccess = new Infragistics.Win.UltraWinTree.UltraTree();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblName = new Infragistics.Win.Misc.UltraLabel();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCode = new Infragistics.Win.Misc.UltraLabel();
            this.TabPrivileges = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            // Layout and initialization are suspended here and resumed in matching calls near the
            // end, so the many property assignments cause one layout pass instead of many.
            this.ultraTabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrivileges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utAccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabPrivileges)).BeginInit();
            this.TabPrivileges.SuspendLayout();
            this._form.SuspendLayout();
            // 
            // ultraTabPageGeneral
            // 
            this.ultraTabPageGeneral.Controls.Add(this.grdPrivileges);
            this.ultraTabPageGeneral.Controls.Add(this.lblViewOnly);
            this.ultraTabPageGeneral.Controls.Add(this.lblFullAccess);
            this.ultraTabPageGeneral.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageGeneral.Name = "ultraTabPageGeneral";
            this.ultraTabPageGeneral.Size = new System.Drawing.Size(571, 352);
            // 
            // grdPrivileges
            // 
            this.grdPrivileges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdPrivileges.DisplayLayout.Appearance = appearance1;
            this.grdPrivileges.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.grdPrivileges.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdPrivileges.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPrivileges.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPrivileges.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdPrivileges.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdPrivileges.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPrivileges.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdPrivileges.DisplayLayout.MaxColScrollRegions = 1;
            this.grdPrivileges.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdPrivileges.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdPrivileges.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdPrivileges.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdPrivileges.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdPrivileges.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdPrivileges.DisplayLayout.Override.CellAppearance = appearance8;
            // With a single click a cell enters edit mode, so one click on a checkbox cell starts
            // the edit. grdPrivileges_BeforeEnterEditMode then blocks editing in every column
            // except the two access columns.
            this.grdPrivileges.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdPrivileges.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPrivileges.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdPrivileges.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdPrivileges.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdPrivileges.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdPrivileges.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdPrivileges.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grdPrivileges.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdPrivileges.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grdPrivileges.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
            this.grdPrivileges.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdPrivileges.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdPrivileges.Location = new System.Drawing.Point(1, 38);
            this.grdPrivileges.Name = "grdPrivileges";
            this.grdPrivileges.Size = new System.Drawing.Size(568, 314);
            this.grdPrivileges.TabIndex = 1;
            this.grdPrivileges.Text = "ultraGrid2";
            // InitializeRow hides expanders and unusable access cells, CellChange pushes checkbox
            // edits into the Role objects, and BeforeEnterEditMode limits which columns can be
            // edited.
            this.grdPrivileges.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.grdPrivileges_InitializeRow);
            this.grdPrivileges.CellChange += new CellEventHandler(this.grdPrivileges_CellChange);
            this.grdPrivileges.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.grdPrivileges_BeforeEnterEditMode);
            // 
            // lblViewOnly
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            this.lblViewOnly.Appearance = appearance13;
            this.lblViewOnly.AutoSize = true;
            // Initial positions only. ConfigUltraGrid moves both labels horizontally so they sit
            // above the access columns once the column widths are known.
            this.lblViewOnly.Location = new System.Drawing.Point(468, 12);
            this.lblViewOnly.Name = "lblViewOnly";
            this.lblViewOnly.Size = new System.Drawing.Size(55, 14);
            this.lblViewOnly.TabIndex = 6;
            this.lblViewOnly.Text = "View Only";
            // 
            // lblFullAccess
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            this.lblFullAccess.Appearance = appearance14;
            this.lblFullAccess.AutoSize = true;
            this.lblFullAccess.Location = new System.Drawing.Point(342, 12);
            this.lblFullAccess.Name = "lblFullAccess";
            this.lblFullAccess.Size = new System.Drawing.Size(62, 14);
            this.lblFullAccess.TabIndex = 6;
            this.lblFullAccess.Text = "Full Access";
            // 
            // ultraTabPageExtendedProperties
            // 
            this.ultraTabPageExtendedProperties.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageExtendedProperties.Name = "ultraTabPageExtendedProperties";
            this.ultraTabPageExtendedProperties.Size = new System.Drawing.Size(571, 352);
            // 
            // utAccess
            // 
            this.utAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.utAccess.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsXPCommand;
            this.utAccess.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.utAccess.Location = new System.Drawing.Point(14, 226);
            this.utAccess.Name = "utAccess";
            this.utAccess.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            // These three sample nodes exist only until SetAccessRules clears utAccess.Nodes and
            // rebuilds the tree from the rule editor.
            ultraTreeNode2.CheckedState = System.Windows.Forms.CheckState.Checked;
            ultraTreeNode1.CheckedState = System.Windows.Forms.CheckState.Checked;
            ultraTreeNode1.Nodes.AddRange(new Infragistics.Win.UltraWinTree.UltraTreeNode[] {
            ultraTreeNode2,
            ultraTreeNode3});
            ultraTreeNode1.Text = "dnode";
            ultraTreeNode2.Text = "hijne";
            ultraTreeNode3.CheckedState = System.Windows.Forms.CheckState.Checked;
            ultraTreeNode3.Text = "abc";
            this.utAccess.Nodes.AddRange(new Infragistics.Win.UltraWinTree.UltraTreeNode[] {
            ultraTreeNode1});
            ultraTreeOverride1.LabelEdit = Infragistics.Win.DefaultableBoolean.False;
            // Every node shows a checkbox. User clicks reach UtAccess_BeforeCheck, which cancels
            // the control's own toggle and applies the editor's result instead.
            ultraTreeOverride1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
            this.utAccess.Override = ultraTreeOverride1;
            this.utAccess.Size = new System.Drawing.Size(572, 379);
            this.utAccess.TabIndex = 1;
            // Fires before any checked-state change. The code below switches this event off while
            // it sets states itself, so that only user clicks reach the handler.
            this.utAccess.BeforeCheck += new Infragistics.Win.UltraWinTree.BeforeCheckEventHandler(this.UtAccess_BeforeCheck);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(79, 193);
            // The name is limited to 50 characters and the code, below, to 20.
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(506, 21);
            this.txtName.TabIndex = 7;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(19, 196);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 14);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "Name:";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(79, 164);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(178, 21);
            this.txtCode.TabIndex = 5;
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(19, 167);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(34, 14);
            this.lblCode.TabIndex = 4;
            this.lblCode.Text = "Code:";
            // 
            // TabPrivileges
            // 
            this.TabPrivileges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            this.TabPrivileges.Appearance = appearance15;
            appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.TabPrivileges.ClientAreaAppearance = appearance16;
            this.TabPrivileges.Controls.Add(this.ultraTabSharedControlsPage1);
            this.TabPrivileges.Controls.Add(this.ultraTabPageGeneral);
            this.TabPrivileges.Controls.Add(this.ultraTabPageExtendedProperties);
            // Placed at almost the same spot as utAccess, so the two overlap. The privileges-type
            // check below keeps exactly one of them visible.
            this.TabPrivileges.Location = new System.Drawing.Point(13, 226);
            this.TabPrivileges.Name = "TabPrivileges";
            this.TabPrivileges.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.TabPrivileges.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.TabPrivileges.Size = new System.Drawing.Size(575, 378);
            this.TabPrivileges.TabIndex = 10;
            this.TabPrivileges.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowTabs;
            appearance17.BackColor = System.Drawing.SystemColors.Control;
            ultraTab1.Appearance = appearance17;
            ultraTab1.Key = "General";
            ultraTab1.TabPage = this.ultraTabPageGeneral;
            ultraTab1.Text = "&General";
            ultraTab3.Key = "ExtendedProperties";
            ultraTab3.TabPage = this.ultraTabPageExtendedProperties;
            ultraTab3.Text = "&Extended Properties";
            // Only the General tab is shown, so in practice the tab control displays just the
            // privileges grid.
            ultraTab3.Visible = false;
            this.TabPrivileges.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab3});
            this.TabPrivileges.TabsPerRow = 6;
            this.TabPrivileges.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(571, 352);
            // 
            // frmPrivilegesEditor
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(600, 619);
            this._form.Controls.Add(this.TabPrivileges);
            this._form.Controls.Add(this.txtName);
            this._form.Controls.Add(this.lblName);
            this._form.Controls.Add(this.utAccess);
            this._form.Controls.Add(this.txtCode);
            this._form.Controls.Add(this.lblCode);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.MaximizeBox = true;
            this._form.Name = "frmPrivilegesEditor";
            this._form.ShowInTaskbar = false;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this._form.Text = "Privileges";
            // Data loading is deferred to the Load event, so the controller fills the controls
            // only after they all exist on the form.
            this._form.Load += _form_Load;
            
            this._form.Icon = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Manager_RolesIcon3_16;
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
			// Dynamic privileges are edited in the grid built from ManagerRights; any other type
			// uses the tree built from the context's rules. SetAccessRules makes the same branch
			// to choose the rule source.
			if (_context.PrivilegesType == PrivilegesType.Dynamic)
			{
				this.TabPrivileges.Visible = true;
				this.utAccess.Visible = false;
			}
			else
			{
				this.TabPrivileges.Visible = false;
				this.utAccess.Visible = true;
			}

            // Each call moves a control to index 0, so after all six the order from the top is
            // TabPrivileges, txtName, lblName, utAccess, txtCode, lblCode, above every other child
            // of the form.
            this._form.Controls.SetChildIndex(this.lblCode, 0);
            this._form.Controls.SetChildIndex(this.txtCode, 0);
            this._form.Controls.SetChildIndex(this.utAccess, 0);
            this._form.Controls.SetChildIndex(this.lblName, 0);
            this._form.Controls.SetChildIndex(this.txtName, 0);
            this._form.Controls.SetChildIndex(this.TabPrivileges, 0);
            this.ultraTabPageGeneral.ResumeLayout(false);
            this.ultraTabPageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrivileges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utAccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabPrivileges)).EndInit();
            this.TabPrivileges.ResumeLayout(false);
            this._form.ResumeLayout(false);
            this._form.PerformLayout();


        }

        /// <summary>
        /// Hands the context to the controller and then lets it initialize with this object as the
        /// view model. The view model setters and SetAccessRules can only fill controls that
        /// Initialize has already created.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            this._controller.setContext(_context); 
           await _controller.InitializeAsync(this, _context);

        }

        /// <summary>
        /// Dispatches on the tool's Key. The three save keys all use TrySaveOrGetErrorMessageAsync,
        /// where a null result means success, and differ only in what happens afterwards.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            
            var tagString = e.Tool.Key;
            switch (tagString)
            {
                // Saves and closes the form on success. On failure the save buttons are refreshed
                // and the error is shown, while the form stays open with its edits.
                case "SAVE1":
                    var errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMessage,MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER ,MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _form.Close();
                    }

                    break;
                // Saves and then starts a new record: the cache is reset, the context ID is set to
                // 0 and the controller initializes again. On failure resetNew: false is passed
                // when refreshing the buttons.
                case "SAVE2":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(resetNew: false);
                        MessageBox.Show(errorMessage,MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        this._context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;
                // Saves and stays on the same record. On success only the change-tracking cache is
                // reset, so the form counts as unchanged.
                case "SAVE3":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMessage,MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                    }
                    break;
                // The navigation and refresh keys are forwarded to the controller unchanged. Any
                // other key falls through the switch and does nothing.
                case "Refresh":

                    await _controller.RefreshDataAsync();
                    break;
                case "PREV":
                    await _controller.PrevAsync();
                    break;
                case "NEXT":
                    await _controller.NextAsync();
                    break;
                case "FIRST":
                    await _controller.FirstAsync();
                    break;
                case "LAST":
                    await _controller.LastAsync();
                    break;
            }
        }

        

        #region Handle AccessRules

        /// <summary>
        /// Maps directly onto the form's caption.
        /// </summary>
        string ICentralUserRoleDetailViewModel.FormTitle
        {
            get
            {
                return _form.Text;
            }
            set
            {
                _form.Text = value;
            }
        }

        /// <summary>
        /// Reads and writes the code text box. Its text is limited by MaxLength 20.
        /// </summary>
        string ICentralUserRoleDetailViewModel.Code
        {
            get { return this.txtCode.Text; }
            set { this.txtCode.Text = value; }
        }

        /// <summary>
        /// Reads and writes the name text box. Its text is limited by MaxLength 50.
        /// </summary>
        string ICentralUserRoleDetailViewModel.Name
        {
            get { return this.txtName.Text; }
            set { this.txtName.Text = value; }
        }

        /// <summary>
        /// Serializes the editor's current rules by joining them with '-'. For example, the entries
        /// x and y give "x-y". A null or empty result gives null instead of an empty string.
        /// SetAccessRules must have run first, because _ruleEditor stays null until then.
        /// </summary>
        string ICentralUserRoleDetailViewModel.Privileges
        {
            get
            {
                var rules = this._ruleEditor.Extract();

                return rules != null && rules.Length > 0 ? string.Join('-'.ToString(), rules) : null;
            }
        }

        /// <summary>
        /// Rebuilds both views from a '-'-separated privilege string. A null string leaves rules
        /// null and is passed to Load as such. A new AccessRuleEditor is created on every call, so
        /// nothing carries over from the previous record.
        /// </summary>
        /// <summary>
        /// A central role holds no over/short limit; the values are kept as the controller sets them.
        /// </summary>
        short ICentralUserRoleDetailViewModel.OverShortLimitType { get { return _overShortLimitType; } set { _overShortLimitType = value; } }

        decimal ICentralUserRoleDetailViewModel.MaxOverShortAmount { get { return _maxOverShortAmount; } set { _maxOverShortAmount = value; } }

        double ICentralUserRoleDetailViewModel.MaxOverShortPercent { get { return _maxOverShortPercent; } set { _maxOverShortPercent = value; } }

        private short _overShortLimitType;
        private decimal _maxOverShortAmount;
        private double _maxOverShortPercent;

        /// <summary>
        /// Split('-') reverses the join done by the Privileges getter. A null argument leaves rules
        /// null, and it is passed to Load as such.
        /// </summary>
        void ICentralUserRoleDetailViewModel.SetAccessRules(string privileges)
        {
            var rules = privileges?.Split('-');
            // The tree is cleared before a new editor is created, so no nodes from the previous
            // record remain.
            utAccess.Nodes.Clear();

            _ruleEditor = new AccessRuleEditor();

            // Starts as an empty array and is filled only in the Dynamic case.
            rrAccessRule[] managerRules = new rrAccessRule[] { };
            if (_context.PrivilegesType == PrivilegesType.Dynamic)
            {
				managerRules = ManagerRights.Build();
				_ruleEditor.AddRules(managerRules);
            }
            else
            {
                _ruleEditor.AddRules(_context.Rules.ToArray());
            }

        
            // Load applies the split entries to the rules added just above, so the rule set must
            // be in place before this call.
            _ruleEditor.Load(rules);

            //Default value for ItemsPrivileges.ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY == false(unCheck state)
            var ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY = _ruleEditor[ManagerRights.ItemsPrivileges.ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY];
            if (ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY != null)
            {
                // Contains here compares whole array entries, so only an entry exactly equal to
                // the ID followed by ":0" counts. If the rule nevertheless loaded as true, one
                // Toggle switches it off.
                if (rules != null && rules.Contains($"{ManagerRights.ItemsPrivileges.ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY}:0"))
                {
                    if (ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY.Value.HasValue &&
                        ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY.Value.Value == true)
                    {
                        _ruleEditor.Toggle(ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY.ID);
                    }
                }
                else if (ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY.Value.HasValue &&
                         ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY.Value.Value == false)
                {
                    _ruleEditor.Toggle(ruleItemsPrivileges_ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY.ID);
                }
            }

            // The grid's list is emptied before BuildRoleTree refills it, so Role objects from an
            // earlier call are not kept.
            ListOfRole.Clear();
            try
            {
                // BeforeCheck is turned off while nodes are created and their checked states set.
                // Otherwise each programmatic state change would reach UtAccess_BeforeCheck, which
                // cancels it and toggles the rule. The finally block turns it back on even if
                // building throws.
                utAccess.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.TreeEventIds.BeforeCheck, false);

                BuildAccessTree(utAccess.Nodes, this._ruleEditor.Root);

                // Both views are built from the same editor root, so the tree and the grid start
                // from the same rule values.
                ListOfRoleMaxLevel = BuildRoleTree(ListOfRole, this._ruleEditor.Root, null);
            }
            finally
            {
                utAccess.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.TreeEventIds.BeforeCheck, true);
            }

            // The data source is assigned before ConfigUltraGrid runs, because that method looks
            // up bands and columns that exist only once the grid is bound.
            this.grdPrivileges.DataSource = ListOfRole;
            ConfigUltraGrid(ListOfRoleMaxLevel);
            this.grdPrivileges.Refresh();
         

            // Toggles the expansion of the first root node. The check avoids a null dereference
            // when the editor has no root.
            if (utAccess.TopNode != null)
                utAccess.TopNode.Toggle();
        }

        /// <summary>
        /// Always cancels the tree's own check change. The rule editor decides the new values, and
        /// the nodes are then updated from its result.
        /// </summary>
        private void UtAccess_BeforeCheck(object sender, BeforeCheckEventArgs e)
        {
            e.Cancel = true;

            try
            {
                // Disabled for the same reason as in SetAccessRules: the updates below would
                // otherwise call this handler again.
                utAccess.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.TreeEventIds.BeforeCheck, false);

                // Toggle receives the node key, which is the rule ID set in BuildAccessTree. A
                // null change means nothing changed, so no nodes are updated and no change is
                // flagged.
                var change = this._ruleEditor.Toggle(e.TreeNode.Key);

                if (change != null)
                {
                    // A complete change triggers a walk of the whole tree from its top node.
                    // Otherwise only the rules listed in the change are found by key and updated.
                    if (change.Complete)
                    {
                        UpdateAccessTree(utAccess.TopNode);
                        _cardViewManager.changeTracking.HasChanges = true;
                    }
                    else
                    {
                        foreach (rrAccessRuleEdit rule in change.Rules)
                            this.SetNodeCheckedState(utAccess.GetNodeByKey(rule.ID), rule);

                        _cardViewManager.changeTracking.HasChanges = true;
                    }

                    // Makes the clicked node active and selected, because the cancelled check
                    // would otherwise leave the focus where it was.
                    if (!e.TreeNode.IsActive)
                        utAccess.ActiveNode = e.TreeNode;
                    if (!e.TreeNode.Selected)
                        e.TreeNode.Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                utAccess.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.TreeEventIds.BeforeCheck, true);
            }
        }

        /// <summary>
        /// Re-reads each node's rule from the editor by key and recurses depth-first through all
        /// descendants. A null node ends the recursion.
        /// </summary>
        private void UpdateAccessTree(UltraTreeNode node)
        {
            if (node == null) return;

            this.SetNodeCheckedState(node, this._ruleEditor[node.Key]);

            if (node.HasNodes)
            {
                foreach (UltraTreeNode subNode in node.Nodes)
                    this.UpdateAccessTree(subNode);
            }
        }

        /// <summary>
        /// Adds one node per rule, keyed by rule ID, and recurses into Children. A null rule adds
        /// nothing.
        /// </summary>
        private void BuildAccessTree(TreeNodesCollection nodes, rrAccessRuleEdit rule)
        {
            if (rule == null) return;

            // The node shows only the first non-empty segment of the name before "::". For
            // example, "Items::Edit" is shown as "Items". The name must contain at least one
            // non-empty segment.
            var node = nodes.Add(rule.ID, rule.Name.Split(new[] { "::" }, StringSplitOptions.RemoveEmptyEntries)[0]);

            this.SetNodeCheckedState(node, rule);

            if (rule.Children != null)
            {
                foreach (rrAccessRuleEdit subRule in rule.Children)
                    this.BuildAccessTree(node.Nodes, subRule);

                
            }
        }

        /// <summary>
        /// Maps the rule's nullable value to a three-state checkbox: true gives Checked, false
        /// gives Unchecked, and null gives Indeterminate. A null node or rule is ignored.
        /// </summary>
        private void SetNodeCheckedState(UltraTreeNode node, rrAccessRuleEdit rule)
        {
            if (node == null || rule == null) return;

            if (rule.Value.HasValue)
            {
                if (rule.Value.Value)
                    node.CheckedState = CheckState.Checked;
                else
                    node.CheckedState = CheckState.Unchecked;
            }
            else
                node.CheckedState = CheckState.Indeterminate;
        }
        #endregion


        #region Handle Role

        /// <summary>
        /// Grid data source. BuildRoleTree adds only the root rule's Role here, so it holds at most
        /// one entry. Deeper rules are kept in each Role's ChildRoles.
        /// </summary>
        private List<Role> ListOfRole = new List<Role>();
        /// <summary>
        /// Replaced by each SetAccessRules call. Shared by the tree handlers and the Privileges
        /// getter.
        /// </summary>
        private AccessRuleEditor _ruleEditor;

        /// <summary>
        /// Mirrors the rule tree as Role objects, appending one Role to the given list and
        /// recursing into its ChildRoles. It returns the largest Level found in the subtree. For
        /// example, a level-0 root with a level-1 child and a level-2 grandchild returns 2.
        /// </summary>
        private int BuildRoleTree(List<Role> roles, rrAccessRuleEdit rule, Role parentRole)
        {
            if (rule == null) return 0;

            int maxLevel = rule.Level;

            var role = new Role();
            role.Id = rule.ID;
            role.Name = rule.Name;
            role.FullAccess = false;
            role.ViewOnly = false;
            role.ParentRole = parentRole;
            // ChildRoles stays null for a rule with null Children. A rule with an empty Children
            // list gets an empty list. grdPrivileges_InitializeRow treats both cases as having no
            // children.
            role.ChildRoles = null;
            role.Rule = rule;
            roles.Add(role);
            // Sets the state before the children are built, so SetRoleToParent runs while this
            // Role still has no children.
            this.SetRoleCheckedState(role, rule);

            if (rule.Children != null)
            {
                role.ChildRoles = new List<Role>();
                foreach (rrAccessRuleEdit subRule in rule.Children)
                {
                    var subLevel = BuildRoleTree(role.ChildRoles, subRule, role);
                    if (maxLevel < subLevel)
                        maxLevel = subLevel;
                }

            }
            return maxLevel;
        }

        /// <summary>
        /// Turns the rule's values into the two grid flags. Value true with ViewOnly true gives
        /// view only. Value true otherwise gives full access. Any other Value, including null,
        /// leaves both flags false.
        /// </summary>
        private void SetRoleCheckedState(Role node, rrAccessRuleEdit rule)
        {
            if (node == null || rule == null) return;

            node.ViewOnly = false;
            if (rule.Value != null && rule.Value == true)
            {
                if (rule.ViewOnly != null && rule.ViewOnly == true)
                {
                    node.FullAccess = false;
                    node.ViewOnly = true;
                }
                else
                {
                    node.FullAccess = true;
                    node.ViewOnly = false;
                }
            }
            else
            {
                node.FullAccess = false;
            }
            node.SetRoleToParent();
        }

        /// <summary>
        /// Adjusts the layout once the grid is bound. The loop assumes that bands 0 through the
        /// given level exist, one band for each depth of ChildRoles.
        /// </summary>
        private void ConfigUltraGrid(int level)
        {
            this.grdPrivileges.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;
            this.grdPrivileges.DisplayLayout.Override.RowSizing = RowSizing.Free;
            this.grdPrivileges.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
            this.grdPrivileges.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            this.grdPrivileges.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

            // In every band the Id, ParentRole and Rule columns are hidden when present, and band
            // and column headers are turned off. The two labels then act as the only column
            // captions.
            for (int bandRow = 0; bandRow <= level; bandRow++)
            {
                if (this.grdPrivileges.DisplayLayout.Bands[bandRow] != null)
                {
                    var Id = this.grdPrivileges.DisplayLayout.Bands[bandRow].Columns["Id"];
                    if (Id != null)
                    {
                        Id.Hidden = true;
                    }
                    var ParentRole = this.grdPrivileges.DisplayLayout.Bands[bandRow].Columns["ParentRole"];
                    if (ParentRole != null)
                    {
                        ParentRole.Hidden = true;
                    }
                    var Rule = this.grdPrivileges.DisplayLayout.Bands[bandRow].Columns["Rule"];
                    if (Rule != null)
                    {
                        Rule.Hidden = true;
                    }
                    this.grdPrivileges.DisplayLayout.Bands[bandRow].HeaderVisible = false;
                    this.grdPrivileges.DisplayLayout.Bands[bandRow].ColHeadersVisible = false;
                    // The name column shrinks by 19 pixels per depth, so band 0 is 350 wide and
                    // band 2 is 312. The idea is that the 30-pixel access columns of nested rows
                    // line up with the rows above them.
                    this.grdPrivileges.DisplayLayout.Bands[bandRow].Columns[1].Width = 350 - (bandRow * 19);
                    this.grdPrivileges.DisplayLayout.Bands[bandRow].Columns[2].Width = 30 ;
                    this.grdPrivileges.DisplayLayout.Bands[bandRow].Columns[3].Width = 30 ;
                }
            }
            // Both labels are placed from band 0's widths. Full Access starts at grid X plus the
            // width of column 1, for example 1 + 350 = 351. View Only also adds the width of
            // column 0.
            this.lblFullAccess.Location = new Point(grdPrivileges.Location.X + grdPrivileges.DisplayLayout.Bands[0].Columns[1].Width,lblFullAccess.Location.Y);
            this.lblViewOnly.Location = new Point(grdPrivileges.Location.X + grdPrivileges.DisplayLayout.Bands[0].Columns[0].Width + grdPrivileges.DisplayLayout.Bands[0].Columns[1].Width, lblViewOnly.Location.Y);
            this.grdPrivileges.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.True;
            // Expands every row so the whole privilege hierarchy is visible at once.
            this.grdPrivileges.Rows.ExpandAll(false);
            this._form.Refresh();
        }

        /// <summary>
        /// The clicked checkbox's text is parsed as a bool. A change to either column is pushed
        /// down to all descendants through SetRoleToChild, and the result is then passed up with
        /// SetRoleToParent.
        /// </summary>
        private void grdPrivileges_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Row.IsDataRow)
            {
                var weatherCellValue = bool.Parse(e.Cell.Text);
                Role role = e.Cell.Row.ListObject as Role;
                string colValue = e.Cell.Column.Key;
                if (role != null)
                {
                    switch (colValue)
                    {
                        // Checking Full Access passes (true, false) and clearing it passes (false,
                        // false). The two flags are never set together.
                        case nameof(Role.FullAccess):
                            if (weatherCellValue)
                            {
                                role.SetRoleToChild(weatherCellValue, !weatherCellValue);
                            }
                            else
                            {
                                role.SetRoleToChild(weatherCellValue, false);
                            }
                            break;
                        // Checking View Only passes (false, true) and clearing it passes (false,
                        // false). This is the mirror image of the Full Access case.
                        case nameof(Role.ViewOnly):

                            if (weatherCellValue)
                            {
                                role.SetRoleToChild(!weatherCellValue, weatherCellValue);
                            }
                            else
                            {
                                role.SetRoleToChild(false, weatherCellValue);
                            }
                            break;
                    }

                    role.SetRoleToParent();
                    // Refreshes the grid so that the rows changed by the calls above are
                    // repainted.
                    this.grdPrivileges.Refresh();
                }
            }
        }

        /// <summary>
        /// Runs for each bound row. Rows with no children lose their expansion indicator, and a
        /// rule limited to one kind of access hides the checkbox that does not apply to it.
        /// </summary>
        private void grdPrivileges_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            Role roleRole = e.Row.ListObject as Role;
            if (roleRole?.ChildRoles == null || roleRole.ChildRoles.Count == 0)
            {
                e.Row.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
            }

            // OnlyFullAccessOrNoAccess takes precedence: when it is set, OnlyViewOnly is not
            // checked.
            if (roleRole.Rule.OnlyFullAccessOrNoAccess)
            {
                e.Row.Cells[nameof(Role.ViewOnly)].Hidden = true;
            }
            else if (roleRole.Rule.OnlyViewOnly == true)
            {
                e.Row.Cells[nameof(Role.FullAccess)].Hidden = true;
            }
        }

        /// <summary>
        /// Cancels edit mode in every column except FullAccess and ViewOnly, so the Role's name and
        /// other visible columns stay read-only. Edits go ahead when there is no active cell.
        /// </summary>
        private void grdPrivileges_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UltraGridCell cell = this.grdPrivileges.ActiveCell;
            if (cell != null && cell.Column != null)
            {
                String key = cell.Column.Key;
                if (!key.Equals(nameof(Role.FullAccess)) && !key.Equals(nameof(Role.ViewOnly)))
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion
    }
}
