/*
 * Builds the unit-of-measure detail card in code on a form supplied by the caller, and acts as the
 * model the controller reads and writes. Code, Name and Inactive go straight to the editor
 * controls, so the controller sees what is on screen. The expected order is the constructor, then
 * SetContext, then Initialize, which hooks the form's Load event. Load hands this object and the
 * context to the controller. Toolbar clicks on the shared card toolbar send saves, refreshes and
 * record navigation back to the controller, and then either close the form or reload it.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class UnitOfMeasuresDetailFormViewManager : IViewManager<UnitOfMeasuresDetailForm>, IPOA_UOMModel
    {
        /// <summary>
        /// Set only through SetContext and read on Load and on saves, so it must be assigned before
        /// the form is shown, or reading IsNew or ID throws.
        /// </summary>
        private DetailContext _context;
        private readonly UnitOfMeasuresDetailController _controller;
        private readonly BaseCardViewManager _cardViewManager;
        private UnitOfMeasuresDetailForm _form;

        public UnitOfMeasuresDetailFormViewManager(BaseCardViewManager cardViewManager, UnitOfMeasuresDetailController controller)
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }

        /// <summary>
        /// Returns the same instance so the context can be set in the same expression that obtains
        /// the manager, before Initialize is called on it.
        /// </summary>
        public UnitOfMeasuresDetailFormViewManager SetContext(DetailContext context)
        {
            this._context = context;
            return this;
        }

        /// <summary>
        /// These controls exist only after Initialize runs; until then the Code, Name and Inactive
        /// properties below dereference null and throw.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblCode;
        private Infragistics.Win.Misc.UltraLabel lblName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkInactive;

        /// <summary>
        /// ID and ExtCode are plain stored values with no control behind them, so whatever the
        /// controller puts here is kept in memory but never displayed.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Reads Text but writes Value; the editor is set to uppercase typed input and to accept at
        /// most 10 characters.
        /// </summary>
        public string Code
        {
            get => this.txtCode.Text;
            set => this.txtCode.Value = value;
        }

        public string ExtCode { get; set; }

        public string Name
        {
            get =>this.txtName.Text;
            set => this.txtName.Value = value;
        }

        /// <summary>
        /// The value is already a bool, so Convert.ToBoolean returns it unchanged.
        /// </summary>
        public bool Inactive
        {
            get => this.chkInactive.Checked;
            set => this.chkInactive.Checked = Convert.ToBoolean(value);
        }

        /// <summary>
        /// Runs the shared card setup on the form first, then customizes the card's toolbar and
        /// adds this card's own labels and editors.
        /// </summary>
        public void Initialize(UnitOfMeasuresDetailForm form, System.ComponentModel.IContainer container)
        {
            this._form = form;
            _cardViewManager.Initialize(form, container);

            Infragistics.Win.Appearance Appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkInactive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblName = new Infragistics.Win.Misc.UltraLabel();
            this.lblCode = new Infragistics.Win.Misc.UltraLabel();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            // Layout is suspended while controls are positioned and resumed once at the end, so
            // the form is not relaid out after every property change.
            form.SuspendLayout();
            // 
            // ToolBar
            // 

            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // 
            // ApplicationMenu2010_ForPOSMainUltraToolbarsManager
            // 

            Appearance49.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = Appearance49;

            Appearance52.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = Appearance52;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // Locks the ribbon toolbar in place: users cannot customize it, dock it to the bottom
            // or sides, float it, or hide it.
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // Initialize should run once per form; a second call would subscribe this handler
            // again and each click would then save or navigate twice.
            this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(OnToolBarToolClick);
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(11, 170);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(75, 23);
            this.lblCode.TabIndex = 0;
            // The label text is the localized resource string with a colon appended.
            this.lblCode.Text = AppResource.FRM_SELECT_CODE + ":";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(11, 198);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(75, 23);
            this.lblName.TabIndex = 1;
            this.lblName.Text = AppResource.FRM_SELECT_NAME + ":";
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(93, 170);
            this.txtCode.MaxLength = 10;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(219, 21);
            this.txtCode.TabIndex = 2;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(93, 198);
            this.txtName.Name = "txtName";
            // Names are limited to 50 characters.
            this.txtName.MaxLength = 50;
            this.txtName.Size = new System.Drawing.Size(219, 21);
            this.txtName.TabIndex = 3;
            // 
            // chkInactive
            // 
            this.chkInactive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkInactive.Location = new System.Drawing.Point(11, 230);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkInactive.Size = new System.Drawing.Size(95, 20);
            this.chkInactive.TabIndex = 4;
            this.chkInactive.Text = AppResource.LBL_INACTIVE;
            // 
            // UnitOfMeasuresDetailForm
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(3.0F, 10.0F);
            // The client area starts at 517×400 and cannot shrink below the 358×389 minimum set a
            // few lines down; FixedSingle borders keep users from dragging the size.
            this._form.ClientSize = new System.Drawing.Size(517, 400);
            this._form.Controls.Add(this.txtName);
            this._form.Controls.Add(this.txtCode);
            this._form.Controls.Add(this.chkInactive);
            this._form.Controls.Add(this.lblName);
            this._form.Controls.Add(this.lblCode);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.Icon = Resources.Payment_Terms_2_161;
            this._form.MinimumSize = new System.Drawing.Size(358, 389);
            // The form's Name is this fixed string, while the visible title comes from the
            // localized resource on the next line.
            this._form.Name = "Unit Of Measures";
            this._form.Text = AppResource.ITEM_PURCH_UOM;
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).EndInit();
            // false resumes layout without forcing an immediate layout pass; the pending layout
            // happens when the form is shown.
            this._form.ResumeLayout(false);

            // Data is loaded only when the form actually loads, not during Initialize.
            this._form.Load += OnFormLoadAsync;
        }

        /// <summary>
        /// Waits for the controller to fill this model, then extends the title. A new record gets
        /// ": " plus the localized "new" label. An existing one with code KG and name Kilogram gets
        /// ": KG - Kilogram".
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);

            if (_context.IsNew)
            {
                this._form.Text += ": " + AppResource.LBL_NEW;
            }
            else
            {
                // Runs after the await because the editors are empty until the controller has
                // filled them.
                this._form.Text += $": {this.txtCode.Value} - {this.txtName.Value}";
            }
        }

        /// <summary>
        /// Dispatches on the tool's key string; keys not listed here fall through and do nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorMessage;
            switch (e.Tool.Key)
            {
                // Save and close. The code treats a null message as success; otherwise the form
                // stays open with the user's edits.
                case "SAVE1":
                    errorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        // On failure the save buttons are refreshed before the error box, so their
                        // state matches the unsaved edits.
                        this._cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _form.Close();
                    }

                    break;
                // Save and start another. After a successful save the same context is reused with
                // ID 0, and the form is reinitialized as a blank record.
                case "SAVE2":
                    errorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        // Unlike the other two save paths, this refresh passes true as the second
                        // argument.
                        this._cardViewManager.changeTracking.RefreshSaveButtons(default, true);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Tracked changes are cleared before the reload, so values loaded for the
                        // next record start from a clean baseline.
                        this._cardViewManager.changeTracking.ResetCache();
                        this._context.ID = 0; //set zero to create a new record
                        await this._controller.InitializeAsync(this, _context);
                    }

                    break;
                // Save and stay. The context keeps its ID, so the same record is reloaded after a
                // successful save.
                case "SAVE3":
                    errorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        this._cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        this._cardViewManager.changeTracking.ResetCache();
                        await this._controller.InitializeAsync(this, _context);
                    }

                    break;
                // Refresh and the four navigation keys go straight to the controller with no error
                // box or change-tracking calls here.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
                case "PREV":
                    await this._controller.PrevAsync();
                    break;
                case "NEXT":
                    await this._controller.NextAsync();
                    break;
                case "FIRST":
                    await this._controller.FirstAsync();
                    break;
                case "LAST":
                    await this._controller.LastAsync();
                    break;
            }
        }
    }
}
