/*
 * Builds and drives a modal editor dialog for a mask made of an ordered list of tokens plus a
 * prefix. Initialize creates the controls in code, binds them to two BindingSources and hooks the
 * toolbar that the card view manager supplies. SetContext must run before the form loads, because
 * the load handler binds the text boxes, the grid and the token combo to the business object that
 * SetContext builds and keeps in a static field. The Add, Remove, Up and Down buttons hand the
 * chosen token or active row to that object and then reactivate whatever row index it returns.
 * After the dialog closes, the caller reads the assembled result through the Mask property.
 */
using cm=MELDADEX.APP.Resources.AppResource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.WinBase;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	/// <summary>
	/// View manager for the mask editor form; it owns the controls it creates, and it takes the
	/// toolbar and the form-level setup from the injected card view manager.
	/// </summary>
	public sealed class MaskEditorDetailFormViewManager : IViewManager<MELDADEX.Central.Manager.WinUI.Forms.frmMaskEditor>
	{
		#region Private Fields

		/// <summary>
		/// Sets up the form before this class adds its own controls, and exposes the ribbon toolbar
		/// whose ToolClick event drives Save and Close.
		/// </summary>
		private BaseCardViewManager _cardViewManager;
		private MaskEditorDetailController _controller;
		/// <summary>
		/// Static, so every instance of this class shares one business object; each SetContext call
		/// replaces it, and the load handler, the buttons, the closing handler and Mask all read
		/// whatever object was set last.
		/// </summary>
		private static UiControllers.Extensions.boMaskEditor BO;
		private MELDADEX.Central.Manager.WinUI.Forms.frmMaskEditor _form;
		/// <summary>
		/// Context passed to SetContext; its five values are used only to construct BO there.
		/// </summary>
		private ViewModels.MaskDetailContex _context;

		/// <summary>
		/// Created at the end of Initialize; listGrid_InitializeLayout attaches it to the Suffix
		/// column as a drop-down list.
		/// </summary>
		private Infragistics.Win.ValueList vlSuffix;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrefix;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMask;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPreview;
		private Infragistics.Win.UltraWinGrid.UltraGrid listGrid;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbMask;
		private System.Windows.Forms.Label lblMask;
		private System.Windows.Forms.Label lblPreview;
		/// <summary>
		/// Binds the single editor object to txtPrefix, txtMask and txtPreview through its Prefix,
		/// Mask and Preview properties.
		/// </summary>
		private System.Windows.Forms.BindingSource recSource;
		/// <summary>
		/// Feeds the grid with the editor's token rows; the load handler swaps its type placeholder
		/// for BO.List.
		/// </summary>
		private System.Windows.Forms.BindingSource listSource;
		private Infragistics.Win.Misc.UltraButton cmdAdd;
		private Infragistics.Win.Misc.UltraButton cmdDelete;
		private Infragistics.Win.Misc.UltraButton cmdDown;
		private Infragistics.Win.Misc.UltraButton cmdUp;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.Panel panel1;



		#endregion

		/// <summary>
		/// Stores the collaborators only; no control exists until Initialize runs, and no data is
		/// bound until SetContext and the form's Load event.
		/// </summary>
		public MaskEditorDetailFormViewManager(BaseCardViewManager cardViewManager, MaskEditorDetailController controller)
		{
			_cardViewManager = cardViewManager;
			_controller = controller;
		}

		/// <summary>
		/// Creates a fresh business object from the context and returns this instance so the call
		/// can be chained. It must run before the form's Load event, since that handler binds to BO
		/// as it stands at that moment and dereferences BO.List.
		/// </summary>
		public MaskEditorDetailFormViewManager SetContext(ViewModels.MaskDetailContex context)
		{
			_context = context;
			BO = new UiControllers.Extensions.boMaskEditor(_context.mask, _context.code, _context.Type, _context.Matrix, _context.dimcount);

			return this;
		}

		#region Initialization Methodss

		/// <summary>
		/// Lays out the whole dialog in code. The card view manager goes first, then the controls
		/// are created, configured, added to the form and wired to handlers inside a
		/// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket. The Suffix value list and the
		/// update rules for the grid are applied after that bracket, and the resource labels come
		/// last.
		/// </summary>
		public void Initialize(MELDADEX.Central.Manager.WinUI.Forms.frmMaskEditor form, System.ComponentModel.IContainer container)
		{
			_form = form;
			// Must come before the toolbar lines below, which call BeginInit on
			// _cardViewManager.ToolBar, configure it and subscribe to its ToolClick event.
			_cardViewManager.Initialize(form, container);

			// Reassigns the parameter, so the two BindingSources and the ImageList created below
			// register with this new container and not with the one the caller passed.
			container = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("borMaskEditor", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mask");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Length");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Suffix");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Spaces");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Preview");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
			// Reads the frmMaskEditor resource set; it is used only to load the image stream for
			// imgList.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MELDADEX.Central.Manager.WinUI.Forms.frmMaskEditor));
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			this.txtPrefix = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.recSource = new System.Windows.Forms.BindingSource(container);
			this.txtMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtPreview = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.listGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.listSource = new System.Windows.Forms.BindingSource(container);
			this.cmbMask = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.lblMask = new System.Windows.Forms.Label();
			this.lblPreview = new System.Windows.Forms.Label();
			this.cmdAdd = new Infragistics.Win.Misc.UltraButton();
			this.cmdDelete = new Infragistics.Win.Misc.UltraButton();
			this.cmdDown = new Infragistics.Win.Misc.UltraButton();
			this.imgList = new System.Windows.Forms.ImageList(container);
			this.cmdUp = new Infragistics.Win.Misc.UltraButton();
			this.panel1 = new System.Windows.Forms.Panel();


			((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrefix)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.recSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMask)).BeginInit();
			// Together with the BeginInit calls above, this holds back layout and initialization
			// work until the matching EndInit and ResumeLayout calls near the end of the method.
			this._form.SuspendLayout();
			// 
			// ultraTB
			// 
			this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;

			// Both the ribbon's application menu content area and its header get the same icon
			// image.
			appearance1.Image = "SelneRia_Large 32.ico"; //Purpose Image app on logo ultrabar.
			this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
			appearance6.Image = "SelneRia_Large 32.ico";
			this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance6;
			this._cardViewManager.ToolBar.Ribbon.Visible = true;
			// Locks the toolbar in place: users cannot customize, dock to another edge, float or
			// hide it.
			this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			// Only the SAVE1 and CLOSE tool keys are handled; clicks on any other tool fall
			// through the switch in ultraTB_ToolClick and do nothing.
			this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);

			// 
			// txtPrefix
			// 
			this.txtPrefix.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.recSource, "Prefix", true));
			// Of the three text boxes, only the prefix is editable; its Text is bound to Prefix
			// with formatting enabled, and OnFormClosingAsync copies it into BO again when the
			// form closes.
			this.txtPrefix.Location = new System.Drawing.Point(124, 169);
			this.txtPrefix.Name = "txtPrefix";
			this.txtPrefix.Size = new System.Drawing.Size(100, 21);
			this.txtPrefix.TabIndex = 1;
			// 
			// recSource
			// 
			this.recSource.DataSource = typeof(UiControllers.Extensions.boMaskEditor);
			// 
			// txtMask
			// 
			this.txtMask.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.recSource, "Mask", true));
			this.txtMask.Location = new System.Drawing.Point(230, 169);
			this.txtMask.Name = "txtMask";
			// Read-only, because the mask text is built from the token rows in the grid, not typed
			// by the user.
			this.txtMask.ReadOnly = true;
			this.txtMask.Size = new System.Drawing.Size(266, 21);
			this.txtMask.TabIndex = 2;
			// 
			// txtPreview
			// 
			this.txtPreview.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.recSource, "Preview", true));
			this.txtPreview.Location = new System.Drawing.Point(124, 196);
			this.txtPreview.Name = "txtPreview";
			// Read-only display of the object's Preview value.
			this.txtPreview.ReadOnly = true;
			this.txtPreview.Size = new System.Drawing.Size(372, 21);
			this.txtPreview.TabIndex = 4;
			// 
			// listGrid
			// 
			this.listGrid.DataSource = this.listSource;
			appearance9.BackColor = System.Drawing.SystemColors.Window;
			appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.listGrid.DisplayLayout.Appearance = appearance9;
			// The last column stretches to fill the grid's width.
			this.listGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn5.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn6.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn6.Header.VisiblePosition = 5;
			// Declares the six columns in display order, 0 to 5; listGrid_InitializeLayout later
			// sets their captions, widths and editors by these same keys.
			ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
			this.listGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
			this.listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.listGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance11.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance11.BorderColor = System.Drawing.SystemColors.Window;
			this.listGrid.DisplayLayout.GroupByBox.Appearance = appearance11;
			appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
			this.listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance12;
			this.listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance13.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance13.BackColor2 = System.Drawing.SystemColors.Control;
			appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
			this.listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance13;
			this.listGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.listGrid.DisplayLayout.MaxRowScrollRegions = 1;
			appearance14.BackColor = System.Drawing.SystemColors.Window;
			appearance14.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance14;
			appearance15.BackColor = System.Drawing.SystemColors.Highlight;
			appearance15.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance15;
			// Rows cannot be deleted from the grid directly; removal goes only through the Remove
			// button, which calls BO.Delete.
			this.listGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.listGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance16.BackColor = System.Drawing.SystemColors.Window;
			this.listGrid.DisplayLayout.Override.CardAreaAppearance = appearance16;
			appearance17.BorderColor = System.Drawing.Color.Silver;
			appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.listGrid.DisplayLayout.Override.CellAppearance = appearance17;
			// A click puts the cell into edit mode with its text selected; Mask and Description
			// are still not editable, because the layout handler sets them to ActivateOnly.
			this.listGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.listGrid.DisplayLayout.Override.CellPadding = 0;
			appearance18.BackColor = System.Drawing.SystemColors.Control;
			appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance18.BorderColor = System.Drawing.SystemColors.Window;
			this.listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance18;
			appearance19.TextHAlignAsString = "Left";
			this.listGrid.DisplayLayout.Override.HeaderAppearance = appearance19;
			this.listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance20.BackColor = System.Drawing.SystemColors.Window;
			appearance20.BorderColor = System.Drawing.Color.Silver;
			this.listGrid.DisplayLayout.Override.RowAppearance = appearance20;
			this.listGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			// Rows keep a fixed height that the user cannot drag.
			this.listGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			appearance21.BackColor = System.Drawing.SystemColors.ControlLight;
			this.listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance21;
			this.listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.listGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listGrid.Location = new System.Drawing.Point(20, 262);
			this.listGrid.Name = "listGrid";
			this.listGrid.Size = new System.Drawing.Size(476, 230);
			this.listGrid.TabIndex = 20;
			// The KeyDown and Error handlers wired here have empty bodies, so keys and grid errors
			// get no handling from this class.
			this.listGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.listGrid_InitializeLayout);
			this.listGrid.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.listGrid_Error);
			this.listGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listGrid_KeyDown);
			// 
			// listSource
			// 
			this.listSource.DataSource = typeof(UiControllers.Extensions.borMaskEditor);
			// 
			// cmbMask
			// 
			appearance23.BackColor = System.Drawing.SystemColors.Window;
			appearance23.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.cmbMask.DisplayLayout.Appearance = appearance23;
			this.cmbMask.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.cmbMask.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance24.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance24.BorderColor = System.Drawing.SystemColors.Window;
			this.cmbMask.DisplayLayout.GroupByBox.Appearance = appearance24;
			appearance27.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cmbMask.DisplayLayout.GroupByBox.BandLabelAppearance = appearance27;
			this.cmbMask.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance28.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance28.BackColor2 = System.Drawing.SystemColors.Control;
			appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance28.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cmbMask.DisplayLayout.GroupByBox.PromptAppearance = appearance28;
			this.cmbMask.DisplayLayout.MaxColScrollRegions = 1;
			this.cmbMask.DisplayLayout.MaxRowScrollRegions = 1;
			appearance29.BackColor = System.Drawing.SystemColors.Window;
			appearance29.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmbMask.DisplayLayout.Override.ActiveCellAppearance = appearance29;
			appearance30.BackColor = System.Drawing.SystemColors.Highlight;
			appearance30.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.cmbMask.DisplayLayout.Override.ActiveRowAppearance = appearance30;
			this.cmbMask.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.cmbMask.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance31.BackColor = System.Drawing.SystemColors.Window;
			this.cmbMask.DisplayLayout.Override.CardAreaAppearance = appearance31;
			appearance38.BorderColor = System.Drawing.Color.Silver;
			appearance38.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.cmbMask.DisplayLayout.Override.CellAppearance = appearance38;
			this.cmbMask.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.cmbMask.DisplayLayout.Override.CellPadding = 0;
			appearance39.BackColor = System.Drawing.SystemColors.Control;
			appearance39.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance39.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance39.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance39.BorderColor = System.Drawing.SystemColors.Window;
			this.cmbMask.DisplayLayout.Override.GroupByRowAppearance = appearance39;
			appearance40.TextHAlignAsString = "Left";
			this.cmbMask.DisplayLayout.Override.HeaderAppearance = appearance40;
			this.cmbMask.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.cmbMask.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance41.BackColor = System.Drawing.SystemColors.Window;
			appearance41.BorderColor = System.Drawing.Color.Silver;
			this.cmbMask.DisplayLayout.Override.RowAppearance = appearance41;
			this.cmbMask.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance44.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cmbMask.DisplayLayout.Override.TemplateAddRowAppearance = appearance44;
			this.cmbMask.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.cmbMask.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.cmbMask.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			// The drop-down shows each token's Description as its text.
			this.cmbMask.DisplayMember = "Description";
			// DropDownList with LimitToList means the user can only pick an existing token, never
			// type a new one, so cmdAdd always receives a row from BO.Tokens.
			this.cmbMask.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.cmbMask.LimitToList = true;
			this.cmbMask.Location = new System.Drawing.Point(20, 233);
			this.cmbMask.Name = "cmbMask";
			this.cmbMask.Size = new System.Drawing.Size(204, 22);
			this.cmbMask.TabIndex = 10;
			this.cmbMask.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.cmbMask_InitializeLayout);
			// 
			// lblMask
			// 
			this.lblMask.AutoSize = true;
			this.lblMask.Location = new System.Drawing.Point(17, 172);
			this.lblMask.Name = "lblMask";
			this.lblMask.Size = new System.Drawing.Size(64, 13);
			this.lblMask.TabIndex = 0;
			this.lblMask.Text = "Prefix/Mask";
			// 
			// lblPreview
			// 
			this.lblPreview.AutoSize = true;
			this.lblPreview.Location = new System.Drawing.Point(17, 200);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(45, 13);
			this.lblPreview.TabIndex = 3;
			this.lblPreview.Text = "Preview";
			// 
			// cmdAdd
			// 
			this.cmdAdd.Location = new System.Drawing.Point(256, 232);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(75, 23);
			this.cmdAdd.TabIndex = 11;
			// The ampersand marks Alt+A as a mnemonic, but AssignLabel later replaces this text
			// with a resource string.
			this.cmdAdd.Text = "&Add";
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// cmdDelete
			// 
			this.cmdDelete.Location = new System.Drawing.Point(337, 232);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.Size = new System.Drawing.Size(75, 23);
			this.cmdDelete.TabIndex = 12;
			this.cmdDelete.Text = "&Remove";
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// cmdDown
			// 
			appearance45.Image = 1;
			this.cmdDown.Appearance = appearance45;
			this.cmdDown.ImageList = this.imgList;
			this.cmdDown.Location = new System.Drawing.Point(472, 233);
			this.cmdDown.Name = "cmdDown";
			this.cmdDown.Size = new System.Drawing.Size(24, 23);
			this.cmdDown.TabIndex = 14;
			// The up and down buttons are skipped by Tab navigation and are reached with the
			// mouse.
			this.cmdDown.TabStop = false;
			this.cmdDown.Click += new System.EventHandler(this.cmdDown_Click);
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "More fields2.ICO");
			this.imgList.Images.SetKeyName(1, "More fields.ICO");
			// 
			// cmdUp
			// 
			appearance46.Image = 0;
			this.cmdUp.Appearance = appearance46;
			this.cmdUp.ImageList = this.imgList;
			this.cmdUp.Location = new System.Drawing.Point(442, 233);
			this.cmdUp.Name = "cmdUp";
			this.cmdUp.Size = new System.Drawing.Size(24, 23);
			this.cmdUp.TabIndex = 13;
			this.cmdUp.TabStop = false;
			this.cmdUp.Click += new System.EventHandler(this.cmdUp_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// A 4-pixel-high sunken panel that draws a dividing line between the text boxes and
			// the token controls.
			this.panel1.Location = new System.Drawing.Point(20, 223);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(476, 4);
			this.panel1.TabIndex = 5;
			// 
			// frmMaskEditor
			// 
			this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// The client area is fixed at 514 by 505, and FixedDialog below stops the user
			// resizing it.
			this._form.ClientSize = new System.Drawing.Size(514, 505);
			this._form.Controls.Add(this.panel1);
			this._form.Controls.Add(this.cmdDown);
			this._form.Controls.Add(this.cmdUp);
			this._form.Controls.Add(this.cmdDelete);
			this._form.Controls.Add(this.cmdAdd);
			this._form.Controls.Add(this.lblPreview);
			this._form.Controls.Add(this.lblMask);
			this._form.Controls.Add(this.cmbMask);
			this._form.Controls.Add(this.listGrid);
			this._form.Controls.Add(this.txtPreview);
			this._form.Controls.Add(this.txtMask);
			this._form.Controls.Add(this.txtPrefix);
			this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this._form.Name = "frmMaskEditor";
			this._form.ShowInTaskbar = false;
			this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this._form.Icon = MELDADEX.Central.Manager.WinUI.Properties.Resources.DepartmentCategoryIcon;
			this._form.Text = "Mask Editor";
			// Load performs the data binding, so BO must exist by the time the form is shown.
			this._form.Load += new System.EventHandler(this.OnFormLoadAsync);
			this._form.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosingAsync);
			// Each call moves a control to index 0, the front of the z-order, so after the
			// sequence panel1 sits frontmost and txtPrefix is the rearmost of these twelve
			// controls.
			this._form.Controls.SetChildIndex(this.txtPrefix, 0);
			this._form.Controls.SetChildIndex(this.txtMask, 0);
			this._form.Controls.SetChildIndex(this.txtPreview, 0);
			this._form.Controls.SetChildIndex(this.listGrid, 0);
			this._form.Controls.SetChildIndex(this.cmbMask, 0);
			this._form.Controls.SetChildIndex(this.lblMask, 0);
			this._form.Controls.SetChildIndex(this.lblPreview, 0);
			this._form.Controls.SetChildIndex(this.cmdAdd, 0);
			this._form.Controls.SetChildIndex(this.cmdDelete, 0);
			this._form.Controls.SetChildIndex(this.cmdUp, 0);
			this._form.Controls.SetChildIndex(this.cmdDown, 0);
			this._form.Controls.SetChildIndex(this.panel1, 0);
			((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPrefix)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.recSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMask)).EndInit();
			// Applies the deferred layout once, after every control is configured and added.
			this._form.ResumeLayout(false);
			this._form.PerformLayout();
			// Three fixed separator choices for the Suffix column, shown by their display text.
			vlSuffix = this.listGrid.DisplayLayout.ValueLists.Add("Suffix");
			vlSuffix.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayText;
			vlSuffix.ValueListItems.Add("-");
			vlSuffix.ValueListItems.Add("_");
			vlSuffix.ValueListItems.Add(",");
			// Cell edits are written to the bound row when the user leaves the row or the grid
			// loses focus; SAVE1 calls UpdateData to push any edit still pending.
			listGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnRowChangeOrLostFocus;
			// If a row update is cancelled, the typed values and the active row stay as they were
			// instead of being reverted.
			listGrid.RowUpdateCancelAction = Infragistics.Win.UltraWinGrid.RowUpdateCancelAction.RetainDataAndActivation;

			// Runs last, so the resource strings overwrite the hard-coded texts set above.
			AssignLabel();

		}

		#endregion

		#region Assign Language
		/// <summary>
		/// Replaces the form title, the two label texts and the Add and Remove captions with
		/// strings from the resource class cm; the grid and combo column captions are set in their
		/// InitializeLayout handlers.
		/// </summary>
		void AssignLabel()
		{
			_form.Text = cm.FRM_MASK_EDITOR;
			this.lblMask.Text = cm.LBL_PREFIX_MASK;
			this.lblPreview.Text = cm.LBL_PREVIEW;
			this.cmdAdd.Text = cm.BTN_ADD;
			this.cmdDelete.Text = cm.BTN_REMOVE;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// SAVE1 commits the edits and sets DialogResult to OK, which also closes the form when it
		/// was shown with ShowDialog. CLOSE sets Cancel and closes explicitly. Both paths raise
		/// FormClosing, so OnFormClosingAsync copies the prefix either way.
		/// </summary>
		private async void ultraTB_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "SAVE1":
					// Leaving edit mode first turns the cell being typed into a pending row
					// change, which the next line's UpdateData then writes into BO.List; without
					// it, the last keystrokes could be lost.
					listGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
					listGrid.UpdateData();
					_form.DialogResult = System.Windows.Forms.DialogResult.OK;
					break;
				case "CLOSE":
					_form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					_form.Close();
					break;
			}
		}

		/// <summary>
		/// Keeps only the Mask and Description columns visible in the token drop-down, at widths of
		/// 40 and 160; every other column is hidden.
		/// </summary>
		private void cmbMask_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in e.Layout.Bands[0].Columns)
			{
				switch (col.Key)
				{
					case "Mask":
						e.Layout.Bands[0].Columns[0].Header.Caption = cm.LBL_MASK;
						e.Layout.Bands[0].Columns[0].Header.Caption = col.Key;
						col.Width = 40;
						break;
					case "Description":
						e.Layout.Bands[0].Columns[1].Header.Caption = cm.NEWMATRIX_LBL_DESC;
						e.Layout.Bands[0].Columns[1].Header.Caption = col.Key;
						col.Width = 160;
						break;
					default: col.Hidden = true; break;
				}
			}
		}

		/// <summary>
		/// Runs on every close, whether Save or Close was used, so BO.Prefix always holds the text
		/// box's last text even if the data binding has not pushed it yet.
		/// </summary>
		private async void OnFormClosingAsync(object sender, EventArgs e)
		{
			BO.Prefix = this.txtPrefix.Text;
		}

		/// <summary>
		/// Binds the controls to BO, preselects the first token if there is one, and activates the
		/// last grid row: ActivateRow(-1) with three rows activates row 2. It then hides the SAVE2,
		/// SAVE3 and REFRESH tools, which leaves SAVE1 and CLOSE as the only actions this class
		/// handles.
		/// </summary>
		private async void OnFormLoadAsync(object sender, EventArgs e)
		{
			this.recSource.DataSource = BO;
			this.listSource.DataSource = BO.List;
			this.cmbMask.DataSource = BO.Tokens;
			// Guards against an empty token list, where Rows[0] would not exist; cmbMask then has
			// no selection, and cmdAdd returns early.
			if (cmbMask.Rows.Count > 0)
				cmbMask.SelectedRow = cmbMask.Rows[0];
			ActivateRow(-1);

			_cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
			_cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
			_cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = false;
		}

		private void listGrid_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void listGrid_Error(object sender, Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
		{

		}

		/// <summary>
		/// Configures each grid column by key and hides any key not listed. Mask and Description
		/// can be focused but not edited, so a row's token comes only from cmbMask. Length is an
		/// integer from 0 to 10, Suffix picks from vlSuffix, Spaces is an integer with no range
		/// set, and Preview uses an empty string as its null value.
		/// </summary>
		private void listGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in e.Layout.Bands[0].Columns)
			{
				switch (col.Key)
				{
					case "Mask":
						e.Layout.Bands[0].Columns[0].Header.Caption = cm.LBL_MASK;
						col.Width = 42;
						// ActivateOnly lets the cell take focus for copying but blocks edits.
						col.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
						break;
					case "Description":
						e.Layout.Bands[0].Columns[1].Header.Caption = cm.NEWMATRIX_LBL_DESC;
						col.Width = 160;
						col.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
						break;
					case "Length":
						col.Header.Caption = cm.COL_LENGTH;
						col.Width = 50;
						col.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
						col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
						col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Integer;
						// The grid enforces this range: a Length of 11 or of -1 is rejected at
						// edit time.
						col.MinValue = 0;
						col.MaxValue = 10;
						col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
						break;
					case "Suffix":
						col.Header.Caption = cm.LBL_SUFFIX;
						col.Width = 60;
						col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
						// Restricts the column to the three separators in vlSuffix;
						// Nullable.EmptyString above stores an empty string when no suffix is
						// chosen.
						col.ValueList = this.vlSuffix;
						col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
						break;
					case "Spaces":
						col.Header.Caption = cm.COL_LIST_SPACES;
						col.Width = 50;
						col.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
						col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
						col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Integer;
						col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
						break;
					case "Preview":
						col.Header.Caption = cm.LBL_PREVIEW;
						col.Width = 50;
						col.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
						break;
					default: col.Hidden = true; break;
				}
			}
		}

		/// <summary>
		/// Adds the token picked in cmbMask through BO.Add and activates the row at the returned
		/// index. A negative return changes nothing on screen, and any exception is shown in a
		/// message box rather than allowed to escape the click handler.
		/// </summary>
		private void cmdAdd_Click(object sender, EventArgs e)
		{
			if (this.cmbMask.SelectedRow == null)
				return;

			try
			{
				// The as cast yields null, not an exception, if the combo row's object is not an
				// rrMaskTokenBase; BO.Add then receives null.
				int index = BO.Add(this.cmbMask.SelectedRow.ListObject as UiControllers.Extensions.rrMaskTokenBase);
				if (index >= 0)
				{
					ActivateRow(index);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Removes the grid's active row through BO.Delete and activates the index it returns. If
		/// that index is past the new end, ActivateRow falls back to the last row: with two rows
		/// left, a returned 2 activates row 1.
		/// </summary>
		private void cmdDelete_Click(object sender, EventArgs e)
		{
			if (this.listGrid.ActiveRow == null)
				return;

			try
			{
				int index = BO.Delete(this.listGrid.ActiveRow.ListObject as UiControllers.Extensions.borMaskEditor);
				if (index >= 0)
				{
					ActivateRow(index);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Moves the active row up by calling BO.Swap with true, then activates the row's new index
		/// as returned; exceptions are shown in a captioned message box.
		/// </summary>
		private void cmdUp_Click(object sender, EventArgs e)
		{
			if (this.listGrid.ActiveRow == null)
				return;

			try
			{
				int index = BO.Swap(this.listGrid.ActiveRow.ListObject as UiControllers.Extensions.borMaskEditor, true);
				if (index >= 0)
				{
					ActivateRow(index);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Central Manager");
			}
		}

		/// <summary>
		/// Same as cmdUp_Click, but passes false to BO.Swap to move the row down.
		/// </summary>
		private void cmdDown_Click(object sender, EventArgs e)
		{
			if (this.listGrid.ActiveRow == null)
				return;

			try
			{
				int index = BO.Swap(this.listGrid.ActiveRow.ListObject as UiControllers.Extensions.borMaskEditor, false);
				if (index >= 0)
				{
					ActivateRow(index);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Central Manager");
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Clears the row selection, then activates the row at index, or the last row when index is
		/// negative or past the end. With 4 rows, an index of 2 activates row 2, while 7 or -1
		/// activates row 3. An empty grid gets nothing activated.
		/// </summary>
		private void ActivateRow(int index)
		{
			listGrid.Selected.Rows.Clear();
			if (this.listGrid.Rows.Count > 0)
			{
				if (index < 0 || index >= this.listGrid.Rows.Count)
				{
					this.listGrid.Rows[this.listGrid.Rows.Count - 1].Activate();
				}
				else
				{
					this.listGrid.Rows[index].Activate();
				}
			}
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// The assembled mask from the shared BO, meant to be read after the dialog closes; because
		/// BO is static, it reflects the object from the most recent SetContext call.
		/// </summary>
		public string Mask
		{
			get
			{
				return BO.FullMask;
			}
		}
		#endregion
	}
}
