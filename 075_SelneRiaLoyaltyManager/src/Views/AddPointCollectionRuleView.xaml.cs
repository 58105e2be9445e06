/*
 * A modal Telerik RadWindow dialog. Its explicit IDialogView members forward Owner, DialogResult,
 * ShowDialog, Close and DataContext to the window's own members, so code holding only the
 * interface can attach a view model, show the dialog and read its result.
 */
using System.Windows.Controls;
using SelneRia.CustomExtension.Framework.MVVM;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
    /// <summary>
    /// Interaction logic for AddPointCollectionRuleView.xaml
    /// </summary>
    public partial class AddPointCollectionRuleView : RadWindow, IDialogView
    {
        public AddPointCollectionRuleView()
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
        /// DataContext belongs to IView, which IDialogView builds on; whatever is assigned here is
        /// what the XAML bindings read.
        /// </summary>
        object IView.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
