using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Extensions.EReceipt.Views
{
    /// <summary>
    /// Interaction logic for DesignBed.xaml
    /// </summary>
    public partial class DesignBed : UserControl
    {
        /// <summary>
        /// Holds only named controls, without bindings or commands.
        /// </summary>
        public DesignBed()
        {
            InitializeComponent();
        }

    }
}
