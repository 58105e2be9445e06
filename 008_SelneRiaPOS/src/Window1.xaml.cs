/*
 * Plain window whose constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core;

namespace SelneRia.POS
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            this.InitializeComponent();
        }
    }
}
