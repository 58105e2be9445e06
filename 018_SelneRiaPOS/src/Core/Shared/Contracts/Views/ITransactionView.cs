/*
 * Transaction view contract exposing the code-entry field and the transaction grid as
 * IInputElement, so a caller can focus either one, plus a parameterless Init.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using MetaData;

    using System.Windows;

    #endregion

    [InterfaceMetadata("iTransactionView", "iTransactionView", "8de8da06-356d-4b3e-a18e-f08f078dad7d", true, false, "View")]
    public interface ITransactionView
    {
        #region Public Properties

        IInputElement Code { get; set; }

        IInputElement TransactionGrid { get; set; }
        #endregion

        #region Control Methods

        void Init();
        #endregion
    }
}
