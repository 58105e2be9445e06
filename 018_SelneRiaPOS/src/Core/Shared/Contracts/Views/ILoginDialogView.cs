/*
 * Login dialog contract exposing the user ID and the login, change-password and new-user password
 * fields as IInputElement, so outside code can focus any of them through IInputElement.Focus
 * without knowing the control type.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using MetaData;

    using System.Windows;

    using BaseClasses;

    #endregion

    [InterfaceMetadata("ILoginDialogView", "ILoginDialogView", "3899278C-A394-49EB-A9C5-A8224139BE8A", true, false, "View")]
    public interface ILoginDialogView : IRHControl
    {
        #region Public Properties

        IInputElement NewUserPassword { get; set; }

        IInputElement ChangePasswordOldPassword { get; set; }

        IInputElement LoginPassword { get; set; }

        IInputElement ChangePasswordNewPassword { get; set; }

        IInputElement LoginUserID { get; set; }
        #endregion
    }
}
