/*
 * Dialog control that edits a customer across tabs, lays out its field labels from the view
 * model's customer policy, and passes view-model events into focus and editing actions on the
 * controls. OnCreateViewModel creates and stores the CustomerWizardViewModel; SetupControl, the
 * event-handler methods and the handlers then use that stored instance. SetupControl first picks
 * the opening tab and then marks mandatory field labels. Selecting the purchases tab loads the
 * purchase history, and a new customer alias puts the alias grid into edit mode on its first
 * column. A nested AR-account control's check changes mark the customer as changed, and the phone
 * box accepts only digits, '+', '-' and whitespace.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Label = Telerik.Windows.Controls.Label;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CustomerWizardControl.xaml
    /// </summary>
    [Export(typeof(ICustomerWizardControl))]
    [ExtensionMetadata("CustomerWizardControl", "CustomerWizardControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class CustomerWizardControl : BaseRHControl, ICustomerWizardControl
    {
        /// <summary>
        /// Set only in OnCreateViewModel. OnAddEventHandlers, OnRemoveEventHandlers, InitTabs and
        /// the handlers read it without a null check, so they depend on OnCreateViewModel having
        /// run first. InitLabels is the one method that checks it for null.
        /// </summary>
        CustomerWizardViewModel _customerWizardViewModel;

        #region Constructor

        public CustomerWizardControl()
        {
            this.InitializeComponent();
        }

        #endregion
        public IInputElement AliasFocusedControl { get; set; }


        #region Protected Methods

        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <returns>IRHViewModel.</returns>
        protected override
            RHDialogViewModelBase OnCreateViewModel()
        {

            // The instance is kept in the field as well as returned, so this control's own methods
            // can reach the same view model that the base class holds.
            _customerWizardViewModel = new CustomerWizardViewModel();
            return _customerWizardViewModel;
        }

        /// <summary>
        /// Sets up the control: selects the initial tab and initializes the labels
        /// </summary>
        protected override void SetupControl()
        {
            base.SetupControl();

            // Tabs are set before labels. If SelectionChanged is already subscribed at this point,
            // choosing the purchases tab in InitTabs also loads the history through
            // CustomerTabs_SelectionChanged.
            InitTabs();


            InitLabels();
        }

        /// <summary>
        /// Represents the place where event handlers should be added
        /// </summary>
        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();
            this.CustomerTabs.SelectionChanged += CustomerTabs_SelectionChanged;
            // Subscribes to the same instance that OnRemoveEventHandlers unsubscribes from, so the
            // field must not be replaced between the two calls.
            _customerWizardViewModel.Event_NewCustomerAliasAddedHandler += _customerWizardViewModel_Event_NewCustomerAliasAddedHandler;
        }

        /// <summary>
        /// Represents the place where event handlers should be unregistered
        /// </summary>
        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();
            this.CustomerTabs.SelectionChanged -= CustomerTabs_SelectionChanged;
            _customerWizardViewModel.Event_NewCustomerAliasAddedHandler -= _customerWizardViewModel_Event_NewCustomerAliasAddedHandler;
        }



        #endregion

        #region Event Handlers

        private void CustomerTabs_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Finds the purchases tab by comparing each tab's Header with the resource string. If
            // no tab matches, this is null, and the check below is then true only while no tab is
            // selected.
            RadTabItem purchaseHistoryTab = CustomerTabs.Items.Cast<RadTabItem>().FirstOrDefault(x => x.Header == UXResources.Control_CustomerWizardControl_Tab_Purchases);

            if (CustomerTabs.SelectedItem == purchaseHistoryTab)
            {
                // History is loaded each time the purchases tab becomes the selection, not once
                // per dialog.
                _customerWizardViewModel.LoadPurchaseHistory();
            }
        }


        /// <summary>
        /// Runs when the view model reports a new alias. It moves both logical and keyboard focus
        /// to the alias grid before editing starts, so the cell editor opens in a focused grid.
        /// </summary>
        private void _customerWizardViewModel_Event_NewCustomerAliasAddedHandler()
        {

            FocusManager.SetFocusedElement(this, this.CustomerAliasGridView);
            this.CustomerAliasGridView.Focus();
            Keyboard.Focus(this.CustomerAliasGridView);
            // Columns[0] assumes the grid has at least one column. The current cell is built from
            // whatever row is SelectedItem at that moment, and BeginEdit then opens that cell.
            this.CustomerAliasGridView.CurrentColumn = this.CustomerAliasGridView.Columns[0];
            this.CustomerAliasGridView.CurrentCellInfo = new GridViewCellInfo(this.CustomerAliasGridView.SelectedItem, this.CustomerAliasGridView.CurrentColumn);
            this.CustomerAliasGridView.BeginEdit();


        }

        #endregion


        private void InitTabs()
        {
            // When history should be shown, the dialog opens on the purchases tab, found by header
            // text as in CustomerTabs_SelectionChanged. If no header matches, SelectedItem is set
            // to null. Otherwise the first tab is selected.
            if (_customerWizardViewModel.DisplayHistory)
            {
                RadTabItem purchaseHistoryTab =
                CustomerTabs.Items.Cast<RadTabItem>().FirstOrDefault(x => x.Header == UXResources.Control_CustomerWizardControl_Tab_Purchases);
                this.CustomerTabs.SelectedItem = purchaseHistoryTab;

            }
            else
            {
                this.CustomerTabs.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reaches the AR-creation view model through the UserControl's Content. Any other sender,
        /// or content that is not ICreateAsARAccountControl, is ignored.
        /// </summary>
        private void CreateAsARAccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is UserControl)
            {
                UserControl customerARAccountControl = sender as UserControl;
                if (customerARAccountControl.Content is ICreateAsARAccountControl)
                {
                    ICustomerARCreationViewModel customerARCreationViewModel = (customerARAccountControl.Content as ICreateAsARAccountControl).ViewModel;

                    if (customerARCreationViewModel != null)
                    {
                        // Unsubscribing before subscribing keeps a single subscription even though
                        // WPF can raise Loaded more than once for the same element.
                        customerARCreationViewModel.OnIsArCustomerCheckChanged -= CustomerARCreationViewModel_OnIsArCustomerCheckChanged;
                        customerARCreationViewModel.OnIsArCustomerCheckChanged += CustomerARCreationViewModel_OnIsArCustomerCheckChanged;
                    }
                }
            }
        }

        private void CustomerARCreationViewModel_OnIsArCustomerCheckChanged(object sender, EventArgs e)
        {
            // Both the dialog view model and its Customer are flagged, so a change to the AR check
            // counts as a change to the customer record.
            _customerWizardViewModel.HasChanged = true;
            _customerWizardViewModel.Customer.HasChanged = true;
        }

        #region Labels management

        /// <summary>
        /// Resets the text of all twelve field labels to their plain resource strings with no
        /// asterisk. Label styles are left as they are.
        /// </summary>
        private void SetLabelDefault()
        {
            this.TitleLable.Content = UXResources.Global_Customer_Label_Title;
            this.FirstNameLable.Content = UXResources.Global_Customer_Label_FirstName;
            this.LastNameLable.Content = UXResources.Global_Customer_Label_LastName;
            this.CompanyLable.Content = UXResources.Global_Customer_Label_Company;
            this.EmailAddressLable.Content = UXResources.Global_Customer_Label_EmailAddress;
            this.PhoneLable.Content = UXResources.Global_Customer_Label_Phone;
            this.Address1Lable.Content = UXResources.Global_Customer_Label_Address1;
            this.Address2Lable.Content = UXResources.Global_Customer_Label_Address2;
            this.CityLable.Content = UXResources.Global_Customer_Label_City;
            this.StateLable.Content = UXResources.Global_Customer_Label_State;
            this.ZipLable.Content = UXResources.Global_Customer_Label_Zip;
            this.CountryLable.Content = UXResources.Global_Customer_Label_Country;
        }


        /// <summary>
        /// Runs each policy entry as a (field key, value) pair. A mandatory field's label becomes
        /// "*" plus its resource text with the bold style, and an optional one gets its plain text
        /// with the normal style. For example, ("City", true) makes CityLable show "*" followed by
        /// the City resource text in MandatoryFields_StyleBold.
        /// </summary>
        private void InitLabels()
        {
            try
            {
                // With no view model, or no policy entries below, labels fall back to the defaults
                // and no style is applied.
                if (_customerWizardViewModel == null)
                {
                    this.SetLabelDefault();
                    return;
                }

                // FindResource throws if either key cannot be resolved from this control's
                // resource lookup. The method would then stop before any label is changed.
                Style styleMandatoryBold = FindResource("MandatoryFields_StyleBold") as Style;
                Style styleMandatoryNormal = FindResource("MandatoryFields_StyleNormal") as Style;

                if (_customerWizardViewModel.CustomerPolicyCollection == null || !_customerWizardViewModel.CustomerPolicyCollection.Any())

                {
                    SetLabelDefault();
                    return;
                }

                // Labels without a matching policy entry are not touched by this loop. Entries are
                // applied in order, so a later entry that touches the same label overwrites an
                // earlier one.
                foreach (var item in _customerWizardViewModel.CustomerPolicyCollection)
                {
                    bool isMandatory = false;
                    // The "PhoneMask" entry is skipped before the cast, so its Item2 is never read
                    // as a bool. Every other entry's Item2 must be a boxed bool, or the cast
                    // throws.
                    if (item.Item1.Equals("PhoneMask"))
                    {
                        continue;
                    }
                    else
                    {
                        isMandatory = (bool)item.Item2;
                    }
                    switch (item.Item1)
                    {

                        case "Title":
                            this.TitleLable.Content = UXResources.Global_Customer_Label_Title;
                            if (isMandatory == true)
                            {
                                this.TitleLable.Content = "*" + this.TitleLable.Content;
                                TitleLable.Style = styleMandatoryBold;
                            }
                            else
                            {
                                TitleLable.Style = styleMandatoryNormal;
                            }

                            break;

                        case "FirstName":
                            this.FirstNameLable.Content = UXResources.Global_Customer_Label_FirstName;
                            if (isMandatory == true)
                            {
                                this.FirstNameLable.Content = "*" + this.FirstNameLable.Content;
                                this.FirstNameLable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.FirstNameLable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "LastName":
                            this.LastNameLable.Content = UXResources.Global_Customer_Label_LastName;
                            if (isMandatory == true)
                            {
                                this.LastNameLable.Content = "*" + this.LastNameLable.Content;
                                this.LastNameLable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.LastNameLable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "Company":


                            this.CompanyLable.Content = UXResources.Global_Customer_Label_Company;
                            if (isMandatory == true)
                            {
                                this.CompanyLable.Content = "*" + this.CompanyLable.Content;
                                this.CompanyLable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.CompanyLable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "Email":

                            this.EmailAddressLable.Content = UXResources.Global_Customer_Label_EmailAddress;
                            if (isMandatory == true)
                            {
                                this.EmailAddressLable.Content = "*" + this.EmailAddressLable.Content;
                                this.EmailAddressLable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.EmailAddressLable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "PhoneNumber":
                            this.PhoneLable.Content = UXResources.Global_Customer_Label_Phone;
                            if (isMandatory == true)
                            {
                                this.PhoneLable.Content = "*" + this.PhoneLable.Content;
                                this.PhoneLable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.PhoneLable.Style = styleMandatoryNormal;
                            }
                            break;

                        // When true, this case resets both the email and phone labels to their
                        // plain text, with no asterisk, and sets the bold style. When false, it
                        // changes nothing. If it comes after "Email" or "PhoneNumber", it replaces
                        // the asterisk those entries added.
                        case "EmailOrPhone":

                            if (isMandatory == true)
                            {
                                this.EmailAddressLable.Content = UXResources.Global_Customer_Label_EmailAddress;
                                this.EmailAddressLable.Style = styleMandatoryBold;
                            }
                            if (isMandatory == true)
                            {
                                this.PhoneLable.Content = UXResources.Global_Customer_Label_Phone;
                                this.PhoneLable.Style = styleMandatoryBold;
                            }

                            break;


                        // The keys "Adress1" and "Adress2" must match the policy keys exactly. Any
                        // unlisted key falls to the default case and is ignored.
                        case "Adress1":
                            this.Address1Lable.Content = UXResources.Global_Customer_Label_Address1;
                            if (isMandatory == true)
                            {
                                this.Address1Lable.Content = "*" + this.Address1Lable.Content;
                                this.Address1Lable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.Address1Lable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "Adress2":

                            this.Address2Lable.Content = UXResources.Global_Customer_Label_Address2;
                            if (isMandatory == true)
                            {
                                this.Address2Lable.Content = "*" + this.Address2Lable.Content;
                                this.Address2Lable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.Address2Lable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "City":
                            this.CityLable.Content = UXResources.Global_Customer_Label_City;
                            if (isMandatory == true)
                            {
                                this.CityLable.Content = "*" + this.CityLable.Content;
                                this.CityLable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.CityLable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "State":
                            this.StateLable.Content = UXResources.Global_Customer_Label_State;
                            if (isMandatory == true)
                            {
                                this.StateLable.Content = "*" + this.StateLable.Content;
                                this.StateLable.Style = styleMandatoryBold;

                            }
                            else
                            {
                                this.StateLable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "ZipCode":
                            this.ZipLable.Content = UXResources.Global_Customer_Label_Zip;
                            if (isMandatory == true)
                            {
                                this.ZipLable.Content = "*" + this.ZipLable.Content;
                                this.ZipLable.Style = styleMandatoryBold;
                            }
                            else
                            {
                                this.ZipLable.Style = styleMandatoryNormal;
                            }
                            break;

                        case "Country":
                            this.CountryLable.Content = UXResources.Global_Customer_Label_Country;
                            if (isMandatory == true)
                            {
                                this.CountryLable.Content = "*" + this.CountryLable.Content;
                                this.CountryLable.Style = styleMandatoryBold;
                            }
                            else
                            {
                                this.CountryLable.Style = styleMandatoryNormal;
                            }
                            break;

                        default:
                            break;
                    }
                }

            }


            catch (Exception ex)
            {
                throw ex;
            }


        }



        #endregion

        private void CustomerPhoneNumberTextbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of characters other than digits, '+', '-' and
            // whitespace. Setting Handled to true blocks that input: "7" or "-" is accepted, while
            // "a" or "(" is rejected.
            Regex notallowedChar = new Regex(@"[^0-9+\-\s]+");

            //This will ensurer to stop typing the string values in the control , when any
            //Masked text control typed with other char or string except digits .
            e.Handled = notallowedChar.IsMatch(e.Text);
        }
    }
}
