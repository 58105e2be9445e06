/*
 * Code-behind for the info panel user control; it loads its XAML and passes the IView data context
 * straight through to the control's own DataContext, so a view model can bind to it.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Extension.Views
{
    /// <summary>
    /// Interaction logic for InfoPanelContentView.xaml
    /// </summary>
    public partial class InfoPanelContentView : UserControl, IView
    {
        public InfoPanelContentView()
        {
            InitializeComponent();
        }

        #region IView

        object IView.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion IView
    }
}
