/*
 * Code-behind for a wizard page tagged with IRMHCWizardConnectionStringViewModel as its view
 * model. Its only work is loading the XAML layout in the constructor.
 */
using System.Windows.Controls;
using MELDADEX.Central.Communication.Assistant.ViewModels.Wizards;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Assistant.Views.Wizards
{
    [ViewModel(typeof(IRMHCWizardConnectionStringViewModel))]
    public partial class MELDEZOWizardConnectionStringView : UserControl, IRMHCWizardConnectionStringView
    {
        public MELDEZOWizardConnectionStringView()
        {
            InitializeComponent();
        }
    }
}
