/*
 * A modal RadWindow dialog that implements IDialogView by passing each interface member straight
 * to the matching RadWindow member. Callers can then set its owner and view model, show it modally
 * and read DialogResult without knowing the concrete window type.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using Telerik.Windows.Controls;
using System.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for AddPointCollectionView.xaml
    /// </summary>
    public partial class AddPointCollectionView : RadWindow, IDialogView
    {
        public AddPointCollectionView()
        {
            InitializeComponent();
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

        /// <summary>
        /// Comes through IView, the base of IDialogView, and sets the binding source for the XAML.
        /// </summary>
        object IView.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
