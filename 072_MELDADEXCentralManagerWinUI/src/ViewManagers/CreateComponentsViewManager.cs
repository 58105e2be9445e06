/*
 * Runs a dialog that turns one base item and up to three dimensions of attribute rows into a list
 * of component items, each with its own lookup code and description. SetContext takes a snapshot
 * of the base item's values and must run before the form loads, because the Load handler passes
 * the same context to the controller and GenerateComponentItems reads its dimensions. Initialize
 * builds the form's controls and wires their events. The combo handlers keep selections distinct
 * and refresh the two preview labels. The OK handler builds every combination of dimension rows
 * into ICC and offers to truncate overlong codes or descriptions. GetFinalOutput then converts ICC
 * to a DataSet for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the view manager that builds CreateComponentsForm and as the
    /// ICreateComponentsViewModel the controller works through; the interface members are
    /// implemented explicitly, so they are reachable only through that interface.
    /// </summary>
    public sealed class CreateComponentsViewManager :
        IViewManager<CreateComponentsForm>, ICreateComponentsViewModel
    {
        #region Fields
        /// <summary>
        /// Null until SetContext runs; the Load handler and GenerateComponentItems both dereference
        /// it, so SetContext must be called before the form is shown.
        /// </summary>
        private CreateComponentsDetailContext _context = null;
        private CreateComponentsForm _form;
        /// <summary>
        /// Receives this object and the stored context when the form loads.
        /// </summary>
        private readonly CreateComponentsDetailsController _controller;
        #endregion

        #region Constructors
        public CreateComponentsViewManager(CreateComponentsDetailsController controller)
        {
            _controller = controller;
        }
        #endregion

        #region Controls
        private UltraLabel _ultraLabel1;
        private UltraGroupBox _ultraGroupBox1;
        private UltraButton _btnCancel;
        private UltraButton _btnOk;
        private UltraTextEditor _txtSep;
        private UltraCheckEditor _chkSep;
        private UltraLabel _ultraLabel2;
        private UltraComboEditor _cmbLookup3;
        private UltraComboEditor _cmbLookup2;
        private UltraComboEditor _cmbLookup1;
        private UltraGroupBox _ultraGroupBox2;
        private UltraLabel _ultraLabel3;
        private UltraComboEditor _cmbDesc3;
        private UltraComboEditor _cmbDesc2;
        private UltraComboEditor _cmbDesc1;
        /// <summary>
        /// Labels that show how the generated lookup code and description will be put together as
        /// selections change; ShowPreview writes both.
        /// </summary>
        private UltraLabel _lookupPreview;
        private UltraLabel _descPreview;
        #endregion

        #region Local Variables
        /// <summary>
        /// Base lookup code and description from the context; every generated code and description
        /// starts with these.
        /// </summary>
        private string _itemLookupCode;
        private string _Description;
        /// <summary>
        /// Generated items; recreated on each OK click and read by GetFinalOutput, so it holds
        /// nothing until OK has been clicked at least once.
        /// </summary>
        List<ItemClassComponenView> ICC;
        /// <summary>
        /// Messages shown when a lookup or description combo picks a value already chosen in a
        /// sibling combo.
        /// </summary>
        private string sSelectDiffCode = CentralResource.MSG_PLZ_SELECT_DIFF_CODE;
        private string sSelectDiffDesc = CentralResource.MSG_PLZ_SELECT_DIFF_DESCR;

        /// <summary>
        /// Last integer value read from each lookup combo by its own ValueChanged handler; 0 means
        /// nothing selected or a zero value, and zeros are never treated as duplicates.
        /// </summary>
        private Int32 LookupID1;
        private Int32 LookupID2;
        private Int32 LookupID3;

        /// <summary>
        /// Same bookkeeping for the three description combos, used only for their duplicate checks.
        /// </summary>
        private Int32 DescriptionID1;
        private Int32 DescriptionID2;
        private Int32 DescriptionID3;

        /// <summary>
        /// Snapshot of the base item's values taken in SetContext; GenerateSingleItem copies them
        /// unchanged onto every generated item.
        /// </summary>
        private decimal _Price, _Cost;
        private int _departmentID;
        private int _catagoryID;
        private int _supplierID;
        private int _barcodeFormat;
        private string _subDesc1;
        private string _subDesc2;
        private string _subDesc3;
        private string _notes;
        #endregion

        #region Public Methods
        /// <summary>
        /// Copies the context's simple values into fields and returns this so the call can be
        /// chained. Later changes to those context properties are not seen, but the dimensions are
        /// read from the context itself when OK is clicked.
        /// </summary>
        public CreateComponentsViewManager SetContext(CreateComponentsDetailContext context)
        {
            _context = context;
            _itemLookupCode = _context.ItemLookupCode;
            _Description = _context.Description;
            _Price = _context.Price;
            _Cost = _context.Cost;
            _departmentID = _context.DepartmentID;
            _catagoryID = _context.CatagoryID;
            _supplierID = _context.SupplierID;
            _barcodeFormat = _context.BarcodeFormat;
            _subDesc1 = _context.SubDescription1;
            _subDesc2 = _context.SubDescription2;
            _subDesc3 = _context.SubDescription3;
            _notes = _context.Notes;

            return this;
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Creates and lays out all controls on the given form in the usual designer sequence: each
        /// ISupportInitialize control gets BeginInit and each container SuspendLayout before its
        /// properties are set, then EndInit and ResumeLayout after all children are added, so
        /// layout runs once instead of after every change.
        /// </summary>
        public void Initialize(CreateComponentsForm form, IContainer container)
        {
            this._form = form;

            this._ultraLabel1 = new UltraLabel();
            this._ultraGroupBox1 = new UltraGroupBox();
            this._txtSep = new UltraTextEditor();
            this._chkSep = new UltraCheckEditor();
            this._lookupPreview = new UltraLabel();
            this._ultraLabel2 = new UltraLabel();
            this._cmbLookup3 = new UltraComboEditor();
            this._cmbLookup2 = new UltraComboEditor();
            this._cmbLookup1 = new UltraComboEditor();
            this._btnCancel = new UltraButton();
            this._btnOk = new UltraButton();
            this._ultraGroupBox2 = new UltraGroupBox();
            this._descPreview = new UltraLabel();
            this._ultraLabel3 = new UltraLabel();
            this._cmbDesc3 = new UltraComboEditor();
            this._cmbDesc2 = new UltraComboEditor();
            this._cmbDesc1 = new UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox1)).BeginInit();
            this._ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkSep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLookup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLookup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLookup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox2)).BeginInit();
            this._ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDesc3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDesc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDesc1)).BeginInit();
            // Form layout is suspended last and resumed last, after both group boxes have been
            // completed.
            form.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this._ultraLabel1.Location = new System.Drawing.Point(12, 10);
            this._ultraLabel1.Name = "ultraLabel1";
            this._ultraLabel1.Size = new System.Drawing.Size(345, 35);
            this._ultraLabel1.TabIndex = 0;
            this._ultraLabel1.Text = AppResource.LBL_SPECIFY_INFO_INCLUDE_IN_ITEM;
            // 
            // ultraGroupBox1
            // 
            this._ultraGroupBox1.Controls.Add(this._txtSep);
            this._ultraGroupBox1.Controls.Add(this._chkSep);
            this._ultraGroupBox1.Controls.Add(this._lookupPreview);
            this._ultraGroupBox1.Controls.Add(this._ultraLabel2);
            this._ultraGroupBox1.Controls.Add(this._cmbLookup3);
            this._ultraGroupBox1.Controls.Add(this._cmbLookup2);
            this._ultraGroupBox1.Controls.Add(this._cmbLookup1);
            this._ultraGroupBox1.Location = new System.Drawing.Point(12, 42);
            this._ultraGroupBox1.Name = "ultraGroupBox1";
            this._ultraGroupBox1.Size = new System.Drawing.Size(345, 87);
            this._ultraGroupBox1.TabIndex = 1;
            this._ultraGroupBox1.Text = AppResource.ITEMLOOKUPCODE;
            // 
            // txtSep
            // 
            this._txtSep.Location = new System.Drawing.Point(313, 52);
            // The separator is at most one character.
            this._txtSep.MaxLength = 1;
            this._txtSep.Name = "txtSep";
            this._txtSep.Size = new System.Drawing.Size(26, 21);
            this._txtSep.TabIndex = 5;
            this._txtSep.ValueChanged += new System.EventHandler(this.txtSep_ValueChanged);
            // 
            // chkSep
            // 
            this._chkSep.Location = new System.Drawing.Point(219, 54);
            this._chkSep.Name = "chkSep";
            this._chkSep.Size = new System.Drawing.Size(93, 19);
            this._chkSep.TabIndex = 4;
            this._chkSep.Text = AppResource.LBL_USE_SEPARATOR;
            // Toggling the checkbox enables or disables the separator box and redraws the preview.
            this._chkSep.CheckedChanged += new System.EventHandler(this.chkSep_CheckedChanged);
            // 
            // lookupPreview
            // 
            this._lookupPreview.BorderStyleInner = UIElementBorderStyle.Solid;
            this._lookupPreview.Location = new System.Drawing.Point(60, 53);
            this._lookupPreview.Name = "lookupPreview";
            this._lookupPreview.Size = new System.Drawing.Size(153, 21);
            this._lookupPreview.TabIndex = 3;
            // 
            // ultraLabel2
            // 
            this._ultraLabel2.Location = new System.Drawing.Point(9, 54);
            this._ultraLabel2.Name = "ultraLabel2";
            this._ultraLabel2.Size = new System.Drawing.Size(55, 21);
            this._ultraLabel2.TabIndex = 1;
            this._ultraLabel2.Text = AppResource.LBL_PREVIEW;
            // 
            // cmbLookup3
            // 
            this._cmbLookup3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._cmbLookup3.Location = new System.Drawing.Point(232, 26);
            this._cmbLookup3.Name = "cmbLookup3";
            this._cmbLookup3.Size = new System.Drawing.Size(108, 21);
            this._cmbLookup3.TabIndex = 2;
            // Shows the Description column of each bound row; ShowPreview reads the Value column
            // of the same row instead.
            this._cmbLookup3.DisplayMember = "Description";
            // Each lookup and description combo handler checks for duplicates and refreshes the
            // preview.
            this._cmbLookup3.ValueChanged += new System.EventHandler(this.cmbLookup3_ValueChanged);
            // 
            // cmbLookup2
            // 
            this._cmbLookup2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._cmbLookup2.Location = new System.Drawing.Point(121, 26);
            this._cmbLookup2.Name = "cmbLookup2";
            this._cmbLookup2.Size = new System.Drawing.Size(107, 21);
            this._cmbLookup2.TabIndex = 1;
            this._cmbLookup2.DisplayMember = "Description";
            this._cmbLookup2.ValueChanged += new System.EventHandler(this.cmbLookup2_ValueChanged);
            // 
            // cmbLookup1
            // 
            this._cmbLookup1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._cmbLookup1.Location = new System.Drawing.Point(9, 26);
            this._cmbLookup1.Name = "cmbLookup1";
            this._cmbLookup1.Size = new System.Drawing.Size(109, 21);
            this._cmbLookup1.TabIndex = 0;
            this._cmbLookup1.DisplayMember = "Description";
            this._cmbLookup1.ValueChanged += new System.EventHandler(this.cmbLookup1_ValueChanged);
            // 
            // btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(275, 231);
            this._btnCancel.Name = "btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(82, 28);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = AppResource.BTN_CANCEL;
            this._btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(187, 231);
            this._btnOk.Name = "btnOk";
            this._btnOk.Size = new System.Drawing.Size(82, 28);
            this._btnOk.TabIndex = 0;
            this._btnOk.Text = AppResource.BTN_OK;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // ultraGroupBox2
            // 
            this._ultraGroupBox2.Controls.Add(this._descPreview);
            this._ultraGroupBox2.Controls.Add(this._ultraLabel3);
            this._ultraGroupBox2.Controls.Add(this._cmbDesc3);
            this._ultraGroupBox2.Controls.Add(this._cmbDesc2);
            this._ultraGroupBox2.Controls.Add(this._cmbDesc1);
            this._ultraGroupBox2.Location = new System.Drawing.Point(11, 135);
            this._ultraGroupBox2.Name = "ultraGroupBox2";
            this._ultraGroupBox2.Size = new System.Drawing.Size(345, 87);
            this._ultraGroupBox2.TabIndex = 1;
            this._ultraGroupBox2.Text = AppResource.GRP_ITEM_DESCS;
            // 
            // descPreview
            // 
            this._descPreview.BorderStyleInner = UIElementBorderStyle.Solid;
            this._descPreview.Location = new System.Drawing.Point(61, 54);
            this._descPreview.Name = "descPreview";
            this._descPreview.Size = new System.Drawing.Size(276, 21);
            this._descPreview.TabIndex = 3;
            // 
            // ultraLabel3
            // 
            this._ultraLabel3.Location = new System.Drawing.Point(9, 54);
            this._ultraLabel3.Name = "ultraLabel3";
            this._ultraLabel3.Size = new System.Drawing.Size(55, 21);
            this._ultraLabel3.TabIndex = 1;
            this._ultraLabel3.Text = AppResource.LBL_PREVIEW;
            // 
            // cmbDesc3
            // 
            this._cmbDesc3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._cmbDesc3.Location = new System.Drawing.Point(232, 26);
            this._cmbDesc3.Name = "cmbDesc3";
            this._cmbDesc3.Size = new System.Drawing.Size(108, 21);
            this._cmbDesc3.TabIndex = 2;
            this._cmbDesc3.DisplayMember = "Description";
            this._cmbDesc3.ValueChanged += new System.EventHandler(this.cmbDesc3_ValueChanged);
            // 
            // cmbDesc2
            // 
            this._cmbDesc2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._cmbDesc2.Location = new System.Drawing.Point(121, 26);
            this._cmbDesc2.Name = "cmbDesc2";
            this._cmbDesc2.Size = new System.Drawing.Size(107, 21);
            this._cmbDesc2.TabIndex = 1;
            this._cmbDesc2.DisplayMember = "Description";
            this._cmbDesc2.ValueChanged += new System.EventHandler(this.cmbDesc2_ValueChanged);
            // 
            // cmbDesc1
            // 
            this._cmbDesc1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._cmbDesc1.Location = new System.Drawing.Point(9, 26);
            this._cmbDesc1.Name = "cmbDesc1";
            this._cmbDesc1.Size = new System.Drawing.Size(109, 21);
            this._cmbDesc1.TabIndex = 0;
            this._cmbDesc1.DisplayMember = "Description";
            this._cmbDesc1.ValueChanged += new System.EventHandler(this.cmbDesc1_ValueChanged);
            // 
            // frmCreateComponents
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.BackColor = SystemColors.Control;
            this._form.ClientSize = new System.Drawing.Size(368, 268);
            this._form.Controls.Add(this._btnOk);
            this._form.Controls.Add(this._btnCancel);
            this._form.Controls.Add(this._ultraGroupBox2);
            this._form.Controls.Add(this._ultraGroupBox1);
            this._form.Controls.Add(this._ultraLabel1);
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "frmCreateComponents";
            this._form.StartPosition = FormStartPosition.CenterScreen;
            this._form.Text = AppResource.LBL_CREATE_COMPO;
            // The controller is started only on Load, after every control exists, so values it
            // sets through the view-model interface have controls to land on.
            this._form.Load += new System.EventHandler(this.frmCreateComponents_Load);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox1)).EndInit();
            // Group boxes resume with PerformLayout so their children are positioned before the
            // form itself resumes.
            this._ultraGroupBox1.ResumeLayout(false);
            this._ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkSep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLookup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLookup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLookup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox2)).EndInit();
            this._ultraGroupBox2.ResumeLayout(false);
            this._ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDesc3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDesc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDesc1)).EndInit();
            form.ResumeLayout(false);
        }
        #endregion

        #region Events
        /// <summary>
        /// Declared async void because it is an event handler; the awaited controller call receives
        /// this object as the view model, together with the context stored by SetContext.
        /// </summary>
        private async void frmCreateComponents_Load(object sender, System.EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
        }
        #endregion

        #region Button Click Event Handlers
        /// <summary>
        /// Closes with Cancel without building any items, so ICC is left as it was.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _form.DialogResult = DialogResult.Cancel;
            _form.Close();
        }
        /// <summary>
        /// Rebuilds the component list from scratch, then checks lengths before closing with OK.
        /// </summary>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            // A new list on each click, so clicking OK again after answering No does not duplicate
            // items.
            ICC = new List<ItemClassComponenView>();
            GenerateComponentItems();

            // The limits are 25 characters for the lookup code and 30 for the description; a
            // single item over either limit is enough to prompt.
            if (ICC.Any(i => i.ItemLookupCode.Length > 25 || i.Description.Length > 30))
            {
                // Cancel closes the dialog with Cancel, No keeps the dialog open, and Yes falls
                // through to truncation and closes with OK.
                DialogResult dr = MessageBox.Show(AppResource.MSG_LOOKUPCODE_DESC_EXCEED_CONFIRM, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                    MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Cancel)
                {
                    // Cancel at this prompt abandons the items just built, as the Cancel button
                    // does.
                    _form.DialogResult = DialogResult.Cancel;
                    _form.Close();
                    return;
                }
                // After No, the dialog stays open and ICC keeps the untruncated items until the
                // next OK rebuilds it.
                if (dr == DialogResult.No)
                {
                    return;
                }

                // Cuts each overlong value to its limit; for example, a 28-character lookup code
                // keeps its first 25 characters, and shorter values are untouched.
                ICC.ForEach(item =>
                {
                    item.ItemLookupCode = item.ItemLookupCode.Length > 25 ? item.ItemLookupCode.Substring(0, 25)
                    : item.ItemLookupCode;
                    item.Description = item.Description.Length > 30 ? item.Description.Substring(0, 30)
                    : item.Description;
                });
            }

            // Reached either with no overlong values or after Yes; the caller then reads
            // GetFinalOutput.
            _form.DialogResult = DialogResult.OK;
            _form.Close();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Converts the items built by the last OK click into a DataSet through the ToDataSet
        /// extension.
        /// </summary>
        public DataSet GetFinalOutput
        {
            get { return ICC.ToDataSet(); }
        }

        /// <summary>
        /// Separator text, read from and written to the one-character text box.
        /// </summary>
        string ICreateComponentsViewModel.Saperater
        {
            get { return this._txtSep.Text; }
            set { _txtSep.Text = value; }
        }

        bool ICreateComponentsViewModel.checkSaperater
        {
            get { return this._chkSep.Checked; }
            set { _chkSep.Checked = value; }
        }

        /// <summary>
        /// Each setter binds a DataTable and then picks a default row by index. The defaults differ
        /// per combo: 1, 2 and 3 for the lookup combos, and 1, 3 and 5 for the description combos.
        /// Each getter casts DataSource back to DataTable.
        /// </summary>
        DataTable ICreateComponentsViewModel.Lookup1
        {
            get { return (DataTable)this._cmbLookup1.DataSource; }
            set
            {
                _cmbLookup1.DataSource = value;
                _cmbLookup1.SelectedIndex = 1;
            }
        }

        DataTable ICreateComponentsViewModel.Lookup2
        {
            get { return (DataTable)this._cmbLookup2.DataSource; }
            set
            {
                _cmbLookup2.DataSource = value;
                _cmbLookup2.SelectedIndex = 2;
            }
        }

        DataTable ICreateComponentsViewModel.Lookup3
        {
            get { return (DataTable)this._cmbLookup3.DataSource; }
            set
            {
                _cmbLookup3.DataSource = value;
                _cmbLookup3.SelectedIndex = 3;
            }
        }

        DataTable ICreateComponentsViewModel.Description1
        {
            get { return (DataTable)this._cmbDesc1.DataSource; }
            set
            {
                _cmbDesc1.DataSource = value;
                _cmbDesc1.SelectedIndex = 1;
            }
        }

        DataTable ICreateComponentsViewModel.Description2
        {
            get { return (DataTable)this._cmbDesc2.DataSource; }
            set
            {
                _cmbDesc2.DataSource = value;
                _cmbDesc2.SelectedIndex = 3;
            }
        }

        DataTable ICreateComponentsViewModel.Description3
        {
            get { return (DataTable)this._cmbDesc3.DataSource; }
            set
            {
                _cmbDesc3.DataSource = value;
                _cmbDesc3.SelectedIndex = 5;
            }
        }

        /// <summary>
        /// Direct access to the preview labels' text; ShowPreview also overwrites these labels on
        /// every selection change.
        /// </summary>
        string ICreateComponentsViewModel.lookupPreview
        {
            get { return this._lookupPreview.Text; }
            set { _lookupPreview.Text = value; }
        }

        string ICreateComponentsViewModel.descPreview
        {
            get { return this._descPreview.Text; }
            set { _descPreview.Text = value; }
        }

        /// <summary>
        /// The getter always reports 3. The setter first re-enables every second and third combo,
        /// then disables those beyond the count. A value of 1 leaves only the first lookup and
        /// first description combos enabled. A value of 2 also leaves the second pair enabled. Any
        /// other value, including 0 or more than 3, keeps all combos enabled.
        /// </summary>
        int ICreateComponentsViewModel.DiamensionCount
        {
            get { return 3; }
            set
            {
                // 3 dimensions is the max value control designed for
                // if there are less than 3, disable the others
                this._cmbLookup2.Enabled = true;
                this._cmbLookup3.Enabled = true;
                this._cmbDesc2.Enabled = true;
                this._cmbDesc3.Enabled = true;

                switch (value)
                {
                    case 1:
                        this._cmbLookup2.Enabled = false;
                        this._cmbLookup3.Enabled = false;
                        this._cmbDesc2.Enabled = false;
                        this._cmbDesc3.Enabled = false;
                        break;

                    case 2:
                        this._cmbLookup3.Enabled = false;
                        this._cmbDesc3.Enabled = false;
                        break;

                    default:        // dimensionCount = 3

                        break;
                }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds both preview labels from the current selections. The lookup preview is the base
        /// code, then the separator, then the first combo's Value, then separator plus Value for
        /// the second and third combos only when they have a selection. Example: base ABC,
        /// separator '-', values X and Y, and an empty third combo give ABC-X-Y.
        /// </summary>
        private void ShowPreview()
        {
            _txtSep.Enabled = _chkSep.Checked;
            // An unchecked box means no separator, even if the text box holds a character.
            string txt = _chkSep.Checked ? _txtSep.Text : "";
            string lpCode2 = "";
            string lpCode3 = "";
            string dscCode2 = "";
            string dscCode3 = "";
            string dscCode1 = "";

            // Each DataRowView is the bound row behind a combo's selected item, or null when
            // nothing is selected.
            DataRowView rv1 = (DataRowView)SelectDataValueList(_cmbLookup1);
            DataRowView rv2 = (DataRowView)SelectDataValueList(_cmbLookup2);
            DataRowView rv3 = (DataRowView)SelectDataValueList(_cmbLookup3);
            DataRowView rv4 = (DataRowView)SelectDataValueList(_cmbDesc1);
            DataRowView rv5 = (DataRowView)SelectDataValueList(_cmbDesc2);
            DataRowView rv6 = (DataRowView)SelectDataValueList(_cmbDesc3);

            // The second and third lookup parts carry their own leading separator, so an empty
            // combo adds no separator for its part.
            lpCode2 = (rv2 == null) ? "" : txt + Convert.ToString(rv2["Value"]);
            lpCode3 = (rv3 == null) ? "" : txt + Convert.ToString(rv3["Value"]);

            dscCode1 = ((rv4 == null) ? "" : Convert.ToString(rv4["Value"]));
            dscCode2 = ((rv5 == null) ? "" : " " + Convert.ToString(rv5["Value"]));
            dscCode3 = ((rv6 == null) ? "" : " " + Convert.ToString(rv6["Value"]));

            // The separator before the first part is added even when the first combo is empty; for
            // example, base ABC, separator '-' and no selections give ABC-.
            this._lookupPreview.Text = this._itemLookupCode + txt +
                ((rv1 == null) ? "" : Convert.ToString(rv1["Value"])) + lpCode2 + lpCode3;
            // Description parts are joined with spaces: base Shirt with Red and Large selected in
            // the first two combos gives 'Shirt Red Large'.
            this._descPreview.Text = this._Description + " " + dscCode1 + dscCode2 + dscCode3;

        }

        /// <summary>
        /// Returns the list object bound to the selected item, which is a DataRowView when the
        /// combo is bound to a DataTable, or null if nothing is selected.
        /// </summary>
        public static object SelectDataValueList(UltraComboEditor cmb)
        {
            return cmb.SelectedItem == null ? null : cmb.SelectedItem.ListObject;
        }
        #endregion

        #region Control Events
        private void txtSep_ValueChanged(object sender, EventArgs e)
        {
            this.ShowPreview();
        }

        private void chkSep_CheckedChanged(object sender, EventArgs e)
        {
            this._txtSep.Enabled = _chkSep.Checked;
            ShowPreview();
        }

        /// <summary>
        /// Stores the new value, then rejects it if it is nonzero and matches either other lookup
        /// value: a message is shown and the combo is set back to its first row. The comparison
        /// uses the values last stored by the other combos' handlers.
        /// </summary>
        private void cmbLookup3_ValueChanged(object sender, EventArgs e)
        {
            LookupID3 = SelectDataValue(this._cmbLookup3);
            if (LookupID3 != 0)
            {
                if (LookupID3 == LookupID1 || LookupID3 == LookupID2)
                {
                    MessageBox.Show(sSelectDiffCode, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _cmbLookup3.SelectedIndex = 0;
                }
            }
            this.ShowPreview();
        }

        private void cmbLookup2_ValueChanged(object sender, EventArgs e)
        {
            LookupID2 = SelectDataValue(this._cmbLookup2);
            if (LookupID2 != 0)
            {
                if (LookupID2 == LookupID1 || LookupID2 == LookupID3)
                {
                    MessageBox.Show(sSelectDiffCode, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _cmbLookup2.SelectedIndex = 0;
                }
            }

            this.ShowPreview();
        }

        /// <summary>
        /// The first lookup combo also controls the other two. A nonzero value enables them, even
        /// if DiamensionCount had disabled them. A zero value resets both to their first row and
        /// disables them.
        /// </summary>
        private void cmbLookup1_ValueChanged(object sender, EventArgs e)
        {
            LookupID1 = SelectDataValue(this._cmbLookup1);
            if (LookupID1 != 0)
            {
                if (LookupID1 == LookupID2 || LookupID1 == LookupID3)
                {
                    MessageBox.Show(sSelectDiffCode, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _cmbLookup1.SelectedIndex = 0;
                }
                this._cmbLookup2.Enabled = true;
                this._cmbLookup3.Enabled = true;
            }
            else
            {
                this._cmbLookup2.SelectedIndex = 0;
                this._cmbLookup2.Enabled = false;
                this._cmbLookup3.SelectedIndex = 0;
                this._cmbLookup3.Enabled = false;

                // Re-reads both values after the reset so later duplicate checks compare against
                // the first-row values rather than the earlier selections.
                LookupID2 = SelectDataValue(this._cmbLookup2);
                LookupID3 = SelectDataValue(this._cmbLookup3);
            }

            ShowPreview();
        }

        /// <summary>
        /// Description combos follow the same duplicate rule as the lookup combos, using their own
        /// ID fields and message, but they never enable or disable each other.
        /// </summary>
        private void cmbDesc1_ValueChanged(object sender, EventArgs e)
        {
            DescriptionID1 = SelectDataValue(this._cmbDesc1);
            if (DescriptionID1 != 0)
            {
                if (DescriptionID1 == DescriptionID2 || DescriptionID1 == DescriptionID3)
                {
                    MessageBox.Show(sSelectDiffDesc, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _cmbDesc1.SelectedIndex = 0;
                }
            }

            this.ShowPreview();
        }

        private void cmbDesc2_ValueChanged(object sender, EventArgs e)
        {
            DescriptionID2 = SelectDataValue(this._cmbDesc2);
            if (DescriptionID2 != 0)
            {
                if (DescriptionID2 == DescriptionID1 || DescriptionID2 == DescriptionID3)
                {
                    MessageBox.Show(sSelectDiffDesc, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _cmbDesc2.SelectedIndex = 0;
                }

            }
            this.ShowPreview();
        }

        private void cmbDesc3_ValueChanged(object sender, EventArgs e)
        {
            DescriptionID3 = SelectDataValue(this._cmbDesc3);
            if (DescriptionID3 != 0)
            {
                if (DescriptionID3 == DescriptionID1 || DescriptionID3 == DescriptionID2)
                {
                    MessageBox.Show(sSelectDiffDesc, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _cmbDesc3.SelectedIndex = 0;
                }

            }
            this.ShowPreview();
        }

        /// <summary>
        /// Returns the selected item's DataValue as an int, or 0 when nothing is selected;
        /// Convert.ToInt32 throws if the value is not convertible to a number.
        /// </summary>
        public static int SelectDataValue(UltraComboEditor cmb)
        {
            if (cmb.SelectedItem == null)
            {
                return 0;
            }
            return Convert.ToInt32(cmb.SelectedItem.DataValue);
        }
        #endregion

        #region Private Mthods
        /// <summary>
        /// Builds one item per combination of rows across the dimensions, nesting up to three
        /// levels. A dimension whose DimensionText is empty ends the nesting there, so its level
        /// and deeper ones are left out. For example, 2 rows in the first dimension, 3 in the
        /// second and an empty third give 6 items, each with a null third row. An empty first
        /// DimensionText, or a first table with no rows, gives no items.
        /// </summary>
        private void GenerateComponentItems()
        {
            IDimensionData d1 = _context.Dimensions[0];

            if (d1.DimensionText != "")
            {
                int i = 1; //To make dimension code
                foreach (DataRow dr1 in d1.DimensionAttributes.Tables[0].Rows)
                {
                    // When the lookup combo is on its first row, the row's Code column is
                    // overwritten in place with its 1-based position (1, 2, 3, ...); these are the
                    // context's own rows, so the new codes remain in them after this call.
                    if (this._cmbLookup1.SelectedIndex == 0)
                        dr1["Code"] = i.ToString();
                    // Inner dimensions are read again for every outer row and, when their combo is
                    // on its first row, renumbered again, which produces the same codes each time.
                    IDimensionData d2 = _context.Dimensions[1];
                    if (d2.DimensionText != "")
                    {
                        int j = 1; //To make dimension code
                        foreach (DataRow dr2 in d2.DimensionAttributes.Tables[0].Rows)
                        {
                            if (this._cmbLookup2.SelectedIndex == 0)
                                dr2["Code"] = j.ToString();
                            IDimensionData d3 = _context.Dimensions[2];
                            if (d3.DimensionText != "")
                            {
                                int k = 1; //To make dimension code
                                foreach (DataRow dr3 in d3.DimensionAttributes.Tables[0].Rows)
                                {
                                    if (this._cmbLookup3.SelectedIndex == 0)
                                        dr3["Code"] = k.ToString();
                                    // All three rows are present for this item.
                                    GenerateSingleItem(dr1, dr2, dr3);
                                    k++;
                                }
                            }
                            else
                            {
                                // The second dimension is the deepest one used.
                                GenerateSingleItem(dr1, dr2, null);
                            }
                            j++;
                        }
                    }
                    else
                    {
                        // Only the first dimension is used.
                        GenerateSingleItem(dr1, null, null);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Creates one ItemClassComponenView from one row of each used dimension, with null for
        /// unused ones, and appends it to ICC, which must already exist. Each row must have
        /// Attribute and Code columns.
        /// </summary>
        private void GenerateSingleItem(DataRow daOne, DataRow daTwo, DataRow daThree)
        {
            ItemClassComponenView v = new ItemClassComponenView();
            string seperator = "";
            // The separator comes from the text box only while the checkbox is checked, matching
            // ShowPreview.
            if (_chkSep.Checked)
            {
                seperator = _txtSep.Text;
            }
            string desc = "";
            string lookupCode = "";
            string code1 = "";
            string code2 = "";
            string code3 = "";
            string subDesc1 = "";
            string subDesc2 = "";
            string subDesc3 = "";
            string tDesc1 = "";
            string tDesc2 = "";
            string tDesc3 = "";
            string lookup1 = "";
            string lookup2 = "";
            string lookup3 = "";

            if (daOne != null)
            {
                // The full attribute text is kept for the description part, but the Dimension
                // value on the item is cut to 30 characters.
                v.Dimension1 = daOne["Attribute"].ToString();
                subDesc1 = daOne["Attribute"].ToString();
                code1 = daOne["Code"].ToString();
                if (v.Dimension1.Length > 30)
                {
                    v.Dimension1 = v.Dimension1.Substring(0, 30);
                }

            }
            if (daTwo != null)
            {
                v.Dimension2 = daTwo["Attribute"].ToString();
                subDesc2 = daTwo["Attribute"].ToString();
                code2 = daTwo["Code"].ToString();
                if (v.Dimension2.Length > 30)
                {
                    v.Dimension2 = v.Dimension2.Substring(0, 30);
                }
            }
            if (daThree != null)
            {
                v.Dimension3 = daThree["Attribute"].ToString();
                subDesc3 = daThree["Attribute"].ToString();
                code3 = daThree["Code"].ToString();
                if (v.Dimension3.Length > 30)
                {
                    v.Dimension3 = v.Dimension3.Substring(0, 30);
                }
            }
            // The branch depends on which rows are present; GenerateComponentItems never passes a
            // third row without a second, so the three cases are three, two and one dimensions.
            if (daTwo != null && daThree != null)
            {
                // A description combo on its first row or on an odd index takes its part from
                // GetDescription with the attribute text as the only candidate. That yields the
                // text only when the combo's value maps to CODE_ONLY, and an empty string
                // otherwise. An even nonzero index uses the row's Code instead.
                tDesc1 = _cmbDesc1.SelectedIndex == 0 || _cmbDesc1.SelectedIndex % 2 == 1 ? GetDescription(subDesc1, "", "", _cmbDesc1) : code1;
                tDesc2 = _cmbDesc2.SelectedIndex == 0 || _cmbDesc2.SelectedIndex % 2 == 1 ? GetDescription(subDesc2, "", "", _cmbDesc2) : code2;
                tDesc3 = _cmbDesc3.SelectedIndex == 0 || _cmbDesc3.SelectedIndex % 2 == 1 ? GetDescription(subDesc3, "", "", _cmbDesc3) : code3;
                // Each lookup part is chosen from the three codes by that lookup combo's own value
                // in GetDescription.
                lookup1 = GetDescription(code1, code2, code3, _cmbLookup1);

                // SelectDataValue returns 0 when no list item is selected, so an empty lookup combo
                // also takes this branch. A value of 0 pads the part to at least two digits: "7" becomes
                // "07", while "12" and "123" are unchanged.
                if (SelectDataValue(this._cmbLookup1) == 0)
                {
                    lookup1 = lookup1.PadLeft(2, '0');
                }
                lookup2 = GetDescription(code1, code2, code3, _cmbLookup2);
                if (SelectDataValue(this._cmbLookup2) == 0)
                {
                    lookup2 = lookup2.PadLeft(2, '0');
                }

                lookup3 = GetDescription(code1, code2, code3, _cmbLookup3);
                if (SelectDataValue(this._cmbLookup3) == 0)
                {
                    lookup3 = lookup3.PadLeft(2, '0');
                }

                // Parts are always joined with single spaces, so an empty part leaves a double
                // space; for example, Shirt with parts Red, empty and L gives 'Shirt Red  L'.
                desc = this._Description + " " + tDesc1 + " " + tDesc2 + " " + tDesc3;
                // Example: base ABC, separator '-', and parts 01, 02 and 03 give ABC-01-02-03;
                // with the checkbox clear, the same parts give ABC010203.
                lookupCode = this._itemLookupCode + seperator + lookup1 + seperator + lookup2 + seperator + lookup3;
            }
            else if (daTwo != null)
            {
                // The two-dimension case applies the same part rules as above.
                tDesc1 = _cmbDesc1.SelectedIndex == 0 || _cmbDesc1.SelectedIndex % 2 == 1 ? GetDescription(subDesc1, "", "", _cmbDesc1) : code1;
                tDesc2 = _cmbDesc2.SelectedIndex == 0 || _cmbDesc2.SelectedIndex % 2 == 1 ? GetDescription(subDesc2, "", "", _cmbDesc2) : code2;

                // The third code is passed as empty, so a combo value that selects the third code
                // gives an empty part here.
                lookup1 = GetDescription(code1, code2, "", _cmbLookup1);
                if (SelectDataValue(this._cmbLookup1) == 0)
                {
                    lookup1 = lookup1.PadLeft(2, '0');
                }

                lookup2 = GetDescription(code1, code2, "", _cmbLookup2);
                if (SelectDataValue(this._cmbLookup2) == 0)
                {
                    lookup2 = lookup2.PadLeft(2, '0');
                }

                desc = this._Description + " " + tDesc1 + " " + tDesc2;
                lookupCode = this._itemLookupCode + seperator + lookup1 + seperator + lookup2;
            }
            else
            {
                // tDesc1 is computed before code1 is reused below for the lookup part, so the
                // description still sees the row's original code.
                tDesc1 = _cmbDesc1.SelectedIndex == 0 || _cmbDesc1.SelectedIndex % 2 == 1 ? GetDescription(subDesc1, "", "", _cmbDesc1) : code1;

                // code1 now holds the lookup part, padded to two digits like the others when the
                // combo's value is 0.
                code1 = GetDescription(code1, "", "", _cmbLookup1);
                if (SelectDataValue(this._cmbLookup1) == 0)
                {
                    code1 = code1.PadLeft(2, '0');
                }

                desc = this._Description + " " + tDesc1;
                lookupCode = this._itemLookupCode + seperator + code1;
            }

            // Every item shares the base price, cost, IDs, barcode format, sub-descriptions and
            // notes captured by SetContext; only the code, the description and the dimensions
            // differ between items.
            v.ItemLookupCode = lookupCode;
            v.Description = desc;
            v.Price = this._Price;
            v.Cost = this._Cost;
            v.DepartmentID = _departmentID;
            v.CategoryID = _catagoryID;
            v.BarcodeFormat = _barcodeFormat;
            v.SupplierID = _supplierID;
            v.SubDescription1 = _subDesc1;
            v.SubDescription2 = _subDesc2;
            v.SubDescription3 = _subDesc3;
            v.Notes = _notes;
            ICC.Add(v);
        }

        /// <summary>
        /// Picks one of three candidate strings by the combo's value read as enumDimensionCount.
        /// CODE_ONLY gives the first, DESC_ONLY the second and CODE_DESCRIPTION the third.
        /// COUNT_BASED gives the one matching the combo's position, found by control name. Any
        /// other value gives an empty string.
        /// </summary>
        private string GetDescription(string code1, string code2, string code3, UltraComboEditor cmb)
        {
            string ssCode = "";
            // The int value is narrowed to short before the enum cast.
            switch ((enumDimensionCount)(short)SelectDataValue(cmb))
            {
                case enumDimensionCount.CODE_ONLY:
                    ssCode = code1;
                    break;
                case enumDimensionCount.DESC_ONLY:
                    ssCode = code2;
                    break;
                case enumDimensionCount.CODE_DESCRIPTION:
                    ssCode = code3;
                    break;
                case enumDimensionCount.COUNT_BASED:
                    {
                        // These match the Name strings set in Initialize; a description combo, or
                        // a lookup combo with a different name, matches none of them and gets an
                        // empty string.
                        if (cmb.Name == "cmbLookup1")
                            ssCode = code1;
                        else if (cmb.Name == "cmbLookup2")
                            ssCode = code2;
                        else if (cmb.Name == "cmbLookup3")
                            ssCode = code3;
                    }
                    break;
            }
            return ssCode;
        }

        #endregion
    }
}
