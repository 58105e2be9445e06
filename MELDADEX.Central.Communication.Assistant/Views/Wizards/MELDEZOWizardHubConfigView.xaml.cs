/*
 * Code-behind for a wizard page tagged with IRMHCWizardHubConfigViewModel as its view model. Its
 * only work is loading the XAML layout.
 */
using System.Windows.Controls;
using MELDADEX.Central.Communication.Assistant.ViewModels.Wizards;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Assistant.Views.Wizards
{
    [ViewModel(typeof(IRMHCWizardHubConfigViewModel))]
    public partial class MELDEZOWizardHubConfigView : UserControl, IRMHCWizardHubConfigView
    {
        public MELDEZOWizardHubConfigView()
        {
            InitializeComponent();
        }
    }
}
