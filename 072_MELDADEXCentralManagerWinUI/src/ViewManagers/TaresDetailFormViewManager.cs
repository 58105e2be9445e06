/*
 * Builds and runs a tare detail dialog on top of a shared card view manager, and the class also
 * serves as the view model that the controller reads and writes. Initialize creates the label,
 * weight and percent editors inside the form and subscribes to the toolbar's ToolClick. SetContext
 * must be called before the form loads, because the Load handler passes the stored context to the
 * controller and reads its IsNew flag. The weight and percent editors lock each other, so a
 * nonzero value in one disables the other. Toolbar keys send save, refresh and navigation requests
 * to the controller. After a save, the form closes, reloads with the context ID set to 0, or
 * reloads the same context.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using App_Properties = MELDADEX.Central.Manager.WinUI.Properties;
using System;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The controller gets this object as ITaresDetailViewModel, so its reads and writes of Label,
    /// Fixed and Percent go straight to the editors built in Initialize.
    /// </summary>
    public sealed class TaresDetailFormViewManager : IViewManager<TaresDetailForm>, ITaresDetailViewModel
    {
        #region [ Private Member Variables ]

        /// <summary>
        /// Shared card manager that supplies the ribbon toolbar and the change tracking used after
        /// saves; Initialize sets it up on the same form before this class uses its ToolBar.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly TaresDetailController _controller;
        private TaresDetailForm _form;
        /// <summary>
        /// Null until SetContext is called; OnFormLoadAsync and the SAVE2/SAVE3 branches
        /// dereference it.
        /// </summary>
        private DetailContext _context;

        private UltraGroupBox ultraGroupBox1;
        private UltraTextEditor txtLabel;
        private UltraLabel lblLabel;
        private UltraLabel lblPercent;
        private UltraLabel lblWeight;
        private UltraNumericEditor txtPercent;
        private UltraNumericEditor txtWeight;
        private UltraPanel ultraPanel1;

        #endregion [ Private Member Variables ]

        #region [ .ctor ]

        public TaresDetailFormViewManager(BaseCardViewManager cardViewManager, TaresDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #endregion [ .ctor ]

        #region [ ITaresDetailViewModel Implementation ]

        string ITaresDetailViewModel.Label
        {
            // The getter trims leading and trailing spaces before the controller sees the label;
            // the setter writes the value as given.
            get => txtLabel.Text.Trim();
            set => txtLabel.Text = value;
        }

        decimal ITaresDetailViewModel.Fixed
        {
            // Convert.ToDecimal turns a null editor value into 0, so an empty weight editor reads
            // as zero. The setter hands the decimal over as a string.
            get => Convert.ToDecimal(txtWeight.Value);
            set => txtWeight.Value = Convert.ToString(value);
        }

        decimal ITaresDetailViewModel.Percent
        {
            // Percent uses the same conversions as Fixed: an empty editor reads as 0.
            get => Convert.ToDecimal(txtPercent.Value);
            set => txtPercent.Value = Convert.ToString(value);
        }

        #endregion [ ITaresDetailViewModel Implementation ]

        #region [ IViewManager Implementation ]

        /// <summary>
        /// Must run before the form is shown. It follows the designer pattern: create the controls,
        /// call BeginInit and SuspendLayout, set properties and parents, then EndInit and
        /// ResumeLayout. The card manager is initialized first so that its ToolBar exists when it
        /// is configured here.
        /// </summary>
        public void Initialize(TaresDetailForm form, IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);

            var appmenuAppearance1 = new Infragistics.Win.Appearance();
            var headerAppearance1 = new Infragistics.Win.Appearance();
            var groupBox_sxp0039_Tab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();

            this.ultraPanel1 = new UltraPanel();
            this.ultraGroupBox1 = new UltraGroupBox();
            this.txtPercent = new UltraNumericEditor();
            this.txtWeight = new UltraNumericEditor();
            this.txtLabel = new UltraTextEditor();
            this.lblLabel = new UltraLabel();
            this.lblPercent = new UltraLabel();
            this.lblWeight = new UltraLabel();

            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appmenuAppearance1.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appmenuAppearance1;
            headerAppearance1.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = headerAppearance1;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // Every save and navigation command arrives through this one handler; each call to
            // Initialize adds another subscription.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;

            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            // Layout stays suspended while the locations and sizes are applied, so no layout pass
            // runs on half-configured controls; it resumes at the end of the method.
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabel)).BeginInit();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this._form.SuspendLayout();

            // ultraPanel1
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraGroupBox1);
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(612, 342);
            this.ultraPanel1.TabIndex = 1;

            // ultraGroupBox1
            this.ultraGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ultraGroupBox1.Controls.Add(this.txtPercent);
            this.ultraGroupBox1.Controls.Add(this.txtWeight);
            this.ultraGroupBox1.Controls.Add(this.txtLabel);
            this.ultraGroupBox1.Controls.Add(this.lblLabel);
            this.ultraGroupBox1.Controls.Add(this.lblPercent);
            this.ultraGroupBox1.Controls.Add(this.lblWeight);
            this.ultraGroupBox1.Location = new System.Drawing.Point(5, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(444, 132);
            this.ultraGroupBox1.Text = AppResource.COL_CAPTION_TARE_WEIGHT;
            this.ultraGroupBox1.TabIndex = 9;

            // Txt percent
            this.txtPercent.FormatString = "";
            this.txtPercent.Location = new System.Drawing.Point(99, 81);
            this.txtPercent.Name = "txtPercent";
            this.txtPercent.Nullable = true;
            this.txtPercent.NumericType = NumericType.Decimal;
            // Accepts up to eight integer digits and four decimal digits, shown with a percent
            // sign. Because Nullable is true the editor can be empty, and setPercent replaces an
            // empty value with 0.
            this.txtPercent.MaskInput = "nnnnnnnn.nnnn %";
            this.txtPercent.PromptChar = ' ';
            this.txtPercent.Size = new System.Drawing.Size(100, 21);
            this.txtPercent.TabIndex = 2;
            this.txtPercent.Value = null;
            // Re-evaluates the weight/percent lock each time the percent changes.
            this.txtPercent.ValueChanged += new System.EventHandler(txtPercent_ValueChanged);
            // txtWeight
            this.txtWeight.Location = new System.Drawing.Point(99, 54);
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Nullable = true;
            this.txtWeight.NumericType = NumericType.Decimal;
            // Same digit limits as the percent mask, without the percent sign.
            this.txtWeight.MaskInput = "nnnnnnnn.nnnn";
            this.txtWeight.PromptChar = ' ';
            this.txtWeight.Size = new System.Drawing.Size(100, 21);
            this.txtWeight.TabIndex = 1;
            this.txtWeight.Value = null;
            this.txtWeight.ValueChanged += new System.EventHandler(txtWeight_ValueChanged);
            // txtLabel
            this.txtLabel.Location = new System.Drawing.Point(99, 27);
            // Limits the label entered here to 200 characters.
            this.txtLabel.MaxLength = 200;
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(289, 21);
            this.txtLabel.TabIndex = 0;
            // lblLabel
            this.lblLabel.Location = new System.Drawing.Point(10, 27);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(83, 23);
            this.lblLabel.TabIndex = 2;
            this.lblLabel.Text = AppResource.LBL_LABEL + ":";
            // lblPercent
            this.lblPercent.Location = new System.Drawing.Point(10, 81);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(83, 23);
            this.lblPercent.TabIndex = 1;
            this.lblPercent.Text = AppResource.LBL_PERCENTTEXT + " (%):";
            // lblWeight
            this.lblWeight.Location = new System.Drawing.Point(10, 54);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.Size = new System.Drawing.Size(83, 23);
            this.lblWeight.TabIndex = 0;
            this.lblWeight.Text = AppResource.LBL_WEIGHT + ":";
            // TareCardForm
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(469, 300);
            this._form.Controls.Add(this.ultraPanel1);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this._form.Icon = App_Properties.Resources.Tares;
            this._form.Name = "frmTareCard";
            this._form.Text = AppResource.LBL_TARE;
            // The data is loaded when the form loads rather than here, because it depends on the
            // context passed in through SetContext.
            this._form.Load += new System.EventHandler(OnFormLoadAsync);
            this._form.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabel)).EndInit();

            // Index 0 puts the panel at the front of the z-order. WinForms docks that control
            // last, so the Fill panel takes the space the toolbar leaves.
            this._form.Controls.SetChildIndex(this.ultraPanel1, 0);
            this._form.ResumeLayout(false);
        }

        #endregion [ IViewManager Implementation ]

        #region [ ValueChanged events ]

        private void txtWeight_ValueChanged(object sender, System.EventArgs e)
        {
            setWeight();
        }
        private void txtPercent_ValueChanged(object sender, System.EventArgs e)
        {
            setPercent();
        }

        /// <summary>
        /// Turns an empty percent into 0, then disables the weight editor when the percent is
        /// nonzero. For example, a percent of 5 disables weight, and clearing it back to empty or 0
        /// enables weight again.
        /// </summary>
        private void setPercent()
        {
            if(string.IsNullOrEmpty(Convert.ToString(txtPercent.Value)))
            {
                txtPercent.Value = 0;
            }
            if(Convert.ToDecimal(txtPercent.Value) != 0)
            {
                txtWeight.Enabled = false;
            }
            else
            {
                txtWeight.Enabled = true;
            }
        }

        /// <summary>
        /// Mirror of setPercent: an empty weight becomes 0, and a nonzero weight such as 2.5
        /// disables the percent editor.
        /// </summary>
        private void setWeight()
        {
            if(string.IsNullOrEmpty(Convert.ToString(txtWeight.Value)))
            {
                txtWeight.Value = 0;
            }
            if(Convert.ToDecimal(txtWeight.Value) != 0)
            {
                txtPercent.Enabled = false;
            }
            else
            {
                txtPercent.Enabled = true;
            }
        }
        #endregion

        #region [ Event Handlers ]

        /// <summary>
        /// Awaits the controller, which fills the editors through the view-model properties, then
        /// applies the lock to the loaded values. The title becomes the tare caption plus ": " and
        /// then either the label (existing record) or the new-record text.
        /// </summary>
        private async void OnFormLoadAsync(object sender, System.EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);

            // Weight is evaluated before percent. With weight 3 and percent 0, percent is disabled
            // and weight stays enabled.
            setWeight();
            setPercent();

            _form.Text = AppResource.LBL_TARE;
            if (!_context.IsNew)
                _form.Text += ": " + txtLabel.Text;
            else
                _form.Text += ": " + AppResource.TXT_NEW;
        }

        /// <summary>
        /// Returns this so a caller can chain it onto construction; it has to run before the form's
        /// Load event fires.
        /// </summary>
        public TaresDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Handler of Click event of buttons in toolbar menu.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments.</param>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorMessage;
            // The SAVE keys differ only in what happens after a successful save. On a failed save,
            // each one refreshes the save buttons and shows the error, and the form stays open.
            switch (e.Tool.Key)
            {
                // Saves and closes the form. A null error message from the controller means the
                // save succeeded.
                case "SAVE1":
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // Passes null as the second argument, unlike SAVE2, which passes true.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _form.Close();
                    }
                    break;
                // Saves, clears the change-tracking cache, sets the context ID to 0 and
                // re-initializes, so the controller reloads with ID 0 instead of the saved
                // record's ID.
                case "SAVE2":
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The cache is reset before reloading, so the values loaded next become
                        // the new baseline for change tracking.
                        _cardViewManager.changeTracking.ResetCache();
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;
                // Saves, resets the change-tracking cache and re-initializes with the unchanged
                // context, which reloads the same record.
                case "SAVE3":
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;
                // Refresh and the four navigation keys go straight to the controller; their errors
                // are not caught here.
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

        #endregion [ Event Handlers ]

        void ITaresDetailViewModel.SelectRecordWithID(int currentRecordId)
        {

        }
    }
}
