/*
 * Shows a small dialog where the user either picks an existing item or creates a new one, and
 * hands the result back through the form's ComponentItems. Initialize must run first: it builds
 * the list and buttons on the given form and wires the handlers. On OK, the existing-item path
 * opens ChooseItemForm with this manager as its picker. That chooser calls back into
 * TryPickEntityAsync, which stores the loaded item in _item, and the handler then copies _item
 * into the form. The create path runs an item creation wizard instead, and Cancel closes the
 * dialog with DialogResult.Cancel.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;
using System.ComponentModel;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements both view-model interfaces so that the same instance can be passed to
    /// ChooseItemForm as its picker.
    /// </summary>
    public class LMAssCompItemSelectionFormViewManager : IViewManager<LMAssCompItemSelectionForm>, IItemTypeViewModel,
        IEntityPickerViewModel
    {
        private readonly IItemQueries _itemQueries;
        /// <summary>
        /// Holds the item loaded by the latest TryPickEntityAsync call; nothing here clears it, so
        /// each new pick overwrites it.
        /// </summary>
        private ItemModel _item;
        private ItemModel[] _items;
        private LotMAndAssemblyDetailController _controller;

        /// <summary>
        /// Only stores the dependencies; the control fields stay null until Initialize runs, so no
        /// handler or view-model property may be used before then.
        /// </summary>
        public LMAssCompItemSelectionFormViewManager(IItemQueries itemQueries, LotMAndAssemblyDetailController controller) 
            : base() {
            _itemQueries = itemQueries;
            _controller = controller;
        }

        private ItemDetailContext _context;
        private LMAssCompItemSelectionForm _form;
        private Infragistics.Win.UltraWinListView.UltraListView _lstItemType;
        private Infragistics.Win.Misc.UltraButton _btnCancel;
        private Infragistics.Win.Misc.UltraButton _btnOk;

        /// <summary>
        /// Returns this so the call can be chained after construction.
        /// </summary>
        public LMAssCompItemSelectionFormViewManager SetContext(ItemDetailContext context)
        {
            _context = context;
            return this;
        }


        #region --- Form View Model ---
        /// <summary>
        /// Forwards straight to the OK button, so it needs Initialize to have created _btnOk.
        /// </summary>
        bool IItemTypeViewModel.IsOkButtonEnabled
        {
            get { return _btnOk.Enabled; }
            set { _btnOk.Enabled = value; }
        }

        ItemType IItemTypeViewModel.SelectedItemType
        {
            get
            {
                // Each list entry's key is an ItemType number as text, so parsing the selected key
                // gives the enum back. Selecting the "existing" entry yields GeneralItem and the
                // "create" entry yields Matrix; with no selection the result is GeneralItem.
                if (_lstItemType.SelectedItems.Count > 0)
                    return (ItemType)int.Parse(_lstItemType.SelectedItems[0].Key);
                else
                    return ItemType.GeneralItem;
            }
        }
        #endregion


         private async void OnFormLoad(object sender, EventArgs e)
        {
        }

        private async void OnOkButtonClick(object sender, EventArgs e)
        {
                // With nothing selected the click is ignored and the dialog stays open.
                if (_lstItemType.SelectedItems.Count == 0)
                    return;

                // Index 0 is the "existing item" entry, added first in Initialize; any other
                // selection takes the create path.
                if (_lstItemType.Items[0].IsSelected)
                {
                    var chooseItem = new ChooseItemForm(this) {Owner = _form};
                    // The chooser's OK sets no DialogResult: a pick is told by EntityPicked.
                    chooseItem.ShowDialog();
                    // If nothing was picked, the dialog stays open so the user can choose again.
                    if (chooseItem.EntityPicked)
                    {
                        // _item is set only through TryPickEntityAsync.
                        if (_item != null)
                        {
                            // If an assembly, lot matrix or matrix item is used in an assembly item, its members are offered for the consumption table too
                            if (_item.ItemType == ItemType.Assembly || _item.ItemType == ItemType.LotMatrix ||
                                _item.ItemType == ItemType.Matrix)
                            {
                                // The chosen label is passed to the second chooser as its caption
                                // text.
                                var compType = string.Empty;
                                if (_item.ItemType == ItemType.Assembly)
                                {
                                    compType = "Members of Assembly Item : New";
                                }
                                else if (_item.ItemType == ItemType.LotMatrix)
                                {
                                    compType = " Members of Lot Matrix : New";
                                }
                                else if (_item.ItemType == ItemType.Matrix)
                                {
                                    compType = " Members of Matrix : New";
                                }

                                // Opens a second chooser tied to the picked item's ID. Its outcome
                                // is not checked; ComponentItems below is built from _item as it
                                // stands after this dialog closes.
                                var compItemSelection = new ChooseItemForm(this, RelatedEntity.Item, compType, _item.ID) { Owner = _form };
                                compItemSelection.ShowDialog();
                            }
                            // This path always returns exactly one item.
                            _form.ComponentItems = new ItemModel[1];
                            _form.ComponentItems[0] = _item;
                        }
                        // Runs even when _item is null, in which case ComponentItems keeps
                        // whatever it held before.
                        _form.DialogResult = DialogResult.OK;
                        _form.Close();
                    }
                }
                else
                {
                    // Asks the controller for a data context for row ID 0 and casts it; if the
                    // returned context is not a MaskDetailContex, the cast throws
                    // InvalidCastException.
                    var itemCreationForm = new ItemCreationWizardDetailForm((MaskDetailContex)_controller.GenerateDataContextForRowWithId(0, false)) { Owner = _form };
                    if (itemCreationForm.ShowDialog() == DialogResult.OK)
                    {
                        // The wizard's itemModel array is handed over as is, so this path may
                        // return more than one item.
                        _form.ComponentItems = itemCreationForm.itemModel;
                        _form.DialogResult = DialogResult.OK;
                        _form.Close();
                    }
                }
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller of ShowDialog see Cancel.
            _form.DialogResult = DialogResult.Cancel;
            _form.Close();
        }



        #region --- Setup IUserControl interface ---
        public void Initialize(LMAssCompItemSelectionForm form, IContainer container)
        {
            _form = form;

            //
            // lstItemType
            //
            _lstItemType = new Infragistics.Win.UltraWinListView.UltraListView();
            ((ISupportInitialize)_lstItemType).BeginInit();
            // Paired with ResumeLayout at the end so that adding and sizing the controls triggers
            // one layout pass instead of many.
            form.SuspendLayout();
            _lstItemType.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            _lstItemType.Location = new System.Drawing.Point(8, 8);
            _lstItemType.Name = "lstItemType";
            _lstItemType.Size = new System.Drawing.Size(401, 179);
            _lstItemType.TabIndex = 0;
            _lstItemType.Text = "ultraListView1";
            _lstItemType.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            _lstItemType.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            _lstItemType.ViewSettingsList.MultiColumn = false;
            // The key stores the ItemType number as a string, which SelectedItemType parses back.
            Infragistics.Win.UltraWinListView.UltraListViewItem itemExisting = new Infragistics.Win.UltraWinListView.UltraListViewItem(((int)ItemType.GeneralItem).ToString());
            itemExisting.Value = AppResource.LBL_EXISTING_ITEM;

            Infragistics.Win.UltraWinListView.UltraListViewItem itemCreate = new Infragistics.Win.UltraWinListView.UltraListViewItem(((int)ItemType.Matrix).ToString());
            itemCreate.Value = AppResource.LBL_CREATE_ITEM_TO_ADD;

            _lstItemType.Items.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewItem[] {itemExisting,itemCreate});
            // Preselects the existing-item entry so that OK works without the user clicking the
            // list first.
            _lstItemType.SelectedItems.Add(itemExisting);
            
            //
            // btnCancel
            //
            _btnCancel = new Infragistics.Win.Misc.UltraButton();
            // Clicking Cancel closes the dialog with Cancel even apart from its Click handler.
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(336, 193);
            _btnCancel.Name = "btnCancel";
            _btnCancel.Size = new System.Drawing.Size(73, 27);
            _btnCancel.TabIndex = 2;
            _btnCancel.Text = AppResource.BTN_CANCEL;
            _btnCancel.Click += new EventHandler(OnCancelButtonClick);

            //
            // btnOk
            //
            _btnOk = new Infragistics.Win.Misc.UltraButton();
            // None keeps OK from closing the form by itself; OnOkButtonClick alone decides whether
            // the dialog closes.
            _btnOk.DialogResult = DialogResult.None;
            _btnOk.Location = new System.Drawing.Point(257, 193);
            _btnOk.Name = "btnOk";
            _btnOk.Size = new System.Drawing.Size(73, 27);
            _btnOk.TabIndex = 1;
            _btnOk.Text = AppResource.BTN_OK;
            _btnOk.Click += new EventHandler(OnOkButtonClick);

            //
            // frmItemTypes
            //
            form.AcceptButton = _btnOk;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            // Makes Esc act as the Cancel button.
            form.CancelButton = _btnCancel;
            form.ClientSize = new System.Drawing.Size(417, 225);
            form.Controls.Add(_btnOk);
            form.Controls.Add(_btnCancel);
            form.Controls.Add(_lstItemType);
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.Icon = Resources.ItemsIcon;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmCompItemSelectionMode";
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Text = AppResource.FRM_ITEM_TYPE;
            form.Load += new EventHandler(OnFormLoad);
            ((ISupportInitialize)_lstItemType).EndInit();
            form.ResumeLayout(false);
        }
        #endregion
        
        #region --- Setup ChooseItemForm interface ---
        /// <summary>
        /// Loads the item through the queries object and overwrites its ID with entityId. It
        /// returns true whenever the query completes; a thrown exception propagates to the caller,
        /// and a null result makes the ID assignment throw NullReferenceException.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> TryPickEntityAsync(int entityId, int ItemType, RelatedEntity entityName)
        {
            _item = await _itemQueries.GetItemAsCompForLMAndAssemblyItemByIdAsync(entityId, ItemType);
            _item.ID = entityId;
            return true;
        }
        #endregion
    }
}
