/*
 * Presents the department category card and serves as its view model, passing the controller's
 * reads and writes straight to the category user control's text boxes and department combo. The
 * calls must come in order: the constructor, then SetContext, then Initialize, which builds the
 * tab layout and hooks the toolbar and the form's Load event. Loading starts the controller with
 * the shared context, sets up store groups and adds the record to the title. Toolbar clicks send
 * save and navigation commands to the controller and update the card's change tracking.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared.Extensions;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class DepartmentCategoryDetailFormViewManager : IViewManager<DepartmentCategoryDetailForm>,
        IDepartmentCategoryDetailViewModel
    {
        private readonly DepartmentCategoryDetailController _controller;
        /// <summary>
        /// Shared card helper that supplies the toolbar and the change tracking used after each
        /// save attempt.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;

        private DepartmentCategoryDetailForm _form;
        /// <summary>
        /// Shared with the controller; the save-and-reload branch sets its ID back to 0 before
        /// initializing again.
        /// </summary>
        private ChildDetailContext _context;
        private DepartmentCategoryDetailUserControl _ctlCategory1;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraPanel ultraPanel1;
        private UltraPanel ultraPanel2;

        public DepartmentCategoryDetailFormViewManager(DepartmentCategoryDetailController controller,BaseCardViewManager cardViewManager)
        {
            _controller = controller;
            _cardViewManager = cardViewManager;
        }


        /// <summary>
        /// Like the other view-model members, this reads the user control directly, so it throws
        /// until Initialize has created _ctlCategory1.
        /// </summary>
        public string Code
        {
            get { return _ctlCategory1.CategoryCodeText.Text; }
            set { _ctlCategory1.CategoryCodeText.Text = value; }
        }

        public string Name
        {
            get { return _ctlCategory1.CategoryNameText.Text; }
            set { _ctlCategory1.CategoryNameText.Text = value; }
        }

        /// <summary>
        /// The getter casts the combo's data source back to an array, so it returns what the setter
        /// stored.
        /// </summary>
        IdAndName[] IDepartmentCategoryDetailViewModel.Departments
        {
            get
            {
                return (IdAndName[])_ctlCategory1.DepartmentCombo.DataSource;
            }
            set
            {
                _ctlCategory1.DepartmentCombo.DataSource = value;
            }
        }

        int IDepartmentCategoryDetailViewModel.DepartmentID
        {
            get { return _ctlCategory1.DepartmentCombo.GetValue<int>(); }
            set { _ctlCategory1.DepartmentCombo.SetValue(value); }
        }

        /// <summary>
        /// Returns this so the call can be chained; it must come before the form loads, because
        /// OnFormLoadAsync reads _context.
        /// </summary>
        public DepartmentCategoryDetailFormViewManager SetContext(ChildDetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Builds the category card: the card's toolbar, one tab with the category control.
        /// </summary>
        public void Initialize(DepartmentCategoryDetailForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            // The card manager must be set up first because its ToolBar is subscribed to further
            // down.
            _cardViewManager.Initialize(form, container);
            ultraTabControl1 = new UltraTabControl { Dock = DockStyle.Fill, Name = "ultraTabControl1" };
            ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            ultraTabPageControl1 = new UltraTabPageControl();
            ultraPanel1 = new UltraPanel { Dock = DockStyle.Fill };
            _ctlCategory1 = new DepartmentCategoryDetailUserControl { Name = "ctlCategory1", Size = new System.Drawing.Size(476, 233) };
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            ultraTabControl1.Controls.Add(ultraTabSharedControlsPage1);
            ultraTabControl1.Controls.Add(ultraTabPageControl1);
            // Only one tab is added, and the shared page holds controls that any tab shows.
            ultraTabControl1.SharedControlsPage = ultraTabSharedControlsPage1;
            var ultraTab1 = new UltraTab { TabPage = ultraTabPageControl1, Text = AppResource.FLD_ITEM_CAT };
            ultraTabControl1.Tabs.AddRange(new[] { ultraTab1 });
            ultraTabPageControl1.Controls.Add(ultraPanel1);
            ultraPanel1.ClientArea.Controls.Add(_ctlCategory1);
            _ctlCategory1.DepartmentCombo.SelectionChanged += OnDepartmentSelectionChanged;
            _form.ClientSize = new System.Drawing.Size(598, 399);
            _form.Controls.Add(ultraTabControl1);
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.Text = AppResource.FLD_ITEM_CAT;
            // Data loads on Load rather than here, so every control exists before the controller
            // fills in the view model.
            _form.Load += OnFormLoadAsync;
            _form.StartPosition = FormStartPosition.CenterScreen;
        }

        #region Event Handlers

        /// <summary>
        /// Chooses the action from the tool key; a key that no case names does nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    var errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    // A null message means the save succeeded; a blank one means it failed and
                    // only the save buttons are refreshed, with no message box.
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        if (!string.IsNullOrWhiteSpace(errorMessage))
                        {
                            MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else _form.Close();
                    break;
                case "SAVE2":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        // This is the only failed-save path that passes true as the second
                        // argument.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        if (!string.IsNullOrWhiteSpace(errorMessage))
                        {
                            MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // After saving, the cache is cleared, the context ID is set to 0 and the
                        // controller starts again on the same view.
                        _cardViewManager.changeTracking.ResetCache();
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    }
                    break;
                case "SAVE3":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        if (!string.IsNullOrWhiteSpace(errorMessage))
                        {
                            MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // SAVE3 keeps the card and its record open and only clears the
                        // change-tracking cache.
                        _cardViewManager.changeTracking.ResetCache();
                    }
                    break;
                // Refresh and the four record-navigation keys go straight to the controller, with
                // no change-tracking handling here.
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

        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // The controller must run first, because the title below reads Name and Code, which it
            // fills in through this view model.
            await _controller.InitializeAsync(this, _context);
            await _cardViewManager.InitialiseStoreGroupsAsync<DetailContext>(_controller, _context.ID, null, "ID", null);

            if (!_context.IsNew)
            {
                // For example, the name "Fruit" and the code "F1" add ": Fruit - F1" after the
                // category caption.
                _form.Text += ": " + Name + " - " + Code;
            }
            else
            {
                _form.Text += ": " + AppResource.LBL_NEW;
            }
        }

        private void OnDepartmentSelectionChanged(object sender, EventArgs e)
        {
            
        }
        #endregion
    }
}
