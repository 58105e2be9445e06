/*
 * Builds and drives an item-profile list window: it fills an ItemProfileDetailForm with a grid
 * control, hooks its events, and adds ribbon tools to the toolbar owned by a shared
 * BaseCardViewManager. Initialize must run first, because it attaches the Load, ToolClick and
 * row-activation handlers and creates the grid control. On Load, initForm sets the default tool
 * captions and states, and Refresh then enables tools from the grid's row count. After that, tool
 * clicks open add, edit or user-field dialogs, or delete a row, and most of these reload the grid
 * and enable or disable tools from whether rows remain.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.Central.Manager.WinUI.Properties;
using Resource = MELDADEX.Central.Manager.WinUI.Properties.Resources;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class ItemProfileListViewManages : IViewManager<ItemProfileDetailForm>
    {
        /// <summary>
        /// Shared card manager whose ToolBar holds every tool key used here; it is initialized
        /// against the same form and container in Initialize.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private ItemProfileDetailForm _form;
        private DetailContext _context;

        /// <summary>
        /// Public grid host, created in Initialize; every member that reads the grid needs
        /// Initialize to have run first.
        /// </summary>
        public UserControls.ItemProfileUC ctlItemProfile1;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;

        public ItemProfileListViewManages(BaseCardViewManager cardViewManager)
        {
            _cardViewManager = cardViewManager;
        }

        public void Initialize(ItemProfileDetailForm form, IContainer container)
        {
            // The form is stored before the card manager runs, because the rest of this method and
            // every handler reach the form through this field.
            _form = form;
            _cardViewManager.Initialize(form, container);

            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();

            ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            ctlItemProfile1 = new UserControls.ItemProfileUC();

            ((ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this._form.SuspendLayout();
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;

            //
            // ultraToolbarsManager1
            //  
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;

            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;

            //
            // ultraPanel1.ClientArea
            //
            ultraPanel1.ClientArea.Controls.Add(ctlItemProfile1);
            // With Dock set to Fill, the designer size below is only a starting value; the panel
            // takes the form's client area, which is set to 690x423 further down.
            ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraPanel1.Location = new System.Drawing.Point(0, 0);
            ultraPanel1.Name = "ultraPanel1";
            ultraPanel1.Size = new System.Drawing.Size(846, 461);
            ultraPanel1.TabIndex = 1;

            //
            // ctlItemProfile1
            //
            ctlItemProfile1.Dock = System.Windows.Forms.DockStyle.Fill;
            ctlItemProfile1.Location = new System.Drawing.Point(0, 0);
            ctlItemProfile1.Name = "ctlItemProfile1";
            ctlItemProfile1.Size = new System.Drawing.Size(846, 461);
            ctlItemProfile1.TabIndex = 0;
            // Row activation drives whether the user-fields tool is enabled.
            this.ctlItemProfile1.UltraGrid.AfterRowActivate += new System.EventHandler(this.UltraGrid1_AfterRowActivate);

            //
            // ItemProfileDetailForm
            //
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(690, 423);
            this._form.Controls.Add(this.ultraPanel1);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Icon = Resource.Tares;
            this._form.Name = "ItemProfileDetailForm";
            this._form.Text = AppResource.LBL_ITEM_PROFILE;

            // Tool states are set on Load, not here, so initForm and Refresh run once the form is
            // about to show.
            this._form.Load += OnFormLoadAsync;
            // Index 0 is the front of the z-order, and a Fill-docked control there is docked last,
            // so the panel fills whatever space the toolbar leaves.
            this._form.Controls.SetChildIndex(this.ultraPanel1, 0);

            ((ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this._form.ResumeLayout(false);
        }

        /// <summary>
        /// Returns this so a caller can chain it onto construction or Initialize.
        /// </summary>
        public ItemProfileListViewManages SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// ID of the active grid row, or 0 when no row is active. For example, a row whose ID cell
        /// holds 42 gives 42. Callers treat 0 as no selection.
        /// </summary>
        public int SelectItemProfile
        {
            get
            {
                if (ctlItemProfile1.UltraGrid.ActiveRow != null)
                {
                    return Convert.ToInt32(ctlItemProfile1.UltraGrid.ActiveRow.Cells["ID"].Value);
                }
                return 0;
            }
        }
        /// <summary>
        /// Dispatches on tool key, and string keys are matched case-sensitively, so "Refresh" and
        /// "REFRESH" are separate cases that both call Refresh.
        /// </summary>
        private async void OnToolBarToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // When the form is shown modally, setting DialogResult closes it and hands OK
                    // back to the caller.
                    _form.DialogResult = DialogResult.OK;
                    break;
                case "Refresh":
                    Refresh();
                    break;
                case "NEW":
                    var f1 = new frmItemProfile();
                    // The dialog can ask for a reload while it is open through this callback, in
                    // addition to the reload that follows it.
                    f1.onUpdateItemProfile += () => { LoadItemProfile(); };
                    // The dialog is shown only when InitRecord returns true, but the grid is
                    // reloaded and the tools reset either way.
                    var initialized = f1.InitRecord(CardFormAction.AddAction, 0);
                    if (initialized)
                    {
                        f1.ShowDialog();
                    }

                    this.ctlItemProfile1.LoadItemProfile();
                    // After a reload, EDIT, DELETE and COPY depend only on whether any rows exist.
                    this._cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = this.ctlItemProfile1.UltraGrid.Rows.Count > 0;
                    this._cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = this.ctlItemProfile1.UltraGrid.Rows.Count > 0;
                    this._cardViewManager.ToolBar.Tools["COPY"].SharedProps.Enabled = this.ctlItemProfile1.UltraGrid.Rows.Count > 0;
                    break;
                case "EDIT":
                    // With no active row there is nothing to edit, so the click is ignored.
                    if (this.ctlItemProfile1.UltraGrid.ActiveRow == null)
                        break;
                    int editId = Convert.ToInt32(this.ctlItemProfile1.UltraGrid.ActiveRow.Cells["ID"].Value);

                    var f2 = new frmItemProfile();
                    f2.onUpdateItemProfile += () => { LoadItemProfile(); };
                    f2.EditRow(CardFormAction.EditAction, editId);
                    // The grid is reloaded only when the dialog returns OK; a reload requested
                    // through the callback can still happen on other results.
                    if (f2.ShowDialog() == DialogResult.OK)
                    {
                        this.ctlItemProfile1.LoadItemProfile();
                    }
                    break;
                case "DELETE":
                    var itemProfile = new ItemProfile();

                    // An ID of 0 is skipped, so no delete is sent for it. The grid is still
                    // reloaded and the tools reset below.
                    if (this.ctlItemProfile1.UltraGrid.ActiveRow != null && Convert.ToInt32(this.ctlItemProfile1.UltraGrid.ActiveRow.Cells["ID"].Value) != 0)
                    {
                        itemProfile.Delete(Convert.ToInt32(this.ctlItemProfile1.UltraGrid.ActiveRow.Cells["ID"].Value));
                    }

                    this.ctlItemProfile1.LoadItemProfile();
                    this._cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = this.ctlItemProfile1.UltraGrid.Rows.Count > 0;
                    this._cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = this.ctlItemProfile1.UltraGrid.Rows.Count > 0;
                    this._cardViewManager.ToolBar.Tools["COPY"].SharedProps.Enabled = this.ctlItemProfile1.UltraGrid.Rows.Count > 0;
                    break;
                case "REFRESH":
                    Refresh();
                    break;
                case "FN_USER_FIELDS":
                    // SelectItemProfile returns 0 when no row is active, so the dialog opens only
                    // for a selected profile.
                    if (SelectItemProfile == 0)
                        break;
                    // The user-fields dialog is scoped to the selected profile by passing its ID
                    // in a new DetailContext.
                    var dlg = new UserFieldsDetailForm(new DetailContext { ID = SelectItemProfile });
                    if (dlg.ShowDialog() != DialogResult.OK)
                        break;
                    break;

                case "CLOSE":
                    _form.Close();
                    break;
            }
        }
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // Order matters: initForm first disables EDIT and DELETE, and Refresh then enables
            // them if the loaded grid has rows.
            initForm();
            Refresh();
        }

        /// <summary>
        /// Public reload that callbacks use; unlike Refresh, it leaves every tool state unchanged.
        /// </summary>
        public void LoadItemProfile()
        {
            ctlItemProfile1.LoadItemProfile();
        }

        /// <summary>
        /// Reloads the grid, then enables EDIT and DELETE only when it has rows.
        /// </summary>
        private void Refresh()
        {
            this.ctlItemProfile1.LoadItemProfile();
            if (this.ctlItemProfile1.UltraGrid.Rows.Count > 0)
            {
                this._cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = true;
                this._cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = true;
            }
            else
            {
                this._cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = false;
                this._cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = false;
            }
        }

        private void initForm()
        {
            // Only SAVE1 stays visible; its caption becomes the OK label, and clicking it returns
            // OK from the form.
            _cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;

            _cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Caption = AppResource.BTN_OK;
            _cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Caption = AppResource.LBL_REFRESH;
            _cardViewManager.ToolBar.Tools["CLOSE"].SharedProps.Caption = AppResource.CMD_CLOSE;
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Caption = AppResource.LBL_NEW;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Caption = AppResource.ATN_Delete;

            // The new group goes in at position 1 of the HOME tab. It is added on each Load, and
            // the Groups["USER_FIELDS"] lookups below find it by that key.
            var group1 = new RibbonGroup("USER_FIELDS", "USER_FIELDS");
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Insert(1, group1);

            var FN_USER_FIELDS = new ButtonTool("FN_USER_FIELDS");
            FN_USER_FIELDS.SharedProps.Caption = AppResource.LBL_USER_FIELDS;
            FN_USER_FIELDS.SharedProps.AppearancesLarge.Appearance.Image = Resource.legend_2_48a;
            FN_USER_FIELDS.SharedProps.AppearancesSmall.Appearance.Image = Resource.legend_2_24a;

            // The tool is added to the toolbar's Tools collection first, because the group's
            // AddTool below refers to it by key.
            _cardViewManager.ToolBar.Tools.Add(FN_USER_FIELDS);

            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["USER_FIELDS"].PreferredToolSize = RibbonToolSize.Large;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["USER_FIELDS"].Tools.AddTool("FN_USER_FIELDS");
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["USER_FIELDS"].Tools["FN_USER_FIELDS"].InstanceProps.IsFirstInGroup = true;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["USER_FIELDS"].Visible = true;
            // Starts disabled; it is enabled only when an activated row has its UserFields flag
            // set.
            _cardViewManager.ToolBar.Tools["FN_USER_FIELDS"].SharedProps.Enabled = false;

            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["USER_FIELDS"].Caption = AppResource.LBL_USER_FIELDS;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Caption = AppResource.LBL_HOME;
            // This hide is overridden later in the method, so DATAOPT ends up visible.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SAVE"].Caption = AppResource.TOOL_RIBBON_SAVE;

            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Caption = AppResource.ATN_Edit;
            _cardViewManager.ToolBar.Tools["COPY"].SharedProps.Caption = AppResource.BTN_COPY;

            // NEW is disabled here and re-enabled below, so it ends enabled; EDIT and DELETE stay
            // disabled until Refresh finds rows.
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Enabled = false;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = false;
            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = false;

            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = true;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["USER_FIELDS"].Visible = true;
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Enabled = true;
            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Visible = true;
        }

        /// <summary>
        /// Enables the user-fields tool from the active row's UserFields cell. A null value
        /// converts to false and disables it, while "True" or true enables it.
        /// </summary>
        private void UltraGrid1_AfterRowActivate(object sender, EventArgs e)
        {
            // Activation can fire with no active row, for example while the grid reloads, and the
            // tool is then left as it was.
            if (this.ctlItemProfile1.UltraGrid.ActiveRow == null)
                return;
            if (!Convert.ToBoolean(this.ctlItemProfile1.UltraGrid.ActiveRow.Cells["UserFields"].Value))
            {
                _cardViewManager.ToolBar.Tools["FN_USER_FIELDS"].SharedProps.Enabled = false;
            }
            else
            {
                _cardViewManager.ToolBar.Tools["FN_USER_FIELDS"].SharedProps.Enabled = true;
            }
        }
    }
}
