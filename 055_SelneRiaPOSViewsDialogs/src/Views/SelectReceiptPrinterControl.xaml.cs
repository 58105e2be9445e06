/*
 * Exported through MEF as the ISelectReceiptPrinterView implementation and tagged with extension
 * metadata. It is backed by a SelectReceiptPrinterViewModel that it creates itself.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.ComponentModel.Composition;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for SelectReceiptPrinterControl.xaml
    /// </summary>
    [Export(typeof(ISelectReceiptPrinterView))]
    [ExtensionMetadata("SelectReceiptPrinterControl", "SelectReceiptPrinterControl", "SelneRia", "E0556548-90B2-46B2-B801-150395CFB62E", 1, 0, 1)]
    public partial class SelectReceiptPrinterControl : BaseRHControl, ISelectReceiptPrinterView
    {

        public SelectReceiptPrinterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplies a new SelectReceiptPrinterViewModel on every call to the base control's
        /// view-model hook.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new SelectReceiptPrinterViewModel();
        }
    }

}
