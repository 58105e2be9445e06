using System.Windows.Forms;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Opens the framework's forms in the program's main window (the controller): lists as MDI
    /// children kept under their form key, dialogs modal to it. Without a controller a list opens
    /// as a window of its own.
    /// </summary>
    public static class MDIManager
    {
        /// <summary>
        /// Brings the child open under the key to the front; false when there is none.
        /// </summary>
        public static bool ActivateChild(IMDIController controller, string key)
        {
            Form main = controller == null ? null : controller.Form;
            if (main == null) return false;
            foreach (Form child in main.MdiChildren)
            {
                if ((child.Tag as string) == key)
                {
                    child.Activate();
                    IMDIChild mdi = child as IMDIChild;
                    if (mdi != null) mdi.ActivateChild();
                    return true;
                }
            }
            return false;
        }

        public static void OpenChild(IMDIController controller, Form form, string key)
        {
            form.Tag = key;
            Form main = controller == null ? null : controller.Form;
            IMDIChild mdi = form as IMDIChild;
            if (main != null)
            {
                form.MdiParent = main;
                if (mdi != null) mdi.StatusChanged += controller.ChildStatusChanged;
            }
            form.Show();
            if (mdi != null) mdi.ActivateChild();
        }

        public static DialogResult OpenDialog(IMDIController controller, Form form)
        {
            Form main = controller == null ? null : controller.Form;
            return main == null ? form.ShowDialog() : form.ShowDialog(main);
        }
    }
}
