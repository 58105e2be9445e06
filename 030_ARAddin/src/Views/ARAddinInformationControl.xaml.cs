/*
 * Builds a WPF user control from its XAML and exposes its DataContext through IView.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using System.Windows;
using System.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for ARAddinInformationControl.xaml
    /// </summary>
    public partial class ARAddinInformationControl : UserControl, IView
    {
        public ARAddinInformationControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Forwards straight to the WPF DataContext, so a view model set through IView rebinds the
        /// XAML.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
