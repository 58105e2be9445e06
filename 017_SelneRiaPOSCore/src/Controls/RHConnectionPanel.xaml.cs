/*
 * User control that creates and loads a ConnectionPanelViewModel when it loads, binds it as
 * DataContext, and re-raises the model's ConnectionChanged as its own event.
 */
using SelneRia.POS.Core.Model;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// Interaction logic for RHConnectionPanel.xaml
    /// </summary>
    public partial class RHConnectionPanel : UserControl
    {
        public delegate void ConnectionHandler(bool connected);
        public event ConnectionHandler ConnectionChanged;

        private ConnectionPanelViewModel Model;

        public RHConnectionPanel()
        {
            InitializeComponent();
        }

        private void Model_ConnectionChanged(bool connected)
        {
            // Forwards Model.IsConnected rather than the received argument, and raises nothing
            // when there are no subscribers.
            if (ConnectionChanged != null && Model != null)
            {
                ConnectionChanged(Model.IsConnected);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Model = new ConnectionPanelViewModel();
            Model.LoadSettings();
            DataContext = Model;
            // Subscribed after LoadSettings, so changes raised while settings load are not
            // forwarded.
            Model.ConnectionChanged += new ConnectionPanelViewModel.ConnectionHandler(Model_ConnectionChanged);
        }
    }
}
