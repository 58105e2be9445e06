/*
 * Adapts the customer detail form's Infragistics editors to ICustomerDetailViewModel, so that
 * CustomerDetailController can read and write a customer without touching controls itself. Text
 * getters trim what the editor holds, numeric getters convert the editor value, and custom dates
 * use the check button on each date editor to mean "no date". The controller supplies the current
 * customer and whether an AR account exists, and _context decides whether the record is a copy.
 * The constructor sets only the card view manager, the controller and the shipping address form.
 * Every control field and _context must be assigned before any member here is used, or the
 * accessors throw NullReferenceException.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Customer;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.RMSPOP.DB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class CustomerDetailFormViewManager : IViewManager<CustomerDetailForm>, ICustomerDetailViewModel
    {
        /// <summary>
        /// Read by InitializeUIAsync through IsCopy, so it must be set before the controller calls
        /// that method.
        /// </summary>
        private DetailContext _context;
        private CustomerDetailForm _form;

        /// <summary>
        /// Both readonly references are fixed by the constructor and shared for the whole life of
        /// this view manager.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly CustomerDetailController _controller;
        /// <summary>
        /// Built once, with this view manager passed in, so the shipping address form can reach the
        /// same view model.
        /// </summary>
        private frmShippingAddress _frmShippingAddress;

        /// <summary>
        /// Controls of the tabbed detail form; the view-model members below read and write these
        /// directly.
        /// </summary>
        private UltraTabSharedControlsPage _ultraTabSharedControlsPage1;
        private UltraTabPageControl _tabPagePurchaseHistory;
        private UltraTabPageControl _tabPageBilling;
        private UltraTabPageControl _tabPageShippingAddress;
        private UltraTabPageControl _tabPageAdditional;
        private UltraTabPageControl _tabPageCustomerOptions;
        private UltraGrid _grdPurchaseHis;
        private Infragistics.Win.Misc.UltraGroupBox _grbPurchaseInf;
        private UltraTextEditor _txtVouchers;
        private UltraTextEditor _txtSavings;
        private UltraTextEditor _txtTotalSales;
        private UltraTextEditor _txtTotalVisit;
        private UltraTextEditor _txtLastVisit;
        private Infragistics.Win.Misc.UltraLabel _lblVouchers;
        private Infragistics.Win.Misc.UltraLabel _lblSavings;
        private Infragistics.Win.Misc.UltraLabel _lblTotalSales;
        private Infragistics.Win.Misc.UltraLabel _lblTotalVisit;
        private Infragistics.Win.Misc.UltraLabel _lblLastVisit;
        private Infragistics.Win.Misc.UltraGroupBox _grbCustomerInf;
        private Infragistics.Win.Misc.UltraGroupBox _grbAddressInf;
        private UltraTextEditor _txtLastName;
        private UltraTextEditor _txtFirstName;
        private UltraTextEditor _txtTitle;
        private UltraTextEditor _txtAccountNum;
        private Infragistics.Win.Misc.UltraLabel _lblLastName;
        private Infragistics.Win.Misc.UltraLabel _lblFirstName;
        private Infragistics.Win.Misc.UltraLabel _lblTitle;
        private Infragistics.Win.Misc.UltraLabel _lblAccountNum;
        private UltraTextEditor _txtEmailAdd;
        private UltraTextEditor _txtFaxNumber;
        private UltraTextEditor _txtTelephone;
        private UltraTextEditor _txtCountry;
        private UltraTextEditor _txtZipCode;
        private UltraTextEditor _txtState;
        private UltraTextEditor _txtCity;
        private UltraTextEditor _txtAddress2;
        private UltraTextEditor _txtAddress1;
        private UltraTextEditor _txtCompany;
        private Infragistics.Win.Misc.UltraLabel _lblEmailAdd;
        private Infragistics.Win.Misc.UltraLabel _lblFaxNumber;
        private Infragistics.Win.Misc.UltraLabel _lblTelephone;
        private Infragistics.Win.Misc.UltraLabel _lblCountry;
        private Infragistics.Win.Misc.UltraLabel _lblZipCode;
        private Infragistics.Win.Misc.UltraLabel _lblState;
        private Infragistics.Win.Misc.UltraLabel _lblCity;
        private Infragistics.Win.Misc.UltraLabel _lblAddress;
        private Infragistics.Win.Misc.UltraLabel _lblCompany;
        private UltraGrid _grdShippingAdd;
        private Infragistics.Win.Misc.UltraGroupBox _ultraGroupBox1;
        private UltraTextEditor _txtShippingSer;
        private UltraTextEditor _txtShippingCar;
        private UltraTextEditor _txtPriCashier;
        private UltraTextEditor _txtPriSalesRep;
        private UltraTextEditor _txtTaxIDNum;
        /// <summary>
        /// Its DataSource is an IdAndName array, and both PriceLevels and PriceLevelMenu depend on
        /// that cast.
        /// </summary>
        private UltraComboEditor _cmbPriceLevel;
        private UltraTextEditor _txtPicture;
        private Infragistics.Win.Misc.UltraLabel _lblPicture;
        private Infragistics.Win.Misc.UltraLabel _lblShippingSer;
        private Infragistics.Win.Misc.UltraLabel _lblShippingCar;
        private Infragistics.Win.Misc.UltraLabel _lblPriCashier;
        private Infragistics.Win.Misc.UltraLabel _lblPriSalesRep;
        private Infragistics.Win.Misc.UltraLabel _lblTaxIDNum;
        private Infragistics.Win.Misc.UltraLabel _lblDiscount;
        private Infragistics.Win.Misc.UltraLabel _lblPriceLevel;
        private UltraCheckEditor _chkGlobalEntCust;
        private UltraCheckEditor _chkEnforcePurchaseLimit;
        private UltraCheckEditor _chkEmployee;
        private UltraCheckEditor _chkExempt;
        private Infragistics.Win.Misc.UltraGroupBox _frmAddInf;
        private Infragistics.Win.Misc.UltraLabel _lblNotes;
        private Infragistics.Win.Misc.UltraLabel _lblCustomNumber1;
        private Infragistics.Win.Misc.UltraLabel _lblCustomText4;
        private Infragistics.Win.Misc.UltraLabel _lblCustomText3;
        private Infragistics.Win.Misc.UltraLabel _lblCustomText2;
        private Infragistics.Win.Misc.UltraLabel _lblCustomText1;
        private UltraTextEditor _txtChild5;
        private UltraTextEditor _txtChild4;
        private UltraTextEditor _txtChild3;
        private UltraTextEditor _txtChild2;
        private UltraTextEditor _txtChild1;
        private UltraTextEditor _txtNotes;
        /// <summary>
        /// Each date editor must have a StateEditorButton at ButtonsLeft[0], because
        /// SetDateWithCheck and GetDateWithCheck cast that button without testing it.
        /// </summary>
        private UltraDateTimeEditor _dteDate5;
        private UltraDateTimeEditor _dteDate4;
        private UltraDateTimeEditor _dteDate3;
        private UltraDateTimeEditor _dteDate2;
        private UltraDateTimeEditor _dteDate1;
        private UltraNumericEditor _txtDiscount;
        private UltraNumericEditor _txtNumKid5;
        private UltraNumericEditor _txtNumKid4;
        private UltraNumericEditor _txtNumKid3;
        private UltraNumericEditor _txtNumKid2;
        private UltraNumericEditor _txtNumKid1;
        /// <summary>
        /// Checked and locked by InitializeAR when an AR account already exists; read by
        /// CreateNewARAccount.
        /// </summary>
        private UltraCheckEditor _chkCreateARAccount;
        private Infragistics.Win.Misc.UltraButton _btnChangeAccNo;
        private Infragistics.Win.Misc.UltraLabel _lblCustomNumber5;
        private Infragistics.Win.Misc.UltraLabel _lblCustomNumber4;
        private Infragistics.Win.Misc.UltraLabel _lblCustomNumber3;
        private Infragistics.Win.Misc.UltraLabel _lblCustomNumber2;
        private Infragistics.Win.Misc.UltraLabel _lblCustomDate5;
        private Infragistics.Win.Misc.UltraLabel _lblCustomDate4;
        private Infragistics.Win.Misc.UltraLabel _lblCustomDate3;
        private Infragistics.Win.Misc.UltraLabel _lblCustomDate2;
        private Infragistics.Win.Misc.UltraLabel _lblCustomDate1;
        private Infragistics.Win.Misc.UltraLabel _lblCustomText5;
        private ImageList _imageList1;
        private UltraTextEditor _txtCustomerTax;
        private Infragistics.Win.Misc.UltraLabel _lblCustomerTax;
        private UltraTabPageControl _tabPageCustomerAliases;
        private UltraGrid _grdCustomerAliase;
        private PictureBox _picPicture;
        protected UltraTabControl _tabCustomer;
        private frmCustomerAlias _customerAliasForm;
        private Hashtable hsShippingAddresschecks;

        /// <summary>
        /// Takes the card view manager and controller as they are; neither argument is checked for
        /// null here.
        /// </summary>
        public CustomerDetailFormViewManager(BaseCardViewManager cardViewManager, CustomerDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;

            // The field is always null at this point, so each view manager gets its own shipping
            // address form.
            if (_frmShippingAddress == null)
                _frmShippingAddress = new frmShippingAddress(this);
        }

        #region ICustomerDetailViewModel Members

        /// <summary>
        /// True only when the controller reports no AR account and the user ticked the box; if an
        /// account exists, the result is false even though InitializeAR left the box checked.
        /// </summary>
        bool ICustomerDetailViewModel.CreateNewARAccount//Create AR Account
        {
            get { return !_controller.ARAccountExists && _chkCreateARAccount.Checked; }
        }

        /// <summary>
        /// Mirrors the controller alone, so no checkbox state can turn an update into a create.
        /// </summary>
        bool ICustomerDetailViewModel.UpdateExistingARAccount
        {
            get { return _controller.ARAccountExists; }
        }

        /// <summary>
        /// Each text getter trims the editor's text, while each setter writes the value unchanged;
        /// setting " A12 " and reading it back gives "A12".
        /// </summary>
        string ICustomerDetailViewModel.AccountNumber
        {
            get { return _txtAccountNum.Text.Trim(); }
            set { _txtAccountNum.Text = value; }
        }

        string ICustomerDetailViewModel.Title
        {
            get { return _txtTitle.Text.Trim(); }
            set { _txtTitle.Text = value; }
        }

        string ICustomerDetailViewModel.FirstName
        {
            get { return _txtFirstName.Text.Trim(); }
            set { _txtFirstName.Text = value; }
        }

        string ICustomerDetailViewModel.LastName
        {
            get { return _txtLastName.Text.Trim(); }
            set { _txtLastName.Text = value; }
        }

        string ICustomerDetailViewModel.Company
        {
            get { return _txtCompany.Text.Trim(); }
            set { _txtCompany.Text = value; }
        }

        string ICustomerDetailViewModel.Address
        {
            get { return _txtAddress1.Text.Trim(); }
            set { _txtAddress1.Text = value; }
        }

        string ICustomerDetailViewModel.Address2
        {
            get { return _txtAddress2.Text.Trim(); }
            set { _txtAddress2.Text = value; }
        }

        string ICustomerDetailViewModel.City
        {
            get { return _txtCity.Text.Trim(); }
            set { _txtCity.Text = value; }
        }

        string ICustomerDetailViewModel.State
        {
            get { return _txtState.Text.Trim(); }
            set { _txtState.Text = value; }
        }

        string ICustomerDetailViewModel.Zip
        {
            get { return _txtZipCode.Text.Trim(); }
            set { _txtZipCode.Text = value; }
        }

        string ICustomerDetailViewModel.Country
        {
            get { return _txtCountry.Text.Trim(); }
            set { _txtCountry.Text = value; }
        }

        string ICustomerDetailViewModel.PhoneNumber
        {
            get { return _txtTelephone.Text.Trim(); }
            set { _txtTelephone.Text = value; }
        }

        string ICustomerDetailViewModel.FaxNumber
        {
            get { return _txtFaxNumber.Text.Trim(); }
            set { _txtFaxNumber.Text = value; }
        }

        string ICustomerDetailViewModel.EmailAddress
        {
            get { return _txtEmailAdd.Text.Trim(); }
            set { _txtEmailAdd.Text = value; }
        }

        string ICustomerDetailViewModel.CustomText1
        {
            get { return _txtChild1.Text.Trim(); }
            set { _txtChild1.Text = value; }
        }

        string ICustomerDetailViewModel.CustomText2
        {
            get { return _txtChild2.Text.Trim(); }
            set { _txtChild2.Text = value; }
        }

        string ICustomerDetailViewModel.CustomText3
        {
            get { return _txtChild3.Text.Trim(); }
            set { _txtChild3.Text = value; }
        }

        string ICustomerDetailViewModel.CustomText4
        {
            get { return _txtChild4.Text.Trim(); }
            set { _txtChild4.Text = value; }
        }

        string ICustomerDetailViewModel.CustomText5
        {
            get { return _txtChild5.Text.Trim(); }
            set { _txtChild5.Text = value; }
        }

        double ICustomerDetailViewModel.CustomNumber1
        {
            get { return Convert.ToDouble(_txtNumKid1.Value); }
            set { _txtNumKid1.Value = value; }
        }

        double ICustomerDetailViewModel.CustomNumber2
        {
            get { return Convert.ToDouble(_txtNumKid2.Value); }
            set { _txtNumKid2.Value = value; }
        }

        double ICustomerDetailViewModel.CustomNumber3
        {
            get { return Convert.ToDouble(_txtNumKid3.Value); }
            set { _txtNumKid3.Value = value; }
        }

        double ICustomerDetailViewModel.CustomNumber4
        {
            get { return Convert.ToDouble(_txtNumKid4.Value); }
            set { _txtNumKid4.Value = value; }
        }

        double ICustomerDetailViewModel.CustomNumber5
        {
            get { return Convert.ToDouble(_txtNumKid5.Value); }
            set { _txtNumKid5.Value = value; }
        }

        /// <summary>
        /// Goes through the check-button helpers, so an unchecked editor reads as null and a null
        /// value unchecks the editor.
        /// </summary>
        DateTime? ICustomerDetailViewModel.CustomDate1
        {
            get { return GetDateWithCheck(_dteDate1); }
            set { SetDateWithCheck(_dteDate1, value); }
        }

        DateTime? ICustomerDetailViewModel.CustomDate2
        {
            get { return GetDateWithCheck(_dteDate2); }
            set { SetDateWithCheck(_dteDate2, value); }
        }

        DateTime? ICustomerDetailViewModel.CustomDate3
        {
            get { return GetDateWithCheck(_dteDate3); }
            set { SetDateWithCheck(_dteDate3, value); }
        }

        DateTime? ICustomerDetailViewModel.CustomDate4
        {
            get { return GetDateWithCheck(_dteDate4); }
            set { SetDateWithCheck(_dteDate4, value); }
        }

        DateTime? ICustomerDetailViewModel.CustomDate5
        {
            get { return GetDateWithCheck(_dteDate5); }
            set { SetDateWithCheck(_dteDate5, value); }
        }

        /// <summary>
        /// Checkbox flags map one to one onto the Checked state, with no conversion.
        /// </summary>
        bool ICustomerDetailViewModel.Employee
        {
            get { return _chkEmployee.Checked; }
            set { _chkEmployee.Checked = value; }
        }

        bool ICustomerDetailViewModel.TaxExempt
        {
            get { return _chkExempt.Checked; }
            set { _chkExempt.Checked = value; }
        }

        string ICustomerDetailViewModel.TaxNumber
        {
            get { return _txtTaxIDNum.Text.Trim(); }
            set { _txtTaxIDNum.Text = value; }
        }

        /// <summary>
        /// The getter returns the same array given to DataSource; the setter always moves the
        /// selection to the first entry, which is why PriceLevelMenu saves the level first.
        /// </summary>
        IdAndName[] ICustomerDetailViewModel.PriceLevels
        {
            get { return (IdAndName[])_cmbPriceLevel.DataSource; }
            set { _cmbPriceLevel.DataSource = value; _cmbPriceLevel.SelectedIndex = 0; }
        }

        /// <summary>
        /// Reads and writes the selected id through the GetValue and SetValue extensions on the
        /// combo, not through SelectedIndex.
        /// </summary>
        int ICustomerDetailViewModel.PriceLevel
        {
            get { return _cmbPriceLevel.GetValue<int>(); }
            set { _cmbPriceLevel.SetValue(value); }
        }

        string ICustomerDetailViewModel.Notes
        {
            get { return _txtNotes.Text.Trim(); }
            set { _txtNotes.Text = value; }
        }

        /// <summary>
        /// Convert.ToSingle turns a null editor Value into 0, in the same way as the custom
        /// numbers.
        /// </summary>
        float ICustomerDetailViewModel.CurrentDiscount
        {
            get { return Convert.ToSingle(_txtDiscount.Value); }
            set { _txtDiscount.Value = value; }
        }

        /// <summary>
        /// Both collections return the current customer's own instances, so items added through
        /// these properties change that customer's data directly.
        /// </summary>
        public ObservableCollection<CustomerAliasModel> CustomerAliasCollection => _currentCustomer.CustomerAliasCollection;
        public ObservableCollection<ShippingAddressModel> ShippingAddressCollection => _currentCustomer.ShippingAddressCollection;

        /// <summary>
        /// With an existing account the box is checked and disabled so it cannot be cleared; with
        /// none it starts unchecked and editable.
        /// </summary>
        void ICustomerDetailViewModel.InitializeAR(bool arAccountExists)
        {
            _chkCreateARAccount.Checked = arAccountExists;
            _chkCreateARAccount.Enabled = !arAccountExists;
        }

        /// <summary>
        /// Contains no await, so the task completes at once. For ID 0 the account number stays
        /// editable and the change button is hidden; for ID 5 the number is read-only and the
        /// button shows only when the record is not a copy.
        /// </summary>
        async Task ICustomerDetailViewModel.InitializeUIAsync()
        {
            _txtAccountNum.ReadOnly = _controller.CurrentCustomer.ID > 0;
            _btnChangeAccNo.Visible = _controller.CurrentCustomer.ID > 0 && !_context.IsCopy;
        }

        /// <summary>
        /// The getter returns only the typed name; it does not check that the image file exists.
        /// </summary>
        string ICustomerDetailViewModel.PictureName
        {
            get { return _txtPicture.Text.Trim(); }
            // Loads the image from the default image folder when the name is not blank and the
            // file exists; any other case clears the picture.
            set
            {
                _txtPicture.Text = value;

                if (!string.IsNullOrWhiteSpace(value))
                {
                    var path = Path.Combine(ImageHelper.GetDefaultImagePath(), value);
                    if (File.Exists(path))
                    {
                        // The image is copied into a new Bitmap, so both the stream and the
                        // decoded image can be disposed without breaking the picture shown on
                        // screen.
                        using (FileStream fs = File.OpenRead(path))
                        using (Image img = Image.FromStream(fs))
                            _picPicture.BackgroundImage = new Bitmap(img);
                        // Returns early so the clearing line below runs only when no image was
                        // loaded.
                        return;
                    }
                }

                _picPicture.BackgroundImage = null;
            }
        }

        /// <summary>
        /// Each caption style sets one label and enables its matching editor only when the caption
        /// is non-empty. Styles absent from the sequence leave their controls as they were, and a
        /// repeated style keeps the last caption seen.
        /// </summary>
        void ICustomerDetailViewModel.SetCaptions(IEnumerable<CustomCaptionModel> captions)
        {
            foreach (var caption in captions)
            {
                var captionText = caption.Caption;
                var isEmptyCaptionText = string.IsNullOrEmpty(captionText);

                // Styles outside these fifteen cases fall through the switch and change nothing.
                switch (caption.Style)
                {
                    case CustomCaptionStyle.Text1:
                        _lblCustomText1.Text = captionText;
                        _txtChild1.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Text2:
                        _lblCustomText2.Text = captionText;
                        _txtChild2.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Text3:
                        _lblCustomText3.Text = captionText;
                        _txtChild3.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Text4:
                        _lblCustomText4.Text = captionText;
                        _txtChild4.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Text5:
                        _lblCustomText5.Text = captionText;
                        _txtChild5.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Number1:
                        _lblCustomNumber1.Text = captionText;
                        _txtNumKid1.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Number2:
                        _lblCustomNumber2.Text = captionText;
                        _txtNumKid2.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Number3:
                        _lblCustomNumber3.Text = captionText;
                        _txtNumKid3.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Number4:
                        _lblCustomNumber4.Text = captionText;
                        _txtNumKid4.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Number5:
                        _lblCustomNumber5.Text = captionText;
                        _txtNumKid5.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Date1:
                        _lblCustomDate1.Text = captionText;
                        _dteDate1.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Date2:
                        _lblCustomDate2.Text = captionText;
                        _dteDate2.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Date3:
                        _lblCustomDate3.Text = captionText;
                        _dteDate3.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Date4:
                        _lblCustomDate4.Text = captionText;
                        _dteDate4.Enabled = !isEmptyCaptionText;
                        break;
                    case CustomCaptionStyle.Date5:
                        _lblCustomDate5.Text = captionText;
                        _dteDate5.Enabled = !isEmptyCaptionText;
                        break;
                }
            }
        }

        /// <summary>
        /// The controller sets the menus after the values, so the chosen price level is kept
        /// while the combo is filled.
        /// </summary>
        IEnumerable<IdAndName> ICustomerDetailViewModel.PriceLevelMenu
        {
            // Reads back the array bound to the combo, so it is null until a menu or the levels
            // have been assigned.
            get { return ((ICustomerDetailViewModel)this).PriceLevels; }
            set
            {
                // The current level is read before rebinding, because the PriceLevels setter
                // selects index 0; with level 3 chosen, the rebind selects the first entry and the
                // last line restores 3.
                var view = (ICustomerDetailViewModel)this;
                var level = view.PriceLevel;
                view.PriceLevels = System.Linq.Enumerable.ToArray(value);
                view.PriceLevel = level;
            }
        }

        /// <summary>
        /// These menus and LastUpdated are plain stored values; setting them does not change any
        /// control on the form.
        /// </summary>
        string[] ICustomerDetailViewModel.TitleMenu { get; set; }
        string[] ICustomerDetailViewModel.CountryMenu { get; set; }
        string[] ICustomerDetailViewModel.StateMenu { get; set; }
        DateTime ICustomerDetailViewModel.LastUpdated { get; set; }

        /// <summary>
        /// A null date unchecks the button, locks the editor and clears it; a real date checks the
        /// button, shows the date and unlocks the editor, so the check state and the editability
        /// always move together.
        /// </summary>
        private static void SetDateWithCheck(UltraDateTimeEditor dtp, DateTime? date)
        {
            var b = (StateEditorButton)dtp.ButtonsLeft[0];

            if (date == null)
            {
                b.Checked = false;
                dtp.ReadOnly = true;
                dtp.Value = null;
            }
            else
            {
                b.Checked = true;
                // Convert.ToDateTime unwraps the nullable, which has a value in this branch.
                dtp.Value = Convert.ToDateTime(date);
                dtp.ReadOnly = false;
            }
        }

        /// <summary>
        /// Returns null when the check button is off, whatever date the editor still shows.
        /// </summary>
        private static DateTime? GetDateWithCheck(UltraDateTimeEditor dtp)
        {
            var b = (StateEditorButton)dtp.ButtonsLeft[0];

            if (!b.Checked)
            {
                return null;
            }

            // Convert.ToDateTime turns a null Value into DateTime.MinValue, which then fails the
            // 1900 test below, so a checked but empty editor also reads as null.
            var date = Convert.ToDateTime(dtp.Value);

            // Dates before 1 January 1900 count as no date; 31 December 1899 gives null, and 1
            // January 1900 is returned.
            if (date >= new DateTime(1900, 1, 1))
                return date;

            return null;
        }

        /// <summary>
        /// Converts a stored value to a nullable date, treating null and DBNull as no date.
        /// </summary>
        private static DateTime? ConvertToNullableDateTime(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;

            // Non-null values go through Convert.ToDateTime, which throws for a value it cannot
            // convert.
            var date = Convert.ToDateTime(value);

            // Uses the same 1900 floor as GetDateWithCheck, so a date stored as DateTime.MinValue
            // comes back as null.
            if (date >= new DateTime(1900, 1, 1))
                return date;

            return null;
        }

        #endregion
    }
}
