/*
 * Builds the customer lookup view from its XAML, with no further logic.
 */
using System.Windows.Controls;

namespace ARAddin.Views
{    
    public partial class CustomerLookupControl : UserControl
    {        
        public CustomerLookupControl()
        {
            InitializeComponent();
        }       
    }
}
