/*
 * Options-menu section of the UI configuration, holding its top-level entries.
 */
namespace MELDADEX.Central.Manager.ViewModels.Config
{
    public class ConfigOptionsMenu
    {
        public ConfigOption[] Items { get; set; }
    }
}
