using System;
using System.Windows.Forms;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public partial class MainFormViewManager
    {
        /// <summary>
        /// The main window's view manager, which OpenView opens its views in.
        /// </summary>
        private static MainFormViewManager _current;

        /// <summary>
        /// Opens the view a menu entry, a ribbon tool or a dialog names: "Register" and "HelpAbout"
        /// (ribbon); a name with a form "&lt;name&gt;Form" opens it as a dialog ("PasswordPolicy"); a
        /// DataSourceKind ("Departments", "Sales::Items" with its subtype) opens its grid window in the
        /// main window.
        /// </summary>
        public static void OpenView(string key)
        {
            var manager = _current;
            if (manager == null || string.IsNullOrEmpty(key))
                return;

            switch (key)
            {
                case "Register":
                    using (var form = new frmRegisterLicense { Owner = manager._form })
                        form.ShowDialog();
                    return;
                case "HelpAbout":
                    MessageBox.Show(Application.ProductName + " " + Application.ProductVersion, Application.ProductName);
                    return;
            }

            var name = PrepareDataSourceKindForParsing(key, out var subType);
            var formType = typeof(MainForm).Assembly.GetType(typeof(MainForm).Namespace + "." + name + "Form", false);
            if (formType == null || !typeof(Form).IsAssignableFrom(formType) || formType.GetConstructor(Type.EmptyTypes) == null)
            {
                if (Enum.TryParse(name, out DataSourceKind dsk))
                    manager.OpenGrid(dsk, string.IsNullOrEmpty(subType) ? null : subType);
                else
                    MessageBox.Show("Cannot find view " + key, Application.ProductName);
                return;
            }

            using (var form = (Form)Activator.CreateInstance(formType))
            {
                form.Owner = manager._form;
                form.ShowDialog();
            }
        }
    }
}
