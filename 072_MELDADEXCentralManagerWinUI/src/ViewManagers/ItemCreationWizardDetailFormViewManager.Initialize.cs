/*
 * Builds the complete control tree of the item creation wizard detail window in code and attaches
 * it to the form passed in. Every control is stored in a field of the view manager, so the
 * handlers wired here and the view-model interfaces the class implements can read and write them
 * later. Initialize stores the form and lets the shared card view manager set up its toolbar. It
 * then creates all controls and suspends layout and initialization, configures the toolbar, the
 * three tab pages, the bottom panel and the form itself, and finally resumes everything. Loading
 * of lists and values is left to OnFormLoadAsync, which runs when the form's Load event fires.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinBase;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.Central.Manager.ViewModels;
using Infragistics.Win.Misc;
using MELDADEX.Central.Manager.WinUI.UserControls;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	public sealed partial class ItemCreationWizardDetailFormViewManager : IViewManager<ItemCreationWizardDetailForm>, IItemCreationWizardDetailViewModel, ItemTabICWDetailViewModel, IBaseToolbarViewModel, IBaseViewModel, SpecialTabICWDetailViewModel
	{
		/// <summary>
		/// Takes the form that will host the controls and the component container that will own the
		/// image list. The body has no await, so despite the async modifier it runs straight
		/// through to the end before returning to the caller. It must complete before the form is
		/// shown, because it attaches the Load handler that fills the controls with data. Calling
		/// it a second time would replace every control field with new instances and add a second
		/// set of handlers and child controls to the same form.
		/// </summary>
		public async void Initialize(ItemCreationWizardDetailForm form, IContainer container)
		{
			// The form is stored first because nearly every later step, such as suspending layout
			// and adding the tab control, goes through the _form field rather than the parameter.
			_form = form;
			// The card view manager must be initialized before anything touches its ToolBar,
			// because the toolbar is begin-initialized and configured further down. Without this
			// call those accesses would reach an object that has not been set up.
			_cardViewManager.Initialize(form, container);
			// Both editor buttons are created with the same keys that are assigned to their Key
			// properties later. The picture editor's button-click handler can tell the delete
			// button from the lookup button by that key.
			EditorButton myButtonF1 = new EditorButton("delete");
			EditorButton myButtonF2 = new EditorButton("lookup");
			// The three tabs live only in local variables. After the AddRange call near the end,
			// the tab control's Tabs collection holds the only references to them, so other code
			// reaches them through that collection by key.
			UltraTab tabMainSV = new UltraTab();
			UltraTab tbAttributesV = new UltraTab();
			UltraTab tbItemsV = new UltraTab();
			// This page becomes the "Item" tab. It hosts the descriptive fields, the
			// classification combos and all cost and price editors.
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			// Passing the container to the ImageList constructor registers the list with that
			// container, so the list is disposed together with the container and not with the
			// form.
			this._imageList1 = new System.Windows.Forms.ImageList(container);
			this.ultraLabel42 = new Infragistics.Win.Misc.UltraLabel();
			// MaskButton1 takes a boolean at construction. Here it is false for the extended
			// description, bin location, description, item lookup code and matrix description, and
			// true for the three sub-descriptions and the matrix lookup code. A maintainer adding
			// a field should choose the flag by matching the closest existing control.
			this.ctlExtDescription = new MaskButton1(false);
			this.ctlSubDesc3 = new MaskButton1(true);
			this.ctlSubDesc2 = new MaskButton1(true);
			this.ctlSubDesc1 = new MaskButton1(true);
			this.ctlBinLocation = new MaskButton1(false);
			this.ctlDescription = new MaskButton1(false);
			this.ctlItemLookupCode = new MaskButton1(false);
			this.ctlMatrixLookupCode = new MaskButton1(true);
			this.ctlMatrixDescription = new MaskButton1(false);
			// Every combo editor on the pages is later set to DropDownList with ValueMember "Id"
			// and DisplayMember "Name". Any data source bound to them at load time must expose
			// properties with those exact names.
			this.cmbItemType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtSuppPartNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cmbBarcode = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			// The weight, restock level and reorder point editors receive no NumericType here, so
			// they keep the editor's default numeric type. The price and cost editors are switched
			// to Decimal explicitly.
			this.txtWeight = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtSupplier = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cmbTax = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
			// Each price and cost editor has a partner with the suffix _1. The partner sits to the
			// right of it at the same height and starts hidden. Both editors of a pair share one
			// TabIndex and the same ValueChanged handler, but each has its own LostFocus handler.
			this.txtPriceC = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtPriceC_1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
			this.txtDept = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.txtPriceB = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtPriceB_1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
			this.txtPriceA = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtPriceA_1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCat = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.txtPrice = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtPrice_1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			this.txtReplaceMe = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtReplaceMe_1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.txtCost = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtCost_1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.lblCost = new Infragistics.Win.Misc.UltraLabel();
			this.txtSuppCost = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.txtSuppCost_1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.lblSupplierCost = new Infragistics.Win.Misc.UltraLabel();
			// The MPQ editor is the only numeric editor on the Item page set to Integer, so it
			// cannot accept a fractional value while the cost and price editors can.
			this.txtMPQ = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			// The picture box fills most of the Special page. It stretches with the page through
			// its anchoring and displays its background image zoomed.
			this.picItem = new System.Windows.Forms.PictureBox();
			this.chkNoDiscount = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkInactive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.RestockLevel = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel27 = new Infragistics.Win.Misc.UltraLabel();
			this.lblItemAlias = new Infragistics.Win.Misc.UltraLabel();
			this.txtItemalias = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtReorderPoint = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
			this.txtSuppTaxRate = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
			this.txtNotes = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
			this.txtPicture = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
			// This page becomes the "Create" tab. It holds the creation mode and item profile
			// selectors, the hidden quantity editors, five rows of user fields, and the group box
			// that lists the mask tokens.
			this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			// The auto-quantity editor is created hidden. It is limited to whole values from 1 to
			// 999 and starts at 1, so it never reports zero or a blank before the user changes it.
			this.txtAutoQty = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.cmbMode = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cmbItemProfile = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel34 = new Infragistics.Win.Misc.UltraLabel();
			this.lblItemProfile = new Infragistics.Win.Misc.UltraLabel();
			// The panel is docked to the bottom of the form and hosts only the hidden matrix
			// button.
			this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
			// The tab control fills the rest of the form. Its three pages keep their controls
			// parked off-screen until each tab is selected.
			this.tabItemAttrib = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			// The child-quantity editor allows 0 to 999 and starts at 0. Each change to it runs
			// SetChildItem.
			this.txtChildQty = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.lblSubMode = new Infragistics.Win.Misc.UltraLabel();
			this.lblSubChild = new Infragistics.Win.Misc.UltraLabel();
			// The group box only shows a legend of percent tokens next to resource captions.
			// Nothing in this method reads or interprets those tokens.
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel28 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel29 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel30 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel31 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel32 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel33 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel35 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel36 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel37 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel38 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel39 = new Infragistics.Win.Misc.UltraLabel();
			// The matrix button starts hidden inside the bottom panel. Its Click handler is
			// attached later in this method.
			this.btnMatrix = new Infragistics.Win.Misc.UltraButton();
			// User fields come in five parallel rows. Each row has a label, a text editor, a
			// combo, a check box and a numeric editor, all created visible and all placed on the
			// Create page.
			this.lblUserField1 = new Infragistics.Win.Misc.UltraLabel();
			this.lblUserField2 = new Infragistics.Win.Misc.UltraLabel();
			this.lblUserField3 = new Infragistics.Win.Misc.UltraLabel();
			this.lblUserField4 = new Infragistics.Win.Misc.UltraLabel();
			this.lblUserField5 = new Infragistics.Win.Misc.UltraLabel();
			this.txtUserField1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtUserField2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtUserField3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtUserField4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtUserField5 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cmbUserField1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cmbUserField2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cmbUserField3 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cmbUserField4 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cmbUserField5 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.chkUserField1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkUserField2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkUserField3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkUserField4 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkUserField5 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numUserField1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.numUserField2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.numUserField3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.numUserField4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.numUserField5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			// Layout of each container and initialization of each ISupportInitialize control is
			// suspended before any property is set. This keeps the controls from laying out or
			// validating half-configured state, for example a value arriving before its range.
			// Every call here is matched by a ResumeLayout or EndInit at the end of the method.
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbItemType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppPartNo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbBarcode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSupplier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceC_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDept)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceB_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceA_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrice_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtReplaceMe)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtReplaceMe_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCost)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCost_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppCost)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppCost_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMPQ)).BeginInit();
			// The Special page suspends its layout before its own children are configured.
			this.ultraTabPageControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoDiscount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkInactive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RestockLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtReorderPoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNotes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPicture)).BeginInit();
			// The Create page is suspended separately from the other two pages, and its combos and
			// quantity editors are begin-initialized with it.
			this.ultraTabPageControl8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtAutoQty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbItemProfile)).BeginInit();
			// The panel's client area and the panel itself are suspended separately, matching the
			// two ResumeLayout calls near the end.
			this.ultraPanel1.ClientArea.SuspendLayout();
			this.ultraPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabItemAttrib)).BeginInit();
			// The tab control is both begin-initialized and layout-suspended, because its tabs,
			// pages and shared page are all assigned while it is still empty.
			this.tabItemAttrib.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtChildQty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUserField1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField5)).BeginInit();
			// The group box is suspended before its sixteen legend labels are added, so it lays
			// them out once at the end.
			this.ultraGroupBox1.SuspendLayout();
			// The form is suspended last and resumed last, which holds off its layout until every
			// child container has settled.
			this._form.SuspendLayout();
			this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
			// Both ribbon application-menu appearances refer to their image by string key. Nothing
			// in this method assigns an image list to the toolbar, so the key can resolve only
			// through an image source already available to the toolbar.
			Appearance appearance222 = new Appearance();
			appearance222.Image = "SelneRia_Large 32.ico";
			this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance222;
			Appearance appearance223 = new Appearance();
			appearance223.Image = "SelneRia_Large 32.ico";
			this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance223;
			// The ribbon is made visible and every toolbar customization, docking, floating and
			// hiding option is turned off. Users therefore cannot rearrange the toolbar on this
			// window.
			this._cardViewManager.ToolBar.Ribbon.Visible = true;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			// All toolbar button clicks go through the single OnToolBarToolClick handler, which
			// must tell tools apart by the tool reported in its event arguments.
			this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnToolBarToolClick);
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel42);
			// Controls are added to the Item page in this order, which sets their z-order.
			// Keyboard order comes from the TabIndex values assigned to each control below.
			this.ultraTabPageControl1.Controls.Add(this.ctlExtDescription);
			this.ultraTabPageControl1.Controls.Add(this.ctlSubDesc3);
			this.ultraTabPageControl1.Controls.Add(this.ctlSubDesc2);
			this.ultraTabPageControl1.Controls.Add(this.ctlSubDesc1);
			this.ultraTabPageControl1.Controls.Add(this.ctlBinLocation);
			this.ultraTabPageControl1.Controls.Add(this.ctlDescription);
			this.ultraTabPageControl1.Controls.Add(this.ctlItemLookupCode);
			this.ultraTabPageControl1.Controls.Add(this.ctlMatrixLookupCode);
			this.ultraTabPageControl1.Controls.Add(this.ctlMatrixDescription);
			this.ultraTabPageControl1.Controls.Add(this.cmbItemType);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel2);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel3);
			this.ultraTabPageControl1.Controls.Add(this.txtSuppPartNo);
			this.ultraTabPageControl1.Controls.Add(this.cmbBarcode);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel5);
			this.ultraTabPageControl1.Controls.Add(this.txtWeight);
			this.ultraTabPageControl1.Controls.Add(this.txtSupplier);
			this.ultraTabPageControl1.Controls.Add(this.cmbTax);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel4);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel10);
			this.ultraTabPageControl1.Controls.Add(this.txtPriceC);
			this.ultraTabPageControl1.Controls.Add(this.txtPriceC_1);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel22);
			this.ultraTabPageControl1.Controls.Add(this.txtDept);
			this.ultraTabPageControl1.Controls.Add(this.txtPriceB);
			this.ultraTabPageControl1.Controls.Add(this.txtPriceB_1);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel21);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel18);
			this.ultraTabPageControl1.Controls.Add(this.txtPriceA);
			this.ultraTabPageControl1.Controls.Add(this.txtPriceA_1);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel20);
			this.ultraTabPageControl1.Controls.Add(this.txtCat);
			this.ultraTabPageControl1.Controls.Add(this.txtPrice);
			this.ultraTabPageControl1.Controls.Add(this.txtPrice_1);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel11);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel12);
			this.ultraTabPageControl1.Controls.Add(this.txtReplaceMe);
			this.ultraTabPageControl1.Controls.Add(this.txtReplaceMe_1);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel19);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel7);
			this.ultraTabPageControl1.Controls.Add(this.txtCost);
			this.ultraTabPageControl1.Controls.Add(this.txtCost_1);
			this.ultraTabPageControl1.Controls.Add(this.lblCost);
			this.ultraTabPageControl1.Controls.Add(this.txtSuppCost);
			this.ultraTabPageControl1.Controls.Add(this.txtSuppCost_1);
			this.ultraTabPageControl1.Controls.Add(this.lblSupplierCost);
			this.ultraTabPageControl1.Controls.Add(this.txtMPQ);
			this.ultraTabPageControl1.Controls.Add(this.ultraLabel8);
			// Like the Special page and the shared controls page, this page starts far off-screen.
			// The tab control brings it into view only when its tab is selected.
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			// All three pages and the shared controls page share this 754 by 402 size, which fits
			// inside the 758 by 426 tab control once the tab row is taken into account.
			this.ultraTabPageControl1.Size = new System.Drawing.Size(754, 402);
			// 
			// ultraLabel42
			// 
			Appearance appearance62 = new Appearance();
			appearance62.BackColor = System.Drawing.Color.Transparent;
			appearance62.BackColor2 = System.Drawing.Color.Transparent;
			// This label starts hidden with the select-profile caption. It is placed on the Item
			// page, while the visible item profile selector is on the Create page.
			this.ultraLabel42.Appearance = appearance62;
			this.ultraLabel42.Location = new System.Drawing.Point(6, 16);
			this.ultraLabel42.Name = "ultraLabel42";
			this.ultraLabel42.Size = new System.Drawing.Size(135, 18);
			this.ultraLabel42.TabIndex = 46;
			this.ultraLabel42.Text = MELDADEX.APP.Resources.CentralResource.LBL_SELECTPROFILE;
			this.ultraLabel42.Visible = false;
			// The extended description control is 57 pixels high instead of 33, so it occupies two
			// rows' worth of space between the description and the bin location.
			this.ctlExtDescription.BackColor = System.Drawing.Color.Transparent;
			this.ctlExtDescription.ButtonRight = false;
			this.ctlExtDescription.Caption = MELDADEX.APP.Resources.AppResource.ITEM_COLCAP_EXTDESC + ":";
			this.ctlExtDescription.Code = false;
			this.ctlExtDescription.Location = new System.Drawing.Point(3, 97);
			this.ctlExtDescription.Mask = null;
			this.ctlExtDescription.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlExtDescription.Name = "ctlExtDescription";
			this.ctlExtDescription.Size = new System.Drawing.Size(353, 57);
			this.ctlExtDescription.TabIndex = 3;
			// The type value set on each MaskButton1 is 1 for the extended description, bin
			// location and description, and 0 for the rest. The control's own code decides what
			// the value changes.
			this.ctlExtDescription.type = 1;
			// Every MaskButton1 on the page raises btnMaskClickEvent into the same
			// CtlItemLookupCode_btnMaskClickEvent handler. That handler has to use the sender to
			// know which field's button was pressed.
			this.ctlExtDescription.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// ctlSubDesc3
			// 
			this.ctlSubDesc3.BackColor = System.Drawing.Color.Transparent;
			this.ctlSubDesc3.ButtonRight = false;
			this.ctlSubDesc3.Caption = MELDADEX.APP.Resources.AppResource.COL_CAP_SUB_DESC3 + ":";
			this.ctlSubDesc3.Code = false;
			// The three sub-description controls are stacked 27 pixels apart, at y 181, 208 and
			// 235, below the bin location. Their TabIndex values 5, 6 and 7 follow the same
			// top-to-bottom order.
			this.ctlSubDesc3.Location = new System.Drawing.Point(3, 235);
			this.ctlSubDesc3.Mask = null;
			this.ctlSubDesc3.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlSubDesc3.Name = "ctlSubDesc3";
			this.ctlSubDesc3.Size = new System.Drawing.Size(353, 33);
			this.ctlSubDesc3.TabIndex = 7;
			this.ctlSubDesc3.type = 0;
			this.ctlSubDesc3.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// ctlSubDesc2
			// 
			this.ctlSubDesc2.BackColor = System.Drawing.Color.Transparent;
			this.ctlSubDesc2.ButtonRight = false;
			this.ctlSubDesc2.Caption = MELDADEX.APP.Resources.AppResource.COL_CAP_SUB_DESC2 + ":";
			this.ctlSubDesc2.Code = false;
			this.ctlSubDesc2.Location = new System.Drawing.Point(3, 208);
			this.ctlSubDesc2.Mask = null;
			this.ctlSubDesc2.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlSubDesc2.Name = "ctlSubDesc2";
			this.ctlSubDesc2.Size = new System.Drawing.Size(353, 33);
			this.ctlSubDesc2.TabIndex = 6;
			this.ctlSubDesc2.type = 0;
			this.ctlSubDesc2.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// ctlSubDesc1
			// 
			this.ctlSubDesc1.BackColor = System.Drawing.Color.Transparent;
			this.ctlSubDesc1.ButtonRight = false;
			this.ctlSubDesc1.Caption = MELDADEX.APP.Resources.AppResource.COL_CAP_SUB_DESC1 + ":";
			this.ctlSubDesc1.Code = false;
			this.ctlSubDesc1.Location = new System.Drawing.Point(3, 181);
			this.ctlSubDesc1.Mask = null;
			this.ctlSubDesc1.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlSubDesc1.Name = "ctlSubDesc1";
			this.ctlSubDesc1.Size = new System.Drawing.Size(353, 33);
			this.ctlSubDesc1.TabIndex = 5;
			this.ctlSubDesc1.type = 0;
			this.ctlSubDesc1.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// ctlBinLocation
			// 
			this.ctlBinLocation.BackColor = System.Drawing.Color.Transparent;
			this.ctlBinLocation.ButtonRight = false;
			this.ctlBinLocation.Caption = MELDADEX.APP.Resources.AppResource.FLD_ITEM_BINL + ":";
			// Code is true for the bin location, item lookup code, matrix lookup code and matrix
			// description, and false for the description fields. Any behavior tied to Code follows
			// that split.
			this.ctlBinLocation.Code = true;
			this.ctlBinLocation.Location = new System.Drawing.Point(3, 153);
			this.ctlBinLocation.Mask = null;
			this.ctlBinLocation.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlBinLocation.Name = "ctlBinLocation";
			this.ctlBinLocation.Size = new System.Drawing.Size(353, 33);
			this.ctlBinLocation.TabIndex = 4;
			this.ctlBinLocation.type = 1;
			this.ctlBinLocation.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// ctlDescription
			// 
			this.ctlDescription.BackColor = System.Drawing.Color.Transparent;
			this.ctlDescription.ButtonRight = false;
			this.ctlDescription.Caption = MELDADEX.APP.Resources.AppResource.FLD_ITEM_DESC + ":";
			this.ctlDescription.Code = false;
			this.ctlDescription.Location = new System.Drawing.Point(3, 68);
			this.ctlDescription.Mask = null;
			this.ctlDescription.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlDescription.Name = "ctlDescription";
			this.ctlDescription.Size = new System.Drawing.Size(353, 33);
			this.ctlDescription.TabIndex = 2;
			this.ctlDescription.type = 1;
			this.ctlDescription.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// ctlItemLookupCode
			// 
			this.ctlItemLookupCode.BackColor = System.Drawing.Color.Transparent;
			this.ctlItemLookupCode.ButtonRight = false;
			this.ctlItemLookupCode.Caption = MELDADEX.APP.Resources.AppResource.LBL_LOOKUP_CODE + ":";
			this.ctlItemLookupCode.Code = true;
			// The item lookup code sits directly under the hidden profile label and takes TabIndex
			// 1, right after the item type combo, which takes 0.
			this.ctlItemLookupCode.Location = new System.Drawing.Point(3, 41);
			this.ctlItemLookupCode.Mask = null;
			this.ctlItemLookupCode.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlItemLookupCode.Name = "ctlItemLookupCode";
			this.ctlItemLookupCode.Size = new System.Drawing.Size(352, 33);
			this.ctlItemLookupCode.TabIndex = 1;
			this.ctlItemLookupCode.type = 0;
			this.ctlItemLookupCode.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// ctlMatrixLookupCode
			// 
			this.ctlMatrixLookupCode.BackColor = System.Drawing.Color.Transparent;
			this.ctlMatrixLookupCode.ButtonRight = false;
			this.ctlMatrixLookupCode.Caption = MELDADEX.APP.Resources.AppResource.BTN_CHILED_LOOKUP_CODE;
			this.ctlMatrixLookupCode.Code = true;
			// The matrix lookup code and matrix description sit at the bottom right of the Item
			// page, below the price editors, and start hidden.
			this.ctlMatrixLookupCode.Location = new System.Drawing.Point(374, 341);
			this.ctlMatrixLookupCode.Mask = null;
			this.ctlMatrixLookupCode.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlMatrixLookupCode.Name = "ctlMatrixLookupCode";
			this.ctlMatrixLookupCode.Size = new System.Drawing.Size(352, 33);
			this.ctlMatrixLookupCode.TabIndex = 24;
			this.ctlMatrixLookupCode.type = 0;
			this.ctlMatrixLookupCode.Visible = false;
			this.ctlMatrixLookupCode.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// Only the matrix lookup code also forwards its txtMaskcmbClickEvent, to
			// CtlMatrixLookupCode_txtMaskcmbClickEvent, in addition to the shared mask button
			// handler.
			this.ctlMatrixLookupCode.txtMaskcmbClickEvent += new System.EventHandler<System.EventArgs>(this.CtlMatrixLookupCode_txtMaskcmbClickEvent);
			// Keystrokes in the matrix lookup code go to CtlMatrixLookupCode_KeyPress. Through its
			// KeyPressEventArgs the handler can inspect the key and mark it handled.
			this.ctlMatrixLookupCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CtlMatrixLookupCode_KeyPress);
			// 
			// ctlMatrixDescription
			// 
			this.ctlMatrixDescription.BackColor = System.Drawing.Color.Transparent;
			this.ctlMatrixDescription.ButtonRight = false;
			this.ctlMatrixDescription.Caption = MELDADEX.APP.Resources.AppResource.LBL_CHIELD_DESC;
			this.ctlMatrixDescription.Code = true;
			this.ctlMatrixDescription.Location = new System.Drawing.Point(374, 370);
			this.ctlMatrixDescription.Mask = null;
			this.ctlMatrixDescription.MinimumSize = new System.Drawing.Size(194, 33);
			this.ctlMatrixDescription.Name = "ctlMatrixDescription";
			this.ctlMatrixDescription.Size = new System.Drawing.Size(352, 33);
			this.ctlMatrixDescription.TabIndex = 25;
			this.ctlMatrixDescription.type = 0;
			this.ctlMatrixDescription.Visible = false;
			this.ctlMatrixDescription.btnMaskClickEvent += new System.EventHandler<System.EventArgs>(this.CtlItemLookupCode_btnMaskClickEvent);
			// 
			// cmbItemType
			// 
			this.cmbItemType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbItemType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbItemType.Location = new System.Drawing.Point(508, 48);
			this.cmbItemType.Name = "cmbItemType";
			this.cmbItemType.Size = new System.Drawing.Size(208, 21);
			this.cmbItemType.TabIndex = 0;
			// The combo stores the Id of the selected item as its value and shows the item's Name.
			// Code reading the value gets the Id, not the caption.
			this.cmbItemType.ValueMember = "Id";
			this.cmbItemType.DisplayMember = "Name";
			// 
			// ultraLabel2
			// 
			Appearance appearance64 = new Appearance();
			appearance64.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel2.Appearance = appearance64;
			this.ultraLabel2.Location = new System.Drawing.Point(6, 380);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel2.TabIndex = 12;
			// Captions are built from resource strings with a colon appended. Changing a resource
			// changes the visible caption everywhere that resource is used.
			this.ultraLabel2.Text = MELDADEX.APP.Resources.AppResource.LBL_WEIGHT + ":";
			// 
			// ultraLabel3
			// 
			Appearance appearance65 = new Appearance();
			appearance65.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel3.Appearance = appearance65;
			this.ultraLabel3.Location = new System.Drawing.Point(374, 52);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel3.TabIndex = 6;
			this.ultraLabel3.Text = MELDADEX.APP.Resources.AppResource.ITEM_COLCAP_ITEMTY + ":";
			// 
			// txtSuppPartNo
			// 
			this.txtSuppPartNo.Location = new System.Drawing.Point(508, 101);
			this.txtSuppPartNo.Name = "txtSuppPartNo";
			this.txtSuppPartNo.Size = new System.Drawing.Size(208, 21);
			this.txtSuppPartNo.TabIndex = 14;
			// 
			// cmbBarcode
			// 
			this.cmbBarcode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbBarcode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbBarcode.Location = new System.Drawing.Point(147, 348);
			this.cmbBarcode.Name = "cmbBarcode";
			this.cmbBarcode.Size = new System.Drawing.Size(205, 21);
			this.cmbBarcode.TabIndex = 11;
			this.cmbBarcode.ValueMember = "Id";
			this.cmbBarcode.DisplayMember = "Name";
			// 
			// ultraLabel5
			// 
			Appearance appearance66 = new Appearance();
			appearance66.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel5.Appearance = appearance66;
			this.ultraLabel5.Location = new System.Drawing.Point(374, 104);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(116, 18);
			this.ultraLabel5.TabIndex = 6;
			this.ultraLabel5.Text = MELDADEX.APP.Resources.AppResource.WIZ_LBL_SUPPLIER_PART_NO + ":";
			// 
			// txtWeight
			// 
			this.txtWeight.Location = new System.Drawing.Point(147, 374);
			this.txtWeight.Name = "txtWeight";
			// Setting PromptChar to a space makes unfilled positions of the numeric mask show as
			// blanks instead of the editor's default prompt character. The same setting is
			// repeated on every numeric editor in this method.
			this.txtWeight.PromptChar = ' ';
			this.txtWeight.Size = new System.Drawing.Size(137, 21);
			this.txtWeight.TabIndex = 12;
			// 
			// txtSupplier
			// 
			this.txtSupplier.TabIndex = 13;
			this.txtSupplier.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.txtSupplier.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.txtSupplier.Location = new System.Drawing.Point(508, 75);
			this.txtSupplier.Name = "txtSupplier";
			this.txtSupplier.Size = new System.Drawing.Size(208, 21);
			this.txtSupplier.ValueMember = "Id";
			this.txtSupplier.DisplayMember = "Name";
			// Changing the supplier runs TxtSupplier_ValueChanged. Because it is wired here,
			// before the Load handler fills the combo, it will also fire for values set during
			// loading.
			this.txtSupplier.ValueChanged += new System.EventHandler(this.TxtSupplier_ValueChanged);
			// 
			// cmbTax
			// 
			this.cmbTax.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbTax.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbTax.Location = new System.Drawing.Point(147, 322);
			this.cmbTax.Name = "cmbTax";
			this.cmbTax.Size = new System.Drawing.Size(205, 21);
			this.cmbTax.TabIndex = 10;
			this.cmbTax.ValueMember = "Id";
			this.cmbTax.DisplayMember = "Name";
			// 
			// ultraLabel4
			// 
			Appearance appearance67 = new Appearance();
			appearance67.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel4.Appearance = appearance67;
			this.ultraLabel4.Location = new System.Drawing.Point(374, 76);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel4.TabIndex = 6;
			this.ultraLabel4.Text = MELDADEX.APP.Resources.AppResource.FLD_ITEM_SUPP + ":";
			// 
			// ultraLabel10
			// 
			Appearance appearance68 = new Appearance();
			appearance68.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel10.Appearance = appearance68;
			this.ultraLabel10.Location = new System.Drawing.Point(6, 272);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel10.TabIndex = 6;
			this.ultraLabel10.Text = MELDADEX.APP.Resources.AppResource.FLD_ITEM_DEP + ":";
			// 
			// txtPriceC
			// 
			this.txtPriceC.Location = new System.Drawing.Point(508, 317);
			this.txtPriceC.Name = "txtPriceC";
			// Decimal lets price C hold fractional amounts, like every other price and cost editor
			// on this page.
			this.txtPriceC.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPriceC.PromptChar = ' ';
			this.txtPriceC.Size = new System.Drawing.Size(100, 21);
			this.txtPriceC.TabIndex = 23;
			// All fourteen cost and price editors, visible and hidden partners alike, share
			// TxtSuppCost_ValueChanged. Any change to one of them runs the same logic, and that
			// handler has to use the sender if it treats fields differently.
			this.txtPriceC.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			// Leaving price C runs TxtPriceC_LostFocus. Each editor in the cost and price block
			// has its own LostFocus handler, unlike the shared ValueChanged.
			this.txtPriceC.LostFocus += new System.EventHandler(this.TxtPriceC_LostFocus);
			// 
			// txtPriceC_1
			// 
			this.txtPriceC_1.Location = new System.Drawing.Point(618, 317);
			this.txtPriceC_1.Name = "txtPriceC_1";
			this.txtPriceC_1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPriceC_1.PromptChar = ' ';
			this.txtPriceC_1.Size = new System.Drawing.Size(100, 21);
			// The main editor and its partner share TabIndex 23. When both are visible, the tie is
			// resolved by the controls' order in the page rather than by this number.
			this.txtPriceC_1.TabIndex = 23;
			// The partner starts hidden. It takes no focus or keyboard input until other code
			// makes it visible.
			this.txtPriceC_1.Visible = false;
			this.txtPriceC_1.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtPriceC_1.LostFocus += new System.EventHandler(this.TxtPriceC_1_LostFocus);
			// 
			// ultraLabel22
			// 
			Appearance appearance69 = new Appearance();
			appearance69.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel22.Appearance = appearance69;
			this.ultraLabel22.Location = new System.Drawing.Point(374, 321);
			this.ultraLabel22.Name = "ultraLabel22";
			this.ultraLabel22.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel22.TabIndex = 4;
			this.ultraLabel22.Text = MELDADEX.APP.Resources.AppResource.COL_CAP_PRICEC + ":";
			// 
			// txtDept
			// 
			this.txtDept.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.txtDept.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.txtDept.Location = new System.Drawing.Point(147, 270);
			this.txtDept.Name = "txtDept";
			this.txtDept.Size = new System.Drawing.Size(205, 21);
			this.txtDept.TabIndex = 8;
			this.txtDept.ValueMember = "Id";
			this.txtDept.DisplayMember = "Name";
			// The department combo reports SelectionChanged rather than ValueChanged, so
			// OnDepartmentsSelectionChanged runs when the user picks a different list entry.
			this.txtDept.SelectionChanged += new System.EventHandler(this.OnDepartmentsSelectionChanged);
			// 
			// txtPriceB
			// 
			this.txtPriceB.Location = new System.Drawing.Point(508, 290);
			this.txtPriceB.Name = "txtPriceB";
			this.txtPriceB.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPriceB.PromptChar = ' ';
			this.txtPriceB.Size = new System.Drawing.Size(100, 21);
			this.txtPriceB.TabIndex = 22;
			this.txtPriceB.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtPriceB.LostFocus += new System.EventHandler(this.TxtPriceB_LostFocus);
			// 
			// txtPriceB_1
			// 
			this.txtPriceB_1.Location = new System.Drawing.Point(618, 290);
			this.txtPriceB_1.Name = "txtPriceB_1";
			this.txtPriceB_1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPriceB_1.PromptChar = ' ';
			this.txtPriceB_1.Size = new System.Drawing.Size(100, 21);
			this.txtPriceB_1.TabIndex = 22;
			this.txtPriceB_1.Visible = false;
			this.txtPriceB_1.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtPriceB_1.LostFocus += new System.EventHandler(this.TxtPriceB_1_LostFocus);
			// 
			// ultraLabel21
			// 
			Appearance appearance70 = new Appearance();
			appearance70.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel21.Appearance = appearance70;
			this.ultraLabel21.Location = new System.Drawing.Point(374, 294);
			this.ultraLabel21.Name = "ultraLabel21";
			this.ultraLabel21.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel21.TabIndex = 4;
			this.ultraLabel21.Text = MELDADEX.APP.Resources.AppResource.COL_CAP_PRICEB + ":";
			// 
			// ultraLabel18
			// 
			Appearance appearance71 = new Appearance();
			appearance71.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel18.Appearance = appearance71;
			this.ultraLabel18.Location = new System.Drawing.Point(6, 326);
			this.ultraLabel18.Name = "ultraLabel18";
			this.ultraLabel18.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel18.TabIndex = 6;
			this.ultraLabel18.Text = MELDADEX.APP.Resources.AppResource.LBL_TAX + ":";
			// 
			// txtPriceA
			// 
			this.txtPriceA.Location = new System.Drawing.Point(508, 263);
			this.txtPriceA.Name = "txtPriceA";
			this.txtPriceA.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPriceA.PromptChar = ' ';
			this.txtPriceA.Size = new System.Drawing.Size(100, 21);
			this.txtPriceA.TabIndex = 21;
			this.txtPriceA.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtPriceA.LostFocus += new System.EventHandler(this.TxtPriceA_LostFocus);
			// 
			// txtPriceA_1
			// 
			this.txtPriceA_1.Location = new System.Drawing.Point(618, 263);
			this.txtPriceA_1.Name = "txtPriceA_1";
			this.txtPriceA_1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPriceA_1.PromptChar = ' ';
			this.txtPriceA_1.Size = new System.Drawing.Size(100, 21);
			this.txtPriceA_1.TabIndex = 21;
			this.txtPriceA_1.Visible = false;
			this.txtPriceA_1.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtPriceA_1.LostFocus += new System.EventHandler(this.TxtPriceA_1_LostFocus);
			// 
			// ultraLabel20
			// 
			Appearance appearance72 = new Appearance();
			appearance72.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel20.Appearance = appearance72;
			this.ultraLabel20.Location = new System.Drawing.Point(374, 267);
			this.ultraLabel20.Name = "ultraLabel20";
			this.ultraLabel20.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel20.TabIndex = 4;
			this.ultraLabel20.Text = MELDADEX.APP.Resources.AppResource.COL_CAP_PRICEA + ":";
			// 
			// txtCat
			// 
			this.txtCat.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.txtCat.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.txtCat.Location = new System.Drawing.Point(147, 297);
			this.txtCat.Name = "txtCat";
			this.txtCat.Size = new System.Drawing.Size(205, 21);
			this.txtCat.TabIndex = 9;
			this.txtCat.ValueMember = "Id";
			this.txtCat.DisplayMember = "Name";
			// 
			// txtPrice
			// 
			this.txtPrice.Location = new System.Drawing.Point(508, 236);
			this.txtPrice.Name = "txtPrice";
			this.txtPrice.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPrice.PromptChar = ' ';
			this.txtPrice.Size = new System.Drawing.Size(100, 21);
			this.txtPrice.TabIndex = 20;
			this.txtPrice.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtPrice.LostFocus += new System.EventHandler(this.TxtPrice_LostFocus);
			// 
			// txtPrice_1
			// 
			this.txtPrice_1.Location = new System.Drawing.Point(618, 236);
			this.txtPrice_1.Name = "txtPrice_1";
			this.txtPrice_1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtPrice_1.PromptChar = ' ';
			this.txtPrice_1.Size = new System.Drawing.Size(100, 21);
			this.txtPrice_1.TabIndex = 20;
			this.txtPrice_1.Visible = false;
			this.txtPrice_1.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtPrice_1.LostFocus += new System.EventHandler(this.TxtPrice_1_LostFocus);
			// 
			// ultraLabel11
			// 
			Appearance appearance73 = new Appearance();
			appearance73.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel11.Appearance = appearance73;
			this.ultraLabel11.Location = new System.Drawing.Point(6, 299);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel11.TabIndex = 6;
			this.ultraLabel11.Text = MELDADEX.APP.Resources.AppResource.LBL_CATEGORY + ":";
			// 
			// ultraLabel12
			// 
			Appearance appearance74 = new Appearance();
			appearance74.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel12.Appearance = appearance74;
			this.ultraLabel12.Location = new System.Drawing.Point(374, 240);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel12.TabIndex = 4;
			this.ultraLabel12.Text = MELDADEX.APP.Resources.AppResource.LBL_PRICE + ":";
			// 
			// txtReplaceMe
			// 
			this.txtReplaceMe.Location = new System.Drawing.Point(508, 209);
			this.txtReplaceMe.Name = "txtReplaceMe";
			this.txtReplaceMe.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtReplaceMe.PromptChar = ' ';
			this.txtReplaceMe.Size = new System.Drawing.Size(100, 21);
			this.txtReplaceMe.TabIndex = 19;
			this.txtReplaceMe.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtReplaceMe.LostFocus += new System.EventHandler(this.TxtReplaceMe_LostFocus);
			// 
			// txtReplaceMe_1
			// 
			this.txtReplaceMe_1.Location = new System.Drawing.Point(618, 209);
			this.txtReplaceMe_1.Name = "txtReplaceMe_1";
			this.txtReplaceMe_1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtReplaceMe_1.PromptChar = ' ';
			this.txtReplaceMe_1.Size = new System.Drawing.Size(100, 21);
			this.txtReplaceMe_1.TabIndex = 19;
			this.txtReplaceMe_1.Visible = false;
			this.txtReplaceMe_1.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtReplaceMe_1.LostFocus += new System.EventHandler(this.TxtReplaceMe_1_LostFocus);
			// 
			// ultraLabel19
			// 
			Appearance appearance75 = new Appearance();
			appearance75.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel19.Appearance = appearance75;
			this.ultraLabel19.Location = new System.Drawing.Point(6, 352);
			this.ultraLabel19.Name = "ultraLabel19";
			this.ultraLabel19.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel19.TabIndex = 6;
			this.ultraLabel19.Text = MELDADEX.APP.Resources.AppResource.FRM_CONF_OPT_BARC + ":";
			// 
			// ultraLabel7
			// 
			Appearance appearance76 = new Appearance();
			appearance76.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel7.Appearance = appearance76;
			this.ultraLabel7.Location = new System.Drawing.Point(374, 213);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(111, 15);
			this.ultraLabel7.TabIndex = 4;
			this.ultraLabel7.Text = MELDADEX.APP.Resources.AppResource.COL_CAP_REPLACEMENT_COST + ":";
			// 
			// txtCost
			// 
			this.txtCost.Location = new System.Drawing.Point(508, 182);
			this.txtCost.Name = "txtCost";
			this.txtCost.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtCost.PromptChar = ' ';
			this.txtCost.Size = new System.Drawing.Size(100, 21);
			this.txtCost.TabIndex = 18;
			this.txtCost.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtCost.LostFocus += new System.EventHandler(this.TxtCost_LostFocus);
			// 
			// txtCost_1
			// 
			this.txtCost_1.Location = new System.Drawing.Point(618, 182);
			this.txtCost_1.Name = "txtCost_1";
			this.txtCost_1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtCost_1.PromptChar = ' ';
			this.txtCost_1.Size = new System.Drawing.Size(100, 21);
			this.txtCost_1.TabIndex = 18;
			this.txtCost_1.Visible = false;
			this.txtCost_1.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtCost_1.LostFocus += new System.EventHandler(this.TxtCost_1_LostFocus);
			// 
			// lblCost
			// 
			Appearance appearance77 = new Appearance();
			appearance77.BackColor = System.Drawing.Color.Transparent;
			this.lblCost.Appearance = appearance77;
			this.lblCost.Location = new System.Drawing.Point(374, 186);
			this.lblCost.Name = "lblCost";
			this.lblCost.Size = new System.Drawing.Size(66, 15);
			this.lblCost.TabIndex = 4;
			this.lblCost.Text = MELDADEX.APP.Resources.AppResource.FLD_ITEM_COST + " :";
			// 
			// txtSuppCost
			// 
			this.txtSuppCost.Location = new System.Drawing.Point(508, 155);
			this.txtSuppCost.Name = "txtSuppCost";
			this.txtSuppCost.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtSuppCost.PromptChar = ' ';
			this.txtSuppCost.Size = new System.Drawing.Size(100, 21);
			this.txtSuppCost.TabIndex = 17;
			this.txtSuppCost.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtSuppCost.LostFocus += new System.EventHandler(this.TxtSuppCost_LostFocus);
			// 
			// txtSuppCost_1
			// 
			this.txtSuppCost_1.Location = new System.Drawing.Point(618, 155);
			this.txtSuppCost_1.Name = "txtSuppCost_1";
			this.txtSuppCost_1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
			this.txtSuppCost_1.PromptChar = ' ';
			this.txtSuppCost_1.Size = new System.Drawing.Size(100, 21);
			this.txtSuppCost_1.TabIndex = 17;
			this.txtSuppCost_1.Visible = false;
			this.txtSuppCost_1.ValueChanged += new System.EventHandler(this.TxtSuppCost_ValueChanged);
			this.txtSuppCost_1.LostFocus += new System.EventHandler(this.TxtSuppCost_1_LostFocus);
			// 
			// lblSupplierCost
			// 
			Appearance appearance78 = new Appearance();
			appearance78.BackColor = System.Drawing.Color.Transparent;
			this.lblSupplierCost.Appearance = appearance78;
			this.lblSupplierCost.Location = new System.Drawing.Point(374, 159);
			this.lblSupplierCost.Name = "ultraLabel9";
			this.lblSupplierCost.Size = new System.Drawing.Size(98, 21);
			this.lblSupplierCost.TabIndex = 4;
			this.lblSupplierCost.Text = MELDADEX.APP.Resources.AppResource.ITEMADDPRICE_LBL_SUPCOST + " :";
			// 
			// txtMPQ
			// 
			this.txtMPQ.Location = new System.Drawing.Point(508, 128);
			this.txtMPQ.Name = "txtMPQ";
			// Integer restricts the MPQ editor to whole numbers, so a fractional entry cannot be
			// typed.
			this.txtMPQ.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
			this.txtMPQ.PromptChar = ' ';
			this.txtMPQ.Size = new System.Drawing.Size(100, 21);
			this.txtMPQ.TabIndex = 16;
			// 
			// ultraLabel8
			// 
			Appearance appearance79 = new Appearance();
			appearance79.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel8.Appearance = appearance79;
			this.ultraLabel8.Location = new System.Drawing.Point(374, 130);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel8.TabIndex = 4;
			this.ultraLabel8.Text = MELDADEX.APP.Resources.AppResource.ITEMPRICE_LBL_MPQ + ":";
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.picItem);
			this.ultraTabPageControl4.Controls.Add(this.chkNoDiscount);
			this.ultraTabPageControl4.Controls.Add(this.chkInactive);
			this.ultraTabPageControl4.Controls.Add(this.RestockLevel);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel27);
			this.ultraTabPageControl4.Controls.Add(this.lblItemAlias);
			this.ultraTabPageControl4.Controls.Add(this.txtItemalias);
			this.ultraTabPageControl4.Controls.Add(this.txtReorderPoint);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel26);
			this.ultraTabPageControl4.Controls.Add(this.txtSuppTaxRate);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel25);
			this.ultraTabPageControl4.Controls.Add(this.txtNotes);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel24);
			this.ultraTabPageControl4.Controls.Add(this.txtPicture);
			this.ultraTabPageControl4.Controls.Add(this.ultraLabel23);
			this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			this.ultraTabPageControl4.Size = new System.Drawing.Size(754, 402);
			// 
			// picItem
			// 
			this.picItem.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.picItem.BackColor = System.Drawing.Color.Transparent;
			// Zoom scales the background image to fit the box while keeping its proportions, so
			// any image dimensions fit without distortion.
			this.picItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.picItem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picItem.Location = new System.Drawing.Point(5, 44);
			this.picItem.Name = "picItem";
			this.picItem.Size = new System.Drawing.Size(314, 355);
			this.picItem.TabIndex = 24;
			// TabStop false keeps the picture box out of keyboard navigation. Focus moves from the
			// picture path field straight to the right-hand column.
			this.picItem.TabStop = false;
			// 
			// txtItemalias
			// 
			this.txtItemalias.Location = new System.Drawing.Point(450, 255);
			// The alias accepts at most 25 characters. The notes box below accepts 250 and is the
			// only multiline text editor on the page.
			this.txtItemalias.MaxLength = 25;
			this.txtItemalias.Name = "txtItemAlias";
			this.txtItemalias.Size = new System.Drawing.Size(294, 71);
			this.txtItemalias.TabIndex = 25;
			// 
			// lblItemAlias
			// 
			Appearance appearance193 = new Appearance();
			appearance193.BackColor = System.Drawing.Color.Transparent;
			this.lblItemAlias.Appearance = appearance193;
			this.lblItemAlias.Location = new System.Drawing.Point(340, 255);
			this.lblItemAlias.Name = "lblItemAlias";
			this.lblItemAlias.Size = new System.Drawing.Size(99, 23);
			this.lblItemAlias.Text = MELDADEX.APP.Resources.AppResource.LBL_ALIAS + ":";
			// 
			// chkNoDiscount
			// 
			Appearance appearanceNoDisc = new Appearance();
			appearanceNoDisc.BackColor = System.Drawing.Color.Transparent;
			this.chkNoDiscount.Appearance = appearanceNoDisc;
			this.chkNoDiscount.BackColor = System.Drawing.Color.Transparent;
			this.chkNoDiscount.BackColorInternal = System.Drawing.Color.Transparent;
			// MiddleRight places the check box to the right of its caption, so these flags read as
			// a label followed by a box, like the labelled editors above them.
			this.chkNoDiscount.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkNoDiscount.Location = new System.Drawing.Point(339, 227);
			this.chkNoDiscount.Name = "chkNoDiscount";
			this.chkNoDiscount.Size = new System.Drawing.Size(122, 18);
			this.chkNoDiscount.TabIndex = 30;
			this.chkNoDiscount.Text = MELDADEX.APP.Resources.AppResource.WIZ_LBL_NOT_DISCOUNTABLE + ":";
			// 
			// chkInactive
			// 
			Appearance appearanceInactive = new Appearance();
			appearanceInactive.BackColor = System.Drawing.Color.Transparent;
			this.chkInactive.Appearance = appearanceInactive;
			this.chkInactive.BackColor = System.Drawing.Color.Transparent;
			this.chkInactive.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkInactive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkInactive.Location = new System.Drawing.Point(339, 203);
			this.chkInactive.Name = "chkInactive";
			this.chkInactive.Size = new System.Drawing.Size(122, 18);
			this.chkInactive.TabIndex = 29;
			this.chkInactive.Text = MELDADEX.APP.Resources.AppResource.LBL_INACTIVE;
			// 
			// RestockLevel
			// 
			this.RestockLevel.Location = new System.Drawing.Point(447, 169);
			this.RestockLevel.Name = "RestockLevel";
			this.RestockLevel.PromptChar = ' ';
			this.RestockLevel.Size = new System.Drawing.Size(137, 21);
			this.RestockLevel.TabIndex = 28;
			// 
			// ultraLabel27
			// 
			Appearance appearance124 = new Appearance();
			appearance124.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel27.Appearance = appearance124;
			this.ultraLabel27.Location = new System.Drawing.Point(339, 169);
			this.ultraLabel27.Name = "ultraLabel27";
			this.ultraLabel27.Size = new System.Drawing.Size(99, 23);
			this.ultraLabel27.TabIndex = 12;
			this.ultraLabel27.Text = MELDADEX.APP.Resources.AppResource.COL_CAPTION_RESTOCK_LEVEL + ":";
			// 
			// txtReorderPoint
			// 
			this.txtReorderPoint.Location = new System.Drawing.Point(447, 142);
			this.txtReorderPoint.Name = "txtReorderPoint";
			this.txtReorderPoint.PromptChar = ' ';
			this.txtReorderPoint.Size = new System.Drawing.Size(137, 21);
			this.txtReorderPoint.TabIndex = 27;
			// 
			// ultraLabel26
			// 
			Appearance appearance125 = new Appearance();
			appearance125.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel26.Appearance = appearance125;
			this.ultraLabel26.Location = new System.Drawing.Point(339, 142);
			this.ultraLabel26.Name = "ultraLabel26";
			this.ultraLabel26.Size = new System.Drawing.Size(99, 23);
			this.ultraLabel26.TabIndex = 12;
			this.ultraLabel26.Text = MELDADEX.APP.Resources.AppResource.COL_CAPTION_REORDER_POINT + ":";
			// 
			// txtSuppTaxRate
			// 
			this.txtSuppTaxRate.Location = new System.Drawing.Point(447, 115);
			this.txtSuppTaxRate.Name = "txtSuppTaxRate";
			this.txtSuppTaxRate.PromptChar = ' ';
			this.txtSuppTaxRate.Size = new System.Drawing.Size(137, 21);
			this.txtSuppTaxRate.TabIndex = 26;
			// The supplier tax rate is a Decimal editor whose input mask comes from
			// FormHelper.GetWindowSetting_PercentMask. It follows whatever percent mask that
			// helper returns at the time this method runs, not a mask fixed here.
			this.txtSuppTaxRate.NumericType = NumericType.Decimal;
			this.txtSuppTaxRate.MaskInput = MELDADEX.APP.Forms.FormHelper.GetWindowSetting_PercentMask();
			// 
			// ultraLabel25
			// 
			Appearance appearance126 = new Appearance();
			appearance126.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel25.Appearance = appearance126;
			this.ultraLabel25.Location = new System.Drawing.Point(339, 115);
			this.ultraLabel25.Name = "ultraLabel25";
			this.ultraLabel25.Size = new System.Drawing.Size(99, 23);
			this.ultraLabel25.TabIndex = 12;
			this.ultraLabel25.Text = MELDADEX.APP.Resources.AppResource.LBL_SUPP_TAXRATE + ":";
			// 
			// txtNotes
			// 
			this.txtNotes.Location = new System.Drawing.Point(447, 17);
			this.txtNotes.MaxLength = 250;
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.Size = new System.Drawing.Size(294, 71);
			this.txtNotes.TabIndex = 25;
			// 
			// ultraLabel24
			// 
			Appearance appearance128 = new Appearance();
			appearance128.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel24.Appearance = appearance128;
			this.ultraLabel24.Location = new System.Drawing.Point(339, 20);
			this.ultraLabel24.Name = "ultraLabel24";
			this.ultraLabel24.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel24.TabIndex = 11;
			this.ultraLabel24.Text = MELDADEX.APP.Resources.AppResource.CUST_LBL_NOTES + ":";
			// 
			// _imageList1
			// 
			this._imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(MELDADEX.Central.Manager.WinUI.Properties.Resources.imageList1_ImageStream));
			this._imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// Index 0 is keyed "lookup.ico" and index 1 "Delete.BMP". The picture editor's buttons
			// find their images by these exact keys, so renaming one side without the other leaves
			// a button without an icon.
			this._imageList1.Images.SetKeyName(0, "lookup.ico");
			this._imageList1.Images.SetKeyName(1, "Delete.BMP");
			// 
			// txtPicture
			// 
			Appearance appearance129 = new Appearance();
			// Button appearances name their images by key rather than by object. The key resolves
			// against the image list assigned to the picture editor a few steps later.
			appearance129.Image = "Delete.BMP";
			myButtonF1.Appearance = appearance129;
			myButtonF1.Key = "delete";
			Appearance appearance138 = new Appearance();
			appearance138.Image = "lookup.ico";
			myButtonF2.Appearance = appearance138;
			myButtonF2.Key = "lookup";
			// The delete button is added before the lookup button, so it appears first among the
			// right-hand buttons.
			this.txtPicture.ButtonsRight.Add(myButtonF1);
			this.txtPicture.ButtonsRight.Add(myButtonF2);
			this.txtPicture.Location = new System.Drawing.Point(101, 17);
			this.txtPicture.MaxLength = 5;
			this.txtPicture.Name = "txtPicture";
			// Assigning the image list is what lets the "Delete.BMP" and "lookup.ico" keys in the
			// button appearances resolve to images.
			this.txtPicture.ImageList = this._imageList1;
			// The picture field is read-only, so its value changes only through code, typically
			// the button handler, and never by typing.
			this.txtPicture.ReadOnly = true;
			this.txtPicture.Size = new System.Drawing.Size(218, 21);
			this.txtPicture.TabIndex = 10;
			// Both picture buttons report through OnPictureEditorButtonClick, which can use the
			// clicked button's Key ("delete" or "lookup") to choose its action.
			this.txtPicture.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnPictureEditorButtonClick);
			// 
			// ultraLabel23
			// 
			Appearance appearance130 = new Appearance();
			appearance130.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel23.Appearance = appearance130;
			this.ultraLabel23.Location = new System.Drawing.Point(5, 20);
			this.ultraLabel23.Name = "ultraLabel23";
			this.ultraLabel23.Size = new System.Drawing.Size(66, 15);
			this.ultraLabel23.TabIndex = 11;
			this.ultraLabel23.Text = MELDADEX.APP.Resources.AppResource.CUST_LBL_PICTURE + ":";
			// 
			// ultraTabPageControl8
			// 
			this.ultraTabPageControl8.Controls.Add(this.ultraGroupBox1);
			this.ultraTabPageControl8.Controls.Add(this.txtChildQty);
			this.ultraTabPageControl8.Controls.Add(this.lblSubMode);
			this.ultraTabPageControl8.Controls.Add(this.lblSubChild);
			this.ultraTabPageControl8.Controls.Add(this.txtAutoQty);
			this.ultraTabPageControl8.Controls.Add(this.cmbMode);
			this.ultraTabPageControl8.Controls.Add(this.cmbItemProfile);
			this.ultraTabPageControl8.Controls.Add(this.ultraLabel34);
			this.ultraTabPageControl8.Controls.Add(this.lblItemProfile);
			this.ultraTabPageControl8.Controls.Add(this.lblUserField1);
			this.ultraTabPageControl8.Controls.Add(this.lblUserField2);
			this.ultraTabPageControl8.Controls.Add(this.lblUserField3);
			this.ultraTabPageControl8.Controls.Add(this.lblUserField4);
			this.ultraTabPageControl8.Controls.Add(this.lblUserField5);
			this.ultraTabPageControl8.Controls.Add(this.txtUserField1);
			this.ultraTabPageControl8.Controls.Add(this.txtUserField2);
			this.ultraTabPageControl8.Controls.Add(this.txtUserField3);
			this.ultraTabPageControl8.Controls.Add(this.txtUserField4);
			this.ultraTabPageControl8.Controls.Add(this.txtUserField5);
			this.ultraTabPageControl8.Controls.Add(this.cmbUserField1);
			this.ultraTabPageControl8.Controls.Add(this.cmbUserField2);
			this.ultraTabPageControl8.Controls.Add(this.cmbUserField3);
			this.ultraTabPageControl8.Controls.Add(this.cmbUserField4);
			this.ultraTabPageControl8.Controls.Add(this.cmbUserField5);
			this.ultraTabPageControl8.Controls.Add(this.chkUserField1);
			this.ultraTabPageControl8.Controls.Add(this.chkUserField2);
			this.ultraTabPageControl8.Controls.Add(this.chkUserField3);
			this.ultraTabPageControl8.Controls.Add(this.chkUserField4);
			this.ultraTabPageControl8.Controls.Add(this.chkUserField5);
			this.ultraTabPageControl8.Controls.Add(this.numUserField1);
			this.ultraTabPageControl8.Controls.Add(this.numUserField2);
			this.ultraTabPageControl8.Controls.Add(this.numUserField3);
			this.ultraTabPageControl8.Controls.Add(this.numUserField4);
			this.ultraTabPageControl8.Controls.Add(this.numUserField5);
			// Unlike the other pages, the Create page starts at an on-screen position just below
			// the tab row, which matches its tab being added first.
			this.ultraTabPageControl8.Location = new System.Drawing.Point(1, 23);
			this.ultraTabPageControl8.Name = "ultraTabPageControl8";
			this.ultraTabPageControl8.Size = new System.Drawing.Size(754, 402);
			// 
			// txtAutoQty
			// 
			this.txtAutoQty.Location = new System.Drawing.Point(96, 53);
			// The limits 1 and 999 bound what the spin buttons and typing can produce. A value
			// outside them is not accepted by the editor.
			this.txtAutoQty.MaxValue = 999;
			this.txtAutoQty.MinValue = 1;
			this.txtAutoQty.Name = "txtAutoQty";
			this.txtAutoQty.PromptChar = ' ';
			this.txtAutoQty.Size = new System.Drawing.Size(103, 21);
			this.txtAutoQty.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			// SpinWrap makes spinning past 999 continue at the minimum and spinning below the
			// minimum continue at 999, instead of stopping at the bound.
			this.txtAutoQty.SpinWrap = true;
			this.txtAutoQty.TabIndex = 27;
			this.txtAutoQty.Value = 1;
			this.txtAutoQty.Visible = false;
			// 
			// ultraLabel34
			// 
			Appearance appearance121 = new Appearance();
			appearance121.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel34.Appearance = appearance121;
			this.ultraLabel34.Location = new System.Drawing.Point(16, 20);
			this.ultraLabel34.Name = "ultraLabel34";
			this.ultraLabel34.Size = new System.Drawing.Size(85, 19);
			this.ultraLabel34.TabIndex = 26;
			this.ultraLabel34.Text = MELDADEX.APP.Resources.AppResource.LBL_CREATE_MODE + ":";
			// 
			// cmbMode
			// 
			this.cmbMode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			// The three mode entries pair a data value used by code with a display text. BlankMode
			// shows as a single space, so the first entry looks empty in the list.
			valueListItem1.DataValue = "BlankMode";
			valueListItem1.DisplayText = " ";
			valueListItem2.DataValue = "AutoMode";
			valueListItem2.DisplayText = "Standard";
			valueListItem3.DataValue = "MatrixMode";
			valueListItem3.DisplayText = "Matrix";
			// The items are added in blank, standard, matrix order, which is the order users see
			// in the list.
			this.cmbMode.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this.cmbMode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbMode.Location = new System.Drawing.Point(96, 20);
			this.cmbMode.Name = "cmbMode";
			this.cmbMode.Size = new System.Drawing.Size(205, 21);
			this.cmbMode.TabIndex = 7;
			this.cmbMode.ValueMember = "Id";
			this.cmbMode.DisplayMember = "Name";
			// Choosing a mode runs OnModeSelectionChanged. That handler is the place where hidden
			// controls such as the quantity editors, the matrix fields and the matrix button can
			// be switched on, since all of them start hidden here.
			this.cmbMode.SelectionChanged += new System.EventHandler(this.OnModeSelectionChanged);
			// 
			// cmbItemProfile
			// 
			this.cmbItemProfile.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbItemProfile.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbItemProfile.Location = new System.Drawing.Point(450, 20);
			this.cmbItemProfile.Name = "cmbItemProfile";
			this.cmbItemProfile.Size = new System.Drawing.Size(205, 21);
			this.cmbItemProfile.TabIndex = 7;
			this.cmbItemProfile.ValueMember = "Id";
			this.cmbItemProfile.DisplayMember = "Name";
			// BeforeDropDown runs CmbItemProfile_BeforeDropDown just before the list opens.
			// Through its cancel argument the handler can stop the list from opening, or it can
			// fill the list first.
			this.cmbItemProfile.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.CmbItemProfile_BeforeDropDown);
			// 
			// lblItemProfile
			// 
			this.lblItemProfile.Appearance = appearance121;
			this.lblItemProfile.Location = new System.Drawing.Point(350, 20);
			this.lblItemProfile.Name = "lblItemProfile";
			this.lblItemProfile.Size = new System.Drawing.Size(85, 19);
			this.lblItemProfile.TabIndex = 26;
			this.lblItemProfile.Text = MELDADEX.APP.Resources.AppResource.LBL_ITEM_PROFILE + ":";
			// 
			// ultraPanel1
			// 
			Appearance appearance139 = new Appearance();
			appearance139.BackColor = System.Drawing.Color.Transparent;
			this.ultraPanel1.Appearance = appearance139;
			// Docking to the bottom keeps the panel at the bottom edge regardless of the tab
			// control. Its 25-pixel height leaves room for the 23-pixel matrix button.
			this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// ultraPanel1.ClientArea
			// 
			this.ultraPanel1.ClientArea.Controls.Add(this.btnMatrix);
			this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
			this.ultraPanel1.Name = "ultraPanel1";
			this.ultraPanel1.Size = new System.Drawing.Size(767, 25);
			this.ultraPanel1.TabIndex = 0;
			// 
			// tabItemAttrib
			// 
			this.tabItemAttrib.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabItemAttrib.Location = new System.Drawing.Point(0, 0);
			// The shared controls page is added to the tab control's Controls alongside the three
			// tab pages and is also assigned as SharedControlsPage.
			this.tabItemAttrib.Controls.Add(this.ultraTabSharedControlsPage2);
			this.tabItemAttrib.Controls.Add(this.ultraTabPageControl1);
			this.tabItemAttrib.Controls.Add(this.ultraTabPageControl4);
			this.tabItemAttrib.Controls.Add(this.ultraTabPageControl8);
			this.tabItemAttrib.Name = "tabItemAttrib";
			this.tabItemAttrib.SharedControlsPage = this.ultraTabSharedControlsPage2;
			this.tabItemAttrib.Size = new System.Drawing.Size(758, 426);
			this.tabItemAttrib.TabIndex = 11;
			this.tabItemAttrib.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
			// The tabs carry the keys "Item", "Special" and "Create". Code that selects or checks
			// a tab by key must use these exact strings.
			tabMainSV.Key = "Item";
			tabMainSV.TabPage = this.ultraTabPageControl1;
			tabMainSV.Text = MELDADEX.APP.Resources.AppResource.LBL_ITEM1;
			tbAttributesV.Key = "Special";
			tbAttributesV.TabPage = this.ultraTabPageControl4;
			tbAttributesV.Text = MELDADEX.APP.Resources.AppResource.LBL_SPECIAL;
			tbItemsV.Key = "Create";
			tbItemsV.TabPage = this.ultraTabPageControl8;
			tbItemsV.Text = MELDADEX.APP.Resources.AppResource.MNU_BATCH_CREATE1;
			// The Create tab is added first, so it is the leftmost tab and is listed before Item
			// and Special.
			this.tabItemAttrib.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            tbItemsV,
            tabMainSV,
            tbAttributesV});
			// 
			// ultraTabSharedControlsPage2
			// 
			this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
			this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(754, 402);
			// 
			// txtChildQty
			// 
			this.txtChildQty.Location = new System.Drawing.Point(519, 53);
			// The child quantity may be 0, unlike the auto quantity's minimum of 1. With SpinWrap,
			// spinning below 0 jumps to 999.
			this.txtChildQty.MaxValue = 999;
			this.txtChildQty.MinValue = 0;
			this.txtChildQty.Name = "txtChildQty";
			this.txtChildQty.PromptChar = ' ';
			this.txtChildQty.Size = new System.Drawing.Size(112, 21);
			this.txtChildQty.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			this.txtChildQty.SpinWrap = true;
			this.txtChildQty.TabIndex = 29;
			this.txtChildQty.Value = 0;
			this.txtChildQty.Visible = false;
			// SetChildItem runs on every value change, including the initial 0 assigned just above
			// if that assignment raises the event. Keep that in mind when changing what the
			// handler does.
			this.txtChildQty.ValueChanged += new System.EventHandler(this.SetChildItem);
			// 
			// lblSubMode
			// 
			Appearance appearance136 = new Appearance();
			appearance136.BackColor = System.Drawing.Color.Transparent;
			this.lblSubMode.Appearance = appearance136;
			this.lblSubMode.AutoSize = true;
			this.lblSubMode.Location = new System.Drawing.Point(16, 55);
			this.lblSubMode.Name = "lblSubMode";
			this.lblSubMode.Size = new System.Drawing.Size(85, 19);
			this.lblSubMode.TabIndex = 28;
			// This caption is a literal string, not a resource lookup, so it does not change with
			// the resource language as the neighboring captions do.
			this.lblSubMode.Text = "Quantity/Daimention :";
			this.lblSubMode.AutoSize = true;
			this.lblSubMode.Visible = false;
			// 
			// lblSubChild
			// 
			this.lblSubChild.Appearance = appearance136;
			this.lblSubChild.AutoSize = true;
			this.lblSubChild.Location = new System.Drawing.Point(420, 55);
			this.lblSubChild.Name = "lblSubChild";
			this.lblSubChild.Size = new System.Drawing.Size(85, 19);
			this.lblSubChild.AutoSize = true;
			this.lblSubChild.TabIndex = 28;
			this.lblSubChild.Text = MELDADEX.APP.Resources.AppResource.ITEMCARD_LBL_CHILDQUANTITY + ":";
			this.lblSubChild.Visible = false;
			// 
			// lblUserField1, lblUserField2, lblUserField3, lblUserField4, lblUserField5
			// 
			this.lblUserField1.Appearance = appearance121;
			this.lblUserField1.Location = new System.Drawing.Point(16, 100);
			// Every user-field control, whatever its kind, is given the Name "UserField". The
			// controls can only be told apart through their fields, not by Name.
			this.lblUserField1.Name = "UserField";
			this.lblUserField1.Size = new System.Drawing.Size(85, 19);
			this.lblUserField1.TabIndex = 26;
			// The labels start with the literal texts UserField1 to UserField5. Any other caption
			// has to be assigned after this method runs.
			this.lblUserField1.Text = "UserField1";

			this.lblUserField2.Appearance = appearance121;
			this.lblUserField2.Location = new System.Drawing.Point(16, 125);
			this.lblUserField2.Name = "UserField";
			this.lblUserField2.Size = new System.Drawing.Size(85, 19);
			this.lblUserField2.TabIndex = 26;
			this.lblUserField2.Text = "UserField2";

			this.lblUserField3.Appearance = appearance121;
			this.lblUserField3.Location = new System.Drawing.Point(16, 150);
			this.lblUserField3.Name = "UserField";
			this.lblUserField3.Size = new System.Drawing.Size(85, 19);
			this.lblUserField3.TabIndex = 26;
			this.lblUserField3.Text = "UserField3";

			this.lblUserField4.Appearance = appearance121;
			this.lblUserField4.Location = new System.Drawing.Point(16, 175);
			this.lblUserField4.Name = "UserField";
			this.lblUserField4.Size = new System.Drawing.Size(85, 19);
			this.lblUserField4.TabIndex = 26;
			this.lblUserField4.Text = "UserField4";

			this.lblUserField5.Appearance = appearance121;
			this.lblUserField5.Location = new System.Drawing.Point(16, 200);
			this.lblUserField5.Name = "UserField";
			this.lblUserField5.Size = new System.Drawing.Size(85, 19);
			this.lblUserField5.TabIndex = 26;
			this.lblUserField5.Text = "UserField5";

			// 
			// txtUserField1, txtUserField2, txtUserField3, txtUserField4, txtUserField5
			// 
			this.txtUserField1.Location = new System.Drawing.Point(120, 100);
			// Each user-field text editor accepts at most five characters.
			this.txtUserField1.MaxLength = 5;
			this.txtUserField1.Name = "UserField";
			this.txtUserField1.Size = new System.Drawing.Size(150, 21);
			this.txtUserField1.TabIndex = 10;

			this.txtUserField2.Location = new System.Drawing.Point(120, 125);
			this.txtUserField2.MaxLength = 5;
			this.txtUserField2.Name = "UserField";
			this.txtUserField2.Size = new System.Drawing.Size(150, 21);
			this.txtUserField2.TabIndex = 10;

			this.txtUserField3.Location = new System.Drawing.Point(120, 150);
			this.txtUserField3.MaxLength = 5;
			this.txtUserField3.Name = "UserField";
			this.txtUserField3.Size = new System.Drawing.Size(150, 21);
			this.txtUserField3.TabIndex = 10;

			this.txtUserField4.Location = new System.Drawing.Point(120, 175);
			this.txtUserField4.MaxLength = 5;
			this.txtUserField4.Name = "UserField";
			this.txtUserField4.Size = new System.Drawing.Size(150, 21);
			this.txtUserField4.TabIndex = 10;

			this.txtUserField5.Location = new System.Drawing.Point(120, 200);
			this.txtUserField5.MaxLength = 5;
			this.txtUserField5.Name = "UserField";
			this.txtUserField5.Size = new System.Drawing.Size(150, 21);
			this.txtUserField5.TabIndex = 10;

			// 
			// cmbUserField1, cmbUserField2, cmbUserField3, cmbUserField4, cmbUserField5
			// 
			this.cmbUserField1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbUserField1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbUserField1.Location = new System.Drawing.Point(280, 100);
			this.cmbUserField1.Name = "UserField";
			this.cmbUserField1.Size = new System.Drawing.Size(150, 21);
			this.cmbUserField1.TabIndex = 9;
			this.cmbUserField1.ValueMember = "Id";
			this.cmbUserField1.DisplayMember = "Name";

			this.cmbUserField2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbUserField2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbUserField2.Location = new System.Drawing.Point(280, 125);
			this.cmbUserField2.Name = "UserField";
			this.cmbUserField2.Size = new System.Drawing.Size(150, 21);
			this.cmbUserField2.TabIndex = 9;
			this.cmbUserField2.ValueMember = "Id";
			this.cmbUserField2.DisplayMember = "Name";

			this.cmbUserField3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbUserField3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbUserField3.Location = new System.Drawing.Point(280, 150);
			this.cmbUserField3.Name = "UserField";
			this.cmbUserField3.Size = new System.Drawing.Size(150, 21);
			this.cmbUserField3.TabIndex = 9;
			this.cmbUserField3.ValueMember = "Id";
			this.cmbUserField3.DisplayMember = "Name";

			this.cmbUserField4.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbUserField4.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbUserField4.Location = new System.Drawing.Point(280, 175);
			this.cmbUserField4.Name = "UserField";
			this.cmbUserField4.Size = new System.Drawing.Size(150, 21);
			this.cmbUserField4.TabIndex = 9;
			this.cmbUserField4.ValueMember = "Id";
			this.cmbUserField4.DisplayMember = "Name";

			this.cmbUserField5.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
			this.cmbUserField5.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbUserField5.Location = new System.Drawing.Point(280, 200);
			this.cmbUserField5.Name = "UserField";
			this.cmbUserField5.Size = new System.Drawing.Size(150, 21);
			this.cmbUserField5.TabIndex = 9;
			this.cmbUserField5.ValueMember = "Id";
			this.cmbUserField5.DisplayMember = "Name";

			// 
			// chkUserField1, chkUserField2, chkUserField3, chkUserField4, chkUserField5
			// 
			this.chkUserField1.Appearance = appearanceInactive;
			this.chkUserField1.BackColor = System.Drawing.Color.Transparent;
			this.chkUserField1.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkUserField1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkUserField1.Location = new System.Drawing.Point(450, 100);
			this.chkUserField1.Name = "UserField";
			// At 14 pixels wide and with empty text, each user-field check box shows only its box,
			// and the row label supplies the meaning.
			this.chkUserField1.Size = new System.Drawing.Size(14, 18);
			this.chkUserField1.TabIndex = 29;
			this.chkUserField1.Text = "";

			this.chkUserField2.Appearance = appearanceInactive;
			this.chkUserField2.BackColor = System.Drawing.Color.Transparent;
			this.chkUserField2.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkUserField2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkUserField2.Location = new System.Drawing.Point(450, 125);
			this.chkUserField2.Name = "UserField";
			this.chkUserField2.Size = new System.Drawing.Size(14, 18);
			this.chkUserField2.TabIndex = 29;
			this.chkUserField2.Text = "";

			this.chkUserField3.Appearance = appearanceInactive;
			this.chkUserField3.BackColor = System.Drawing.Color.Transparent;
			this.chkUserField3.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkUserField3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkUserField3.Location = new System.Drawing.Point(450, 150);
			this.chkUserField3.Name = "UserField";
			this.chkUserField3.Size = new System.Drawing.Size(14, 18);
			this.chkUserField3.TabIndex = 29;
			this.chkUserField3.Text = "";

			this.chkUserField4.Appearance = appearanceInactive;
			this.chkUserField4.BackColor = System.Drawing.Color.Transparent;
			this.chkUserField4.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkUserField4.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkUserField4.Location = new System.Drawing.Point(450, 175);
			this.chkUserField4.Name = "UserField";
			this.chkUserField4.Size = new System.Drawing.Size(14, 18);
			this.chkUserField4.TabIndex = 29;
			this.chkUserField4.Text = "";

			this.chkUserField5.Appearance = appearanceInactive;
			this.chkUserField5.BackColor = System.Drawing.Color.Transparent;
			this.chkUserField5.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkUserField5.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkUserField5.Location = new System.Drawing.Point(450, 200);
			this.chkUserField5.Name = "UserField";
			this.chkUserField5.Size = new System.Drawing.Size(14, 18);
			this.chkUserField5.TabIndex = 29;
			this.chkUserField5.Text = "";

			// 
			// numUserField1, numUserField2, numUserField3, numUserField4, numUserField5
			// 
			this.numUserField1.Location = new System.Drawing.Point(580, 100);
			this.numUserField1.Name = "UserField";
			this.numUserField1.PromptChar = ' ';
			this.numUserField1.Size = new System.Drawing.Size(150, 21);
			this.numUserField1.TabIndex = 27;
			this.numUserField1.Value = 0;

			this.numUserField2.Location = new System.Drawing.Point(580, 125);
			this.numUserField2.Name = "UserField";
			this.numUserField2.PromptChar = ' ';
			this.numUserField2.Size = new System.Drawing.Size(150, 21);
			this.numUserField2.TabIndex = 27;
			this.numUserField2.Value = 0;

			this.numUserField3.Location = new System.Drawing.Point(580, 150);
			this.numUserField3.Name = "UserField";
			this.numUserField3.PromptChar = ' ';
			this.numUserField3.Size = new System.Drawing.Size(150, 21);
			this.numUserField3.TabIndex = 27;
			this.numUserField3.Value = 0;

			this.numUserField4.Location = new System.Drawing.Point(580, 175);
			this.numUserField4.Name = "UserField";
			this.numUserField4.PromptChar = ' ';
			this.numUserField4.Size = new System.Drawing.Size(150, 21);
			this.numUserField4.TabIndex = 27;
			this.numUserField4.Value = 0;

			this.numUserField5.Location = new System.Drawing.Point(580, 200);
			this.numUserField5.Name = "UserField";
			this.numUserField5.PromptChar = ' ';
			this.numUserField5.Size = new System.Drawing.Size(150, 21);
			this.numUserField5.TabIndex = 27;
			this.numUserField5.Value = 0;

			// 
			// ultraGroupBox1
			// 
			Appearance appearance123 = new Appearance();
			appearance123.BackColor = System.Drawing.Color.White;
			this.ultraGroupBox1.Appearance = appearance123;
			// The sixteen legend labels are added in reverse order of creation. They are placed by
			// explicit locations, so the reversal affects only z-order, not where they appear.
			this.ultraGroupBox1.Controls.Add(this.ultraLabel39);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel38);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel37);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel36);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel35);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel33);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel32);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel31);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel30);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel29);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel28);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel17);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel16);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel15);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel14);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel13);
			// The legend group sits at y 237 on the Create page, below the last user-field row at
			// y 200, and spans nearly the page's full 754-pixel width.
			this.ultraGroupBox1.Location = new System.Drawing.Point(3, 237);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(748, 152);
			this.ultraGroupBox1.TabIndex = 30;
			this.ultraGroupBox1.Text = MELDADEX.APP.Resources.AppResource.WIZ_SPECIAL_CHARACTERS;
			// 
			// ultraLabel13
			// 
			Appearance appearance105 = new Appearance();
			appearance105.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel13.Appearance = appearance105;
			this.ultraLabel13.AutoSize = true;
			this.ultraLabel13.Location = new System.Drawing.Point(6, 22);
			this.ultraLabel13.Name = "ultraLabel13";
			this.ultraLabel13.Size = new System.Drawing.Size(129, 14);
			this.ultraLabel13.TabIndex = 29;
			// Each legend caption joins a literal token with a resource description. The tokens
			// are fixed text in this method, and only the descriptions follow the resource
			// language.
			this.ultraLabel13.Text = "%N - " + MELDADEX.APP.Resources.AppResource.MASK_SEQUE_NO;
			// 
			// ultraLabel14
			// 
			Appearance appearance106 = new Appearance();
			appearance106.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel14.Appearance = appearance106;
			this.ultraLabel14.AutoSize = true;
			this.ultraLabel14.Location = new System.Drawing.Point(6, 43);
			this.ultraLabel14.Name = "ultraLabel14";
			this.ultraLabel14.Size = new System.Drawing.Size(127, 14);
			this.ultraLabel14.TabIndex = 30;
			this.ultraLabel14.Text = "%M - " + MELDADEX.APP.Resources.AppResource.MASK_MATRIX_DE_CODE;
			// 
			// ultraLabel15
			// 
			Appearance appearance107 = new Appearance();
			appearance107.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel15.Appearance = appearance107;
			this.ultraLabel15.AutoSize = true;
			this.ultraLabel15.Location = new System.Drawing.Point(6, 64);
			this.ultraLabel15.Name = "ultraLabel15";
			this.ultraLabel15.Size = new System.Drawing.Size(138, 14);
			this.ultraLabel15.TabIndex = 31;
			this.ultraLabel15.Text = "%K -" + MELDADEX.APP.Resources.AppResource.MASK_MATRIX_DE_NUM;
			// 
			// ultraLabel16
			// 
			Appearance appearance108 = new Appearance();
			appearance108.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel16.Appearance = appearance108;
			this.ultraLabel16.AutoSize = true;
			this.ultraLabel16.Location = new System.Drawing.Point(6, 85);
			this.ultraLabel16.Name = "ultraLabel16";
			this.ultraLabel16.Size = new System.Drawing.Size(90, 14);
			this.ultraLabel16.TabIndex = 32;
			this.ultraLabel16.Text = "%P - " + MELDADEX.APP.Resources.AppResource.ITEMCARD_LBL_PARENTITEM;
			// 
			// ultraLabel17
			// 
			Appearance appearance109 = new Appearance();
			appearance109.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel17.Appearance = appearance109;
			this.ultraLabel17.AutoSize = true;
			this.ultraLabel17.Location = new System.Drawing.Point(6, 106);
			this.ultraLabel17.Name = "ultraLabel17";
			this.ultraLabel17.Size = new System.Drawing.Size(73, 14);
			this.ultraLabel17.TabIndex = 33;
			this.ultraLabel17.Text = "%S - " + MELDADEX.APP.Resources.AppResource.MASK_STORE_ID;
			// 
			// ultraLabel28
			// 
			Appearance appearance110 = new Appearance();
			appearance110.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel28.Appearance = appearance110;
			this.ultraLabel28.AutoSize = true;
			this.ultraLabel28.Location = new System.Drawing.Point(6, 127);
			this.ultraLabel28.Name = "ultraLabel28";
			this.ultraLabel28.Size = new System.Drawing.Size(104, 14);
			this.ultraLabel28.TabIndex = 34;
			this.ultraLabel28.Text = "%Q - " + MELDADEX.APP.Resources.AppResource.MASK_CHILD_QTY;
			// 
			// ultraLabel29
			// 
			Appearance appearance111 = new Appearance();
			appearance111.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel29.Appearance = appearance111;
			this.ultraLabel29.AutoSize = true;
			this.ultraLabel29.Location = new System.Drawing.Point(230, 22);
			this.ultraLabel29.Name = "ultraLabel29";
			this.ultraLabel29.Size = new System.Drawing.Size(101, 14);
			this.ultraLabel29.TabIndex = 35;
			// The legend is arranged in three columns at x 6, 230 and 511, with rows about 21
			// pixels apart.
			this.ultraLabel29.Text = "%D/d - " + MELDADEX.APP.Resources.AppResource.COL_CAP_DEPT;
			// 
			// ultraLabel30
			// 
			Appearance appearance112 = new Appearance();
			appearance112.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel30.Appearance = appearance112;
			this.ultraLabel30.AutoSize = true;
			this.ultraLabel30.Location = new System.Drawing.Point(230, 43);
			this.ultraLabel30.Name = "ultraLabel30";
			this.ultraLabel30.Size = new System.Drawing.Size(87, 14);
			this.ultraLabel30.TabIndex = 36;
			this.ultraLabel30.Text = "%C/c - " + MELDADEX.APP.Resources.AppResource.LBL_CATEGORY;
			// 
			// ultraLabel31
			// 
			Appearance appearance113 = new Appearance();
			appearance113.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel31.Appearance = appearance113;
			this.ultraLabel31.AutoSize = true;
			this.ultraLabel31.Location = new System.Drawing.Point(230, 64);
			this.ultraLabel31.Name = "ultraLabel31";
			this.ultraLabel31.Size = new System.Drawing.Size(82, 14);
			this.ultraLabel31.TabIndex = 37;
			this.ultraLabel31.Text = "%V/v - " + MELDADEX.APP.Resources.AppResource.LBL_SUPPLIER;
			// 
			// ultraLabel32
			// 
			Appearance appearance114 = new Appearance();
			appearance114.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel32.Appearance = appearance114;
			this.ultraLabel32.AutoSize = true;
			this.ultraLabel32.Location = new System.Drawing.Point(230, 85);
			this.ultraLabel32.Name = "ultraLabel32";
			this.ultraLabel32.Size = new System.Drawing.Size(70, 14);
			this.ultraLabel32.TabIndex = 38;
			this.ultraLabel32.Text = "%W - " + MELDADEX.APP.Resources.AppResource.LBL_WEIGHT;
			// 
			// ultraLabel33
			// 
			Appearance appearance115 = new Appearance();
			appearance115.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel33.Appearance = appearance115;
			this.ultraLabel33.AutoSize = true;
			this.ultraLabel33.Location = new System.Drawing.Point(230, 105);
			this.ultraLabel33.Name = "ultraLabel33";
			this.ultraLabel33.Size = new System.Drawing.Size(94, 14);
			this.ultraLabel33.TabIndex = 39;
			this.ultraLabel33.Text = "%B - " + MELDADEX.APP.Resources.AppResource.COL_CAPTION_BINLOCATION;
			// 
			// ultraLabel35
			// 
			Appearance appearance116 = new Appearance();
			appearance116.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel35.Appearance = appearance116;
			this.ultraLabel35.AutoSize = true;
			this.ultraLabel35.Location = new System.Drawing.Point(511, 22);
			this.ultraLabel35.Name = "ultraLabel35";
			this.ultraLabel35.Size = new System.Drawing.Size(135, 14);
			this.ultraLabel35.TabIndex = 40;
			// The captions in the third column come from CentralResource rather than AppResource,
			// so they are localized from a different resource set than the first two columns.
			this.ultraLabel35.Text = "%? - " + MELDADEX.APP.Resources.CentralResource.LBL_SUB_DESCRIPTION_1TO3;
			// 
			// ultraLabel36
			// 
			Appearance appearance117 = new Appearance();
			appearance117.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel36.Appearance = appearance117;
			this.ultraLabel36.AutoSize = true;
			this.ultraLabel36.Location = new System.Drawing.Point(511, 43);
			this.ultraLabel36.Name = "ultraLabel36";
			this.ultraLabel36.Size = new System.Drawing.Size(158, 14);
			this.ultraLabel36.TabIndex = 41;
			this.ultraLabel36.Text = "%T/t? - " + MELDADEX.APP.Resources.CentralResource.LBL_MATRIX_DIMENSION_1TO3;
			// 
			// ultraLabel37
			// 
			Appearance appearance118 = new Appearance();
			appearance118.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel37.Appearance = appearance118;
			this.ultraLabel37.AutoSize = true;
			this.ultraLabel37.Location = new System.Drawing.Point(511, 64);
			this.ultraLabel37.Name = "ultraLabel37";
			this.ultraLabel37.Size = new System.Drawing.Size(117, 14);
			this.ultraLabel37.TabIndex = 42;
			this.ultraLabel37.Text = "%U? - " + MELDADEX.APP.Resources.CentralResource.LBL_USER_fIELD1TO5;
			// 
			// ultraLabel38
			// 
			Appearance appearance119 = new Appearance();
			appearance119.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel38.Appearance = appearance119;
			this.ultraLabel38.AutoSize = true;
			this.ultraLabel38.Location = new System.Drawing.Point(511, 85);
			this.ultraLabel38.Name = "ultraLabel38";
			this.ultraLabel38.Size = new System.Drawing.Size(156, 14);
			this.ultraLabel38.TabIndex = 43;
			this.ultraLabel38.Text = "%X? - " + MELDADEX.APP.Resources.CentralResource.LBL_MATRIX_DIMENSION_1TO3;
			// 
			// ultraLabel39
			// 
			Appearance appearance120 = new Appearance();
			appearance120.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel39.Appearance = appearance120;
			this.ultraLabel39.AutoSize = true;
			this.ultraLabel39.Location = new System.Drawing.Point(511, 106);
			this.ultraLabel39.Name = "ultraLabel39";
			this.ultraLabel39.Size = new System.Drawing.Size(141, 14);
			this.ultraLabel39.TabIndex = 44;
			this.ultraLabel39.Text = "%A? - " + MELDADEX.APP.Resources.CentralResource.LBL_MATRIX_DIM0TO3;
			// 
			// btnMatrix
			// 
			this.btnMatrix.Location = new System.Drawing.Point(0, 0);
			this.btnMatrix.Name = "btnMatrix";
			this.btnMatrix.Size = new System.Drawing.Size(75, 23);
			this.btnMatrix.TabIndex = 12;
			this.btnMatrix.Text = MELDADEX.APP.Resources.AppResource.LBL_MATRIX1;
			// Clicks run btnMatrix_Click. The handler is attached before the button is hidden, so
			// it works as soon as other code makes the button visible.
			this.btnMatrix.Click += new System.EventHandler(this.btnMatrix_Click);
			this.btnMatrix.Visible = false;
			// 
			// _form
			// 
			this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this._form.BackColor = System.Drawing.SystemColors.Control;
			// The client area is 774 by 610 pixels. The bottom panel and the tab control split
			// this space after the card view manager's toolbar has taken its share.
			this._form.ClientSize = new System.Drawing.Size(774, 610);
			// The tab control is added before the panel so that, in the Windows Forms docking
			// order, the bottom panel is laid out first and the Fill control gets the remaining
			// area.
			this._form.Controls.Add(this.tabItemAttrib);
			this._form.Controls.Add(this.ultraPanel1);
			// FixedSingle keeps the user from resizing the window, so the absolute positions used
			// throughout this method stay valid.
			this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
			this._form.Icon = MELDADEX.Central.Manager.WinUI.Properties.Resources.Item_messages_2_161;
			this._form.Name = "ItemCreationWizardDetailForm";
			this._form.Text = MELDADEX.APP.Resources.AppResource.COL_ITEM;
			// Data loading is deferred to OnFormLoadAsync, which runs when the form's Load event
			// fires. That happens after this method has finished and the control tree exists.
			this._form.Load += new System.EventHandler(OnFormLoadAsync);
			// CenterScreen centers the window on the screen when it opens.
			this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			// Each container's layout is resumed without an immediate layout pass and then laid
			// out once with PerformLayout. The form does the same, so work from the suspended
			// period is not repeated for every child.
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbItemType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppPartNo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbBarcode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSupplier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceC_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDept)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceB_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPriceA_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrice_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtReplaceMe)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtReplaceMe_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCost)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCost_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppCost)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppCost_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMPQ)).EndInit();
			// The Special page resumes after the Item page's controls have been end-initialized,
			// following the same order in which they were suspended.
			this.ultraTabPageControl4.ResumeLayout(false);
			this.ultraTabPageControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoDiscount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkInactive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RestockLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtReorderPoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNotes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtUserField5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUserField1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUserField2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUserField3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUserField4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbUserField5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUserField5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUserField5)).EndInit();
			// The Create page resumes and lays out before its combos and quantity editors end
			// their initialization.
			this.ultraTabPageControl8.ResumeLayout(false);
			this.ultraTabPageControl8.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtAutoQty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbItemProfile)).EndInit();
			// The panel's client area and then the panel itself resume, matching the order in
			// which they were suspended.
			this.ultraPanel1.ClientArea.ResumeLayout(false);
			this.ultraPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabItemAttrib)).EndInit();
			// The tab control ends initialization before it resumes layout, so its tabs and pages
			// are fully registered by the time it arranges them.
			this.tabItemAttrib.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtChildQty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			// The legend group resumes and lays out its sixteen labels once, now that all of them
			// have been added.
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			// The form resumes last with no forced layout pass. Its layout then happens during
			// normal display, after the Load handler has run.
			this._form.ResumeLayout(false);
		}
	}
}
