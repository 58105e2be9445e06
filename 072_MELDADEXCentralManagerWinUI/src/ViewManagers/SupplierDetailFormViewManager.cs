/*
 * Builds the supplier card's controls on a form it is given, and acts as the view model that
 * SupplierDetailController fills and reads back. Initialize must run first: it creates every
 * control, sets up the shared ribbon toolbar and hooks the form's Load and the toolbar's
 * ToolClick. SetContext must be called before the form shows, because the Load handler starts the
 * controller with that context and then loads the store groups. The controller pushes a supplier
 * in through LoadFields and SetCaptions and reads the control-backed properties on save. Toolbar
 * clicks are routed to the controller's save, refresh and navigation calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Builds the supplier card (the suppliers grid's Add and Edit) on a form it does not own and
    /// serves as the view model SupplierDetailController reads and writes: a general tab with the
    /// supplier's own fields and a tab with its custom fields, named by the custom captions.
    /// </summary>
    public sealed class SupplierDetailFormViewManager
        : IViewManager<SupplierDetailForm>, ISupplierDetailViewModel
    {
        /// <summary>
        /// Provides the ribbon toolbar and the store groups. Its own Initialize runs inside this
        /// class's Initialize, so ToolBar is only usable after that.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly SupplierDetailController _controller;
        /// <summary>
        /// Stays null until Initialize runs. LoadFields, CloseView and the save handler all touch
        /// it, so none of them may run before Initialize.
        /// </summary>
        private SupplierDetailForm _form;
        /// <summary>
        /// Set by SetContext and read when the form loads and after every save. Save &amp; New
        /// rewrites its ID and IsNew in place.
        /// </summary>
        private DetailContext _context;

        private UltraTabControl ultraTC;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl tabGeneral;
        private UltraTabPageControl tabCustom;
        private UltraTextEditor txtCode;
        private UltraTextEditor txtName;
        private UltraTextEditor txtContact;
        private UltraTextEditor txtAddress1;
        private UltraTextEditor txtAddress2;
        private UltraTextEditor txtCity;
        private UltraTextEditor txtState;
        private UltraTextEditor txtZip;
        private UltraTextEditor txtCountry;
        private UltraTextEditor txtPhone;
        private UltraTextEditor txtFax;
        private UltraTextEditor txtEmail;
        private UltraTextEditor txtWebPage;
        private UltraTextEditor txtAccountNumber;
        private UltraTextEditor txtTaxNumber;
        private UltraTextEditor txtTerms;
        private UltraNumericEditor numMinOrderValue;
        private UltraCheckEditor chkInactive;
        private UltraTextEditor txtNotes;
        /// <summary>
        /// The 15 custom-field labels follow the order of the three arrays below. Indexes 0–4 are
        /// the texts, 5–9 the numbers and 10–14 the dates. Initialize fills them from each field's
        /// Tag.
        /// </summary>
        private readonly Label[] lblCustom = new Label[15];
        private readonly UltraTextEditor[] txtCustomText = new UltraTextEditor[5];
        private readonly UltraNumericEditor[] numCustomNumber = new UltraNumericEditor[5];
        private readonly UltraDateTimeEditor[] datCustomDate = new UltraDateTimeEditor[5];

        public SupplierDetailFormViewManager(
            BaseCardViewManager cardViewManager,
            SupplierDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region ISupplierDetailViewModel members

        /// <summary>
        /// ID, HQID, LastUpdated, CurrencyID and TaxGroupID have no control on the card: they keep
        /// what the controller loaded, so a save writes them back unchanged.
        /// </summary>
        public int ID { get; set; }
        public int HQID { get; set; }
        public DateTime LastUpdated { get; set; }
        public int CurrencyID { get; set; }
        public int TaxGroupID { get; set; }

        /// <summary>
        /// These getters trim, so "  S01 " reads back as "S01". The setters store the value exactly
        /// as given.
        /// </summary>
        public string Code { get { return txtCode.Text.Trim(); } set { txtCode.Text = value; } }
        public string SupplierName { get { return txtName.Text.Trim(); } set { txtName.Text = value; } }
        public string ContactName { get { return txtContact.Text.Trim(); } set { txtContact.Text = value; } }
        public string Address1 { get { return txtAddress1.Text.Trim(); } set { txtAddress1.Text = value; } }
        public string Address2 { get { return txtAddress2.Text.Trim(); } set { txtAddress2.Text = value; } }
        public string City { get { return txtCity.Text.Trim(); } set { txtCity.Text = value; } }
        public string State { get { return txtState.Text.Trim(); } set { txtState.Text = value; } }
        public string Zip { get { return txtZip.Text.Trim(); } set { txtZip.Text = value; } }
        public string Country { get { return txtCountry.Text.Trim(); } set { txtCountry.Text = value; } }
        public string PhoneNumber { get { return txtPhone.Text.Trim(); } set { txtPhone.Text = value; } }
        public string FaxNumber { get { return txtFax.Text.Trim(); } set { txtFax.Text = value; } }
        public string EmailAddress { get { return txtEmail.Text.Trim(); } set { txtEmail.Text = value; } }
        public string WebPageAddress { get { return txtWebPage.Text.Trim(); } set { txtWebPage.Text = value; } }
        public string AccountNumber { get { return txtAccountNumber.Text.Trim(); } set { txtAccountNumber.Text = value; } }
        public string TaxNumber { get { return txtTaxNumber.Text.Trim(); } set { txtTaxNumber.Text = value; } }
        public string Terms { get { return txtTerms.Text.Trim(); } set { txtTerms.Text = value; } }
        /// <summary>
        /// Notes is returned untrimmed, so leading blank lines and spaces in the multiline box are
        /// kept. The custom texts below are untrimmed too.
        /// </summary>
        public string Notes { get { return txtNotes.Text; } set { txtNotes.Text = value; } }
        /// <summary>
        /// Convert.ToDecimal turns a null editor Value into 0, so an empty box saves as 0. The
        /// editor's MinValue of 0 keeps negative values out.
        /// </summary>
        public decimal MinOrderValue { get { return Convert.ToDecimal(numMinOrderValue.Value); } set { numMinOrderValue.Value = value; } }
        public bool Inactive { get { return chkInactive.Checked; } set { chkInactive.Checked = value; } }

        public string CustomText1 { get { return txtCustomText[0].Text; } set { txtCustomText[0].Text = value; } }
        public string CustomText2 { get { return txtCustomText[1].Text; } set { txtCustomText[1].Text = value; } }
        public string CustomText3 { get { return txtCustomText[2].Text; } set { txtCustomText[2].Text = value; } }
        public string CustomText4 { get { return txtCustomText[3].Text; } set { txtCustomText[3].Text = value; } }
        public string CustomText5 { get { return txtCustomText[4].Text; } set { txtCustomText[4].Text = value; } }
        public double CustomNumber1 { get { return Convert.ToDouble(numCustomNumber[0].Value); } set { numCustomNumber[0].Value = value; } }
        public double CustomNumber2 { get { return Convert.ToDouble(numCustomNumber[1].Value); } set { numCustomNumber[1].Value = value; } }
        public double CustomNumber3 { get { return Convert.ToDouble(numCustomNumber[2].Value); } set { numCustomNumber[2].Value = value; } }
        public double CustomNumber4 { get { return Convert.ToDouble(numCustomNumber[3].Value); } set { numCustomNumber[3].Value = value; } }
        public double CustomNumber5 { get { return Convert.ToDouble(numCustomNumber[4].Value); } set { numCustomNumber[4].Value = value; } }
        /// <summary>
        /// Setting null clears the date editor. Reading goes through GetDate, so an empty editor
        /// gives null rather than failing in Convert.
        /// </summary>
        public DateTime? CustomDate1 { get { return GetDate(0); } set { datCustomDate[0].Value = value; } }
        public DateTime? CustomDate2 { get { return GetDate(1); } set { datCustomDate[1].Value = value; } }
        public DateTime? CustomDate3 { get { return GetDate(2); } set { datCustomDate[2].Value = value; } }
        public DateTime? CustomDate4 { get { return GetDate(3); } set { datCustomDate[3].Value = value; } }
        public DateTime? CustomDate5 { get { return GetDate(4); } set { datCustomDate[4].Value = value; } }

        private DateTime? GetDate(int index)
        {
            var value = datCustomDate[index].Value;
            // A null or DBNull Value means no date has been picked. Any other value goes through
            // Convert.ToDateTime.
            return value == null || value == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(value);
        }

        void ISupplierDetailViewModel.LoadFields(SupplierModel supplier)
        {
            // Each assignment below writes straight into a control, so Initialize must have
            // created them. ID, HQID, LastUpdated and CurrencyID are only kept in properties.
            ID = supplier.ID;
            HQID = supplier.HQID;
            LastUpdated = supplier.LastUpdated;
            CurrencyID = supplier.CurrencyID;
            Code = supplier.Code;
            SupplierName = supplier.SupplierName;
            ContactName = supplier.ContactName;
            Address1 = supplier.Address1;
            Address2 = supplier.Address2;
            City = supplier.City;
            State = supplier.State;
            Zip = supplier.Zip;
            Country = supplier.Country;
            PhoneNumber = supplier.PhoneNumber;
            FaxNumber = supplier.FaxNumber;
            EmailAddress = supplier.EmailAddress;
            WebPageAddress = supplier.WebPageAddress;
            AccountNumber = supplier.AccountNumber;
            TaxNumber = supplier.TaxNumber;
            Terms = supplier.Terms;
            Notes = supplier.Notes;
            CustomText1 = supplier.CustomText1;
            CustomText2 = supplier.CustomText2;
            CustomText3 = supplier.CustomText3;
            CustomText4 = supplier.CustomText4;
            CustomText5 = supplier.CustomText5;
            CustomNumber1 = supplier.CustomNumber1;
            CustomNumber2 = supplier.CustomNumber2;
            CustomNumber3 = supplier.CustomNumber3;
            CustomNumber4 = supplier.CustomNumber4;
            CustomNumber5 = supplier.CustomNumber5;
            CustomDate1 = supplier.CustomDate1;
            CustomDate2 = supplier.CustomDate2;
            CustomDate3 = supplier.CustomDate3;
            CustomDate4 = supplier.CustomDate4;
            CustomDate5 = supplier.CustomDate5;
            // The tax group, minimum order value and inactive flag are the supplier's POA part,
            // which a supplier made outside the card may not have yet.
            TaxGroupID = supplier.POASupplier?.TaxGroupID ?? 0;
            MinOrderValue = supplier.POASupplier?.MinOrderValue ?? 0;
            Inactive = supplier.POASupplier?.Inactive ?? supplier.Inactive;
            // A record with ID 0 gets "<card caption> : <new text>". Code S01 named North gets
            // "<card caption> : S01 - North".
            _form.Text = supplier.ID == 0
                ? AppResource.SUPPLIER_CARD_CAPTION + " : " + AppResource.TXT_NEW
                : string.Format("{0} : {1} - {2}", AppResource.SUPPLIER_CARD_CAPTION, supplier.Code, supplier.SupplierName);
        }

        /// <summary>
        /// The supplier styles (SupplierText1 ... SupplierDate5) name the custom fields; a field
        /// without a caption stays disabled.
        /// </summary>
        void ISupplierDetailViewModel.SetCaptions(IEnumerable<CustomCaptionModel> captions)
        {
            foreach (var caption in captions)
            {
                // This relies on the 15 supplier styles being consecutive enum values starting at
                // SupplierText1. A style lying six places after SupplierText1 gives index 6, which
                // is the second number field.
                var index = (int)caption.Style - (int)CustomCaptionStyle.SupplierText1;
                // Captions for styles outside the 15-wide supplier range, such as other cards'
                // styles, are skipped rather than indexing past the arrays.
                if (index < 0 || index >= lblCustom.Length)
                    continue;
                lblCustom[index].Text = caption.Caption;
                // This uses the same mapping as Initialize. Index 12 gives 12 − 10 = 2, which is
                // datCustomDate[2], the third date.
                Control field = index < 5 ? (Control)txtCustomText[index]
                    : index < 10 ? (Control)numCustomNumber[index - 5] : datCustomDate[index - 10];
                // A blank caption disables its field. A field that no caption mentions keeps the
                // disabled state Initialize gave it.
                field.Enabled = !string.IsNullOrEmpty(caption.Caption);
            }
        }

        void ISupplierDetailViewModel.SelectRecordWithID(int currentRecordId)
        {
        }

        void IBaseViewModel.CloseView()
        {
            // This is how the controller ends the card. Closing the form ends this view manager's
            // use.
            _form.Close();
        }

        void IBaseToolbarViewModel.SetGroupVisibility(string groupKey, bool isVisible)
        {
            // Only groups on the first ribbon tab are searched, looked up by key.
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups[groupKey].Visible = isVisible;
        }

        void IBaseToolbarViewModel.SetIconVisibility(string iconKey, bool isVisible)
        {
            // Tools are looked up by key in the toolbar's whole Tools collection, and the change
            // goes through their shared properties.
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Visible = isVisible;
        }

        void IBaseToolbarViewModel.SetIconEnable(string iconKey, bool isEnable)
        {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Enabled = isEnable;
        }

        #endregion

        /// <summary>
        /// Returns this so the call can be chained onto construction.
        /// </summary>
        public SupplierDetailFormViewManager SetContext(DetailContext context)
        {
            // The context is stored by reference, so the caller's DetailContext is the one that
            // Save & New later changes.
            _context = context;
            return this;
        }

        /// <summary>
        /// This is an async void Load handler. ConfigureAwait(true) returns each continuation to
        /// the UI thread, which the controller needs when it writes to controls through this view
        /// model.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // _context must already be set here. The controller fills the card before the store
            // groups are loaded.
            await _controller.InitializeAsync(this, _context).ConfigureAwait(true);
            // The store groups hand the supplier its stores, which its save sends the supplier to.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "Supplier", "ID", null).ConfigureAwait(true);
        }

        /// <summary>
        /// A save that returns a message shows it and leaves the card open with the user's edits.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string error;

            switch (e.Tool.Key)
            {
                case "SAVE1": // Save & Close
                case "SAVE2": // Save & New
                case "SAVE3": // Save
                    // A null result means the save succeeded. Any other string is the message to
                    // show, and the card stays as the user left it.
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync().ConfigureAwait(true)) != null)
                    {
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Save & Close ends the card without reloading it.
                    if (e.Tool.Key == "SAVE1")
                    {
                        _form.Close();
                        return;
                    }
                    if (e.Tool.Key == "SAVE2")
                    {
                        // Resetting the shared context makes the InitializeAsync below open a
                        // blank new supplier.
                        _context.ID = 0;
                        _context.IsNew = true;
                    }
                    // Save reloads with the unchanged context, so the card shows the record as
                    // stored. Save & New reaches this line with the context already reset.
                    await _controller.InitializeAsync(this, _context).ConfigureAwait(true);
                    break;

                // Refresh and the four navigation keys go to the controller. Any other tool key
                // falls through the switch and does nothing.
                case "Refresh": await _controller.RefreshDataAsync().ConfigureAwait(true); break;

                case "PREV": await _controller.PrevAsync().ConfigureAwait(true); break;

                case "NEXT": await _controller.NextAsync().ConfigureAwait(true); break;

                case "FIRST": await _controller.FirstAsync().ConfigureAwait(true); break;

                case "LAST": await _controller.LastAsync().ConfigureAwait(true); break;
            }
        }

        public void Initialize(SupplierDetailForm form, IContainer container)
        {
            // _form is stored before anything else, since LoadFields, CloseView and the Load
            // handler all go through it.
            _form = form;
            // This runs before the toolbar setup below, which reads _cardViewManager.ToolBar.
            _cardViewManager.Initialize(form, container);

            ultraTC = new UltraTabControl();
            ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            tabGeneral = new UltraTabPageControl();
            tabCustom = new UltraTabPageControl();
            ((ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((ISupportInitialize)(ultraTC)).BeginInit();
            // Layout is suspended while dozens of controls are added. It resumes at the end, where
            // BeginInit is matched by EndInit.
            ultraTC.SuspendLayout();
            form.SuspendLayout();

            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // Each call of Initialize subscribes again, so it must run once per form for a click
            // to be handled once.
            _cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(OnToolBarToolClick);

            // General tab: two columns of label and field pairs.
            txtCode = AddText(tabGeneral, "txtCode", AppResource.COL_CAP_CODE, 0, 0, 17);
            // Codes are entered and shown in capitals, and the Code getter also trims them.
            txtCode.CharacterCasing = CharacterCasing.Upper;
            // The last argument is each text field's MaxLength, for example 30 characters for the
            // name and 17 for the code.
            txtName = AddText(tabGeneral, "txtName", AppResource.FRM_SELECT_NAME, 1, 0, 30);
            txtContact = AddText(tabGeneral, "txtContact", AppResource.SUPPLIER_COLUMN_CONTACTNAME, 2, 0, 30);
            txtAddress1 = AddText(tabGeneral, "txtAddress1", AppResource.COL_ADDR, 3, 0, 30);
            txtAddress2 = AddText(tabGeneral, "txtAddress2", "", 4, 0, 30);
            txtCity = AddText(tabGeneral, "txtCity", AppResource.COL_CITY, 5, 0, 30);
            txtState = AddText(tabGeneral, "txtState", AppResource.COL_STATE, 6, 0, 20);
            txtZip = AddText(tabGeneral, "txtZip", AppResource.COL_ZIP, 7, 0, 15);
            txtCountry = AddText(tabGeneral, "txtCountry", AppResource.COL_COUNTRY, 8, 0, 20);
            txtPhone = AddText(tabGeneral, "txtPhone", AppResource.COL_PHONE, 0, 1, 30);
            txtFax = AddText(tabGeneral, "txtFax", AppResource.CUST_FAXNUMBER, 1, 1, 30);
            txtEmail = AddText(tabGeneral, "txtEmail", AppResource.COL_EMAIL, 2, 1, 255);
            txtWebPage = AddText(tabGeneral, "txtWebPage", CentralResource.LBL_WEBPAGE_ADDRESS, 3, 1, 255);
            txtAccountNumber = AddText(tabGeneral, "txtAccountNumber", AppResource.COL_ACCOUNT_NUMBER, 4, 1, 20);
            txtTaxNumber = AddText(tabGeneral, "txtTaxNumber", "Tax Number", 5, 1, 20);
            txtTerms = AddText(tabGeneral, "txtTerms", AppResource.INVOICE_LBL_TERMS, 6, 1, 30);
            // The minimum order value takes decimals and cannot go below zero.
            numMinOrderValue = AddField(tabGeneral, new UltraNumericEditor { NumericType = NumericType.Decimal, MinValue = 0 }, "numMinOrderValue", AppResource.SUPPLIER_COLUMN_MINORDER, 7, 1);
            // The check box carries its own text, so its label is given an empty caption.
            chkInactive = AddField(tabGeneral, new UltraCheckEditor { Text = AppResource.CARD_COLUMN_INACTIVE }, "chkInactive", "", 8, 1);
            // Notes sits on row 9, below both columns. Its width of 530, starting at x 112,
            // stretches across both columns to x 642.
            txtNotes = AddText(tabGeneral, "txtNotes", AppResource.CUST_LBL_NOTES, 9, 0, 255);
            txtNotes.Multiline = true;
            txtNotes.Size = new System.Drawing.Size(530, 42);

            // Custom tab: five texts, five numbers, five dates, disabled until a caption names them.
            for (var i = 0; i < 5; i++)
            {
                // Custom texts fill rows 0–4 and numbers rows 5–9 of the first column. Dates fill
                // rows 0–4 of the second. Names run from 1, for example txtCustomText1.
                txtCustomText[i] = AddText(tabCustom, "txtCustomText" + (i + 1), "", i, 0, 30);
                numCustomNumber[i] = AddField(tabCustom, new UltraNumericEditor { NumericType = NumericType.Double }, "numCustomNumber" + (i + 1), "", i + 5, 0);
                // A null Value makes each date editor start empty, which GetDate reads back as
                // null.
                datCustomDate[i] = AddField(tabCustom, new UltraDateTimeEditor { Value = null }, "datCustomDate" + (i + 1), "", i, 1);
            }
            for (var i = 0; i < lblCustom.Length; i++)
            {
                // This must stay in step with the index mapping in SetCaptions and with the
                // lblCustom layout.
                Control field = i < 5 ? (Control)txtCustomText[i] : i < 10 ? (Control)numCustomNumber[i - 5] : datCustomDate[i - 10];
                // AddField stored each field's label in its Tag, which is how the labels are found
                // here.
                lblCustom[i] = (Label)field.Tag;
                // Every custom field starts disabled until SetCaptions gives it a non-empty
                // caption.
                field.Enabled = false;
            }

            // The tab keys are GN and CF. Each tab shows the page built above.
            var general = new UltraTab { Key = "GN", Text = AppResource.LBL_GENERAL, TabPage = tabGeneral };
            var custom = new UltraTab { Key = "CF", Text = CentralResource.LBL_CUSTOM_FIELD_CAPTION_SUPP, TabPage = tabCustom };
            ultraTC.Controls.Add(ultraTabSharedControlsPage1);
            ultraTC.Controls.Add(tabGeneral);
            ultraTC.Controls.Add(tabCustom);
            ultraTC.Dock = DockStyle.Fill;
            ultraTC.Name = "ultraTC";
            // The tab control needs its shared controls page set in addition to being among its
            // child controls.
            ultraTC.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTC.Style = UltraTabControlStyle.Office2007Ribbon;
            ultraTC.Tabs.AddRange(new UltraTab[] { general, custom });
            ultraTC.TabStop = false;

            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // The minimum size equals the starting size, so the form can grow but never shrink
            // below the two-column layout.
            _form.ClientSize = new System.Drawing.Size(640, 470);
            _form.Controls.Add(ultraTC);
            _form.Icon = Resources.SupplierIcon;
            _form.MinimumSize = new System.Drawing.Size(640, 470);
            _form.Name = "frmSupplierCard";
            _form.Text = AppResource.SUPPLIER_CARD_CAPTION;
            // Data loading waits until the form loads, which gives the caller time to call
            // SetContext after Initialize.
            _form.Load += OnFormLoadAsync;
            // The tab control in front: docked last, it takes only the space the toolbar leaves.
            _form.Controls.SetChildIndex(ultraTC, 0);
            ((ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((ISupportInitialize)(ultraTC)).EndInit();
            // ResumeLayout(false) skips an immediate layout pass. Layout happens when the form is
            // shown.
            ultraTC.ResumeLayout(false);
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// This wraps AddField for single-line text boxes with a length cap and word wrap turned
        /// off.
        /// </summary>
        private static UltraTextEditor AddText(Control page, string name, string caption, int row, int column, int maxLength)
        {
            return AddField(page, new UltraTextEditor { MaxLength = maxLength, WordWrap = false }, name, caption, row, column);
        }

        /// <summary>
        /// Puts a label and its field on the page at the given row and column; the field's Tag is
        /// its label.
        /// </summary>
        private static T AddField<T>(Control page, T field, string name, string caption, int row, int column) where T : Control
        {
            // Each column is 310 pixels wide and each row 28 high. Row 3 in column 1 puts the
            // label at (318, 96) and the field at (422, 92).
            var label = new Label
            {
                Location = new System.Drawing.Point(8 + column * 310, 12 + row * 28),
                Name = "lbl" + name.Substring(3),
                Size = new System.Drawing.Size(100, 16),
                Text = caption.Length > 0 ? caption + ":" : ""
            };
            // The field starts 4 pixels after the 100-wide label (8 + 100 + 4 = 112). It sits 4
            // pixels higher than the label so their text lines up.
            field.Location = new System.Drawing.Point(112 + column * 310, 8 + row * 28);
            field.Name = name;
            field.Size = new System.Drawing.Size(190, 21);
            // Initialize later reads this Tag to collect the custom-field labels.
            field.Tag = label;
            page.Controls.Add(label);
            page.Controls.Add(field);
            return field;
        }
    }
}
