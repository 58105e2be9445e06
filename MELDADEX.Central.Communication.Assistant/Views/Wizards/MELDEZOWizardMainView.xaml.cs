/*
 * Code-behind for the wizard's frame, tagged with IRMHCWizardMainViewModel. Its Back, Next and
 * Finish button handlers only pass the click on to the matching view model method.
 */
using System.Windows;
using System.Windows.Controls;
using MELDADEX.Central.Communication.Assistant.ViewModels.Wizards;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Assistant.Views.Wizards
{
    [ViewModel(typeof(IRMHCWizardMainViewModel))]
    public partial class MELDEZOWizardMainView : UserControl, IRMHCWizardMainView
    {
        public MELDEZOWizardMainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cast anew on every click, so a null DataContext ends in a NullReferenceException in the
        /// handlers.
        /// </summary>
        private IRMHCWizardMainViewModel ViewModel => (IRMHCWizardMainViewModel)DataContext;

        private void Back_Click(object sender, RoutedEventArgs e) => ViewModel.Back();

        private void Next_Click(object sender, RoutedEventArgs e) => ViewModel.Next();

        private void Finish_Click(object sender, RoutedEventArgs e) => ViewModel.Finish();
    }
}
