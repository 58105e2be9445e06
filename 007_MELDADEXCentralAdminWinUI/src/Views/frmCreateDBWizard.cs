/*
 * Copies a name, sizes and growth settings into the boCreateDbWzd size and growth objects and asks
 * it to create the database. It then confirms the database exists by reading the server's database
 * list again, and only then either restores the chosen backup over it or prepares the new
 * connection string. Init must run before Create is pressed, because the duplicate-name check uses
 * the list Init loads. For a store database the backup controls are disabled and start empty, so
 * such a database is made empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// Makes a database on the server (boCreateDbWzd): its name, its data file's initial size,
    /// growth and maximum size, in the master database's folder; optionally filled from a backup
    /// file. For a new store database (the export wizard's) it makes an empty one on the server
    /// it is given; else on the server the administrator is connected to.
    /// </summary>
    public class frmCreateDBWizard : Form
    {
        /// <summary>
        /// Set at construction, and used only to disable the backup controls.
        /// </summary>
        private readonly bool _isStoreDatabase;
        private readonly boCreateDbWzd _wizard;
        /// <summary>
        /// Starts empty, so without Init only a blank name is refused.
        /// </summary>
        private List<string> _existing = new List<string>();
        private UltraTextEditor txtDatabaseName;
        private UltraNumericEditor numInitialSize;
        private RadioButton optGrowthPercent;
        private RadioButton optGrowthMegabytes;
        private UltraNumericEditor numFileGrowth;
        private RadioButton optUnrestricted;
        private RadioButton optRestricted;
        private UltraNumericEditor numMaxSize;
        private UltraTextEditor txtBackupFile;
        private UltraLabel lblFolder;
        private UltraButton btnCreate;
        private UltraButton btnCancel;

        public frmCreateDBWizard() : this(false, null)
        {
        }

        public frmCreateDBWizard(bool isStoreDatabase, string serverConnectionString)
        {
            _isStoreDatabase = isStoreDatabase;
            _wizard = new boCreateDbWzd(serverConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// The name of the database made.
        /// </summary>
        public string DBName => txtDatabaseName.Text.Trim();

        /// <summary>
        /// The connection to the database made (the server's, with the new database); null until
        /// it is made.
        /// </summary>
        public string NewlyCreatedDatabaseConnetionString => _wizard.NewlyCreatedDatabaseConnectionString;

        /// <summary>
        /// Reads the server's databases and the folder new database files go in.
        /// </summary>
        public void Init()
        {
            // A null list from the wizard becomes an empty one, so Create's duplicate check never
            // meets null.
            _existing = _wizard.LoadAllDatabases() ?? new List<string>();
            var master = _wizard.GetMasterDetails();
            lblFolder.Text = master == null ? string.Empty : master.MasterDBPath;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Names compare without regard to case, so Sales is refused when SALES exists; an
            // empty name gets the same message.
            if (DBName.Length == 0 || _existing.Exists(n => n.Equals(DBName, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(string.Format(CentralResource.MSG_DATABASE_NAME_TAKEN, DBName), Text);
                return;
            }
            _wizard._dbSize.DatabaseName = DBName;
            // Sizes become text with units. For example, an initial size of 10 gives 10MB, and a
            // growth of 10 gives 10% when percent is checked or 10MB when megabytes is checked.
            _wizard._dbSize.InitialDbSize = Convert.ToInt32(numInitialSize.Value) + "MB";
            _wizard._dbGrowth.IsAutoGrowth = true;
            _wizard._dbGrowth.FileGrowthIn = optGrowthPercent.Checked ? FileGrowth.InPercent : FileGrowth.InMegabytes;
            _wizard._dbGrowth.FileGrowthSize = Convert.ToInt32(numFileGrowth.Value) + (optGrowthPercent.Checked ? "%" : "MB");
            _wizard._dbGrowth.MaxFileSizeIn = optUnrestricted.Checked ? MaximumFileSize.Unrestricted : MaximumFileSize.RestrictedInMegabytes;
            // Unrestricted writes UNLIMITED and ignores numMaxSize; restricted with 100 gives
            // 100MB.
            _wizard._dbGrowth.MaxFileSize = optUnrestricted.Checked ? "UNLIMITED" : Convert.ToInt32(numMaxSize.Value) + "MB";

            using (new MELDADEX.APP.Forms.WaitCursor(this))
            {
                _wizard.CreateDatabase();
                // Success is judged by the new name appearing in a fresh list, so a failed
                // creation leaves the dialog open without OK.
                if (!_wizard.LoadAllDatabases().Exists(n => n.Equals(DBName, StringComparison.OrdinalIgnoreCase)))
                    return; // boCreateDbWzd has shown why
                string backupFile = txtBackupFile.Text.Trim();
                if (backupFile.Length > 0)
                {
                    // The backup is restored over the new database's own files.
                    string primary = _wizard.GetPrimaryString();
                    string logName = _wizard.GetDBLogName(DBName);
                    // A result of 0 also leaves the dialog open; the file names are derived from
                    // the new database's primary and log names.
                    if (_wizard.RestoreDatabase(backupFile, DBName, logName, _wizard.GetMDFFileName(DBName, primary), _wizard.GetLDFFileName(DBName, logName)) == 0)
                        return;
                }
                else
                {
                    // Only the path without a backup calls PrepareNewDatabaseConnectionString
                    // here.
                    _wizard.PrepareNewDatabaseConnectionString(DBName);
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Backup files (*.bck)|*.bck|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) txtBackupFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// The defaults are a 10 MB initial size, 10% growth and an unrestricted maximum, with 100
        /// preset in case it is restricted. _isStoreDatabase is already set when this runs, because
        /// the constructor assigns it first.
        /// </summary>
        private void InitializeComponent()
        {
            txtDatabaseName = new UltraTextEditor { Name = "txtDatabaseName", Left = 170, Top = 12, Width = 220 };
            numInitialSize = new UltraNumericEditor { Name = "numInitialSize", Left = 170, Top = 40, Width = 70, Value = 10 };
            optGrowthPercent = new RadioButton { Left = 170, Top = 68, Width = 110, Text = CentralResource.LBL_IN_PERCENT, Checked = true };
            optGrowthMegabytes = new RadioButton { Left = 280, Top = 68, Width = 110, Text = CentralResource.LBL_IN_MEGABYTES };
            numFileGrowth = new UltraNumericEditor { Name = "numFileGrowth", Left = 170, Top = 94, Width = 70, Value = 10 };
            optUnrestricted = new RadioButton { Left = 170, Top = 122, Width = 110, Text = CentralResource.LBL_UNRESTRICTED, Checked = true };
            optRestricted = new RadioButton { Left = 280, Top = 122, Width = 110, Text = CentralResource.LBL_IN_MEGABYTES };
            numMaxSize = new UltraNumericEditor { Name = "numMaxSize", Left = 170, Top = 148, Width = 70, Value = 100 };
            txtBackupFile = new UltraTextEditor { Name = "txtBackupFile", Left = 170, Top = 178, Width = 190, Enabled = !_isStoreDatabase };
            var btnBrowse = new UltraButton { Left = 364, Top = 177, Width = 26, Text = "...", Enabled = !_isStoreDatabase };
            lblFolder = new UltraLabel { Left = 12, Top = 208, Width = 378 };
            btnCreate = new UltraButton { Name = "btnCreate", Left = 234, Top = 236, Width = 75, Text = CentralResource.Create };
            btnCancel = new UltraButton { Left = 315, Top = 236, Width = 75, Text = AppResource.CMD_CANCEL, DialogResult = DialogResult.Cancel };
            btnCreate.Click += btnCreate_Click;
            btnBrowse.Click += btnBrowse_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Left = 12, Top = 15, Width = 150, Text = AppResource.LBL_DATABASE + ":" }, txtDatabaseName,
                new Label { Left = 12, Top = 43, Width = 150, Text = CentralResource.LBL_INITIAL_SIZE_MB + ":" }, numInitialSize,
                new Label { Left = 12, Top = 71, Width = 150, Text = CentralResource.LBL_FILE_GROWTH + ":" }, optGrowthPercent, optGrowthMegabytes, numFileGrowth,
                new Label { Left = 12, Top = 125, Width = 150, Text = CentralResource.LBL_MAXIMUM_FILE_SIZE + ":" }, optUnrestricted, optRestricted, numMaxSize,
                new Label { Left = 12, Top = 181, Width = 150, Text = CentralResource.LBL_RESTORE_FROM_BACKUP + ":" }, txtBackupFile, btnBrowse,
                lblFolder, btnCreate, btnCancel
            });
            AcceptButton = btnCreate;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(404, 272);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmCreateDBWizard";
            Text = CentralResource.LBL_CREATE_DATABASE_WIZARD;
        }
    }
}
