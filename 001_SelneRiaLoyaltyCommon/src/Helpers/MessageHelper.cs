/*
 * Shows Telerik RadWindow alert and confirm dialogs owned by, and centred on, the application's
 * main window, with localized button captions and titles. The confirm variants pass
 * RadWindow.Confirm a Closed callback that copies the dialog result into a local. They return
 * whatever that local holds once Confirm returns, which is null if no result was stored by then.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Helpers
{
	public class MessageHelper
	{
		public static void Alert(string message)
		{
			RadWindow.Alert(new DialogParameters
			{
				Content = message,
				OkButtonContent = Strings.Global_Button_Ok,
				Header = Strings.Message_Alert_Title,
				Owner = Application.Current.MainWindow,
				DialogStartupLocation = WindowStartupLocation.CenterOwner
			});
		}

		public static void Alert(string message, string title)
		{
			// The message goes inside a 400-unit-wide TextBlock with wrapping, so long text breaks
			// onto several lines instead of widening the dialog.
			var block = new TextBlock();
			block.Width = 400;
			block.Text = message;
			block.TextWrapping = TextWrapping.Wrap;
			RadWindow.Alert(new DialogParameters
			{
				Content = block,
				OkButtonContent = Strings.Global_Button_Ok,
				Header = title,
				Owner = Application.Current.MainWindow,
				DialogStartupLocation = WindowStartupLocation.CenterOwner
			});
		}

		public static bool? Confirm(string message)
		{
			return MessageHelper.Confirm(message, Strings.Global_MessageBox_Title);
		}

		public static bool? Confirm(string message, string title)
		{
			bool? result = null;
			RadWindow.Confirm(new DialogParameters
			{
				Content = message,
				OkButtonContent = Strings.Global_Button_Ok,
				CancelButtonContent = Strings.Global_Button_Cancel,
				Header = title,
				Owner = Application.Current.MainWindow,
				DialogStartupLocation = WindowStartupLocation.CenterOwner,
				Closed = (sender, arg) => result = arg.DialogResult
			});
			return result;
		}

		/// <summary>
		/// Works like Confirm, but with Yes and No captions and a fixed confirmation title.
		/// </summary>
		public static bool? Promt(string message)
		{
			bool? result = null;
			RadWindow.Confirm(new DialogParameters
			{
				Content = message,
                OkButtonContent = Strings.Global_Button_Yes,
                CancelButtonContent = Strings.Global_Button_No,
				Header = Strings.Confirm_Title,
				Owner = Application.Current.MainWindow,
				DialogStartupLocation = WindowStartupLocation.CenterOwner,
				Closed = (sender, arg) => result = arg.DialogResult
			});
			return result;
		}
	}
}
