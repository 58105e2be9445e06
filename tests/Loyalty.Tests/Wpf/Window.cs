// Test helper standing in for the WPF types (see the project file) that the loyalty engine's sale
// methods name: its dialog view models (047's RHDialogViewModelBase) hold their dialog, a Window,
// and its owner, a ContentControl, in fields; the rule set written on each collected line comes
// from a value converter (IValueConverter); a program that asks the customer to join asks through
// a MessageBox. These methods load only with the types. The tests' sales open no dialog and ask
// nothing: a message box shown fails the test.
namespace System.Windows
{
    public class Window
    {
    }

    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4,
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            throw new InvalidOperationException("A message box was shown: " + messageBoxText);
        }
    }
}

namespace System.Windows.Controls
{
    public class ContentControl
    {
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
    }
}
