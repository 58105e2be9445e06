using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Enums;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements item type form view manager.
    /// </summary>
    /// <seealso cref="IViewManager{IItemTypeViewModel}" />
    /// <seealso cref="IItemTypeViewModel" />
    public class ItemTypeFormViewManager : IViewManager<ItemTypeForm>, IItemTypeViewModel
    {
        /// <summary>
        /// Set through SetContext and passed to the controller when the form loads, so SetContext
        /// must be called before the form is shown.
        /// </summary>
        private ItemDetailContext _context;
        private ItemTypeForm _form;
        private UltraListView _lstItemType;
        private UltraButton _btnCancel;
        private UltraButton _btnOk;

        private readonly ItemTypeController _controller;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemTypeFormViewManager"/> class.
        /// </summary>
        public ItemTypeFormViewManager(ItemTypeController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Sets the context.
        /// </summary>
        /// <param name="context">The context.</param>
        public ItemTypeFormViewManager SetContext(ItemDetailContext context)
        {
            _context = context;
            return this;
        }

        #region IItemTypeViewModel Implementation
        /// <summary>
        /// Gets or sets a value indicating whether [is ok button enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is ok button enabled]; otherwise, <c>false</c>.
        /// </value>
        bool IItemTypeViewModel.IsOkButtonEnabled
        {
            // Reads and writes the OK button directly, so this is usable only after Initialize has
            // created the button.
            get { return _btnOk.Enabled; }
            set { _btnOk.Enabled = value; }
        }

        /// <summary>
        /// Gets the item type of the selected.
        /// </summary>
        /// <value>
        /// The item type of the selected.
        /// </value>
        ItemType IItemTypeViewModel.SelectedItemType => _lstItemType.SelectedItems.Count > 0
            ? (ItemType)int.Parse(_lstItemType.SelectedItems[0].Key)
            : ItemType.Standard;
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes the specified form.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="container">The container.</param>
        public void Initialize(ItemTypeForm form, IContainer container)
        {
            _lstItemType = new UltraListView();
            _btnCancel = new UltraButton();
            _btnOk = new UltraButton();
            ((ISupportInitialize)(_lstItemType)).BeginInit();
            // Layout stays suspended while the controls are configured. ResumeLayout(false) does
            // not force an immediate layout pass.
            form.SuspendLayout();
            // 
            // lstItemType
            // 
            _lstItemType.ItemSettings.SelectionType = SelectionType.Single;
            _lstItemType.Location = new System.Drawing.Point(8, 8);
            _lstItemType.Name = "lstItemType";
            _lstItemType.Size = new System.Drawing.Size(401, 179);
            _lstItemType.TabIndex = 0;
            _lstItemType.Text = "ultraListView1";
            _lstItemType.View = UltraListViewStyle.List;
            _lstItemType.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            _lstItemType.ViewSettingsList.MultiColumn = false;
            _lstItemType.ItemSelectionChanged += OnItemTypeSelectionChanged;
            // Each key is the ItemType value written as an integer string, which SelectedItemType
            // parses back to the enum. For example, the key built from ItemType.Matrix converts
            // back to Matrix. With no selection, Standard is reported.
            var x1 = new UltraListViewItem(((int)(ItemType.Standard)).ToString()) { Value = AppResource.LST_STAND_ITEM };
            var x2 = new UltraListViewItem(((int)ItemType.Matrix).ToString()) { Value = AppResource.LST_MATRIX_ITEM };
            var x3 = new UltraListViewItem(((int)ItemType.LotMatrix).ToString()) { Value = AppResource.LST_LOT_MAT_ITEM };
            var x4 = new UltraListViewItem(((int)ItemType.Assembly).ToString()) { Value = AppResource.LST_ASSEBLY_ITEM };
            _lstItemType.Items.AddRange(new[] { x1, x2, x3, x4 });
            // Standard starts selected, so OK can be confirmed without the user choosing anything.
            _lstItemType.SelectedItems.Add(x1);
            // 
            // btnCancel
            // 
            _btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(336, 193);
            _btnCancel.Name = "btnCancel";
            _btnCancel.Size = new System.Drawing.Size(73, 27);
            _btnCancel.TabIndex = 2;
            _btnCancel.Text = AppResource.BTN_CANCEL;
            _btnCancel.Click += OnCancelButtonClick;
            // 
            // btnOk
            // 
            _btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            _btnOk.Location = new System.Drawing.Point(257, 193);
            _btnOk.Name = "btnOk";
            _btnOk.Size = new System.Drawing.Size(73, 27);
            _btnOk.TabIndex = 1;
            _btnOk.Text = AppResource.BTN_OK;
            _btnOk.Click += OnOkButtonClick;
            // 
            // frmItemType
            // 
            form.AcceptButton = _btnOk;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            form.CancelButton = _btnCancel;
            form.ClientSize = new System.Drawing.Size(417, 225);
            form.Controls.Add(_btnOk);
            form.Controls.Add(_btnCancel);
            form.Controls.Add(_lstItemType);
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            form.Icon = Resources.ItemsIcon;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmItemType";
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            form.Text = AppResource.FRM_ITEM_TYPE;
            // Controller initialisation waits for Load, when the context has been set and all
            // controls exist.
            form.Load += OnFormLoad;
            ((ISupportInitialize)(_lstItemType)).EndInit();
            form.ResumeLayout(false);
            _form = form;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Executes the form load operation.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event information to send to registered event handlers.</param>
        private async void OnFormLoad(object sender, EventArgs e)
        {
            // This is an async void handler, so the dialog can be shown and used before
            // InitializeAsync has finished.
            await _controller.InitializeAsync(this, _context);
        }

        /// <summary>
        /// Executes the item type selection changed operation.
        /// </summary>
        private void OnItemTypeSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            _controller.OnItemTypeSelectionChanged();
        }

        /// <summary>
        /// Executes the ok button click operation.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // With no selection the controller is not told, and the form is not closed from here.
            if (_lstItemType.SelectedItems.Count == 0)
                return;

            // The controller handles OK before the result is set and the form closes, so its work
            // is done before the caller reads the dialog result.
            _controller.OnOkButtonClick();
            _form.DialogResult = System.Windows.Forms.DialogResult.OK;
            _form.Close();
        }

        /// <summary>
        /// Executes the cancel button click operation.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // The result is set explicitly, as in the OK handler, before the form is closed.
            _form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _form.Close();
        }
        #endregion
    }
}
