using CYVANO.MultiLicensingManager.Config;

namespace CYVANO.MultiLicensingManager.Config
{
    /// <summary>
    /// Root of the UI configuration, holding both menus.
    /// </summary>
    public class UiConfig
    {
        public ConfigOptionsMenu OptionsMenu { get; set; }

        public ConfigOperationsMenu OperationsMenu { get; set; }
    }
}
