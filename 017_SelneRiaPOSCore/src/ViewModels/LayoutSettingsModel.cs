/*
 * Edits the layout settings for a settings view: the layout folder, the panel folder and the main
 * layout file. It loads them from RHSettings and saves them back there. Three lookup commands open
 * a file dialog that starts in the application's folder, and MakeRelativePath stores the choice
 * relative to that folder. The two folder commands keep the chosen file's directory with a
 * trailing backslash, while the main layout command keeps the file path itself. Any setter,
 * including the ones the lookups call, marks the model dirty and so enables SaveCommand; Save and
 * Load clear the flag.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Win32;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Core.ViewModels
{
    public class LayoutSettingsModel : INotifyPropertyChanged
    {
        private string _layoutFolder;
        private string _panelFolder;
        private string _mainLayout;
        private string _errorMessage;
        /// <summary>
        /// Drives CanExecuteSaveSettings. It is raised by each setting setter and by each
        /// successful lookup, and it is cleared by Save and at the end of Load.
        /// </summary>
        private bool _isDirty;

        public string LayoutFolder
        {
            get { return _layoutFolder; }
            set
            {
                _layoutFolder = value;
                IsDirty = true;
                NotifyPropertyChanged("LayoutFolder");
            }
        }

        public string PanelFolder
        {
            get { return _panelFolder; }
            set
            {
                _panelFolder = value;
                IsDirty = true;
                NotifyPropertyChanged("PanelFolder");
            }
        }

        public string MainLayout
        {
            get { return _mainLayout; }
            set
            {
                _mainLayout = value;
                IsDirty = true;
                NotifyPropertyChanged("MainLayout");
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                NotifyPropertyChanged("IsDirty");
            }
        }

        #region Command implementation
        private RelayCommand saveCommand;

        public ICommand SaveCommand
        {
            get
            {
                if (this.saveCommand == null)
                {
                    // Built once on first access and reused after that.
                    this.saveCommand = new RelayCommand(this.SaveSettings, this.CanExecuteSaveSettings);
                }
                return this.saveCommand;
            }
        }

        public bool CanExecuteSaveSettings(object parameter)
        {
            return this.IsDirty;
        }

        public void SaveSettings(object parameter)
        {
            Save();
        }

        #endregion

        private RelayCommand _lookupLayoutFolderCommand;

        public ICommand LookupLayoutFolderCommand
        {
            get
            {
                if (this._lookupLayoutFolderCommand == null)
                {
                    this._lookupLayoutFolderCommand = new RelayCommand(this.LookupLayoutFolder, this.CanExecuteLookupLayoutFolder);
                }
                return this._lookupLayoutFolderCommand;
            }
        }

        private bool CanExecuteLookupLayoutFolder(object parameter)
        {
            return true;
        }

        private void LookupLayoutFolder(object parameter)
        {
            // The trailing backslash makes the Uri built from this path a directory. Without it,
            // MakeRelativePath would treat the last folder as a file name and give App\Layouts
            // instead of Layouts.
            var exeFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\";
            // An open-file dialog is used to pick a folder: the user selects any file in it, and
            // only that file's directory is kept.
            var dialog = new OpenFileDialog();
            dialog.Title = "Select a file in the destination folder";
            dialog.InitialDirectory = exeFolder;
            dialog.DefaultExt = ".xaml";
            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool. Comparing it with true treats both false and
            // null as no selection, which leaves LayoutFolder unchanged.
            if (result == true && !string.IsNullOrEmpty(dialog.FileName))
            {
                // Example: with the application in C:\App\ and the chosen file
                // C:\App\Layouts\Main.xaml, the directory C:\App\Layouts becomes Layouts, and the
                // appended separator makes it Layouts\. A folder outside the application folder
                // gives ..\ segments, such as ..\Data\.
                var path = MakeRelativePath(exeFolder, Path.GetDirectoryName(dialog.FileName)) + @"\";
                this.LayoutFolder = path;
            }
        }

        private RelayCommand _lookupPanelFolderCommand;

        public ICommand LookupPanelFolderCommand
        {
            get
            {
                if (this._lookupPanelFolderCommand == null)
                {
                    this._lookupPanelFolderCommand = new RelayCommand(this.LookupPanelFolder, this.CanExecuteLookupPanelFolder);
                }
                return this._lookupPanelFolderCommand;
            }
        }

        private bool CanExecuteLookupPanelFolder(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Same steps as LookupLayoutFolder, but the result is stored in PanelFolder.
        /// </summary>
        private void LookupPanelFolder(object parameter)
        {
            var exeFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\";
            var dialog = new OpenFileDialog();
            dialog.Title = "Select a file in the destination folder";
            dialog.InitialDirectory = exeFolder;
            dialog.DefaultExt = ".xaml";
            var result = dialog.ShowDialog();
            if (result == true && !string.IsNullOrEmpty(dialog.FileName))
            {
                var path = MakeRelativePath(exeFolder, Path.GetDirectoryName(dialog.FileName)) + @"\";
                this.PanelFolder = path;
            }
        }

        private RelayCommand _lookupMainLayoutCommand;

        public ICommand LookupMainLayoutCommand
        {
            get
            {
                if (this._lookupMainLayoutCommand == null)
                {
                    this._lookupMainLayoutCommand = new RelayCommand(this.LookupMainLayout, this.CanExecuteLookupMainLayout);
                }
                return this._lookupMainLayoutCommand;
            }
        }

        private bool CanExecuteLookupMainLayout(object parameter)
        {
            return true;
        }

        private void LookupMainLayout(object parameter)
        {
            var exeFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\";
            var dialog = new OpenFileDialog();
            dialog.Title = "Select the main layout markup";
            // Starts in the Layouts subfolder of the application folder. exeFolder already ends
            // with a backslash, so plain concatenation forms a valid path.
            dialog.InitialDirectory = exeFolder + @"Layouts";
            dialog.DefaultExt = ".xaml";
            var result = dialog.ShowDialog();
            if (result == true && !string.IsNullOrEmpty(dialog.FileName))
            {
                // Unlike the folder lookups, the file path itself is made relative and gets no
                // trailing separator; for example, C:\App\Layouts\Main.xaml becomes
                // Layouts\Main.xaml.
                var path = MakeRelativePath(exeFolder, dialog.FileName);
                this.MainLayout = path;
            }
        }

        private void Save()
        {
            try
            {
                RHSettings.MainLayout = this.MainLayout;
                RHSettings.LayoutFolder = this.LayoutFolder;
                RHSettings.PanelFolder = this.PanelFolder;
                // Reached only if all three assignments succeed; on an exception the flag stays
                // set and the error is only logged.
                this.IsDirty = false;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        public void Load()
        {
            this.MainLayout = RHSettings.MainLayout;
            this.LayoutFolder = RHSettings.LayoutFolder;
            this.PanelFolder = RHSettings.PanelFolder;
            // Clears the flag that the setters above raised, with a change notification for
            // IsDirty.
            this.IsDirty = false;
        }

        /// <summary>
        /// Creates a relative path from one file or folder to another.
        /// </summary>
        /// <param name="fromPath">Contains the directory that defines the start of the relative path.</param>
        /// <param name="toPath">Contains the path that defines the endpoint of the relative path.</param>
        /// <returns>The relative path from the start directory to the end path.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static String MakeRelativePath(String fromPath, String toPath)
        {
            // Empty strings are rejected the same way as null, both with ArgumentNullException.
            if (String.IsNullOrEmpty(fromPath)) throw new ArgumentNullException("fromPath");
            if (String.IsNullOrEmpty(toPath)) throw new ArgumentNullException("toPath");

            // Both inputs must be absolute paths, because this Uri constructor throws
            // UriFormatException for a relative string.
            var fromUri = new Uri(fromPath);
            var toUri = new Uri(toPath);

            // Falls back to returning toPath exactly as given, which is still absolute.
            if (fromUri.Scheme != toUri.Scheme) { return toPath; } // path can't be made relative.

            // MakeRelativeUri gives a URI-escaped form with forward slashes; for example, a folder
            // named My Layouts appears as My%20Layouts/, and unescaping restores the space.
            String relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());

            if (toUri.Scheme.ToUpperInvariant() == "FILE")
            {
                // For file paths the URI slashes are turned back into the Windows separator, so
                // Layouts/Main.xaml becomes Layouts\Main.xaml.
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        // Raises the PropertyChanged event
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
