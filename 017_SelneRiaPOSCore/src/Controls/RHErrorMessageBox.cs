/*
 * Implements IExceptionGUI by sending every call to SelvaRel.Show under one title, built once from
 * the product and version: for example, POS and 1.2 give "POS 1.2". Exceptions are shown by their
 * Message only, and isError picks the icon.
 */
using System;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Core.Shared.Service.Exceptions;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// Shows what Logger reports to the cashier in the POS message box, titled with the product
    /// name and version.
    /// </summary>
    public class RHErrorMessageBox : IExceptionGUI
    {
        private readonly string title;

        public RHErrorMessageBox(string product, string version)
        {
            this.title = string.Format("{0} {1}", product, version);
        }

        public void PopException(Exception ex, bool isError)
        {
            this.PopError(ex.Message, isError);
        }

        public void PopError(string message, bool isError)
        {
            // isError chooses Error over Warning here, whereas PopMessage chooses Error over
            // Information.
            SelvaRel.Show(message, this.title, MessageBoxButton.OK, isError ? MessageBoxImage.Error : MessageBoxImage.Warning);
        }

        public void PopMessage(string message, bool isError)
        {
            SelvaRel.Show(message, this.title, MessageBoxButton.OK, isError ? MessageBoxImage.Error : MessageBoxImage.Information);
        }

        public void PopRHException(RHException detail)
        {
            // Always shown as an error, whatever kind of exception it is.
            this.PopError(detail.Message, true);
        }
    }
}
