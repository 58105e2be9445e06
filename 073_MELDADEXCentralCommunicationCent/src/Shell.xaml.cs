/*
 * Main window of the assistant. The controller's OpenShell creates and shows it; its content is
 * defined in XAML.
 */
using MELDADEX.Central.Communication.Central.Components;
using System.Windows;
using System.Windows.Controls;

namespace MELDADEX.Central.Communication.Central.Assistant
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window
    {
        #region Ctor
        public Shell()
        {
            InitializeComponent();            
        }
        #endregion
    }
}
