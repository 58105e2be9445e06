/*
 * Hosts the create-account wizard view and binds it to the ARAccountCreateViewModel passed to
 * Init.
 */
using ARAddin.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for CreateAccountWizardHomeControl.xaml
    /// </summary>
    public partial class CreateAccountWizardHomeControl : SelneRia.POS.Core.Shared.BaseClasses.BaseRHControl
    {
        private ARAccountCreateViewModel _crAccViewModel;
        public CreateAccountWizardHomeControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Until Init runs, the control only has an inherited DataContext. Init keeps the model in
        /// a field and makes it the binding source.
        /// </summary>
        public void Init(ARAccountCreateViewModel model)
        {
            _crAccViewModel = model;
            DataContext = _crAccViewModel;
        }
    }
}
