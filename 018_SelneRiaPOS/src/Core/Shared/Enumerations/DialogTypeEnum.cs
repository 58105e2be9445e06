/*
 * Dialog kinds 0 to 5, with Modal as an alias of ModalDialog 3.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum DialogTypeEnum
    {
        NormalDialog = 0,
        LoginDialog = 1,
        LicenseDialog = 2,
        ModalDialog = 3,
        Modal = ModalDialog,
        NotificationDialog = 4,
        OkOrAbortDialog = 5
    }
}
