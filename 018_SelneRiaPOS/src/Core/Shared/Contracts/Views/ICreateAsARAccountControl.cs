/*
 * Contracts for the account-creation control and its view model: the control only exposes
 * ICustomerARCreationViewModel, which holds the checkbox state, account ID and status text.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    using MetaData;

    [InterfaceMetadata("ICreateAsARAccountControl", "ICreateAsARAccountControl", "56193015-0b29-4d94-94b9-f4a71cc828dc", true, false, "View")]
    public interface ICreateAsARAccountControl
    {
        #region Public Properties

        ICustomerARCreationViewModel ViewModel { get; }

        #endregion

    }

    public interface ICustomerARCreationViewModel
    {
        #region events

        /// <summary>
        /// A plain EventHandler carries no new value, so handlers read IsArCustomer.
        /// </summary>
        event System.EventHandler OnIsArCustomerCheckChanged;

        #endregion events

        #region Public Properties

        bool IsEnableArCustomerCheckBox { get; set; }

        bool IsArCustomer { get; set; }

        int AccountID { get; set; }

        string StatusMessage { get; set; }
        #endregion
    }
}
