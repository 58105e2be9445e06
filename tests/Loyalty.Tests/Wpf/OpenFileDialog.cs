// Test helper standing in for WPF's Microsoft.Win32 file dialog (see the project file): the open
// file dialog with the members its callers reach through its bases.
using System;

namespace Microsoft.Win32
{
    public abstract class CommonDialog
    {
        public bool? ShowDialog()
        {
            return OpenFileDialog.Answer((OpenFileDialog)this);
        }
    }

    public abstract class FileDialog : CommonDialog
    {
        public string Title { get; set; }

        public string Filter { get; set; }

        public string FileName { get; set; }
    }

    public class OpenFileDialog : FileDialog
    {
        /// <summary>
        /// What the user does with the dialog: picks a file (FileName) and confirms it (true), or
        /// cancels (false, as here until a test answers).
        /// </summary>
        public static Func<OpenFileDialog, bool?> Answer { get; set; } = dialog => false;
    }
}
