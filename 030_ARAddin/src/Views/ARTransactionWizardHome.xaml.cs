/*
 * Builds the AR transaction wizard home view from its XAML; any data context it shows is assigned
 * from outside this class.
 */
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using ARAddin.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for ARTransactionWizardHomeControl.xaml
    /// </summary>
    public partial class ARTransactionWizardHomeControl : SelneRia.POS.Core.Shared.BaseClasses.BaseRHControl
    {
        public ARTransactionWizardHomeControl()
        {
            InitializeComponent();
        }
    }
}
