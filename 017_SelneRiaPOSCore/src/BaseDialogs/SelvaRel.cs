using System.Windows;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Core.BaseDialogs
{
    /// <summary>
    /// The POS message box: shows a message over the POS on the UI thread and returns the button
    /// the cashier chose.
    /// </summary>
    public static class SelvaRel
    {
        /// <param name="shutDownLoadingView">Taken for the callers that pass it; the POS core shows
        /// no loading view of its own.</param>
        /// <param name="returnFocusToPOSSearch">Puts the focus back on the sale screen's code box
        /// once the box is closed.</param>
        public static MessageBoxResult Show(string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, bool shutDownLoadingView = true, bool returnFocusToPOSSearch = false)
        {
            MessageBoxResult result = Application.Current == null
                ? MessageBox.Show(messageBoxText, caption, button, icon)
                : Application.Current.Dispatcher.Invoke(() => MessageBox.Show(messageBoxText, caption, button, icon));
            if (returnFocusToPOSSearch && ServiceProvider.Instance.IsRegistered(typeof(ITransactionViewModel)))
            {
                ((ITransactionViewModel)ServiceProvider.Instance.GetService(typeof(ITransactionViewModel))).TransactionView_Focus();
            }
            return result;
        }

        /// <param name="defaultResult">The button chosen when the box is dismissed.</param>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, bool shutDownLoadingView = true, bool returnFocusToPOSSearch = false)
        {
            MessageBoxResult result = Application.Current == null
                ? MessageBox.Show(messageBoxText, caption, button, icon, defaultResult)
                : Application.Current.Dispatcher.Invoke(() => MessageBox.Show(messageBoxText, caption, button, icon, defaultResult));
            if (returnFocusToPOSSearch && ServiceProvider.Instance.IsRegistered(typeof(ITransactionViewModel)))
            {
                ((ITransactionViewModel)ServiceProvider.Instance.GetService(typeof(ITransactionViewModel))).TransactionView_Focus();
            }
            return result;
        }
    }
}
