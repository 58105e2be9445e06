/*
 * Builds and runs a dialog for choosing which grid columns are shown, with an "available" list on
 * the left, a "show" list on the right and buttons that move items between them. Initialize must
 * run first: it creates every control on the supplied form and wires the button and Load handlers.
 * On load, candidate names come from the "Description" column of
 * MatrixExtension.GridDisplayColumn, and the currently shown names come from the controller's
 * GetAppData. OK joins the right-hand list into newline-separated text, hands it to SaveAppData,
 * and only then closes the form with DialogResult.OK.
 */
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class ChooseColumnsViewManager : IViewManager<ChooseColumnsForm>, IChooseColumnsViewModel
    {
        private ChooseColumnsForm _form;
        private ChooseColumnsDetailContext _context;
        /// <summary>
        /// Starts as an empty table and is replaced by the MatrixExtension table when the form
        /// loads.
        /// </summary>
        private DataTable dtCol = new DataTable();
        /// <summary>
        /// Null until Form_LoadAsync's await completes; InitForm and ContainsString both read it.
        /// </summary>
        string[] strDisplayFileds;
        MatrixExtension extension;
        private ChooseColumnsDetailController _Controller;

        /// <summary>
        /// Keeps the controller for the load and save calls and creates the MatrixExtension whose
        /// column table is read on load.
        /// </summary>
        public ChooseColumnsViewManager(ChooseColumnsDetailController Controller)
        {
            _Controller = Controller;
            extension = new MatrixExtension();
        }


        /// <summary>
        /// Returns this so the call can be chained onto construction.
        /// </summary>
        public ChooseColumnsViewManager SetContext(ChooseColumnsDetailContext context)
        {
            _context = context;
            return this;
        }
        /// <summary>
        /// Plays the role of designer code for a form that is passed in, so it must run before the
        /// form is shown; every control field below is null until this runs.
        /// </summary>
        public void Initialize(ChooseColumnsForm form, IContainer container)
        {
            _form = form;
            _ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            _lstAvailable = new Infragistics.Win.UltraWinListView.UltraListView();
            _ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            _lstShow = new Infragistics.Win.UltraWinListView.UltraListView();
            _btnAdd = new Infragistics.Win.Misc.UltraButton();
            _btnRemove = new Infragistics.Win.Misc.UltraButton();
            _btnAddAll = new Infragistics.Win.Misc.UltraButton();
            _btnRemoveAll = new Infragistics.Win.Misc.UltraButton();
            _btnOk = new Infragistics.Win.Misc.UltraButton();
            _btnCancel = new Infragistics.Win.Misc.UltraButton();
            _ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(_lstAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_lstShow)).BeginInit();
            // Layout is suspended while controls are positioned, then resumed once at the end with
            // ResumeLayout(false), after EndInit on both list views.
            form.SuspendLayout();

            // 
            // ultraLabel1
            // 
            _ultraLabel1.Location = new System.Drawing.Point(12, 12);
            _ultraLabel1.Name = "ultraLabel1";

            _ultraLabel1.Size = new System.Drawing.Size(240, 18);
            _ultraLabel1.TabIndex = 0;
            _ultraLabel1.Text = "Choose column to display";
            // 
            // lstAvailable
            // 
            _lstAvailable.Location = new System.Drawing.Point(12, 66);
            _lstAvailable.Name = "lstAvailable";
            _lstAvailable.ScrollbarSmallChangeHorizontal = -1;

            _lstAvailable.Size = new System.Drawing.Size(163, 261);
            _lstAvailable.TabIndex = 1;
            _lstAvailable.Text = "ultraListView1";
            _lstAvailable.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            _lstAvailable.ViewSettingsDetails.ColumnHeaderImageSize = new System.Drawing.Size(0, 0);
            _lstAvailable.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // ultraLabel2
            // 
            _ultraLabel2.Location = new System.Drawing.Point(12, 42);
            _ultraLabel2.Name = "ultraLabel2";

            _ultraLabel2.Size = new System.Drawing.Size(112, 18);
            _ultraLabel2.TabIndex = 0;
            _ultraLabel2.Text = "Available fields:";
            // 
            // lstShow
            // 
            _lstShow.Location = new System.Drawing.Point(285, 66);
            _lstShow.Name = "lstShow";
            _lstShow.Size = new System.Drawing.Size(163, 261);
            _lstShow.TabIndex = 1;
            _lstShow.Text = "ultraListView1";
            _lstShow.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            _lstShow.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // btnAdd
            // 
            _btnAdd.Location = new System.Drawing.Point(181, 116);
            _btnAdd.Name = "btnAdd";

            _btnAdd.Size = new System.Drawing.Size(98, 28);
            _btnAdd.TabIndex = 0;
            _btnAdd.Text = MELDADEX.APP.Resources.CentralResource.LBL_ADD;
            // The four transfer buttons all route to TranferItem with different directions and the
            // all/selected flag.
            _btnAdd.Click += new System.EventHandler(btnAdd_Click);
            // 
            // btnRemove
            // 
            _btnRemove.AcceptsFocus = false;
            _btnRemove.Location = new System.Drawing.Point(181, 150);
            _btnRemove.Name = "btnRemove";

            _btnRemove.Size = new System.Drawing.Size(98, 28);
            _btnRemove.TabIndex = 1;
            _btnRemove.Text = MELDADEX.APP.Resources.CentralResource.LBL_REMOVE;
            _btnRemove.Click += new System.EventHandler(btnRemove_Click);
            // 
            // btnAddAll
            // 
            _btnAddAll.Location = new System.Drawing.Point(181, 184);
            _btnAddAll.Name = "btnAddAll";

            _btnAddAll.Size = new System.Drawing.Size(98, 28);
            _btnAddAll.TabIndex = 2;
            _btnAddAll.Text = MELDADEX.APP.Resources.CentralResource.LBL_ADD_ALL;
            _btnAddAll.Click += new System.EventHandler(btnAddAll_Click);
            // 
            // btnRemoveAll
            // 
            _btnRemoveAll.Location = new System.Drawing.Point(181, 218);
            _btnRemoveAll.Name = "btnRemoveAll";

            _btnRemoveAll.Size = new System.Drawing.Size(98, 28);
            _btnRemoveAll.TabIndex = 3;
            _btnRemoveAll.Text = MELDADEX.APP.Resources.CentralResource.LBL_REMOVE_ALL;
            _btnRemoveAll.Click += new System.EventHandler(btnRemoveAll_Click);
            // 
            // btnOk
            // 
            _btnOk.Location = new System.Drawing.Point(285, 344);
            _btnOk.Name = "btnOk";

            _btnOk.Size = new System.Drawing.Size(76, 28);
            _btnOk.TabIndex = 4;
            _btnOk.Text = MELDADEX.APP.Resources.AppResource.BTN_OK;
            // The OK button has no DialogResult of its own, so the form closes only when
            // btnOk_Click sets one after the save.
            _btnOk.Click += new System.EventHandler(btnOk_Click);
            // 
            // btnCancel
            // 
            _btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(367, 344);
            _btnCancel.Name = "btnCancel";

            _btnCancel.Size = new System.Drawing.Size(81, 28);
            _btnCancel.TabIndex = 5;
            _btnCancel.Text = MELDADEX.APP.Resources.AppResource.BTN_CANCEL;
            // 
            // ultraLabel3
            // 
            _ultraLabel3.Location = new System.Drawing.Point(284, 42);
            _ultraLabel3.Name = "ultraLabel3";

            _ultraLabel3.Size = new System.Drawing.Size(112, 18);
            _ultraLabel3.TabIndex = 0;
            _ultraLabel3.Text = MELDADEX.APP.Resources.AppResource.LBL_SHOW_FIELDS + ":";
            // 
            // frmAddColumns
            // 
            form.AcceptButton = _btnOk;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            form.CancelButton = _btnCancel;
            form.ClientSize = new System.Drawing.Size(455, 378);

            form.Controls.Add(_btnCancel);
            form.Controls.Add(_btnOk);
            form.Controls.Add(_btnRemoveAll);
            form.Controls.Add(_btnAddAll);
            form.Controls.Add(_btnRemove);
            form.Controls.Add(_btnAdd);
            form.Controls.Add(_lstShow);
            form.Controls.Add(_lstAvailable);
            form.Controls.Add(_ultraLabel3);
            form.Controls.Add(_ultraLabel2);
            form.Controls.Add(_ultraLabel1);
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmAddColumns";
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            form.Text = "Grid Display";
            form.Load += new System.EventHandler(this.Form_LoadAsync);
            ((System.ComponentModel.ISupportInitialize)(_lstAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_lstShow)).EndInit();
            form.ResumeLayout(false);
        }
        /// <summary>
        /// The column table is taken first, then the saved names are awaited, and InitForm runs
        /// after the await, by then on the UI thread, so both fields are set before the lists are
        /// filled.
        /// </summary>
        private async void Form_LoadAsync(object sender, EventArgs e)
        {
            dtCol = extension.GridDisplayColumn;
            strDisplayFileds = await _Controller.GetAppData();
            InitForm();
        }
        /// <summary>
        /// Fills both lists once per load; calling it again would add the same items a second time.
        /// </summary>
        private void InitForm()
        {
            // A row stays on the left only if its description contains none of the non-blank shown
            // names as a substring; with "Date" shown, both "Date" and "Due Date" are left out.
            foreach (DataRow dr in dtCol.AsEnumerable().Where(dr => !ContainsString(Convert.ToString(dr["Description"]), strDisplayFileds)))
            {
                UltraListViewItem l = new UltraListViewItem();
                l.Value = Convert.ToString(dr["Description"]);
                _lstAvailable.Items.Add(l);
            }

            // The right list takes the saved names as they stand and in saved order, without
            // checking them against the column table, so a duplicated saved name appears twice.
            foreach (string mStr in strDisplayFileds)
            {
                // Blank entries, such as the empty piece after a trailing newline in saved text,
                // are skipped.
                if (mStr.Trim().Length > 0)
                {
                    UltraListViewItem l = new UltraListViewItem();
                    l.Value = Convert.ToString(mStr);
                    _lstShow.Items.Add(l);
                }
            }
        }
        /// <summary>
        /// Reports whether any non-blank entry of compare occurs inside compareTo, using a
        /// case-sensitive substring test rather than equality; an empty array gives false.
        /// </summary>
        private bool ContainsString(string compareTo, string[] compare)
        {
            if (compare.Count() > 0)
            {
                foreach (string mStr in compare)
                {
                    // Blank entries must be skipped because every string contains the empty
                    // string, so one blank line would hide every column. Only the emptiness test
                    // uses the trimmed value; the match itself uses the untrimmed entry.
                    if (mStr.Trim().Length > 0 && compareTo.Contains(Convert.ToString(mStr)))
                        return true;
                }
            }
            return false;
        }
        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.TranferItem(false, this._lstAvailable, this._lstShow);
        }
        /// <summary>
        /// Moves the same item objects, not copies, from source to destination and appends them at
        /// the end; blnAll moves every item, otherwise only the selected ones.
        /// </summary>
        private void TranferItem(bool blnAll, UltraListView source, UltraListView destination)
        {
            if (blnAll)
            {
                // The loop runs over the array returned by Items.All, not over the live
                // collection, so removing items inside the loop does not disturb the enumeration.
                foreach (UltraListViewItem item in (IKeyedSubObject[])source.Items.All)
                {
                    source.Items.Remove(item);
                    destination.Items.Add(item);
                }
            }
            else
            {
                // The selection is copied to an array first, because removing an item from source
                // also changes SelectedItems while it is being enumerated.
                foreach (UltraListViewItem item in source.SelectedItems.Cast<UltraListViewItem>().ToArray())
                {
                    source.Items.Remove(item);
                    destination.Items.Add(item);
                }
            }
        }
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            this.TranferItem(true, this._lstAvailable, this._lstShow);
        }
        private void btnRemove_Click(object sender, EventArgs e)
        {
            this.TranferItem(false, this._lstShow, this._lstAvailable);
        }
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            this.TranferItem(true, this._lstShow, this._lstAvailable);
        }
        /// <summary>
        /// Saves the right-hand list in its on-screen order, so the order set by adding items
        /// becomes the saved order.
        /// </summary>
        private async void btnOk_Click(object sender, EventArgs e)
        {
            string strVal = "";
            foreach (UltraListViewItem item in (IKeyedSubObject[])_lstShow.Items.All)
            {
                // Every value is followed by Environment.NewLine, so "Date" and "Amount" become
                // "Date\r\nAmount\r\n" on Windows; the trailing empty piece is dropped by the
                // blank check in InitForm when read back, and an empty list saves "".
                strVal = strVal + item.Value.ToString() + Environment.NewLine;
            }
            await _Controller.SaveAppData(strVal);            

            // Set only after the save has been awaited, so the dialog closes once SaveAppData has
            // completed.
            _form.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Control fields are assigned in Initialize and stay null until it runs.
        /// </summary>
        private UltraListView _lstAvailable;

        private UltraListView _lstShow;

        private UltraLabel _ultraLabel1;
        private UltraLabel _ultraLabel2;
        private UltraLabel _ultraLabel3;
        private UltraButton _btnAdd;
        private UltraButton _btnRemove;
        private UltraButton _btnAddAll;
        private UltraButton _btnRemoveAll;
        private UltraButton _btnOk;
        private UltraButton _btnCancel;
    }
}
