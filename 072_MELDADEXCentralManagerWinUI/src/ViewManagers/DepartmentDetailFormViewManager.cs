/*
 * Builds and runs a department detail window. Initialize creates a tab page holding a categories
 * user control and New, Edit and Delete buttons, configures the toolbar owned by the card view
 * manager, and wires every event handler. The class also implements the department view-model
 * interface, so the controller reads and writes code, name, category data and button state through
 * these members instead of touching controls. SetContext must run before the form's Load event,
 * because the load handler passes _context to the controller and reads its ID. Initialize must run
 * before any view-model member is used, since every control field stays null until then.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.WinUI.UserControls;
using System;
using System.Data;
using MELDADEX.Central.Manager.UiControllers;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class DepartmentDetailFormViewManager : IViewManager<DepartmentDetailForm>, IDepartmentDetailViewModel
    {
        #region Fields

        /// <summary>
        /// Supplies the toolbar and the change tracking used by the save handlers, and loads store
        /// groups after the form loads.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Holds the data logic; it receives this object as its view model in InitializeAsync and
        /// is asked for save, refresh and navigation.
        /// </summary>
        private readonly DepartmentDetailController _controller;

        /// <summary>
        /// Assigned in Initialize. It owns the category dialog and is closed after a successful
        /// SAVE1.
        /// </summary>
        private DepartmentDetailForm _form;
        
        /// <summary>
        /// Set only through SetContext. OnFormLoadAsync dereferences it, and SAVE2 overwrites its
        /// ID with 0.
        /// </summary>
        private DetailContext _context;

        #endregion
        
        /// <summary>
        /// All control fields below are created in Initialize and are null before it runs.
        /// </summary>
        private DepartmentCategoriesUserControl _ctlDepartment1;
        private UltraButton _btnNew;
        private UltraButton _btnEdit;
        private UltraButton _btnDelete;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraPanel ultraPanel1;
        private UltraPanel ultraPanel2;

        public DepartmentDetailFormViewManager(BaseCardViewManager cardViewManager, DepartmentDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region IDepartment and IDepartmentCategory implementation

        /// <summary>
        /// The getter trims but the setter stores the text as given, so writing " A1 " reads back
        /// as "A1".
        /// </summary>
        string IDepartmentDetailViewModel.Code
        {
            get => _ctlDepartment1.InputCode.Text.Trim();
            set => _ctlDepartment1.InputCode.Text = value;
        }

        string IDepartmentDetailViewModel.Name
        {
            get => _ctlDepartment1.InputName.Text.Trim();
            set => _ctlDepartment1.InputName.Text = value;
        }

        /// <summary>
        /// Controls only the New button. Edit is driven by the grid row count and Delete is left
        /// disabled by Initialize.
        /// </summary>
        bool IDepartmentDetailViewModel.NewCategoryButtonEnabled
        {
            get => _btnNew.Enabled;
            set => _btnNew.Enabled = value;
        }
        
        /// <summary>
        /// The getter casts whatever the grid is bound to, so it returns null when nothing is
        /// bound. The setter rebinds the grid and then recomputes the Edit button state.
        /// </summary>
        DataSet IDepartmentDetailViewModel.Categories
        {
            get => (DataSet) _ctlDepartment1.CategoriesGrid.DataSource;
            set
            { 
                _ctlDepartment1.CategoriesGrid.DataSource = value;

                OnAfterCategoriesGridDataSet();
            }
        }

        /// <summary>
        /// Checks every grid row, converting its "ID" column to Int32 and comparing it through
        /// int.Equals(object). That only matches a boxed int of the same value: recordId 5 matches
        /// a row whose ID is 5, but 5L does not. The loop does not stop at a match, so with
        /// duplicate IDs the last matching row ends up selected and active.
        /// </summary>
        void IDepartmentDetailViewModel.SelectRecordWithID(object recordId)
        {
            foreach(UltraGridRow row in _ctlDepartment1.CategoriesGrid.Rows) 
            {
                int rowID = Convert.ToInt32(((DataRowView)row.ListObject)["ID"]);
            
                if (rowID.Equals(recordId))
                {
                    // Clearing the active row and selection first leaves exactly one selected row,
                    // which is then made active and scrolled into view.
                    _ctlDepartment1.CategoriesGrid.ActiveRow = null;
                    _ctlDepartment1.CategoriesGrid.Selected.Rows.Clear();
                    _ctlDepartment1.CategoriesGrid.Selected.Rows.Add(row);
                    _ctlDepartment1.CategoriesGrid.ActiveRow = row;
                    _ctlDepartment1.CategoriesGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                }
            }
        }
        #endregion

        #region Form and UI Element Event Handlers

        /// <summary>
        /// The controller is initialized first so the view holds data before store groups are
        /// loaded for the same context ID, using "Department" and "ID" as the last string
        /// arguments.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "Department", "ID", null);
        }

        private void OnAfterCategoriesGridDataSet()
        {
            // With zero rows Edit is disabled. With one or more rows it is enabled.
            _btnEdit.Enabled = _ctlDepartment1.CategoriesGrid.Rows.Count > 0;
        }

        /// <summary>
        /// Dispatches on the tool key. Keys not listed here are ignored.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                // Saves and closes the form. If the controller returns an error text, the save
                // buttons are refreshed, the message is shown and the form stays open.
                case "SAVE1":
                    var errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();

                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    _form.Close();
                    return;

                // Saves, then clears the context ID and reinitializes, so the form is reloaded for
                // ID 0. Unlike SAVE1 and SAVE3, the failure path passes true as the second
                // argument to RefreshSaveButtons.
                case "SAVE2":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();

                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // Change-tracking cache is reset only after a successful save, before the view
                    // is reloaded.
                    _cardViewManager.changeTracking.ResetCache();

                    // The context keeps ID 0 for later reloads and for the next save from this
                    // form.
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    return;

                // Saves and reloads the same context without closing the form.
                case "SAVE3":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                        
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    _cardViewManager.changeTracking.ResetCache();
                    await _controller.InitializeAsync(this, _context);
                    return;

                // Refresh and the four navigation keys only delegate to the controller, which
                // updates the view through the interface members above.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    return;
                    
                case "PREV":
                    await _controller.PrevAsync();
                    return;

                case "NEXT":
                    await _controller.NextAsync();
                    return;

                case "FIRST":
                    await _controller.FirstAsync();
                    return;

                case "LAST":
                    await _controller.LastAsync();
                    return;
            }
        }

        private void OnNewCategoryButtonClick(object sender, EventArgs e)
        {
            // Calls without a row, so the controller builds a context from null.
            ShowDepartmentCategoryDetailForm();
        }

        private void OnEditCategoryButtonClick(object sender, EventArgs e)
        {
            // Uses the grid's active row; with no active row there is nothing to edit.
            var activeRow = _ctlDepartment1.CategoriesGrid.ActiveRow;
            if (activeRow == null)
                return;
            // If the row's list object is not a DataRowView, the as-cast yields null and this
            // behaves exactly like the New button.
            ShowDepartmentCategoryDetailForm(activeRow.ListObject as DataRowView);
        }

        private void CategoriesGridDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // Opens the double-clicked row. The same null-on-cast behaviour as the Edit button
            // applies.
            ShowDepartmentCategoryDetailForm(e.Row.ListObject as DataRowView);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Null means a new category and otherwise the given row. ShowDialog blocks until the
        /// category form is closed, and _form is set as its owner.
        /// </summary>
        private void ShowDepartmentCategoryDetailForm(DataRowView selectedRow = null)
        {
            var form = new DepartmentCategoryDetailForm(_controller.GetDetailContext(selectedRow))
            {
                Owner = _form
            };
                
            form.ShowDialog();
        }
        #endregion


        #region Public membmers

        /// <summary>
        /// Returns this so the call can be chained before Initialize.
        /// </summary>
        public DepartmentDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Mirrors designer-generated setup against the supplied form. The card view manager is
        /// initialized first because its ToolBar is configured below.
        /// </summary>
        public void Initialize(DepartmentDetailForm form, IContainer container)
        {
            _form = form;
           _cardViewManager.Initialize(form, container);
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this._ctlDepartment1 = new MELDADEX.Central.Manager.WinUI.UserControls.DepartmentCategoriesUserControl();
            this._btnNew = new Infragistics.Win.Misc.UltraButton();
            this._btnEdit = new Infragistics.Win.Misc.UltraButton();
            this._btnDelete = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            this._form.SuspendLayout();
            // 
            // toolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.True;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.True;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.True;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.True;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.True;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.True;
            // Routes all toolbar clicks, including save and navigation keys, to
            // OnToolBarToolClick.
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Location = new System.Drawing.Point(12, 152);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(503, 352);
            this.ultraTabControl1.TabIndex = 11;
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = AppResource.FLD_ITEM_DEP;
            // The control gets a single tab whose page hosts ultraPanel2 and the category
            // controls.
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(499, 326);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel2);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(499, 326);
            // 
            // ultraPanel2
            // 
            // 
            // ultraPanel2.ClientArea
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this._ctlDepartment1);
            this.ultraPanel2.ClientArea.Controls.Add(this._btnNew);
            this.ultraPanel2.ClientArea.Controls.Add(this._btnEdit);
            this.ultraPanel2.ClientArea.Controls.Add(this._btnDelete);
            this.ultraPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel2.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(499, 326);
            this.ultraPanel2.TabIndex = 1;
            // 
            // _ctlDepartment1
            // 
            this._ctlDepartment1.Location = new System.Drawing.Point(0, 0);
            this._ctlDepartment1.Name = "ctlDepartment1";
            this._ctlDepartment1.Size = new System.Drawing.Size(476, 233);
            this._ctlDepartment1.TabIndex = 0;
            // Double-clicking a grid row opens that category, like the Edit button.
            this._ctlDepartment1.CategoriesGrid.DoubleClickRow += CategoriesGridDoubleClickRow;
            // 
            // btnNew
            // 
            this._btnNew.Location = new System.Drawing.Point(483, 85);
            this._btnNew.Name = "btnNew";
            this._btnNew.Size = new System.Drawing.Size(94, 24);
            this._btnNew.TabIndex = 1;
            this._btnNew.Text = AppResource.LBL_NEW;
            this._btnNew.Click += OnNewCategoryButtonClick;
            // 
            // btnEdit
            // 
            this._btnEdit.Location = new System.Drawing.Point(483, 115);
            this._btnEdit.Name = "btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(94, 24);
            this._btnEdit.TabIndex = 2;
            this._btnEdit.Text = AppResource.ATN_Edit;
            this._btnEdit.Click += OnEditCategoryButtonClick;
            // 
            // btnDelete
            // 
            this._btnDelete.Enabled = false;
            this._btnDelete.Location = new System.Drawing.Point(483, 145);
            this._btnDelete.Name = "btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(94, 24);
            this._btnDelete.TabIndex = 3;
            this._btnDelete.Text = AppResource.MSG_ASK_DELETE;
            // 
            // form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.BackColor = System.Drawing.SystemColors.Control;
            this._form.ClientSize = new System.Drawing.Size(598, 399);
            this._form.Controls.Add(this.ultraTabControl1);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Icon = Resources.DepartmentsIcon;
            this._form.Name = "frmDepartment";
            this._form.Text = AppResource.FLD_ITEM_DEP;
            // Load fires when the form is first shown and starts controller initialization, so
            // SetContext must have been called by then.
            this._form.Load += OnFormLoadAsync;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            // Layout is resumed without an immediate pass on the outer containers. Only the
            // panel's client area gets an explicit PerformLayout.
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ClientArea.PerformLayout();
            this.ultraPanel2.ResumeLayout(false);
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this._form.ResumeLayout(false);
        }
        #endregion
    }
}
