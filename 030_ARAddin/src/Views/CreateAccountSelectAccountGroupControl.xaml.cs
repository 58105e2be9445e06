/*
 * Builds the account group selection step of account creation from its XAML; bindings use whatever
 * DataContext the host assigns.
 */
using ARAddin.ViewModels;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using System.Windows;
using System.Windows.Controls;

namespace ARAddin.Views
{    
    public partial class CreateAccountSelectAccountGroupControl : UserControl
    {        
        private SelneRia.POS.Core.Shared.Services.ServiceProvider serviceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance;
        
        public CreateAccountSelectAccountGroupControl()
        {
            InitializeComponent();
        }  
    }
}
