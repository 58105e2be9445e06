/*
 * Builds and runs the currency detail window: it creates the form's editors, labels and tab
 * control in code, wires the shared toolbar, and exposes the edited fields to
 * CurrencyDetailController through ICurrencyDetailViewModel. Call order matters: the constructor
 * stores collaborators, SetContext supplies the record context, Initialize builds the controls and
 * hooks the form's Load event, and on load the controller is initialised before the locale list is
 * filled, labels are localised and InitRecord writes the record's values into the editors. Toolbar
 * clicks send save and navigation requests to the controller. Value-changed handlers keep the
 * conversion rate and exchange rate reciprocal and refresh an examples box that shows a sample
 * amount in the selected locale's currency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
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
using MELDADEX.Central.Manager.WinUI.Properties;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the view manager that builds CurrencyDetailForm and as the view model the
    /// controller reads and writes, so the controller's InitializeAsync receives this instance.
    /// </summary>
    public sealed class CurrencyDetailFormViewManager : 
        IViewManager<CurrencyDetailForm>,
        ICurrencyDetailViewModel
    {
        /// <summary>
        /// Shared card behaviour: supplies the ToolBar configured in Initialize and the
        /// changeTracking object that the save branches refresh or reset.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Performs loading, saving and record navigation; InitRecord reads its Currency model for
        /// the title, rates and locale.
        /// </summary>
        private readonly CurrencyDetailController _controller;
        /// <summary>
        /// Assigned in Initialize; CloseView, InitRecord and the save handler use it, so none of
        /// them may run before Initialize.
        /// </summary>
        private CurrencyDetailForm _form;
        /// <summary>
        /// Supplied by SetContext before the form loads; its ID decides between the new-record path
        /// (0) and the existing-record path in InitRecord, and the SAVE2 branch sets it back to 0.
        /// </summary>
        private DetailContext _context;

        /// <summary>
        /// Only stores its collaborators; no controls exist until Initialize runs.
        /// </summary>
        public CurrencyDetailFormViewManager(
            BaseCardViewManager cardViewManager,
            CurrencyDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region ICurrencyDetailViewModel
        /// <summary>
        /// The getter trims surrounding spaces, so the controller never sees leading or trailing
        /// blanks; the setter writes the value unchanged.
        /// </summary>
        string ICurrencyDetailViewModel.Code
        {
            get { return txtCode.Text.Trim(); }
            set { txtCode.Text = value; }
        }

        string ICurrencyDetailViewModel.Description
        {
            get { return txtCurDescription.Text.Trim(); }
            set { txtCurDescription.Text = value; }
        }

        /// <summary>
        /// ID and HQID are plain stored values reachable only through the interface; no control on
        /// the form shows them.
        /// </summary>
        int ICurrencyDetailViewModel.ID { get; set; }

        int ICurrencyDetailViewModel.HQID { get; set; }

        /// <summary>
        /// The getter never returns null: the text is parsed with the current culture and a failed
        /// parse leaves num at 0, so empty or unparsable text reads as 0.
        /// </summary>
        double? ICurrencyDetailViewModel.ExchangeRate
        {
            get
            {
                double num;
                double.TryParse(txtExchangeRate.Text, out num);
                return num;
            }
            // A null rate is shown as "0"; a value is written with the current culture, matching
            // the culture the getter parses with.
            set { txtExchangeRate.Text = value.HasValue ? value.Value.ToString() : "0"; } 
        }

        int ICurrencyDetailViewModel.LocaleID
        {
            // Unboxes the combo's value, which Locale binds to the int ID member (an LCID or -2
            // for the Euro entry); with no selection the value is null and the cast throws.
            get { return (int) cmbLocale.Value; }
            set { cmbLocale.Value = value; }
        }

        /// <summary>
        /// Same parsing rules as ExchangeRate: unparsable or empty text reads as 0 and a null value
        /// is written as "0".
        /// </summary>
        double? ICurrencyDetailViewModel.ConversionRate
        {
            get
            {
                double num;
                double.TryParse(txtConversionRate.Text, out num);
                return num;
            }
            set { txtConversionRate.Text = value.HasValue ? value.Value.ToString() : "0"; }
        }

        /// <summary>
        /// Backing field so that SetValues can mark the exchange rate as edited directly; it is set
        /// to true each time SetValues runs and is never cleared here.
        /// </summary>
        private bool _isExchangeRateEdited;
        bool ICurrencyDetailViewModel.IsExchangeRateEdited
        {
            get
            {
                return _isExchangeRateEdited;
            }
            set
            {
                _isExchangeRateEdited = value;
            }
        }


        #endregion

        /// <summary>
        /// Requires Initialize to have run, since _form is only assigned there.
        /// </summary>
        public void CloseView()
        {
            _form.Close();
        }

        /// <summary>
        /// Returns this so the caller can chain it after construction; it must run before the form
        /// loads, because OnFormLoadAsync reads _context.ID.
        /// </summary>
        public CurrencyDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Order matters: the controller is initialised first so Currency is populated, Locale then
        /// fills the combo that InitRecord selects from, and AssignLabel runs before InitRecord so
        /// InitRecord's culture name replaces the resource text in lblEnglishState.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            Locale();
            AssignLabel();
            InitRecord(_context.ID);
        }

        /// <summary>
        /// The three save keys share the same failure handling (refresh the save buttons, show the
        /// error, keep the form open) and differ only after success: SAVE1 closes the form, SAVE2
        /// starts a new record, SAVE3 reloads the current one. All other keys only delegate to the
        /// controller.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorMessage;

            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // A null message means the save succeeded; any other string is shown to the
                    // user as the error.
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(
                            errorMessage,
                            CentralResource.LBL_CENTRAL_OPR_MANAGER, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        _form.Close();
                    }
                    break;

                case "SAVE2":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        // Unlike the other two save branches, this call passes arguments (null,
                        // true) to RefreshSaveButtons.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);

                        MessageBox.Show(
                            errorMessage,
                            CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        // Clears the change-tracking cache, then sets the context ID to 0 so that
                        // InitializeAsync and InitRecord both take the new-record path: InitRecord
                        // then fills the default description, selects the current culture's locale
                        // and titles the form as new.
                        _cardViewManager.changeTracking.ResetCache();
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                        InitRecord(_context.ID);
                    }
                    break;

                case "SAVE3":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();

                        MessageBox.Show(
                            errorMessage,
                            CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        // Reinitialises with the unchanged context; unlike SAVE2 it does not call
                        // InitRecord, so the form title and the rate texts that InitRecord writes
                        // are not rewritten by this branch.
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;

                case "Refresh":
                    // The navigation and refresh keys rely entirely on the controller; this
                    // handler writes nothing to the controls afterwards.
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

        /// <summary>
        /// Must run before the form is shown, since it hooks the Load event. The card view manager
        /// is initialised first so its ToolBar exists before it is configured here; every BeginInit
        /// and SuspendLayout below is paired with an EndInit or ResumeLayout at the end of the
        /// method.
        /// </summary>
        public void Initialize(CurrencyDetailForm form, IContainer container)
        {
            _form = form;

            _cardViewManager.Initialize(form, container);

            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            UltraTab ultraTab2 = new UltraTab();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MELDADEX.Central.Models.DetailModel));

            this.ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultExamples = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblExchange = new System.Windows.Forms.Label();
            this.lblEnglishState = new System.Windows.Forms.Label();
            this.ultCurrencySettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtConversionRate = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtExchangeRate = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbLocale = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblLocale = new System.Windows.Forms.Label();
            this.lblExchangerate = new System.Windows.Forms.Label();
            this.lblConversionrate = new System.Windows.Forms.Label();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCode = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtCurDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
            // Layout is suspended on each container while children and sizes are set, and resumed
            // only after everything is added.
            this.ultraTC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultExamples)).BeginInit();
            this.ultExamples.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultCurrencySettings)).BeginInit();
            this.ultCurrencySettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConversionRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExchangeRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLocale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurDescription)).BeginInit();
            this._form.SuspendLayout();
            // 
            // _toolBar.MenuSettings
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The ribbon's application menu content area and header each get their own Appearance
            // carrying the same icon name.
            appearance7.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance7;
            appearance8.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance8;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // 
            // _toolBar.ToolbarSettings
            // 
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // All toolbar commands, including the save and navigation keys, go to
            // OnToolBarToolClick.
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultCurrencySettings);
            this.ultraTabPageControl1.Controls.Add(this.ultExamples);
            this.ultraTabPageControl1.Size = new System.Drawing.Size(453, 335);
            // 
            // ultraTC
            // 
            this.ultraTC.Controls.Add(this.ultraTabPageControl1);
            // Fill docking makes the tab control take the form's remaining client area, so the
            // Location and Size set next are replaced by the docked bounds.
            this.ultraTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTC.Location = new System.Drawing.Point(8, 151);
            this.ultraTC.Name = "ultraTC";
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Size = new System.Drawing.Size(485, 233);
            this.ultraTC.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005Toolbox;
            this.ultraTC.TabIndex = 0;
            this.ultraTC.TabStop = false;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(483, 212);
            // 
            // ultExamples
            // 
            this.ultExamples.Controls.Add(this.ultraLabel1);
            this.ultExamples.Controls.Add(this.label5);
            this.ultExamples.Controls.Add(this.label4);
            this.ultExamples.Controls.Add(this.label1);
            this.ultExamples.Controls.Add(this.label3);
            this.ultExamples.Controls.Add(this.label2);
            this.ultExamples.Controls.Add(this.lblExchange);
            this.ultExamples.Controls.Add(this.lblEnglishState);
            this.ultExamples.Location = new System.Drawing.Point(12, 198);
            this.ultExamples.Name = "ultExamples";
            this.ultExamples.Size = new System.Drawing.Size(431, 130);
            this.ultExamples.TabIndex = 70;
            this.ultExamples.Text = "Examples";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.BorderStyleInner = UIElementBorderStyle.Dotted;
            this.ultraLabel1.Location = new System.Drawing.Point(17, 74);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(380, 1);
            this.ultraLabel1.TabIndex = 93;
            this.ultraLabel1.Text = "ultraLabel1";
            //
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(197, 52);
            this.label5.MaximumSize = new System.Drawing.Size(20, 0);
            this.label5.MinimumSize = new System.Drawing.Size(10, 0);
            this.label5.Name = "label5";
            this.label5.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label5.Size = new System.Drawing.Size(11, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "*";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(214, 87);
            this.label4.MinimumSize = new System.Drawing.Size(120, 0);
            this.label4.Name = "label4";
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label4.Size = new System.Drawing.Size(218, 22);
            this.label4.TabIndex = 2;
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(214, 27);
            this.label1.MinimumSize = new System.Drawing.Size(20, 0);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label1.Size = new System.Drawing.Size(218, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "10.00";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(14, 87);
            this.label3.MaximumSize = new System.Drawing.Size(120, 0);
            this.label3.MinimumSize = new System.Drawing.Size(120, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 88;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(214, 51);
            this.label2.MinimumSize = new System.Drawing.Size(110, 0);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label2.Size = new System.Drawing.Size(218, 20);
            this.label2.TabIndex = 87;
            this.label2.Text = "1";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblExchange
            // 
            this.lblExchange.AutoSize = true;
            this.lblExchange.BackColor = System.Drawing.Color.Transparent;
            this.lblExchange.Location = new System.Drawing.Point(14, 51);
            this.lblExchange.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblExchange.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblExchange.Name = "lblExchange";
            this.lblExchange.Size = new System.Drawing.Size(76, 13);
            this.lblExchange.TabIndex = 82;
            this.lblExchange.Text = "Exchange rate";
            // 
            // lblEnglishState
            // 
            this.lblEnglishState.AutoSize = true;
            this.lblEnglishState.BackColor = System.Drawing.Color.Transparent;
            this.lblEnglishState.Location = new System.Drawing.Point(14, 27);
            this.lblEnglishState.MinimumSize = new System.Drawing.Size(120, 0);
            this.lblEnglishState.Name = "lblEnglishState";
            this.lblEnglishState.Size = new System.Drawing.Size(150, 13);
            this.lblEnglishState.TabIndex = 81;
            this.lblEnglishState.Text = "English - United States";
            // 
            // ultCurrencySettings
            // 
            this.ultCurrencySettings.Controls.Add(this.txtConversionRate);
            this.ultCurrencySettings.Controls.Add(this.txtExchangeRate);
            this.ultCurrencySettings.Controls.Add(this.label7);
            this.ultCurrencySettings.Controls.Add(this.cmbLocale);
            this.ultCurrencySettings.Controls.Add(this.lblLocale);
            this.ultCurrencySettings.Controls.Add(this.lblExchangerate);
            this.ultCurrencySettings.Controls.Add(this.lblConversionrate);
            this.ultCurrencySettings.Controls.Add(this.txtCode);
            this.ultCurrencySettings.Controls.Add(this.lblCode);
            this.ultCurrencySettings.Controls.Add(this.lblDescription);
            this.ultCurrencySettings.Controls.Add(this.txtCurDescription);
            this.ultCurrencySettings.Location = new System.Drawing.Point(13, 5);
            this.ultCurrencySettings.Name = "ultCurrencySettings";
            this.ultCurrencySettings.Size = new System.Drawing.Size(430, 185);
            this.ultCurrencySettings.TabIndex = 71;
            this.ultCurrencySettings.Text = "Currency Settings";
            // 
            // txtConversionRate
            // 
            this.txtConversionRate.Location = new System.Drawing.Point(112, 89);
            this.txtConversionRate.Name = "txtConversionRate";
            this.txtConversionRate.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtConversionRate.PromptChar = ' ';
            this.txtConversionRate.Size = new System.Drawing.Size(159, 21);
            this.txtConversionRate.TabIndex = 2;
            this.txtConversionRate.ValueChanged += new System.EventHandler(this.txtConversionRate_ValueChanged);
            this.txtConversionRate.Leave += new System.EventHandler(this.txtConversionRate_Leave);
            this.txtConversionRate.Validating += new System.ComponentModel.CancelEventHandler(this.txtConversionRate_Validating);
            // Opens the editor's range to the whole double range; the practical limit comes from
            // the input mask that InitRecord sets.
            this.txtConversionRate.MaxValue = double.MaxValue;
            this.txtConversionRate.MinValue = double.MinValue;
            // 
            // txtExchangeRate
            // 
            this.txtExchangeRate.Location = new System.Drawing.Point(112, 120);
            this.txtExchangeRate.Name = "txtExchangeRate";
            this.txtExchangeRate.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtExchangeRate.PromptChar = ' ';
            this.txtExchangeRate.Size = new System.Drawing.Size(159, 21);
            this.txtExchangeRate.TabIndex = 3;
            this.txtExchangeRate.Leave += new System.EventHandler(this.txtExchangeRate_Leave);
            this.txtExchangeRate.MaxValue = double.MaxValue;
            this.txtExchangeRate.MinValue = double.MinValue;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(286, 124);
            this.label7.MaximumSize = new System.Drawing.Size(50, 0);
            this.label7.MinimumSize = new System.Drawing.Size(20, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 90;
            // The caption beside the exchange rate marks it as the reciprocal of the conversion
            // rate, which is how both value-changed handlers compute it.
            this.label7.Text = "(1 / C.R)";
            // 
            // cmbLocale
            // 
            this.cmbLocale.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbLocale.Location = new System.Drawing.Point(112, 151);
            this.cmbLocale.Name = "cmbLocale";
            this.cmbLocale.Size = new System.Drawing.Size(195, 21);
            this.cmbLocale.TabIndex = 4;
            this.cmbLocale.ValueChanged += new System.EventHandler(this.cmbLocale_ValueChanged);
            // 
            // lblLocale
            // 
            this.lblLocale.AutoSize = true;
            this.lblLocale.BackColor = System.Drawing.Color.Transparent;
            this.lblLocale.Location = new System.Drawing.Point(11, 155);
            this.lblLocale.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblLocale.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblLocale.Name = "lblLocale";
            this.lblLocale.Size = new System.Drawing.Size(70, 13);
            this.lblLocale.TabIndex = 8;
            this.lblLocale.Text = "&Locale";
            // 
            // lblExchangerate
            // 
            this.lblExchangerate.AutoSize = true;
            this.lblExchangerate.BackColor = System.Drawing.Color.Transparent;
            this.lblExchangerate.Location = new System.Drawing.Point(11, 122);
            this.lblExchangerate.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblExchangerate.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblExchangerate.Name = "lblExchangerate";
            this.lblExchangerate.Size = new System.Drawing.Size(76, 13);
            this.lblExchangerate.TabIndex = 6;
            this.lblExchangerate.Text = "E&xchange rate";
            // 
            // lblConversionrate
            // 
            this.lblConversionrate.AutoSize = true;
            this.lblConversionrate.BackColor = System.Drawing.Color.Transparent;
            this.lblConversionrate.Location = new System.Drawing.Point(11, 89);
            this.lblConversionrate.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblConversionrate.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblConversionrate.Name = "lblConversionrate";
            this.lblConversionrate.Size = new System.Drawing.Size(81, 13);
            this.lblConversionrate.TabIndex = 4;
            this.lblConversionrate.Text = "Conversion &rate";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(112, 56);
            // Code and description are both capped at 20 characters by the editors themselves.
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(159, 21);
            this.txtCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Location = new System.Drawing.Point(11, 56);
            this.lblCode.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblCode.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(70, 13);
            this.lblCode.TabIndex = 2;
            this.lblCode.Text = "&Code";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(11, 25);
            this.lblDescription.MaximumSize = new System.Drawing.Size(90, 0);
            this.lblDescription.MinimumSize = new System.Drawing.Size(70, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(70, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "D&escription";
            // 
            // txtCurDescription
            // 
            this.txtCurDescription.Location = new System.Drawing.Point(112, 25);
            this.txtCurDescription.MaxLength = 20;
            this.txtCurDescription.Name = "txtCurDescription";
            this.txtCurDescription.Size = new System.Drawing.Size(195, 21);
            this.txtCurDescription.TabIndex = 0;
            // 
            // frmCurrency
            // 
            form.Controls.Add(this.ultraTC);
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(469, 494);
            // The form gets its icon from the project resources and its base title from
            // AppResource; InitRecord later extends the title.
            this._form.Icon = Resources.Currencies_3_161; 
            this._form.Name = "frmCurrency";
            this._form.RightToLeftLayout = true;
            this._form.Text = AppResource.COL_CAP_CURR;
            // Hooked last so that all controls exist before OnFormLoadAsync runs.
            this._form.Load += OnFormLoadAsync;
            // Moves the tab control to the front of the z-order; docking is laid out from the back
            // of the order, so the fill-docked tab control gets the space left by the other docked
            // controls.
            form.Controls.SetChildIndex(this.ultraTC, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultExamples)).EndInit();
            this.ultExamples.ResumeLayout(false);
            this.ultExamples.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultCurrencySettings)).EndInit();
            this.ultCurrencySettings.ResumeLayout(false);
            this.ultCurrencySettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConversionRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExchangeRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLocale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurDescription)).EndInit();
            // ResumeLayout(false) restores layout without forcing an immediate pass; the form lays
            // itself out when shown.
            this.ultraTC.ResumeLayout(false);
            this._form.ResumeLayout(false);

        }

        /// <summary>
        /// Replaces the design-time English captions with resource strings and appends a colon to
        /// the field labels; lblEnglishState set here is overwritten by InitRecord, which runs
        /// after this on load.
        /// </summary>
        private void AssignLabel()
        {
            ultCurrencySettings.Text = AppResource.GRP_CURRENCY_SETTING;
            lblDescription.Text = AppResource.LBL_DESCRIPTION + ":";
            lblCode.Text = AppResource.COL_CAP_CODE + ":";
            lblConversionrate.Text = AppResource.LBL_CONVERSION_RATE + ":";
            lblExchangerate.Text = AppResource.LBL_EXCHANGE_RATE + ":";
            lblLocale.Text = AppResource.LBL_LOCALE + ":";
            ultExamples.Text = AppResource.LBL_EXAMPLES;
            lblEnglishState.Text = AppResource.LBL_UNITED_STATE;
            lblExchange.Text = AppResource.LBL_EX_RATE;
        }

        /// <summary>
        /// Lists every specific culture by English name with its LCID, plus a Euro entry with ID
        /// -2, sorted by name. A culture whose LCID does not build it again (the placeholder 4096
        /// that many cultures share on current systems) is left out, as is one that throws.
        /// </summary>
        private void Locale()
        {
            // Each entry pairs a culture's English name with its LCID; the combo later binds Name
            // for display and ID as the value.
            List<LanguageList> _arrayLanguage = new List<LanguageList>();
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                try
                {
                    // CreateSpecificCulture may throw for some names, and the catch below then
                    // drops that culture from the list.
                    string s = CultureInfo.CreateSpecificCulture(ci.Name).Name;
                    // Keeps a culture only if its LCID rebuilds a culture with the same name, so
                    // each kept ID can be turned back into the same culture by the formatting
                    // code.
                    if (new CultureInfo(ci.LCID, false).Name != ci.Name)
                        continue;
                }
                catch
                {
                    continue;
                }
                LanguageList lst = new LanguageList(ci.EnglishName, ci.LCID);
                _arrayLanguage.Add(lst);

            }
            // -2 is not an LCID; cmbLocale_ValueChanged tests for it and prefixes the amount with
            // a euro sign instead of building a culture.
            LanguageList last = new LanguageList("Euro", -2);
            _arrayLanguage.Add(last);
            // Uses LanguageList.CompareTo, so the Euro entry is sorted among the culture names
            // rather than staying last.
            _arrayLanguage.Sort();

            // After binding, cmbLocale.Value is the selected entry's int ID, which the view-model
            // LocaleID getter unboxes.
            cmbLocale.DataSource = _arrayLanguage;
            cmbLocale.DisplayMember = "Name";
            cmbLocale.ValueMember = "ID";
        }

        /// <summary>
        /// Tries Convert.ToInt32 first, so an int or numeric string such as 1033 comes back
        /// unchanged and null gives 0. Only if that conversion throws does it search all cultures
        /// for the first whose English name starts with the value's text, returning its LCID, or 0
        /// when nothing matches.
        /// </summary>
        private int GetCultureId(object value)
        {
            int returnVal = 0;
            try
            {
                returnVal = Convert.ToInt32(value);
                return returnVal;
            }
            catch
            {
                CultureInfo culture = CultureInfo.GetCultures(CultureTypes.AllCultures)
                                    .Where(cl => cl.EnglishName.StartsWith(Convert.ToString(value)))
                                    .FirstOrDefault();
                if (culture != null)
                {
                    return culture.LCID;
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Always copies the exchange rate text into label2; the reciprocal is recomputed only
        /// while this editor has focus, so text set in code (by InitRecord or the conversion
        /// handler) does not trigger it.
        /// </summary>
        private void txtExchangeRate_ValueChanged(object sender, EventArgs e)
        {
            label2.Text = txtExchangeRate.Text.Trim();
            if (txtExchangeRate.Focused)
            {
                // Unhooks the conversion handler while SetValues writes txtConversionRate.Text, so
                // that write does not compute the exchange rate back again and loop between the
                // two editors.
                txtConversionRate.ValueChanged -= txtConversionRate_ValueChanged;

                SetValues();

                txtConversionRate.ValueChanged += txtConversionRate_ValueChanged;
            }
        }

        /// <summary>
        /// Marks the exchange rate as edited, then works only on non-empty text. A positive rate
        /// shorter than 22 characters sets the conversion rate to its reciprocal and refreshes the
        /// examples; a text of 22 or more characters only zeroes label2; zero or a negative rate
        /// sets the conversion rate text to "1000000000".
        /// </summary>
        public void SetValues()
        {
            _isExchangeRateEdited = true;

            if (txtExchangeRate.Text.Trim() != "")
            {
                if (Convert.ToDouble(txtExchangeRate.Text.Trim()) > 0)
                {
                    if (txtExchangeRate.Text.Trim().Length < 22)
                    {
                        if (txtExchangeRate.Text.Trim().Length >= 22)
                        {
                            a = "1";
                            txtConversionRate.Text = "1000000000";
                            label2.Text = "0";
                            label1.Text = txtConversionRate.Text.Trim();
                            label4.Text = Convert.ToString(Convert.ToSingle(txtConversionRate.Text.Trim()) * Convert.ToSingle(label2.Text));
                            myCIintl = new CultureInfo(Convert.ToInt32(cmbLocale.Value), false);
                            string format = string.Format(myCIintl, "{0:C}", Convert.ToDouble(label4.Text));
                            label4.Text = format;
                        }
                        else
                        {
                            if (Convert.ToDouble(txtExchangeRate.Text.Trim()) != 0)
                            {
                                // The reciprocal goes through decimal, keeping at most 15
                                // significant digits, then "f99" pads with zeros that TrimEnd
                                // removes. For an exchange rate of 4: 1 / 4 = 0.25, giving "0.25".
                                // A whole result keeps its separator, e.g. a rate of 1 gives "1.".
                                string rate = Convert.ToDecimal(1 / Convert.ToDouble(txtExchangeRate.Text.Trim())).ToString("f99").TrimEnd('0');
                                txtConversionRate.Text = rate;
                            }
                            String s = "";
                            // The sample base amount here is always 1: label1 shows it in the
                            // current culture's currency (for example "$1.00" under en-US) and
                            // label4 becomes rate × 1, e.g. "4" for a rate of 4.
                            a = "1";
                            s = a + ".00";
                            s = Convert.ToDecimal(s, CultureInfo.InvariantCulture).ToString();
                            label1.Text = string.Format("{0:C}", Convert.ToDecimal(a, CultureInfo.InvariantCulture));
                            label2.Text = txtExchangeRate.Text.Trim();
                            label4.Text = Convert.ToString(Convert.ToSingle(txtExchangeRate.Text.Trim()) * Convert.ToSingle(s));
                            // Removes the minus sign before parsing the locale ID, so the Euro
                            // entry's -2 is passed on as 2; other IDs are positive LCIDs and pass
                            // through unchanged.
                            object id = Convert.ToInt32(cmbLocale.Value.ToString().Replace("-", ""));
                            myCIintl = new CultureInfo(GetCultureId(id), false);
                            // Formats the converted amount as currency in the selected locale;
                            // myCIintl keeps that culture in a field.
                            string format = string.Format(myCIintl, "{0:C}", Convert.ToDouble(label4.Text));
                            label4.Text = format;
                        }
                    }
                    else
                    {
                        label2.Text = "0";
                    }
                }
                else
                {
                    txtConversionRate.Text = "1000000000";
                }
            }
        }

        /// <summary>
        /// Strips every comma and period before parsing and then divides by 100, treating the last
        /// two digits as decimals: "1,234.56" becomes 123456 and then 1234.56, "12" becomes 0.12
        /// and "1.5" becomes 0.15. Text that still fails to parse gives zero.
        /// </summary>
        private decimal ToDecimal(string incomingValue)
        {
            decimal result;
            if (!decimal.TryParse(
                incomingValue.Replace(",", "").Replace(".", ""),
                NumberStyles.Number,
                CultureInfo.InvariantCulture,
                out result))
            {
                return decimal.Zero;
            }

            return result / 100;
        }

        /// <summary>
        /// Same rule as ToDecimal in double precision: separators are removed and the parsed number
        /// is divided by 100, with 0 on a failed parse.
        /// </summary>
        public double ToDouble(string incomingValue)
        {
            double result;
            if (!double.TryParse(
                incomingValue.Replace(",", "").Replace(".", ""),
                NumberStyles.Number,
                CultureInfo.InvariantCulture,
                out result))
            {
                return 0;
            }

            return result / 100;
        }

        /// <summary>
        /// Recomputes the examples for the newly selected locale. The base amount is 1 followed by
        /// as many zeros as the conversion rate's integer part has digits: a rate of 250.5 gives
        /// "1000.00" and a rate of 0.25 gives "10.00". label4 is the exchange rate times that
        /// amount; any exception is swallowed and the labels keep their previous text.
        /// </summary>
        private void cmbLocale_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                String s = "";

                // The conversion rate text is parsed with the current culture while the built
                // string s is parsed invariantly below, since s always uses "." as its separator.
                s = "1".PadRight(((int)Convert.ToSingle(txtConversionRate.Text)).ToString().Trim().Length + 1, '0') + ".00";

                label1.Text = string.Format("{0:C}", Convert.ToDecimal(s, CultureInfo.InvariantCulture));

                // Without a selected item only label1 is refreshed; label3 and label4 need the
                // selected entry.
                if (cmbLocale.SelectedIndex > -1)
                {
                    label4.Text = Convert.ToString(Convert.ToSingle(txtExchangeRate.Text) * Convert.ToSingle(s, CultureInfo.InvariantCulture));
                    label3.Text = cmbLocale.SelectedItem.DisplayText;

                    string format;
                    // The Euro entry has no culture behind it, so its amount is shown with a
                    // literal euro prefix and the default double text.
                    if (Convert.ToInt32(cmbLocale.Value) == -2)
                    {
                        format = "€ " + Convert.ToDouble(label4.Text);
                    }
                    else
                    {
                        myCIintl = new CultureInfo(GetCultureId(Convert.ToInt32(cmbLocale.Value)), false);
                        format = string.Format(myCIintl, "{0:C}", Convert.ToDouble(label4.Text));
                    }
                    label4.Text = format;
                }
            }
            catch { }
        }

        /// <summary>
        /// Recomputes the exchange rate as the reciprocal of the conversion rate only for parsable
        /// text while this editor has focus. The exchange handler is unhooked for the duration so
        /// writing txtExchangeRate.Text does not recompute the conversion rate; the finally block
        /// re-hooks it on every path, including changes made in code and exceptions swallowed by
        /// the empty catch.
        /// </summary>
        private void txtConversionRate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                txtExchangeRate.ValueChanged -= txtExchangeRate_ValueChanged;

                double num;
                if (double.TryParse(txtConversionRate.Text.Trim(), out num)
                    && txtConversionRate.Focused
                    && !string.IsNullOrEmpty(txtConversionRate.Text.ToString()))
                {
                    // A zero rate sets the exchange rate to "10000000000" and the base amount to
                    // 1.00; the length test below then runs as well, and since the rate converts
                    // to 0 the exchange rate is not recomputed there.
                    if (txtConversionRate.Text.Trim() == "0" || txtConversionRate.Text.Trim() == "")
                    {
                        txtExchangeRate.Text = "10000000000";
                        label1.Text = string.Format("{0:C}", Convert.ToDecimal("1.00"));
                    }

                    // A text of 22 or more characters fixes the exchange rate at "10000000000" and
                    // shows a converted amount of 0, since label2 is set to "0" before the
                    // product.
                    if (txtConversionRate.Text.Trim().Length >= 22)
                    {
                        txtExchangeRate.Text = "10000000000";
                        label2.Text = "0";
                        label1.Text = string.Format("{0:C}", txtConversionRate.Text);
                        label4.Text = Convert.ToString(Convert.ToSingle(txtConversionRate.Text.Trim()) * Convert.ToSingle(label2.Text));

                        myCIintl = new CultureInfo(GetCultureId(Convert.ToInt32(cmbLocale.Value)), false);
                        string format = string.Format(myCIintl, "{0:C}", Convert.ToDouble(label4.Text));
                        label4.Text = format;
                    }
                    else
                    {
                        if (Convert.ToSingle(txtConversionRate.Text.Trim()) != 0)
                        {
                            // The reciprocal is computed in single precision, so only about seven
                            // significant digits survive; for a rate of 4 the exchange rate text
                            // becomes "0.25".
                            txtExchangeRate.Text = Convert.ToString(Decimal.Parse((1 / Convert.ToSingle(txtConversionRate.Text.Trim())).ToString(), System.Globalization.NumberStyles.Float));
                        }

                        String s = "";

                        // The {0:f} format has no effect on a string argument, so s holds only the
                        // padded digits, e.g. "1000" for a rate of 250, with no ".00" suffix.
                        s = string.Format("{0:f}", "1".PadRight(((int)Convert.ToSingle(txtConversionRate.Text)).ToString().Trim().Length + 1, '0'));

                        // The base amount is shown in the current culture's currency, while label4
                        // below is formatted in the selected locale's currency.
                        label1.Text = string.Format("{0:C}", Convert.ToDecimal(s));
                        label2.Text = txtExchangeRate.Text.Trim();
                        label4.Text = Convert.ToString(Convert.ToSingle(txtExchangeRate.Text.Trim()) * Convert.ToSingle(s));

                        myCIintl = new CultureInfo(GetCultureId(Convert.ToInt32(cmbLocale.Value)), false);
                        string format = string.Format(myCIintl, "{0:C}", Convert.ToDouble(label4.Text));
                        label4.Text = format;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Re-hooking here also attaches txtExchangeRate_ValueChanged for the first time;
                // the -= at the top of this method keeps it from being attached more than once.
                txtExchangeRate.ValueChanged += txtExchangeRate_ValueChanged;

                // Calls the exchange handler directly to copy the new exchange rate into label2;
                // because this editor, not the exchange editor, has focus at that point, SetValues
                // is not run.
                txtExchangeRate_ValueChanged(sender, e);
            }
        }

        /// <summary>
        /// A conversion rate text of 22 or more characters shows a warning with the text, puts
        /// focus back on the editor and cancels validation, so focus cannot leave the field until
        /// the text is shortened.
        /// </summary>
        private void txtConversionRate_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (txtConversionRate.Text.Trim().Length >= 22)
                {
                    MessageBox.Show(string.Format(AppResource.CURRENCY_MSG_INVALIDNUM, txtConversionRate.Text),
                                        AppResource.APP_PRODCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtConversionRate.Focus();
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void txtConversionRate_Leave(object sender, EventArgs e)
        {
            if (Convert.ToDouble(txtConversionRate.Value) == 0)
            {
                txtConversionRate.Text = "1";
            }
        }

        /// <summary>
        /// Same rule for the exchange rate: empty or zero becomes "1" on leaving the editor.
        /// </summary>
        private void txtExchangeRate_Leave(object sender, EventArgs e)
        {
            if (Convert.ToDouble(txtExchangeRate.Value) == 0)
            {
                txtExchangeRate.Text = "1";
            }
        }

        /// <summary>
        /// Writes the controller's current Currency into the editors. It relies on the current
        /// culture's display name containing "(", keeping the text before it: "English (United
        /// States)" gives "English ". A new record (ID 0) gets the default description, exchange
        /// rate 1 and the current culture's locale; an existing one gets its stored rates and
        /// locale. It returns true whenever it completes.
        /// </summary>
        public bool InitRecord(int ID)
        {
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            int ind = ci.DisplayName.IndexOf("(");
            lblEnglishState.Text = ci.DisplayName.Substring(0, ind);

            txtExchangeRate.SuspendLayout();
            txtConversionRate.SuspendLayout();
            cmbLocale.SuspendLayout();

            if (ID == 0)
            {
                txtCurDescription.Text = AppResource.CURRRENCY_MSG;

                // Selects the entry whose value equals the current culture's LCID, falling back to
                // the first sorted entry when that LCID was filtered out of the list by Locale.
                ValueListItem defaultSelectedEntry = cmbLocale.Items.ValueList.FindByDataValue(ci.LCID);
                if (defaultSelectedEntry != null)
                    cmbLocale.SelectedItem = defaultSelectedEntry;
                else
                    cmbLocale.SelectedItem = cmbLocale.Items[0];

                _form.Text = AppResource.COL_CAP_CURR + " : " + AppResource.TXT_NEW;
            }
            else
            {
                // Existing records are titled with their description and code taken from the
                // controller's Currency, not from the editors.
                _form.Text = AppResource.COL_CAP_CURR + " : " + _controller.Currency.Description + " - " + _controller.Currency.Code;
            }

            // The mask allows up to ten integer digits and ten fractional digits; it is set before
            // the rate texts are written below.
            txtExchangeRate.MaskInput = "nnnnnnnnnn.nnnnnnnnnn";
            txtConversionRate.MaskInput = "nnnnnnnnnn.nnnnnnnnnn";

            if (ID == 0)
            {
                // A new record always starts with an exchange rate of 1, while the conversion rate
                // is taken from the controller's Currency as it stands.
                _controller.Currency.ExchangeRate = 1;
                txtExchangeRate.Text = _controller.Currency.ExchangeRate.ToString();
                // Setting the conversion rate text in code raises its ValueChanged handler without
                // focus, so only the finally block runs: it hooks the exchange handler and
                // refreshes label2.
                txtConversionRate.Text = _controller.Currency.ConversionRate.ToString();
                ValueListItem defaultSelectedEntry = cmbLocale.Items.ValueList.FindByDataValue(ci.LCID);
                if (defaultSelectedEntry != null)
                    cmbLocale.SelectedItem = defaultSelectedEntry;
                else
                    cmbLocale.SelectedItem = cmbLocale.Items[0];

                // Stores the selected locale back on the Currency; GetCultureId returns the int it
                // receives unchanged, so this is the combo's ID.
                _controller.Currency.LocaleID = GetCultureId(Convert.ToInt32(cmbLocale.Value));
            }
            else
            {
                txtExchangeRate.Text = _controller.Currency.ExchangeRate.ToString();
                txtConversionRate.Text = _controller.Currency.ConversionRate.ToString();
                // Setting the combo value raises cmbLocale_ValueChanged, which recomputes the
                // examples for the stored locale.
                cmbLocale.Value = _controller.Currency.LocaleID;
            }

            // Restores layout on the three editors whose layout was suspended at the start of this
            // method.
            txtExchangeRate.ResumeLayout(); 
            txtConversionRate.ResumeLayout();
            cmbLocale.ResumeLayout();

            return true;
        }

        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabControl ultraTC;
        private IContainer components;
        private UltraGroupBox ultExamples;
        private UltraGroupBox ultCurrencySettings;
        private System.Windows.Forms.Label lblDescription;
        private UltraTextEditor txtCurDescription;
        private System.Windows.Forms.Label lblCode;
        private UltraTextEditor txtCode;
        private System.Windows.Forms.Label lblExchangerate;
        private System.Windows.Forms.Label lblConversionrate;
        private System.Windows.Forms.Label lblLocale;
        private UltraComboEditor cmbLocale;
        private System.Windows.Forms.Label lblExchange;
        private System.Windows.Forms.Label lblEnglishState;
        private System.Windows.Forms.Label label7;
        private UltraLabel ultraLabel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private UltraNumericEditor txtExchangeRate;
        private UltraNumericEditor txtConversionRate;

        private bool flgRateChange;

        /// <summary>
        /// Holds the sample base amount text; SetValues sets it to "1" before building the
        /// examples.
        /// </summary>
        private string a;
        private double rate;
        private string s;
        private int LocaleID;
        /// <summary>
        /// The culture most recently used to format label4, rebuilt by each handler before
        /// formatting.
        /// </summary>
        private CultureInfo myCIintl;

        /// <summary>
        /// Item type bound to cmbLocale: Name is the display member and ID the value member (an
        /// LCID, or -2 for the Euro entry).
        /// </summary>
        private class LanguageList : IComparable<LanguageList>
        {
            #region Constructor

            public string Name { get; set; }

            public int ID { get; set; }

            public LanguageList(
                string n,
                int r)
            {
                Name = n;
                ID = r;
            }

            #endregion Constructor

            /// <summary>
            /// Orders items by Name with string.CompareTo, which compares using the current
            /// culture; this is the order List.Sort gives the combo.
            /// </summary>
            public int CompareTo(LanguageList _list)
            {
                return this.Name.CompareTo(_list.Name);
            }
        }
    }
}
