using MELDADEX.App.ImportUtility.Core.Shared.Enum;
using MELDADEX.App.ImportUtility.Resources;
using System.Windows;

namespace MELDADEX.App.Store.ImportUtility
{
    /// <summary>
    /// The import utility's window. Its import screens are not in the repo; it opens empty.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(EnumMode mode)
        {
            InitializeComponent();
            Title = Strings.TitleImportUtility;
        }
    }
}
