/*
 * Dialog view implementing IReceiptViewControl, with no MEF export on this class. It loads its
 * XAML layout and supplies a NewReceiptPreviewViewModel through OnCreateViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Contracts.Views;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Controls;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    public partial class NewReceiptViewControl : BaseRHControl, IReceiptViewControl
    {
        #region  Fields
        #endregion Fields

        #region Constructors
        public NewReceiptViewControl()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Returns a new NewReceiptPreviewViewModel on each call; the view itself keeps no
        /// reference to it.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new NewReceiptPreviewViewModel();
        }
        #endregion
    }
}
