/*
 * Settings tab page implemented as a TabItem and marked IView; its content and bindings are
 * defined in its XAML.
 */
using MELDADEX.Framework.UI.MVVM;
using System.Windows;
using System.Windows.Controls;

namespace MELDADEX.Central.Communication.Central.Assistant.Views.Settings
{
    /// <summary>
    /// Interaction logic for MELDEZOAssistantSCCSettings.xaml
    /// </summary>
    public partial class MELDEZOAssistantSCCSettings : TabItem, IView
    {        

        #region Ctor
        public MELDEZOAssistantSCCSettings()
        {
            InitializeComponent();
        }
        #endregion
    }
}
