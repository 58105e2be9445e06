/*
 * Drives the item custom property detail form as a passive view. Initialize builds the editors on
 * the form, which the card view manager prepares first, and hooks the toolbar and load events.
 * ItemCustomPropertyDetailController reads and writes the record through the
 * IItemCustomPropertyDetailsViewModel properties implemented here. SetContext must be called
 * before the form loads, because both the load handler and the toolbar handler read the
 * DetailContext it stores. On load the controller fills the view, and the title and the type
 * combo's enabled state then follow from whether the context is new, copied or existing. Save keys
 * go through the controller, with a confirmation first for existing records, while navigation keys
 * are passed straight to it.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared.Extensions;
using System;
using System.ComponentModel;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the IViewManager that builds the form and as the view model the controller
    /// talks to. Every view-model property except ID reads or writes a control directly instead of
    /// a stored value.
    /// </summary>
    public class ItemCustomPropertyDetailFormViewManager : IViewManager<ItemCustomPropertyDetailForm>,
        IItemCustomPropertyDetailsViewModel
    {
        #region Fields
        /// <summary>
        /// Backs ID, the only view-model value not kept in a control; it is never displayed.
        /// </summary>
        private int id;
        /// <summary>
        /// Stored by SetContext. IsNew, IsCopy and ID decide the title, whether the type is
        /// editable and whether saving asks for confirmation, and SAVE2 sets its ID to 0 before
        /// reinitializing.
        /// </summary>
        private DetailContext _context;
        private readonly ItemCustomPropertyDetailController _controller;
        private readonly BaseCardViewManager _cardViewManager;
        private ItemCustomPropertyDetailForm _form;
        #endregion

        #region Ctor
        public ItemCustomPropertyDetailFormViewManager(ItemCustomPropertyDetailController controller, BaseCardViewManager cardViewManager)
        {
            _controller = controller;
            _cardViewManager = cardViewManager;
        }
        #endregion

        #region IItemCustomPropertyDetailsViewModel
        public int ID { get => id; set => id = value; }

        /// <summary>
        /// Name and ListValue are trimmed on read, so surrounding spaces never reach the
        /// controller.
        /// </summary>
        public string Name { get => txtName.Text.Trim(); set => txtName.Text = value; }
        /// <summary>
        /// Convert.ToInt16 turns a null combo value (nothing selected) into 0. Because ValueMember
        /// is "Id", setting Type selects the item whose Id matches.
        /// </summary>
        public int Type { get => Convert.ToInt16(cmbType.Value); set => cmbType.Value = value; }
        public string ListValue { get => txtListValue.Text.Trim(); set => txtListValue.Text = value; }

        public bool Inactive { get => Convert.ToBoolean(chkInactive.Checked); set => chkInactive.Checked = value; }

        /// <summary>
        /// Binding a new list also selects its first entry, so the combo is not left without a
        /// selection once the controller supplies the types. The getter casts the data source back
        /// to an IdAndName array.
        /// </summary>
        public IdAndName[] ItemCustomPropertyType { get => (IdAndName[])cmbType.DataSource; set { cmbType.DataSource = value; cmbType.SelectedIndex = 0; } }
        public bool TypeComboBoxEnabled { get => cmbType.Enabled; set => cmbType.Enabled = value; }

        /// <summary>
        /// Returns this so the call can be chained; it must happen before the form's Load event.
        /// </summary>
        public ItemCustomPropertyDetailFormViewManager SetContext(DetailContext context)
        {
            this._context = context;
            return this;
        }
        #endregion

        #region IViewManager

        #region Initialize
        /// <summary>
        /// Builds the form in designer order. The card view manager initializes the shared form and
        /// toolbar first; then the labels and editors are created, the toolbar is locked in place
        /// and hooked to OnToolBarToolClick, and Load is hooked to OnFormLoadAsync. Layout stays
        /// suspended until all controls are added.
        /// </summary>
        public void Initialize(ItemCustomPropertyDetailForm form, IContainer container)
        {
            _form = form;
            this._cardViewManager.Initialize(form, container);
            lblName = new UltraLabel();
            lblType = new UltraLabel();
            lblListValue = new UltraLabel();
            txtName = new UltraTextEditor();
            cmbType = new UltraComboEditor();
            txtListValue = new UltraTextEditor();
            chkInactive = new UltraCheckEditor();
            lblListValueExample = new UltraLabel();
            ((ISupportInitialize)(txtName)).BeginInit();
            ((ISupportInitialize)(cmbType)).BeginInit();
            ((ISupportInitialize)(txtListValue)).BeginInit();
            ((ISupportInitialize)(chkInactive)).BeginInit();
            this._form.SuspendLayout();

            Appearance appearance1 = new Appearance();
            // 
            // mainToolbarsManager
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // 
            // ApplicationMenu
            // 
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            Appearance appearance2 = new Appearance();
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            // 
            // Ribbon
            // 
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // 
            // ToolbarSettings
            // 
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;

            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;

            // 
            // lblName
            // 
            lblName.Location = new System.Drawing.Point(48, 190);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(100, 23);
            lblName.TabIndex = 9;
            lblName.Text = "Name";
            // 
            // lblType
            // 
            lblType.Location = new System.Drawing.Point(48, 240);
            lblType.Name = "lblType";
            lblType.Size = new System.Drawing.Size(100, 23);
            lblType.TabIndex = 10;
            lblType.Text = "Type";
            // 
            // lblListValue
            // 
            lblListValue.Location = new System.Drawing.Point(48, 290);
            lblListValue.Name = "lblListValue";
            lblListValue.Size = new System.Drawing.Size(100, 23);
            lblListValue.TabIndex = 11;
            lblListValue.Text = "List Value";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(154, 186);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(309, 21);
            this.txtName.TabIndex = 12;
            this.txtName.MaxLength = 255;
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbType.Location = new System.Drawing.Point(154, 236);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(309, 21);
            this.cmbType.TabIndex = 13;
            // The combo binds to IdAndName items: Id becomes Value, which Type and
            // CmbType_ValueChanged read, and Name is the text shown.
            this.cmbType.ValueMember = "Id";
            this.cmbType.DisplayMember = "Name";
            // Hooked before any data is bound, so later value changes made by the controller also
            // show or hide the list-value row.
            this.cmbType.ValueChanged += CmbType_ValueChanged;
            // 
            // txtListValue
            // 
            this.txtListValue.Location = new System.Drawing.Point(154, 286);
            this.txtListValue.Name = "txtListValue";
            this.txtListValue.Size = new System.Drawing.Size(309, 21);
            this.txtListValue.TabIndex = 14;

            // 
            // chkInactive
            // 
            this.chkInactive.Location = new System.Drawing.Point(48, 350);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.Size = new System.Drawing.Size(120, 20);
            this.chkInactive.TabIndex = 15;
            this.chkInactive.Text = "Inactive";

            // 
            // lblListValueExample
            // 
            this.lblListValueExample.Location = new System.Drawing.Point(154, 313);
            this.lblListValueExample.Name = "lblListValueExample";
            this.lblListValueExample.Size = new System.Drawing.Size(184, 23);
            this.lblListValueExample.TabIndex = 16;
            // Hint placed under the List Value editor; CmbType_ValueChanged shows and hides it
            // together with that editor.
            this.lblListValueExample.Text = "e.g. Pet Type: Dog|Cat|Bird...";
            // 
            // ItemCustomPropertyDetailForm
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(800, 450);
            this._form.Controls.Add(lblListValueExample);
            this._form.Controls.Add(chkInactive);
            this._form.Controls.Add(txtListValue);
            this._form.Controls.Add(cmbType);
            this._form.Controls.Add(txtName);
            this._form.Controls.Add(lblListValue);
            this._form.Controls.Add(lblType);
            this._form.Controls.Add(lblName);
            this._form.Name = "ItemCustomPropertyDetailForm";
            this._form.Text = "Item Property";
            // OnFormLoadAsync appends to the "Item Property" title set just above, so this title
            // must already be in place when the form loads.
            this._form.Load += OnFormLoadAsync;

            // Each call moves its control to the front, so lblListValueExample, moved last, ends
            // at index 0 and lblName ends furthest back.
            this._form.Controls.SetChildIndex(lblName, 0);
            this._form.Controls.SetChildIndex(lblType, 0);
            this._form.Controls.SetChildIndex(lblListValue, 0);
            this._form.Controls.SetChildIndex(txtName, 0);
            this._form.Controls.SetChildIndex(cmbType, 0);
            this._form.Controls.SetChildIndex(txtListValue, 0);
            this._form.Controls.SetChildIndex(chkInactive, 0);
            this._form.Controls.SetChildIndex(lblListValueExample, 0);
            ((ISupportInitialize)(txtName)).EndInit();
            ((ISupportInitialize)(cmbType)).EndInit();
            ((ISupportInitialize)(txtListValue)).EndInit();
            ((ISupportInitialize)(chkInactive)).EndInit();
            this._form.ResumeLayout(false);
            this._form.PerformLayout();
        }
        #endregion
        #region CloseView
        public void CloseView()
        {
        }
        #endregion
        #region SetGroupVisibility
        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
        }
        #endregion
        #region SetIconVisibility
        public void SetIconVisibility(string iconKey, bool isVisible)
        {
        }
        #endregion
        #region SetIconEnable
        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }
        #endregion
        #endregion

        #region UI Members
        private UltraLabel lblName;
        private UltraLabel lblType;
        private UltraLabel lblListValue;
        private UltraTextEditor txtName;
        private UltraComboEditor cmbType;
        private UltraTextEditor txtListValue;
        private UltraCheckEditor chkInactive;
        private UltraLabel lblListValueExample;
        #endregion
        #region Event

        #region OnToolBarToolClick
        /// <summary>
        /// Handles every toolbar key. The three save keys share a confirmation gate and then differ
        /// after a successful save: SAVE1 closes the form, SAVE2 starts a blank record, and SAVE3
        /// stays on the saved one.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            // Only existing records are confirmed; a new or copied record saves without asking.
            // Answering No saves nothing and sets HasChanges back to true, so the change tracker
            // still treats the record as unsaved.
            if (e.Tool.Key.IsOneOfToolbarOpertions(new string[] { "SAVE1", "SAVE3", "SAVE2" }) &&
                !_context.IsNew && !_context.IsCopy &&
                System.Windows.Forms.MessageBox.Show(AppResource.CONFIRM_ITEMCUSTOMPROPERTY_SAVE, CentralResource.LBL_CENTRAL_OPR_MANAGER, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
            {
                _cardViewManager.changeTracking.HasChanges = true;
                return;
            }
            switch (e.Tool.Key)
            {
                case "SAVE1":

                    string errorMessage;
                    // The controller returns null on success and an error text on failure. On
                    // failure the save buttons are refreshed, the message is shown and the form
                    // stays open with its input.
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        System.Windows.Forms.MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }
                    _form.Close();
                    break;

                case "SAVE2":
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        System.Windows.Forms.MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }
                    // After the save, tracked state is reset, the context ID is zeroed and the
                    // controller reinitializes this view for a new record. The title is then
                    // rewritten in full, not appended to as on load.
                    _cardViewManager.changeTracking.ResetCache();
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    _form.Text = "Item Property: " + AppResource.TXT_NEW;
                    break;

                case "SAVE3":
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        System.Windows.Forms.MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }

                    _cardViewManager.changeTracking.ResetCache();
                    // After doing saving new record, the info in this form is based on new record
                    // So no extra query databases is need to refresh the new record
                    TypeComboBoxEnabled = false;
                    // The whole title is replaced, so repeated SAVE3 clicks do not stack names.
                    // The type stays locked because the record now exists.
                    _form.Text = $"Item Property: {txtName.Value}";
                    break;

                // Navigation keys go straight to the controller without the save confirmation;
                // unknown keys reach default and do nothing.
                case "PREV": //Move to previous item
                    await _controller.PrevAsync();
                    break;
                case "NEXT":  //Move to next item
                    await _controller.NextAsync();
                    break;
                case "FIRST":  //Move to First item
                    await _controller.FirstAsync();
                    break;
                case "LAST":  //Move to Last item
                    await _controller.LastAsync();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region OnFormLoadAsync
        /// <summary>
        /// Lets the controller populate the view first, so txtName already holds the loaded name
        /// when the title is built. An existing record (neither new nor copy, ID not 0) gets its
        /// name appended, giving for example "Item Property: Colour"; any other case gets the
        /// new-record text.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);

            if (!_context.IsNew && !_context.IsCopy && _context.ID != 0)
            {
                _form.Text += $": {txtName.Value}";
            }
            else
            {
                _form.Text += ": " + AppResource.TXT_NEW;
            }
            // Only new or copied records may choose a type; an existing one keeps the type it was
            // saved with.
            TypeComboBoxEnabled = _context.IsNew || _context.IsCopy;
        }
        #endregion

        #region CmbType_ValueChanged
        /// <summary>
        /// Shows the list-value label, hint and editor only while the selected type Id is 5. For
        /// any other value, or no selection, they are hidden and the text is reset to "0", so
        /// ListValue then reads "0".
        /// </summary>
        private void CmbType_ValueChanged(object sender, EventArgs e)
        {
            // The null check must come first, because unboxing a null Value to int would throw.
            if (cmbType.Value != null && (int)cmbType.Value == 5)
            {
                lblListValue.Visible = true;
                lblListValueExample.Visible = true;
                txtListValue.Visible = true;
            }
            else
            {
                lblListValue.Visible = false;
                lblListValueExample.Visible = false;
                txtListValue.Visible = false;
                txtListValue.Text = "0";
            }
        }
        #endregion

        #endregion
    }
}
