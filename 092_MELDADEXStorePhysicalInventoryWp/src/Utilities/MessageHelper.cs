/*
 * Shows a Telerik alert with wrapped message text, a title and an OK button, placed relative to an
 * optional owner control.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities
{
    public static class MessageHelper
    {
        public static void Alert(string message, string title, ContentControl iOwner = null)
        {
            TextBlock textBlock = new TextBlock();
            // Fixed 400-unit width with wrapping, so long messages break into lines instead of
            // widening the dialog.
            textBlock.Width = 400;
            textBlock.Text = message;
            textBlock.TextWrapping = TextWrapping.Wrap;
            DialogParameters dialogParam = new DialogParameters();
            dialogParam.Content = textBlock;
            dialogParam.OkButtonContent = "OK";
            dialogParam.Header = title;
            if (iOwner != null)
            {
                //the window will pop to the center of the parent
                //so the parent should not be null
                dialogParam.Owner = iOwner;
            }
            // CenterOwner is applied whether or not an owner was given.
            dialogParam.DialogStartupLocation = WindowStartupLocation.CenterOwner;
            RadWindow.Alert(dialogParam);
        }
    }
}
