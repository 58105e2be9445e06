/*
 * Hosts a receipt preview. Each Init overload creates a fresh ReceiptPreViewViewModel and makes it
 * the DataContext. It then initializes that view model from a printer number, from HTML content
 * and a page width, or for an X report. Finally it gives keyboard focus to the Browser element,
 * which also gets focus when the control loads.
 */
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.Views
{

    public partial class ReceiptViewControl : SelneRia.POS.Core.Shared.BaseClasses.BaseRHControl, IReceiptViewControl
    {
        private ReceiptPreViewViewModel _receiptViewModel;


        public ReceiptViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calling any Init again replaces the previous view model rather than reusing it.
        /// </summary>
        public void Init(int printerNumber)
        {
            _receiptViewModel = new ReceiptPreViewViewModel();
            DataContext = _receiptViewModel;
            _receiptViewModel.Init(printerNumber);
            FocusOnBrowserControl();
        }

        /// <summary>
        /// View with using the details of different printer
        /// </summary>
        public void Init(string htmlContent, int pageWidth)
        {
            _receiptViewModel = new ReceiptPreViewViewModel();
            DataContext = _receiptViewModel;
            _receiptViewModel.Init(htmlContent, pageWidth);
            FocusOnBrowserControl();
        }

        public void InitXReport()
        {
            _receiptViewModel = new ReceiptPreViewViewModel();
            DataContext = _receiptViewModel;
            _receiptViewModel.Init();
            FocusOnBrowserControl();
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            FocusOnBrowserControl();
        }

        private void FocusOnBrowserControl()
        {
            // The null check skips focusing when no Browser element exists.
            if (Browser != null)
            {
                //Set Focus on Browser Control to receive mouse and keyboard events
                Keyboard.Focus(Browser);
            }
        }

        #region IReceiptViewControl Members

        public bool IsExistTemplate
        {
            // Always false for this control.
            get { return false; }
        }

        #endregion
    }
}
