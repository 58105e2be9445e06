/*
 * A modal RadWindow dialog whose header is chosen by the caller. Apart from the title, it forwards
 * the IDialogView members to RadWindow the same way the other dialogs do, so it is shown, closed
 * and bound through that interface.
 */
using System.Windows.Controls;
using SelneRia.CustomExtension.Framework.MVVM;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for AddRemovePointsView.xaml
    /// </summary>
    public partial class AddRemovePointsView : RadWindow, IDialogView
    {
        public AddRemovePointsView(string title)
        {
            InitializeComponent();
            // Set after InitializeComponent, so the caller's title replaces any header the XAML
            // assigns and the same window can carry a different title for each caller.
            Header = title;
        }

        ContentControl IDialogView.Owner
        {
            get => Owner;
            set => Owner = value;
        }

        bool? IDialogView.DialogResult
        {
            get => DialogResult;
            set => DialogResult = value;
        }

        void IDialogView.ShowDialog()
        {
            ShowDialog();
        }

        void IDialogView.Close()
        {
            Close();
        }

        object IView.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
