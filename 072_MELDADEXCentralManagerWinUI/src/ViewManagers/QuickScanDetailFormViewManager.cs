/*
 * Runs a small quick-scan dialog in which a code is typed and, on Accept, turned into an entity id
 * that is added through a worksheet controller or an inventory wizard view model. SetItemPicker
 * chooses item or supplier mode and the target, and Initialize builds the controls on the
 * QuickScanForm and wires the handlers. Codes are resolved when focus leaves the text box, and
 * again on Accept when the cached entity no longer matches the text. When no item matches, a
 * ChooseItemForm opens with this object as its picker, and its choice comes back through
 * TryPickEntityAsync, which fills the text box for the next Accept.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
  public sealed class QuickScanDetailFormViewManager : IViewManager<QuickScanForm>, IEntityPickerViewModel
	{
		private readonly IItemQueries _itemQueries;
		private readonly ISupplierQueries _supplierQueries;
		private WorksheetDetailController _controller;
		private InventoryWizardViewModel _vm;
		/// <summary>
		/// Passed to every ChooseItemForm this class opens; -1 is the default both here and in
		/// SetItemPicker.
		/// </summary>
		private int _excludeState;
		/// <summary>
		/// _item and _supplier cache the last resolved entity; Accept reuses one only while its
		/// code still equals the text box, and clears both after each Accept.
		/// </summary>
		private ItemModel _item;
		private SupplierModel _supplier;
		private QuickScanForm _form;
		private DetailContext _context;
		private RelatedEntity _related;
		private IEntityPickerViewModel _entityPicker;

		public QuickScanDetailFormViewManager(IItemQueries itemQueries, ISupplierQueries supplierQueries)
		{
      _itemQueries = itemQueries;
      _supplierQueries = supplierQueries;
      _excludeState = -1;
    }

    /// <summary>
    /// Fluent setup that returns this for chaining. related picks supplier or item mode for the
    /// label, the lookups and Accept; controller takes precedence over viewModel in AddNewItem.
    /// </summary>
    public QuickScanDetailFormViewManager SetItemPicker(RelatedEntity related, DetailContext context, WorksheetDetailController controller, InventoryWizardViewModel viewModel, int excludeState = -1) 
    {
      this._context = context;
      this._related = related;
			this._controller = controller;
      this._vm = viewModel;
			this._excludeState = excludeState;
			return this;
    }

    /// <summary>
    /// Runs on the form's Shown event, so supplier mode must be set through SetItemPicker before
    /// the form is shown for the label change and hidden Lookup button to apply. Item mode keeps
    /// the designer defaults.
    /// </summary>
    private async void OnFormShownAsync(object sender, EventArgs e)
    {
      if (this._related == RelatedEntity.Supplier)
      {
        lblCode.Text = "Supplier Code:";
        cmdLookup.Hide();
      }
    }

    /// <summary>
    /// Resolves the code as soon as focus leaves the box, filling the cache that Accept checks; the
    /// event is never cancelled, so focus always moves on.
    /// </summary>
    private async void TxtCode_Validating(object sender, CancelEventArgs e) => await this.LoadItemByItemLookupCodeOrAlias();

    /// <summary>
    /// Supplier mode matches the code only; item mode tries the lookup code first and the alias
    /// second. An empty model replaces a miss, so the cached field is never null afterwards. For an
    /// alias match the item's lookup code differs from the typed text, so Accept resolves it again
    /// rather than reuse the cache.
    /// </summary>
    private async Task LoadItemByItemLookupCodeOrAlias()
    {
      if (this._related == RelatedEntity.Supplier)
      {
        this._supplier = await this._supplierQueries.GetSupplierByCodeAsync(this.txtCode.Text);
        if (this._supplier == null)
          this._supplier = new SupplierModel();
      }
      else
      {
        this._item = await this._itemQueries.GetItemByItemLookupCodeAsync(this.txtCode.Text);
        if (this._item == null)
          this._item = await this._itemQueries.GetItemByAliasAsync(this.txtCode.Text);
        if (this._item == null)
          this._item = new ItemModel();
      }
    }

    /// <summary>
    /// Empty input opens the chooser directly, except in supplier mode. Otherwise the code is
    /// resolved, the entry is added, and the result string decides what happens next.
    /// </summary>
    private async void CmdAccept_Click(object sender, EventArgs e) 
    {
      // Whitespace-only text counts as empty.
      if(this.txtCode.Text.Trim() == string.Empty)
      {
        // The chooser lists items only, so in supplier mode (where Lookup is hidden too) it is not
        // opened: a picked item's id would be taken for a supplier's.
        if (this._related == RelatedEntity.Supplier)
          return;
        // Opens modally, owned by the quick-scan form; a pick returns through TryPickEntityAsync
        // while this dialog waits.
        ChooseItemForm chooseItemForm = new ChooseItemForm(this, RelatedEntity.Item, null, 0, this._excludeState);
        chooseItemForm.Owner = _form;
        chooseItemForm.ShowDialog();
      }
      else
      {
        // Stays empty when a DoNotOrder item is skipped below, so the box is simply cleared.
        string error = string.Empty;
        if (this._related == RelatedEntity.Supplier)
        {
          // The lookup runs only if nothing matching the current text is cached from Validating or from a chooser pick.
          if (this._supplier == null || this._supplier.Code != this.txtCode.Text)
            await this.LoadItemByItemLookupCodeOrAlias();
          error = await this.AddNewItem(this._supplier.ID);
        }
        else
        {
          if (this._item == null || this._item.ItemLookupCode != this.txtCode.Text)
            await this.LoadItemByItemLookupCodeOrAlias();
          // A zero ID is handled as no match: error becomes "0" so the chooser opens without
          // calling AddNewItem.
          if (this._item != null && this._item.ID == 0)
            error = "0";
          else if (this._context == null || ((PopUpDetailContext)this._context).DataSource != DataSourceKind.Orders || !this._item.DoNotOrder)
          {
            error = await AddNewItem(this._item.ID);
          }
        }
        // Clearing both caches forces the next Accept to resolve again, and lets a pick from the
        // chooser opened below store a fresh entity.
        this._item = (ItemModel)null;
        this._supplier = (SupplierModel)null;
        // Result codes: "0" opens the chooser, "1" leaves the dialog as it is, any other non-empty
        // text is shown as a validation message, and an empty result clears the box for the next
        // code.
        if (error == "0")
        {
          ChooseItemForm chooseItemForm = new ChooseItemForm(this, RelatedEntity.Item, null, 0, this._excludeState);
          chooseItemForm.Owner = _form;
          chooseItemForm.ShowDialog();
        }
        else if (!(error == "1"))
        {
          if (!string.IsNullOrEmpty(error))
            Dialog.HandleValidation(error);
          else
            this.txtCode.Text = string.Empty;
        }
      }
    }

    /// <summary>
    /// Adds with the controller at quantity 1 when one is set, otherwise through the view model;
    /// with neither set it yields an empty string, which Accept answers by clearing the text box.
    /// </summary>
    private async Task<string> AddNewItem(int itemID) 
    {
      if (this._controller != null)
        return await this._controller.AddNewItem(itemID, 1);
      return this._vm != null 
				? await this._vm.AddNewItem(itemID) 
				: await Task.FromResult("");
    }

    /// <summary>
    /// Always opens the item chooser; the button is hidden in supplier mode by OnFormShownAsync.
    /// </summary>
    private void CmdLookup_Click(object sender, EventArgs e) 
    {
			ChooseItemForm chooseItemForm = new ChooseItemForm(this, RelatedEntity.Item, null, 0, this._excludeState);
			chooseItemForm.Owner = _form;
			chooseItemForm.ShowDialog();
    }

    /// <summary>
    /// Callback from ChooseItemForm. It loads the chosen entity by id for the current mode and
    /// writes its code into the text box, so the next Accept finds a cached entity whose code
    /// matches and skips the lookup. It returns true even when no entity is found.
    /// </summary>
    public async Task<bool> TryPickEntityAsync(
      int entityId,
      int ItemType,
      RelatedEntity entityName)
    {
      if (this._related == RelatedEntity.Supplier)
      {
        this._supplier = await this._supplierQueries.GetSupplierByIdAsync(entityId);
        if (this._supplier != null)
          this.txtCode.Value = this._supplier.Code;
      }
      else
      {
        this._item = await this._itemQueries.GetItemByIdAsync(entityId);
        if (this._item != null)
          this.txtCode.Value = this._item.ItemLookupCode;
      }
      return true;
    }

		#region "Windows Forms Designer Generated Code"

		private UltraButton cmdLookup;

		private UltraButton cmdCancel;

		private UltraTextEditor txtCode;

		private Label lblCode;

		private UltraNumericEditor numQuantity;

		private Label lblQuantity;
		private UltraButton cmdAccept;

		/// <summary>
		/// Builds the dialog's controls on form and wires the Shown, Validating and Click handlers;
		/// it must run before any of them fire, since they use these controls and _form becomes the
		/// owner of every chooser.
		/// </summary>
		public void Initialize(QuickScanForm form, IContainer container)
		{
			_form = form;

			EditorButton editorButton1 = new EditorButton("FL");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		
			this.cmdLookup = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
			this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblCode = new System.Windows.Forms.Label();
			this.numQuantity = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.cmdAccept = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numQuantity)).BeginInit();
			this._form.SuspendLayout();
			// 
			// cmdLookup
			// 
			this.cmdLookup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdLookup.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			this.cmdLookup.Location = new System.Drawing.Point(89, 95);
			this.cmdLookup.Name = "cmdLookup";
			this.cmdLookup.Size = new System.Drawing.Size(75, 23);
			this.cmdLookup.TabIndex = 3;
			this.cmdLookup.Text = "Lookup";
			this.cmdLookup.Click += new System.EventHandler(this.CmdLookup_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			// Together with being the form's CancelButton, this lets Done or Escape close the
			// dialog.
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(170, 95);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(72, 23);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = "Done";
			// 
			// txtCode
			// 
			appearance1.Image = 0;
			editorButton1.Appearance = appearance1;
			editorButton1.Key = "FL";
			editorButton1.Visible = false;
			this.txtCode.ButtonsRight.Add(editorButton1);
			this.txtCode.Location = new System.Drawing.Point(8, 27);
			// Codes longer than 25 characters cannot be entered.
			this.txtCode.MaxLength = 25;
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(220, 21);
			this.txtCode.TabIndex = 1;
			this.txtCode.Validating += new System.ComponentModel.CancelEventHandler(this.TxtCode_Validating);
			// 
			// lblCode
			// 
			this.lblCode.Location = new System.Drawing.Point(5, 8);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new System.Drawing.Size(211, 16);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Item Lookup Code/Alias:";
			// 
			// cmdAccept
			// 
			this.cmdAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdAccept.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
			this.cmdAccept.Location = new System.Drawing.Point(8, 95);
			this.cmdAccept.Name = "cmdAccept";
			this.cmdAccept.Size = new System.Drawing.Size(75, 23);
			this.cmdAccept.TabIndex = 2;
			this.cmdAccept.Text = "Accept";
			this.cmdAccept.Click += new System.EventHandler(this.CmdAccept_Click);
			// 
			// QuickScanForm
			// 
			this._form.AcceptButton = this.cmdAccept;
			this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this._form.CancelButton = this.cmdCancel;
			this._form.ClientSize = new System.Drawing.Size(249, 123);
			this._form.Controls.Add(this.cmdAccept);
			this._form.Controls.Add(this.txtCode);
			this._form.Controls.Add(this.lblCode);
			this._form.Controls.Add(this.cmdLookup);
			this._form.Controls.Add(this.cmdCancel);
			this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this._form.MaximizeBox = false;
			this._form.MinimizeBox = false;
			this._form.Name = "QuickScanForm";
			this._form.Shown += new EventHandler(OnFormShownAsync);
			this._form.Text = "QuickScan";
      this._form.ShowInTaskbar = false;
      this._form.StartPosition = FormStartPosition.CenterScreen;
      ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numQuantity)).EndInit();
			this._form.ResumeLayout(false);
			this._form.PerformLayout();
		}

		#endregion
	}
}
