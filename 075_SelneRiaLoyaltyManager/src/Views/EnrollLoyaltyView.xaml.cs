/*
 * A RadWindow dialog made usable as an IDialogView. Owner, DialogResult, ShowDialog, Close and
 * DataContext are explicit implementations that forward to the window, so the dialog can be opened
 * modally and its result read through the interface.
 */
using System.Windows;
using System.Windows.Controls;
using SelneRia.CustomExtension.Framework.MVVM;

using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for EnrollLoyaltyView.xaml
    /// </summary>
    public partial class EnrollLoyaltyView : RadWindow, IDialogView
    {
        public EnrollLoyaltyView()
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
        /// Comes from IView through IDialogView; whatever is set here becomes the dialog's binding
        /// source.
        /// </summary>
        object IView.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
