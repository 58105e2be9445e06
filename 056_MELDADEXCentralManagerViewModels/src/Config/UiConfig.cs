
/*
 * Root of the UI configuration, grouping the options and operations menus.
 */
namespace MELDADEX.Central.Manager.ViewModels.Config
{
    public class UiConfig
    {
        public ConfigOptionsMenu OptionsMenu { get; set; }

        public ConfigOperationsMenu OperationsMenu { get; set; }
    }
}
