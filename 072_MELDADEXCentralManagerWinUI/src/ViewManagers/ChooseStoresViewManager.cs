/*
 * Builds a dialog in code for picking stores from two lists. Stores move from the left list to the
 * right list one selection at a time or all at once, and OK turns the right list into an array of
 * ids and names. Initialize creates the controls and hooks the form's Load event, which hands this
 * object and the ids set by SetContext to the controller. The two IChooseStoresViewModel methods
 * fill the left and right lists. SetContext must come before the form loads, and Initialize before
 * either fill method, since the lists exist only after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the builder of the form's controls and as the view model that fills the store
    /// lists, keeping one form and one set of controls in its fields.
    /// </summary>
    public sealed class ChooseStoresViewManager : IViewManager<ChooseStoresForm>, IChooseStoresViewModel
    {
        #region Variables

        private ChooseStoresForm _form;
        /// <summary>
        /// Worksheet store ids from SetContext, passed unchanged to the controller on form Load;
        /// null until SetContext is called.
        /// </summary>
        private int[] _worksheetStores;
        private ChooseStoresDetailController _controller;

        /// <summary>
        /// Filled only by the OK button, so it stays null if the dialog is cancelled; after OK it
        /// holds every store in the right list, in list order.
        /// </summary>
        public IdAndName[] SelectedStores;

        #endregion

        #region Control Definition

        private UltraLabel _ultraLabel1;
        private UltraListView _lstAvailable;
        private UltraLabel _ultraLabel2;
        private UltraListView _lstShow;
        private global::Infragistics.Win.Misc.UltraButton _btnAdd;
        private global::Infragistics.Win.Misc.UltraButton _btnRemove;
        private global::Infragistics.Win.Misc.UltraButton _btnAddAll;
        private global::Infragistics.Win.Misc.UltraButton _btnRemoveAll;
        private global::Infragistics.Win.Misc.UltraButton _btnOk;
        private global::Infragistics.Win.Misc.UltraButton _btnCancel;
        private UltraLabel _ultraLabel3;

        #endregion

        #region Constructor & Public method
        public ChooseStoresViewManager(ChooseStoresDetailController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Returns this so the call can be chained after construction; the ids are only stored here
        /// and are read when the form's Load event runs.
        /// </summary>
        public ChooseStoresViewManager SetContext(int[] worksheetStores)
        {
            _worksheetStores = worksheetStores;
            return this;
        }
        #endregion

        #region IChooseStoresViewModel Interface method

        /// <summary>
        /// Appends to the left list without clearing it, so a second call adds to what is there.
        /// The key is the id as text: store 17 gets key "17", which btnOk_Click turns back into 17
        /// with Convert.ToInt32.
        /// </summary>
        void IChooseStoresViewModel.SetStores(IdAndName[] stores)
        {
            UltraListViewItem item = null;
            foreach (var store in stores)
            {
                item = new UltraListViewItem(store.Id.ToString());
                item.Value = store.Name;
                _lstAvailable.Items.Add(item);
            }
        }

        /// <summary>
        /// Uses the same item layout as SetStores, but fills the right list, so these stores start
        /// out chosen and reach SelectedStores unless moved back.
        /// </summary>
        void IChooseStoresViewModel.SetWorksheetReceipientStores(IdAndName[] receipientStores)
        {
            UltraListViewItem item = null;
            foreach (var store in receipientStores)
            {
                item = new UltraListViewItem(store.Id.ToString());
                item.Value = store.Name;
                _lstShow.Items.Add(item);
            }
        }

        #endregion

        #region IViewManager Interface method

        /// <summary>
        /// Creates every control and places them in three columns: the available list at x 12, the
        /// move buttons at x 181 and the selected list at x 285. BeginInit and SuspendLayout at the
        /// start, and EndInit and ResumeLayout at the end, bracket the property changes so that
        /// initialization and layout are applied once.
        /// </summary>
        public void Initialize(ChooseStoresForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            this._ultraLabel1 = new UltraLabel();
            this._lstAvailable = new UltraListView();
            this._ultraLabel2 = new UltraLabel();
            this._lstShow = new UltraListView();
            this._btnAdd = new UltraButton();
            this._btnRemove = new UltraButton();
            this._btnAddAll = new UltraButton();
            this._btnRemoveAll = new UltraButton();
            this._btnOk = new UltraButton();
            this._btnCancel = new UltraButton();
            this._ultraLabel3 = new UltraLabel();
            
            ((System.ComponentModel.ISupportInitialize)(this._lstAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._lstShow)).BeginInit();
            form.SuspendLayout();

            //  UltraLabel 1
            this._ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this._ultraLabel1.Name = "ultraLabel1";
            this._ultraLabel1.Size = new System.Drawing.Size(240, 18);
            this._ultraLabel1.TabIndex = 0;
            this._ultraLabel1.Text = CentralResource.LBL_CHOOSE_STORES;

            //  Available Stores
            this._lstAvailable.Location = new System.Drawing.Point(12, 66);
            this._lstAvailable.Name = "lstAvailable";
            this._lstAvailable.ScrollbarSmallChangeHorizontal = -1;
            this._lstAvailable.Size = new System.Drawing.Size(163, 261);
            this._lstAvailable.TabIndex = 1;
            this._lstAvailable.Text = "ultraListView1";
            this._lstAvailable.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this._lstAvailable.ViewSettingsDetails.ColumnHeaderImageSize = new System.Drawing.Size(0, 0);
            this._lstAvailable.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);

            // UltraLabel 2
            this._ultraLabel2.Location = new System.Drawing.Point(12, 42);
            this._ultraLabel2.Name = "ultraLabel2";
            this._ultraLabel2.Size = new System.Drawing.Size(112, 18);
            this._ultraLabel2.TabIndex = 0;
            this._ultraLabel2.Text = CentralResource.LBL_AVAILABLESTORES;

            // Selected Stores
            this._lstShow.Location = new System.Drawing.Point(285, 66);
            this._lstShow.Name = "lstShow";
            this._lstShow.Size = new System.Drawing.Size(163, 261);
            this._lstShow.TabIndex = 1;
            this._lstShow.Text = "ultraListView1";
            this._lstShow.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this._lstShow.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);

            // 
            // btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(181, 116);
            this._btnAdd.Name = "btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(98, 28);
            this._btnAdd.TabIndex = 0;
            this._btnAdd.Text = CentralResource.LBL_ADD;
            // All four move buttons call TranferItem, passing the all-or-selected flag and the two
            // lists in the order needed for that direction.
            this._btnAdd.Click += new System.EventHandler(btnAdd_Click);
            // 
            // btnRemove
            // 
            this._btnRemove.AcceptsFocus = false;
            this._btnRemove.Location = new System.Drawing.Point(181, 150);
            this._btnRemove.Name = "btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(98, 28);
            this._btnRemove.TabIndex = 1;
            this._btnRemove.Text = CentralResource.LBL_REMOVE;
            this._btnRemove.Click += new System.EventHandler(btnRemove_Click);
            // 
            // btnAddAll
            // 
            this._btnAddAll.Location = new System.Drawing.Point(181, 184);
            this._btnAddAll.Name = "btnAddAll";
            this._btnAddAll.Size = new System.Drawing.Size(98, 28);
            this._btnAddAll.TabIndex = 2;
            this._btnAddAll.Text = CentralResource.LBL_ADD_ALL;
            this._btnAddAll.Click += new System.EventHandler(btnAddAll_Click);
            // 
            // btnRemoveAll
            // 
            this._btnRemoveAll.Location = new System.Drawing.Point(181, 218);
            this._btnRemoveAll.Name = "btnRemoveAll";
            this._btnRemoveAll.Size = new System.Drawing.Size(98, 28);
            this._btnRemoveAll.TabIndex = 3;
            this._btnRemoveAll.Text = CentralResource.LBL_REMOVE_ALL;
            this._btnRemoveAll.Click += new System.EventHandler(btnRemoveAll_Click);
            // 
            // btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(285, 344);
            this._btnOk.Name = "btnOk";
            this._btnOk.Size = new System.Drawing.Size(76, 28);
            this._btnOk.TabIndex = 4;
            this._btnOk.Text = AppResource.BTN_OK;
            this._btnOk.Click += new System.EventHandler(btnOk_Click);
            // 
            // btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(367, 344);
            this._btnCancel.Name = "btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(81, 28);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = AppResource.BTN_CANCEL;
            // 
            // ultraLabel3
            // 
            this._ultraLabel3.Location = new System.Drawing.Point(284, 42);
            this._ultraLabel3.Name = "ultraLabel3";
            this._ultraLabel3.Size = new System.Drawing.Size(112, 18);
            this._ultraLabel3.TabIndex = 0;
            this._ultraLabel3.Text = CentralResource.LBL_SELECTED_STORES;
            
            // 
            // frmAddColumns
            // 
            form.AcceptButton = this._btnOk;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.CancelButton = this._btnCancel;
            form.ClientSize = new System.Drawing.Size(455, 378);

            form.Controls.Add(this._btnCancel);
            form.Controls.Add(this._btnOk);
            form.Controls.Add(this._btnRemoveAll);
            form.Controls.Add(this._btnAddAll);
            form.Controls.Add(this._btnRemove);
            form.Controls.Add(this._btnAdd);
            form.Controls.Add(this._lstShow);
            form.Controls.Add(this._lstAvailable);
            form.Controls.Add(this._ultraLabel3);
            form.Controls.Add(this._ultraLabel2);
            form.Controls.Add(this._ultraLabel1);
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmAddColumns";
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            form.Text = CentralResource.LBL_STORES;
            // The lists are filled only on Load, which comes after Initialize has created them.
            form.Load += Form_LoadAsync;

            ((System.ComponentModel.ISupportInitialize)(this._lstAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._lstShow)).EndInit();

            form.ResumeLayout(false);
        }

        /// <summary>
        /// Declared async void because it is an event handler. The controller receives this object
        /// as its view model along with the ids from SetContext.
        /// </summary>
        private async void Form_LoadAsync(object sender, EventArgs e)
        {
            await this._controller.InitializeAsync(this, _worksheetStores);
        }

        #endregion

        #region Button Event

        private void btnAdd_Click(object sender, EventArgs e)
        {
            TranferItem(false, _lstAvailable, _lstShow);
        }

        /// <summary>
        /// Moves the item objects themselves, with key and value kept, and appends them to the end
        /// of destination. With blnAll every item moves, otherwise only the selected ones. The
        /// Remove buttons swap source and destination.
        /// </summary>
        private void TranferItem(bool blnAll, UltraListView source, UltraListView destination)
        {
            if (blnAll)
            {
                foreach (UltraListViewItem item in source.Items.All)
                {
                    source.Items.Remove(item);
                    destination.Items.Add(item);
                }
            }
            else
            {
                // The selection is copied into a list first, because removing an item from source
                // also changes its selected items while the loop is reading them.
                foreach (UltraListViewItem item in source.SelectedItems.Cast<UltraListViewItem>().ToList())
                {
                    source.Items.Remove(item);
                    destination.Items.Add(item);
                }
            }
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            TranferItem(true, _lstAvailable, _lstShow);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            TranferItem(false, _lstShow, _lstAvailable);
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            TranferItem(true, _lstShow, _lstAvailable);
        }

        /// <summary>
        /// Reads every item in the right list, whether selected or not. For example, items keyed
        /// "3" and "8" with names A and B give SelectedStores [(3, A), (8, B)].
        /// </summary>
        private async void btnOk_Click(object sender, EventArgs e)
        {
            var items = this._lstShow.Items.All;
            List<IdAndName> idAndNames = new List<IdAndName>();
            foreach (UltraListViewItem item in items)
            {
                idAndNames.Add(new IdAndName(Convert.ToInt32(item.Key), Convert.ToString(item.Value)));
            }

            this.SelectedStores = idAndNames.ToArray();

            // Setting the form's DialogResult to OK closes a modal form and signals the caller
            // that SelectedStores is filled.
            this._form.DialogResult = System.Windows.Forms.DialogResult.OK;
            await System.Threading.Tasks.Task.FromResult(0);
        }

        #endregion
    }
}
