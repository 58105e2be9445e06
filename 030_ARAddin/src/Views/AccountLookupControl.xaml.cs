/*
 * Hosts a lookup view whose view model is resolved by type from the shared service provider when
 * Init is called.
 */
using System.Windows.Controls;

namespace ARAddin.Views
{  
    public partial class AccountLookupControl : SelneRia.POS.Core.Shared.BaseClasses.BaseRHControl
    {        
        private SelneRia.POS.Core.Shared.Services.ServiceProvider serviceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance;
        
        public AccountLookupControl()
        {
            InitializeComponent();
        }               
        
        /// <summary>
        /// The caller chooses the type, and whatever instance the provider returns for it becomes
        /// the DataContext the XAML binds to.
        /// </summary>
        public void Init(System.Type dataContextType)
        {
            object _viewModel = serviceProvider.GetService(dataContextType);
            this.DataContext = _viewModel;            
        }
    }
}
