using MELDADEX.ProdLicense.Rules;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    /// <summary>
    /// A terminal holding one of a product's licence seats, a row of the terminal holder list.
    /// </summary>
    public class LicenseTerminalHolderViewModel : LicenseHolderViewModel
    {
    }
}
