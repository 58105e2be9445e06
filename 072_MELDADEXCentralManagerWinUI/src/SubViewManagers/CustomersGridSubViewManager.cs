/*
 * Sets up the customer list grid and opens a modal customer detail dialog from it. Initialize must
 * run first, because it stores the owner form and the grid controller. The add, edit and
 * drill-down paths all use these to build the dialog's data context. Layout initialization gives
 * known columns localized captions and hides AutoID, TaxNumber and any unlisted column. Add, edit
 * and drill-down all go through one method that shows CustomerDetailForm. Drill-down first checks
 * the customer access right or the administrator role.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Manager.WinUI.Helper;
using Dialog = MELDADEX.Central.Manager.WinUI.ViewManagers.Dialog;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class CustomersGridSubViewManager : IGridSubViewManger, IGridSubViewManagerV2
    {
        /// <summary>
        /// Owner for the detail dialogs. It is set only by Initialize.
        /// </summary>
        private Form _parentForm;
        /// <summary>
        /// Turns a customer id into a data context. It stays null until Initialize runs, so opening
        /// a form before then would throw a NullReferenceException.
        /// </summary>
        private IGridController _controller;

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the first band is configured; columns in any child band keep their defaults.
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    // The key column is hidden and excluded from the column chooser, so the user
                    // cannot reveal it. Its value is still in the row data that EditRecord reads.
                    case "AutoID":
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                    case "AccountNumber":
                        column.Header.Caption = AppResource.COL_ACC_NUM;
                        break;
                    case "LastName":
                        column.Header.Caption = AppResource.CUST_LBL_LNAME;
                        break;
                    case "FirstName":
                        column.Header.Caption = AppResource.CUST_LBL_FNAME;
                        break;
                    case "Company":
                        column.Header.Caption = AppResource.COL_COMPANY;
                        break;
                    case "Address":
                        column.Header.Caption = AppResource.COL_ADDR;
                        break;
                    case "City":
                        column.Header.Caption = AppResource.COL_CITY;
                        break;
                    case "State":
                        column.Header.Caption = AppResource.COL_STATE;
                        break;
                    case "Zip":
                        column.Header.Caption = AppResource.COL_ZIP;
                        break;
                    case "Country":
                        column.Header.Caption = AppResource.COL_COUNTRY;
                        break;
                    case "EmailAddress":
                        column.Header.Caption = AppResource.COL_EMAIL;
                        break;
                    case "FaxNumber":
                        column.Header.Caption = AppResource.CUST_FAXNUMBER;
                        break;
                    case "PhoneNumber":
                        column.Header.Caption = AppResource.SUPPLIER_COLUMN_PHNO;
                        break;
                    case "CurrentDiscount":
                        column.Header.Caption = AppResource.SUPPLIERDIS_LBL_DISCOUNT;
                        // In the Infragistics mask, each n is an optional digit, allowing up to
                        // eight integer and four decimal digits followed by a literal percent
                        // sign. IncludeLiterals shows that sign in the displayed text.
                        column.MaskInput = "nnnnnnnn.nnnn%";
                        column.MaskDisplayMode = MaskMode.IncludeLiterals;
                        break;
                    case "AccountBalance":
                        column.Header.Caption = AppResource.AR_REPORT_ACC_BAL;
                        break;
                    // TaxNumber gets a caption but starts hidden. Unlike AutoID it stays in the
                    // column chooser, so the user can show it with this caption.
                    case "TaxNumber":
                        column.Header.Caption = AppResource.CUST_LBL_TAXIDNUM;
                        column.Hidden = true;
                        break;
                    // Any column without a case is hidden and removed from the chooser. Fields
                    // added to the data source stay invisible until a case is added here.
                    default:
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }
            // The work is synchronous; a completed task satisfies the asynchronous interface
            // member.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Builds a new single-band layout on each call, registering columns by key in this order.
        /// </summary>
        public rrListLayout GetGridLayout()
        {
            var layout = new rrListLayout();

            var band = layout.AddBand();

            band.AddColumn("AccountNumber", 100, true, true, false);
            band.AddColumn("Title", 50, false, false, false);
            band.AddColumn("FirstName", 100, true, true, false);
            band.AddColumn("LastName", 200, true, true, false);
            band.AddColumn("Company", 200, true, true, false);
            band.AddColumn("CreditLimit", 80, false, false, false);
            band.AddColumn("AccountBalance", 80, false, false, false);
            band.AddColumn("Address1", 150, false, true, false);
            band.AddColumn("Address2", 150, false, true, false);
            band.AddColumn("City", 100, false, true, false);
            band.AddColumn("State", 80, false, true, false);
            band.AddColumn("Zip", 80, false, true, false);
            band.AddColumn("Country", 100, false, true, false);
            band.AddColumn("PhoneNumber", 120, true, true, false);
            band.AddColumn("EMail", 150, true, true, false);
            band.AddColumn("LastUpdated", 70, false, false, false);
            return layout;
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // AutoID must hold a boxed int. If the key is missing or the value is another numeric
            // type such as long, this line throws instead of opening the form.
            OpenAddOrEditCustomerForm((int)rowData["AutoID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying customer hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            // Id 0 refers to no existing row, unlike the AutoID passed by EditRecord.
            OpenAddOrEditCustomerForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        private void OpenAddOrEditCustomerForm(int customerID)
        {
            // New and existing customers take the same path; only the id given to the controller
            // differs.
            var ctmrDetailform = new CustomerDetailForm(_controller.GenerateDataContextForRowWithId(customerID));
            ctmrDetailform.Owner = _parentForm;
            ctmrDetailform.ShowInTaskbar = true;
            // ShowDialog blocks until the form closes, so the grid action that triggered it
            // returns only afterwards. Setting Owner keeps the dialog above the parent form, and
            // ShowInTaskbar gives it its own taskbar entry.
            ctmrDetailform.ShowDialog();
        }

        public void InitialzeRow(UltraGridRow row)
        {

        }

        public void OpenByDrillDown(object field)
        {
            var _securityMgr = ServiceFactory.Default.Resolve<ISecurityManager>();
            // This member is synchronous, so the asynchronous rights check runs on a pool thread
            // and the caller blocks until it finishes.
            var _hasMerchRights = Task.Run(async () => await _securityMgr.HasAccessRightsAsync(APP.Common.ManagerRights.Customer.CUSTOMERS)).GetAwaiter().GetResult();
            // Either the customer right or the administrator role grants access.
            if (_hasMerchRights || Global.LoggedUser.UserRoleID == (int)UserRole.Administrator)
            {
                // Field text "42" opens customer 42. Text that is not an integer, such as "abc",
                // returns without opening anything or showing an error.
                if (int.TryParse(field.ToString(), out int ctmrId))
                    OpenAddOrEditCustomerForm(ctmrId);
                return;
            }
            // Reached only when neither the right nor the administrator role applies.
            Dialog.HandleError(ResAppText.ErrorAccessDenied(AppResource.MENU_CUSTOMER));
        }
    }
}
