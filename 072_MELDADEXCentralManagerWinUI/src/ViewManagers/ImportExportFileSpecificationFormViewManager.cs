/*
 * Builds and drives a file dialog that moves worksheet grid rows between the host form and a
 * tab-delimited, comma-delimited or XML file. Callers set the direction with SetContext and then
 * call Initialize. Initialize creates the controls on the given form and caches the
 * cost-visibility right, which later decides which entry types and XML tags are allowed. On OK the
 * typed path is normalised. Import parses the file into typed entries, validates them, drops
 * repeated item lookup codes and passes each to the controller; export copies every grid row into
 * an entry by reflection and writes the file. The form's DataSourceKind picks the concrete types
 * on both paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.Services.Data.Sercurity;
using MELDADEX.Central.Models.ImportExport;
using MELDADEX.APP.Resources;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// A helper class for <see cref="frmImportExportDialog"/>
    /// </summary>
    public class ImportExportFileSpecificationFormViewManager
    {
        /// <summary>
        /// The host dialog. Initialize adds every control to it, and the OK handler, import and
        /// export read its ContentGrid and DataSourceKind.
        /// </summary>
        private frmImportExportDialog _form;
        private UltraGroupBox grpFileSpecification;
        private UltraLabel ultraLabel1;
        private UltraLabel lblHead1;
        private UltraButton cmdOK;
        private UltraButton cmdCancel;
        private UltraButton cmdBrowse;
        private UltraTextEditor txtFileName;
        private UltraLabel lblFileNme;
        private UltraOptionSet optfileType;
        /// <summary>
        /// Direction of the dialog, set by SetContext. Initialize uses it for the captions and for
        /// lblHead1 visibility, and both click handlers branch on it, so SetContext has to run
        /// before Initialize.
        /// </summary>
        private DialogType _dispDialogType;
        private WorksheetDetailController _controller;
        /// <summary>
        /// Read once in Initialize. When true, 340 worksheets use the extended contents and entry
        /// types for both import and export. When false, ValidateXml rejects XML that carries the
        /// price or extended tags.
        /// </summary>
        private bool _isShowCostInfo;
        /// <summary>
        /// Matched as literal opening tags in the raw XML text, so only this exact form is counted.
        /// A self-closing tag, or one with attributes, does not match.
        /// </summary>
        private const string PRICE_COLUMN = "<Price>";
        private const string EXTENDED_COLUMN = "<Extended>";
        /// <summary>
        /// Limit on the string length of restock level and reorder point values during 308 imports.
        /// Everything ToString produces counts, including a minus sign: -1234567890 has 11
        /// characters and passes, while 123456789012 has 12 and fails.
        /// </summary>
        private const double RestockLevelAndReorderPointMaxLength = 11;

        /// <summary>
        /// Sets the context.
        /// </summary>
        /// <param name="dispDialogType">Type of the disp dialog.</param>
        /// <returns>returns <see cref="ImportExportFileSpecificationFormViewManager"/></returns>
        public ImportExportFileSpecificationFormViewManager SetContext(DialogType dispDialogType)
        {
            // Returns the same instance so the call can be chained, e.g.
            // SetContext(DialogType.ExportFile).Initialize(form, controller, container).
            _dispDialogType = dispDialogType;
            return this;
        }

        /// <summary>
        /// Initialize Private fields and variables
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="controller">The controller.</param>
        /// <param name="container">The private container.</param>
        public void Initialize(frmImportExportDialog form, WorksheetDetailController controller, IContainer container)
        {
            _form = form;
            _controller = controller;
            // The right is checked by blocking on the async call, so Initialize does not return
            // until the security check finishes. The result is kept for the life of this manager
            // and is not re-read when import or export runs.
            _isShowCostInfo = _controller.SecurityManager.HasAccessRightsAsync(CentralAccessTokens.Worksheets.POPlanner.SHOWCOSTINFO).GetAwaiter().GetResult();
            var valueListItem = new Infragistics.Win.ValueListItem();
            var valueListItem1 = new Infragistics.Win.ValueListItem();
            var valueListItem2 = new Infragistics.Win.ValueListItem();
            grpFileSpecification = new UltraGroupBox();
            lblHead1 = new UltraLabel();
            cmdOK = new UltraButton();
            cmdCancel = new UltraButton();
            ultraLabel1 = new UltraLabel();
            lblFileNme = new UltraLabel();
            txtFileName = new UltraTextEditor();
            cmdBrowse = new UltraButton();
            optfileType = new UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(grpFileSpecification)).BeginInit();
            // Initialisation and layout are suspended while the controls are configured and are
            // resumed together near the end. Each BeginInit and SuspendLayout here needs its
            // matching EndInit and ResumeLayout below.
            grpFileSpecification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(optfileType)).BeginInit();
            _form.SuspendLayout();
            grpFileSpecification.Controls.Add(optfileType);
            grpFileSpecification.Controls.Add(cmdBrowse);
            grpFileSpecification.Controls.Add(txtFileName);
            grpFileSpecification.Controls.Add(lblFileNme);
            grpFileSpecification.Controls.Add(ultraLabel1);
            // The group box holds the file-type options, the path box, Browse and two labels, so
            // those controls' locations are relative to the box rather than the form.
            grpFileSpecification.Location = new System.Drawing.Point(13, 41);
            grpFileSpecification.Name = "grpFileSpecification";
            grpFileSpecification.Size = new System.Drawing.Size(499, 199);
            grpFileSpecification.TabIndex = 0;
            grpFileSpecification.Text = "File specification";
            // 
            // lblHead1
            // 
            lblHead1.AutoSize = true;
            lblHead1.Location = new System.Drawing.Point(13, 12);
            lblHead1.Name = "lblHead1";
            lblHead1.Size = new System.Drawing.Size(36, 14);
            lblHead1.TabIndex = 1;
            // Placeholder text. For imports Initialize replaces it with a resource string after
            // layout; for exports the label is hidden.
            lblHead1.Text = "head1";
            // 
            // cmdOK
            // 
            cmdOK.Location = new System.Drawing.Point(356, 255);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(75, 23);
            cmdOK.TabIndex = 2;
            cmdOK.Text = "OK";
            // OK has no DialogResult. CmdOK_Click closes the form itself, and only after a
            // successful import or a finished export, so a failed step keeps the dialog open.
            cmdOK.Click += CmdOK_Click;
            // 
            // cmdCancel
            // 
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.Location = new System.Drawing.Point(437, 255);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "Cancel";
            ultraLabel1.Location = new System.Drawing.Point(15, 30);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new System.Drawing.Size(450, 200);
            ultraLabel1.TabIndex = 2;
            ultraLabel1.Text = "head1";
            // 
            // lblFileNme
            // 
            lblFileNme.AutoSize = true;
            lblFileNme.Location = new System.Drawing.Point(10, 102);
            lblFileNme.Name = "lblFileNme";
            lblFileNme.Size = new System.Drawing.Size(59, 14);
            lblFileNme.TabIndex = 2;
            lblFileNme.Text = "File Name:";
            // 
            // txtFileName
            // 
            txtFileName.Location = new System.Drawing.Point(10, 123);
            txtFileName.Name = "txtFileName";
            txtFileName.Size = new System.Drawing.Size(386, 21);
            txtFileName.TabIndex = 3;
            // 
            // cmdBrowse
            // 
            cmdBrowse.Location = new System.Drawing.Point(415, 123);
            cmdBrowse.Name = "cmdBrowse";
            cmdBrowse.Size = new System.Drawing.Size(75, 23);
            cmdBrowse.TabIndex = 4;
            cmdBrowse.Text = "Browse";
            // Browse only fills txtFileName; nothing is read or written until OK is pressed.
            cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // optfileType
            // 
            optfileType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            // The first option, tab delimited, starts checked, so an untouched dialog works with
            // tab-separated .txt files.
            optfileType.CheckedIndex = 0;
            valueListItem.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem.DataValue = 0;
            valueListItem.DisplayText = "Tab delimited";
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Comma delimited";
            valueListItem2.DataValue = 0;
            valueListItem2.DisplayText = "XML file";
            // Item order matters. The checked index is cast directly to ImportExportFileType in
            // CmdOK_Click, cmdBrowse_Click and GetFileExtension, so each position must line up
            // with the enum member of the same value.
            optfileType.Items.AddRange(new Infragistics.Win.ValueListItem[] { valueListItem, valueListItem1, valueListItem2 });
            optfileType.ItemSpacingHorizontal = 30;
            optfileType.Location = new System.Drawing.Point(10, 168);
            optfileType.Name = "optfileType";
            optfileType.Size = new System.Drawing.Size(468, 25);
            optfileType.TabIndex = 5;
            optfileType.Text = "Tab delimited";
            // 
            // _form
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(521, 287);
            _form.Controls.Add(cmdCancel);
            _form.Controls.Add(cmdOK);
            _form.Controls.Add(lblHead1);
            _form.Controls.Add(grpFileSpecification);
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.Name = "Form1";
            _form.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            _form.Text = "Form1";
            _form.Load += new System.EventHandler(this._form_Load);
            ((System.ComponentModel.ISupportInitialize)(grpFileSpecification)).EndInit();
            grpFileSpecification.ResumeLayout(false);
            grpFileSpecification.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(optfileType)).EndInit();
            _form.ResumeLayout(false);
            _form.PerformLayout();

            // Captions depend on _dispDialogType having been set before this call. With any
            // DialogType other than the two handled below, the placeholder captions set above
            // remain.
            lblHead1.Visible = _dispDialogType == DialogType.ImportFile;
            switch (_dispDialogType)
            {
                case DialogType.ImportFile:
                    {
                        // Only the import branch sets lblHead1, because the label is visible only
                        // for imports.
                        _form.Text = AppResource.FRM_IMPORT_DATA;
                        lblHead1.Text = AppResource.LBL_CURRENT_CONTENTS_IMPORTED;
                        grpFileSpecification.Text = AppResource.GRP_IMPORT_FILE_SPECIFICATION;
                        ultraLabel1.Text = CentralResource.LBL_SELECT_TEXT_FILE;
                        break;
                    }
                case DialogType.ExportFile:
                    {
                        _form.Text = AppResource.LBL_EXPORT_DATA;
                        grpFileSpecification.Text = AppResource.LBL_EXPORT_FILE_SPECIFICATION;
                        ultraLabel1.Text = AppResource.LBL_SELECT_TEXT_FILE_TO_EXPORT_DATA;
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles the Click event of the CmdOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void CmdOK_Click(object sender, EventArgs e)
        {
            // Commits any cell still being edited in the grid, so an export reads the value the
            // user just typed rather than the last committed one.
            _form.ContentGrid.UpdateData();
            // With a blank or whitespace path the handler does nothing and shows no message.
            if (!string.IsNullOrWhiteSpace(txtFileName.Text))
            {
                //use path on desktop by default when user type file name in box only
                if (!txtFileName.Text.Contains(@"\"))
                {
                    // Only names without a backslash get the desktop prefix, e.g. items.csv
                    // becomes the desktop folder plus items.csv. A path using only forward slashes
                    // is also treated as a bare name and prefixed.
                    txtFileName.Text = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop), txtFileName.Text);
                }

                try
                {
                    // fileInfo starts with the name as typed and is rebuilt below when an extension
                    // is appended, so it matches txtFileName.Text.
                    var fileInfo = new FileInfo(txtFileName.Text);
                    // A path ending in a separator, such as C:\data\, yields an empty Name and is
                    // rejected here before anything else runs.
                    if (string.IsNullOrWhiteSpace(fileInfo.Name))
                    {
                        MessageBox.Show(@"Please ensure to set path and file name.", CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // When the name has no extension, the one for the selected type is appended
                    // and FileInfo is rebuilt; e.g. items with comma delimited selected becomes
                    // items.csv. An existing extension is kept even if it does not match the
                    // chosen type.
                    if (string.IsNullOrWhiteSpace(fileInfo.Extension))
                    {
                        txtFileName.Text = txtFileName.Text + GetFileExtension();
                        fileInfo = new FileInfo(txtFileName.Text);
                    }

                    // Both import and export require the target folder to exist already. Otherwise
                    // only a message is shown and the dialog stays open.
                    if (Directory.Exists(fileInfo.DirectoryName))
                    {
                        // The file type comes from the option's position; see the note on the
                        // option items in Initialize.
                        var fileType = (ImportExportFileType)    (optfileType.CheckedIndex);
                        RowsCollection rows = _form.ContentGrid.Rows;
                        switch (_dispDialogType)
                        {
                            case DialogType.ImportFile:
                                {
                                    // Import requires the file to exist. Export does not, because
                                    // ExportData creates the file when it is missing.
                                    if (fileInfo.Exists)
                                    {
                                        // All three buttons are disabled while the import is
                                        // awaited, so a second click cannot start another import
                                        // on the same grid. They are re-enabled only if
                                        // ImportDataAsync returns false, since on success the form
                                        // closes.
                                        cmdOK.Enabled = false;
                                        cmdBrowse.Enabled = false;
                                        cmdCancel.Enabled = false;
                                        if (await ImportDataAsync(txtFileName.Text, fileType))
                                        {
                                            _form.Close();
                                        }
                                        else
                                        {
                                            cmdOK.Enabled = true;
                                            cmdBrowse.Enabled = true;
                                            cmdCancel.Enabled = true;
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(@"File not found. Please select a valid text file to import.", CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    }
                                }
                                break;
                            case DialogType.ExportFile:
                                // Export runs synchronously on the UI thread. The count is the
                                // number of entries written, which is 0 for an empty grid or an
                                // unsupported DataSourceKind; the same message is still shown with
                                // 0 and the form closes.
                                int recordsExported = ExportData(rows, txtFileName.Text, fileType);
                                MessageBox.Show($@"Exported {recordsExported} rows into file {txtFileName.Text}.", CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                _form.Close();
                                break;
                        }
                    }
                    else
                    {
                        MessageBox.Show(@"Folder does not exist at specified path.", CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                catch (Exception ex)
                {
                    // Only an exception of exactly type ArgumentException, or one whose inner
                    // exception is exactly a FormatException, is shown to the user. Subclasses
                    // such as ArgumentNullException, and every other exception, are rethrown out
                    // of this async void handler.
                    if ((ex.InnerException != null && ex.InnerException.GetType() == typeof(FormatException)) || ex.GetType() == typeof(ArgumentException))
                    {
                        MessageBox.Show(ex.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Attached to the form's Load event in Initialize; it performs no work.
        /// </summary>
        private void _form_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles the Click event of the cmdBrowse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            // The dialog filter follows the checked file type. For an index that matches none of
            // the three types, no filter is set.
            var fileType = (ImportExportFileType)    (optfileType.CheckedIndex);
            switch (_dispDialogType)
            {
                case DialogType.ImportFile:
                    {
                        // The dialog is disposed by the using block whether or not the user
                        // confirms a file.
                        using (OpenFileDialog openDlg = new OpenFileDialog())
                        {
                            if ((fileType) == ImportExportFileType.CSVComma)
                            {
                                openDlg.Filter = @"CSV files (*.csv)|*.csv";
                            }
                            else
                            if ((fileType) == ImportExportFileType.CSVTab)
                            {
                                openDlg.Filter = @"Text files (*.txt)|*.txt";
                            }
                            else if ((fileType) == ImportExportFileType.XML)
                            {
                                openDlg.Filter = @"XML files (*.xml)|*.xml";
                            }
                            // Shown with the form as owner; cancelling leaves txtFileName
                            // unchanged.
                            if (openDlg.ShowDialog(_form) == DialogResult.OK)
                            {
                                txtFileName.Text = openDlg.FileName;
                            }
                        }
                    }
                    break;
                case DialogType.ExportFile:
                    {
                        using (SaveFileDialog saveDlg = new SaveFileDialog())
                        {
                            if ((fileType) == ImportExportFileType.CSVComma)
                            {
                                saveDlg.Filter = @"CSV files (*.csv)|*.csv";
                            }
                            else if ((fileType) == ImportExportFileType.CSVTab)
                            {
                                saveDlg.Filter = @"Text files (*.txt)|*.txt";
                            }
                            else if ((fileType) == ImportExportFileType.XML)
                            {
                                saveDlg.Filter = @"XML files (*.xml)|*.xml";
                            }
                            // The current text seeds the save dialog, so a name that was typed or
                            // browsed earlier is proposed again.
                            if (!string.IsNullOrWhiteSpace(txtFileName.Text))
                            {
                                saveDlg.FileName = txtFileName.Text;
                            }
                            if (saveDlg.ShowDialog(_form) == DialogResult.OK)
                            {
                                txtFileName.Text = saveDlg.FileName;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        /// <returns>string</returns>
        private string GetFileExtension()
        {
            // Supplies the extension CmdOK_Click appends when the typed name has none. An index
            // outside the three known types, such as -1 when nothing is checked, falls back to
            // .txt.
            switch ((ImportExportFileType)(optfileType.CheckedIndex))
            {
                case ImportExportFileType.CSVComma:
                    {
                        return ".csv";
                    }
                case ImportExportFileType.CSVTab:
                    {
                        return ".txt";
                    }
                case ImportExportFileType.XML:
                    {
                        return ".xml";
                    }
                default:
                    return ".txt";
            }
        }

        /// <summary>
        /// Import Data from '<paramref name="filePath"/>' to the UI.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="importExportFileType">Type of the import export file.</param>
        /// <returns>Task of bool whether Import succeed or not</returns>
        private async Task<bool> ImportDataAsync(string filePath, ImportExportFileType importExportFileType)
        {
            // Counters for rows the controller rejects: a -1 result counts as not found and a -2
            // as a field parsing error.
            var totalNotFound = 0;
            var totalParsingFieldError = 0;
            // Collected as the common Entry base type, so the de-duplication and the controller
            // loop below are written once for every worksheet kind.
            IList<Entry> contents = new List<Entry>();

            #region Import Operation

            try
            {
                // Each case pairs a contents wrapper with its entry type and copies the parsed
                // entries into the shared list. A kind with no case here leaves the list empty,
                // and the import still returns true and reports zero rows.
                switch (_form.DataSourceKind)
                {
                    case DataSourceKind.Worksheet251:
                        {
                            var worksheetContents = new Worksheet251Contents();
                            var inputContent = new List<Entry251>();
                            ImportDataProcess<Worksheet251Contents, Entry251>(filePath, importExportFileType, inputContent, worksheetContents);
                            foreach (Entry251 entry in inputContent)
                            {
                                contents.Add(entry);
                            }
                            break;
                        }
                    case DataSourceKind.Worksheet261:
                        {
                            var worksheetContents = new Worksheet261Contents();
                            var inputContent = new List<Entry261>();
                            ImportDataProcess<Worksheet261Contents, Entry261>(filePath, importExportFileType, inputContent, worksheetContents);
                            foreach (Entry261 entry in inputContent)
                            {
                                contents.Add(entry);
                            }
                            break;
                        }
                    case DataSourceKind.Worksheet303:
                        {
                            var worksheetContents = new Worksheet303Contents();
                            var inputContent = new List<Entry303>();
                            ImportDataProcess<Worksheet303Contents, Entry303>(filePath, importExportFileType, inputContent, worksheetContents);
                            foreach (var entry in inputContent)
                            {
                                contents.Add(entry);
                            }
                            break;
                        }
                    case DataSourceKind.Worksheet304:
                        {
                            var worksheetContents = new Worksheet304Contents();
                            var inputContent = new List<Entry304>();
                            ImportDataProcess<Worksheet304Contents, Entry304>(filePath, importExportFileType, inputContent, worksheetContents);
                            foreach (var entry in inputContent)
                            {
                                contents.Add(entry);
                            }
                            break;
                        }
                    case DataSourceKind.Worksheet308:
                        {
                            if (_controller.IsMultipleStoreInOneWorksheet)
                            {
                                var worksheetContents = new Worksheet308Contents();
                                var inputContent = new List<Entry308>();
                                ImportDataProcess<Worksheet308Contents, Entry308>(filePath, importExportFileType, inputContent, worksheetContents);
                                foreach (var entry in inputContent)
                                {
                                    // A single 308 entry whose restock level or reorder point
                                    // prints longer than 11 characters rejects the whole file. The
                                    // exception passes the combined header names and the limit
                                    // into the shared message resource.
                                    if (entry.RestockLevel.ToString().Length > RestockLevelAndReorderPointMaxLength || entry.ReorderPoint.ToString().Length > RestockLevelAndReorderPointMaxLength)
                                    {
                                        var headerName = AppResource.LOTMATRIX_PREV_REORDERPOINT + "/" + AppResource.LOTMATRIX_PREV_RESTOCKLEV;
                                        // Thrown as InvalidXmlFormatException even for delimited
                                        // files, so the user sees it through the XML catch below.
                                        // This happens before the grid is cleared, so nothing is
                                        // imported.
                                        throw new InvalidXmlFormatException(string.Format(CentralResource.MSG_VALID_FIELD_LENGTH, headerName, RestockLevelAndReorderPointMaxLength));
                                    }
                                    contents.Add(entry);
                                }
                            }
                            else
                            {
                                var worksheetContents = new Worksheet308PerStoreContents();
                                var inputContent = new List<Entry308PerStore>();
                                ImportDataProcess<Worksheet308PerStoreContents, Entry308PerStore>(filePath, importExportFileType, inputContent, worksheetContents);
                                foreach (var entry in inputContent)
                                {
                                    // The per-store entry also carries a new restock level and a
                                    // new reorder point, so four values are checked against the
                                    // same limit.
                                    if (entry.RestockLevel.ToString().Length > RestockLevelAndReorderPointMaxLength || entry.ReorderPoint.ToString().Length > RestockLevelAndReorderPointMaxLength || entry.NewRestockLevel.ToString().Length > RestockLevelAndReorderPointMaxLength || entry.NewReorderPoint.ToString().Length > RestockLevelAndReorderPointMaxLength)
                                    {
                                        var headerName = AppResource.LOTMATRIX_PREV_REORDERPOINT + "/" + AppResource.LBL_NEW + " " + AppResource.LOTMATRIX_PREV_REORDERPOINT
                                            + "/" + AppResource.LOTMATRIX_PREV_RESTOCKLEV + "/" + AppResource.LBL_NEW + " " + AppResource.LOTMATRIX_PREV_RESTOCKLEV;
                                        throw new InvalidXmlFormatException(string.Format(CentralResource.MSG_VALID_FIELD_LENGTH, headerName, RestockLevelAndReorderPointMaxLength));
                                    }
                                    contents.Add(entry);
                                }
                            }
                        }
                        break;
                    case DataSourceKind.Worksheet330:
                        {
                            var worksheetContents = new Worksheet330Contents();
                            var inputContent = new List<Entry330>();
                            ImportDataProcess<Worksheet330Contents, Entry330>(filePath, importExportFileType, inputContent, worksheetContents);
                            foreach (var entry in inputContent)
                            {
                                contents.Add(entry);
                            }
                            break;
                        }
                    case DataSourceKind.Worksheet340:
                        {
                            // The cost right selects the extended 340 entry type, the same rule
                            // ExportData applies, so the expected layout matches what this user
                            // would export.
                            if (_isShowCostInfo)
                            {
                                var worksheetContents = new Worksheet340ExtendContents();
                                var inputContent = new List<Entry340Extend>();
                                ImportDataProcess<Worksheet340ExtendContents, Entry340Extend>(filePath, importExportFileType, inputContent, worksheetContents);
                                foreach (var entry in inputContent)
                                {
                                    contents.Add(entry);
                                }
                            }
                            else
                            {
                                var worksheetContents = new Worksheet340Contents();
                                var inputContent = new List<Entry340>();
                                ImportDataProcess<Worksheet340Contents, Entry340>(filePath, importExportFileType, inputContent, worksheetContents);
                                foreach (var entry in inputContent)
                                {
                                    contents.Add(entry);
                                }
                            }
                        }
                        break;
                    case DataSourceKind.Worksheet351:
                        {
                            var worksheetContents = new Worksheet351Contents();
                            var inputContent = new List<Entry351>();
                            ImportDataProcess<Worksheet351Contents, Entry351>(filePath, importExportFileType, inputContent, worksheetContents);
                            foreach (var entry in inputContent)
                            {
                                contents.Add(entry);
                            }
                        }
                        break;
                }
            }
            catch (InvalidCsvFormatException csvEx)
            {
                // Every catch returns false, which keeps the dialog open and lets CmdOK_Click
                // re-enable its buttons.
                MessageBox.Show(csvEx.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (InvalidXmlFormatException xmlEx)
            {
                MessageBox.Show(xmlEx.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception)
            {
                // Any other failure, including file access errors, is reported with this
                // missing-fields text rather than its own message.
                MessageBox.Show("The one or more data fields is missing in file to be imported. Data import will be terminated.\n", CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            #endregion Import Operation

            #region Show Result Operation

            // The existing grid is cleared only when the file produced at least one entry, so an
            // empty file leaves the current rows in place.
            if (contents.Any())
            {
                _controller.ClearDataGrid();
                //clear the duplicated ItemLookupCode
                contents = contents.GroupBy(x => x.ItemLookupCode).Select(x => x.First()).ToList();
                // Duplicates have been removed keeping the first occurrence in file order, e.g.
                // codes A, B, A give A then B. The row counts in the messages below are taken
                // after this step.
                foreach (var item in contents)
                {
                    // Entries are sent one at a time and each is awaited before the next. Only -1
                    // and -2 are counted; any other result value is not tallied.
                    var result = await _controller.ImportContent(item, item.ItemLookupCode, 1);
                    if (result == -1)
                    {
                        totalNotFound++;
                    }
                    if (result == -2)
                    {
                        totalParsingFieldError++;
                    }
                }
            }

            // Not-found rows take priority: when both kinds of problem occur, only the not-found
            // message appears. TotalContentNotFound is set only in that case.
            if (totalNotFound != 0)
            {
                _controller.TotalContentNotFound = totalNotFound;
                MessageBox.Show($"{contents.Count} rows imported.\n" + totalNotFound.ToString() + @" records(s) do not exist in the database and cannot be imported. These records are displayed in Orange and should be removed from the worksheet.",
                                    CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (totalParsingFieldError != 0)
            {
                MessageBox.Show($@"{contents.Count} rows imported successfully with invalid values. Ensure to enter the correct values before saving changes to this worksheet.",
                    CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show($@"{contents.Count} rows imported.",
                    CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            #endregion Show Result Operation
            // True is returned even when some rows were not found or had invalid values, so the
            // form closes after these warnings.
            return true;
        }

        /// <summary>
        /// Imports the data process.
        /// </summary>
        /// <typeparam name="T1">generic type</typeparam>
        /// <typeparam name="T2">generic type</typeparam>
        /// <param name="filePath">The file path.</param>
        /// <param name="importExportFileType">Type of the import export file.</param>
        /// <param name="contents">The contents.</param>
        /// <param name="worksheetContents">The worksheet contents.</param>
        private void ImportDataProcess<T1, T2>(string filePath, ImportExportFileType importExportFileType, IList<T2> contents, WorksheetContents<T2> worksheetContents)
            where T1 : WorksheetContents<T2>
            where T2 : Entry
        {
            // XML files are read twice: first as raw text for ValidateXml, then again from the
            // path for deserialization.
            if (importExportFileType == ImportExportFileType.XML)
            {
                // The whole file is loaded into memory for the text checks in ValidateXml.
                var test = File.ReadAllText(filePath);
                //Validate the XML format
                ValidateXml<T2>(test);
                 //De-serialize XML to object
                worksheetContents = (WorksheetContents<T2>)DeserializeXML<T1>(filePath);
                // The deserialized T1 replaces the worksheetContents argument only locally.
                // Entries reach the caller solely by being added to contents.
                foreach (var item in worksheetContents.Entry)
                {
                    contents.Add(item);
                }
            }
            else
            {
                // Any type other than comma delimited uses tab here; XML never reaches this
                // branch. The file is opened read-only with FileShare.ReadWrite, so it can be read
                // while another program still has it open for writing.
                var separator = importExportFileType == ImportExportFileType.CSVComma ? ',' : '\t';
                //De-serialize CSV to object
                using (var fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var bs = new BufferedStream(fileStream))
                using (var sr = new StreamReader(bs))
                {
                    // These serializer settings match those in ExportProcess, so a delimited file
                    // written by export is read back with the same options.
                    CsvSerializer<T2> csvSerializer = new CsvSerializer<T2>();
                    csvSerializer.Separator = separator;
                    csvSerializer.UseLineNumbers = false;
                    csvSerializer.IgnoreEmptyLines = true;
                    csvSerializer.IgnoreReferenceTypesExceptString = true;
                    // Errors from Deserialize are not caught here. They propagate to
                    // ImportDataAsync, which shows them and returns false.
                    var csvContent = csvSerializer.Deserialize(sr);
                    foreach (var item in csvContent)
                    {
                        contents.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the XML.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlContent">Content of the XML.</param>
        private void ValidateXml<T>(string xmlContent) where T : Entry
        {
            try
            {
                //check whther the XML file can be read or not
                var xmlDoc = new XmlDocument();
                // Clearing the resolver stops LoadXml from fetching external DTDs or entities that
                // the file references.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlContent);
            }
            catch (Exception)
            {
                // Any parse failure becomes one message naming the file from txtFileName rather
                // than from the path argument. The two are the same when the import starts from
                // CmdOK_Click.
                throw new InvalidXmlFormatException(
                    $@"The file '{(new FileInfo(txtFileName.Text).Name)}' could not be downloaded. Data import will be terminated");
            }
            // The field check is a plain substring search over the raw text for each writable
            // property name of T. A name counts as present if it appears anywhere, for example
            // inside a longer name or inside a value.
            var propertyInfos = typeof(T).GetProperties().Where(pInfo => pInfo.CanWrite).ToList();
            var count = 0;
            foreach (PropertyInfo property in propertyInfos)
            {
                var name = property.Name;
                //Check whether the xml file contains the attribute
                if (!xmlContent.Contains(name))
                {
                    count++;
                }
            }
            // Example: with 10 writable properties of which 2 names are absent, the message reads
            // Expect 10 data fields and There are 8 fields.
            if (count != 0)
            {
                throw new InvalidXmlFormatException(
                $@"Invalid xml data format. Expect {propertyInfos.Count()} data fields. There are {(propertyInfos.Count() - count)} fields on this record. Data import will be terminated.");
            }
            //Check the filed priceEx and extend is not allowed if not allow to see the cost column permission
            if (!_isShowCostInfo)
            {
                // Each cost tag found adds one to the reported count, e.g. 10 expected fields plus
                // both tags gives There are 12 fields. One tag is enough to reject the file.
                var colCount = 0;
                if (xmlContent.Contains(PRICE_COLUMN))
                {
                    colCount++;
                }
                if (xmlContent.Contains(EXTENDED_COLUMN))
                {
                    colCount++;
                }
                if(colCount>0)
                {
                    throw new InvalidXmlFormatException(
                    $@"Invalid xml data format. Expect {propertyInfos.Count()} data fields. There are {(propertyInfos.Count() + colCount)} fields on this record. Data import will be terminated.");
                }
            }
        }

        /// <summary>
        /// Export data
        /// </summary>
        /// <param name="rows">list worksheet record</param>
        /// <param name="filePath">file full path</param>
        /// <param name="importExportFileType">file format type</param>
        /// <returns>record count</returns>
        private int ExportData(RowsCollection rows, string filePath, ImportExportFileType importExportFileType)
        {
            // An empty grid returns 0 before any directory or file is created, so no empty file is
            // written.
            if (rows.Count == 0)
                return 0;

            // Every supported kind follows the same order: build the contents with its header
            // name, copy the rows, make sure the directory and file exist, write, then return the
            // entry count.
            switch (_form.DataSourceKind)
            {
                case DataSourceKind.Worksheet251:
                    var w251 = new Worksheet251Contents
                    {
                        Name = GetXMLHeaderName(),
                        Entry = new List<Entry251>()
                    };

                    PopulateDataContent(rows, w251);
                    if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    }
                    if (!File.Exists(filePath))
                    {
                        // Creates an empty file and releases its handle at once, so the writer in
                        // ExportProcess can open it. ExportProcess replaces the file's content in
                        // either format.
                        File.Create(filePath).Dispose();
                    }
                    ExportProcess(filePath, importExportFileType, w251);
                    // The count is the number of entries built from grid rows, one per row in
                    // rows.
                    return w251.Entry.Count();

                case DataSourceKind.Worksheet261:
                    var w261 = new Worksheet261Contents
                    {
                        Name = GetXMLHeaderName(),
                        Entry = new List<Entry261>()
                    };
                    PopulateDataContent(rows, w261);
                    if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    }
                    if (!File.Exists(filePath))
                    {
                        File.Create(filePath).Dispose();
                    }
                    ExportProcess(filePath, importExportFileType, w261);
                    return w261.Entry.Count();

                case DataSourceKind.Worksheet303:
                    var w303 = new Worksheet303Contents
                    {
                        Name = GetXMLHeaderName(),
                        Entry = new List<Entry303>()
                    };

                    PopulateDataContent(rows, w303);
                    if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    }
                    if (!File.Exists(filePath))
                    {
                        File.Create(filePath).Dispose();
                    }
                    ExportProcess(filePath, importExportFileType, w303);
                    return w303.Entry.Count();

                case DataSourceKind.Worksheet304:
                    var w304 = new Worksheet304Contents
                    {
                        Name = GetXMLHeaderName(),
                        Entry = new List<Entry304>()
                    };

                    PopulateDataContent(rows, w304);
                    if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    }
                    if (!File.Exists(filePath))
                    {
                        File.Create(filePath).Dispose();
                    }
                    ExportProcess(filePath, importExportFileType, w304);
                    return w304.Entry.Count();

                case DataSourceKind.Worksheet308:
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                        }
                        if (!File.Exists(filePath))
                        {
                            File.Create(filePath).Dispose();
                        }
                        // For 308 the directory and file are prepared before choosing between the
                        // multi-store and per-store types. The count is read before writing, which
                        // gives the same number because ExportProcess does not change the entry
                        // list.
                        int exportCount = 0;
                        if (_controller.IsMultipleStoreInOneWorksheet)
                        {
                            var w3081 = new Worksheet308Contents
                            {
                                Name = GetXMLHeaderName(),
                                Entry = new List<Entry308>()
                            };
                            PopulateDataContent(rows, w3081);
                            exportCount = w3081.Entry.Count();
                            ExportProcess(filePath, importExportFileType, w3081);
                        }
                        else
                        {
                            var w3082 = new Worksheet308PerStoreContents
                            {
                                Name = GetXMLHeaderName(),
                                Entry = new List<Entry308PerStore>()
                            };
                            PopulateDataContent(rows, w3082);
                            exportCount = w3082.Entry.Count();
                            ExportProcess(filePath, importExportFileType, w3082);
                        }
                        return exportCount;
                    }
                case DataSourceKind.Worksheet330:
                    {
                        var w330 = new Worksheet330Contents
                        {
                            Name = GetXMLHeaderName(),
                            Entry = new List<Entry330>()
                        };
                        PopulateDataContent(rows, w330);
                        if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                        }
                        if (!File.Exists(filePath))
                        {
                            File.Create(filePath).Dispose();
                        }
                        ExportProcess(filePath, importExportFileType, w330);
                        return w330.Entry.Count();
                    }
                case DataSourceKind.Worksheet340:
                    {
                        // Without the cost right the plain 340 type is exported; with it, the
                        // extended type is used, matching the choice made on import.
                        if (!_isShowCostInfo)
                        {
                            var w340 = new Worksheet340Contents
                            {
                                Name = GetXMLHeaderName(),
                                Entry = new List<Entry340>()
                            };
                            PopulateDataContent(rows, w340);
                            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                            }
                            if (!File.Exists(filePath))
                            {
                                File.Create(filePath).Dispose();
                            }
                            ExportProcess(filePath, importExportFileType, w340);
                            return w340.Entry.Count();
                        }
                        else
                        {
                            var w340 = new Worksheet340ExtendContents
                            {
                                Name = GetXMLHeaderName(),
                                Entry = new List<Entry340Extend>()
                            };
                            PopulateDataContent(rows, w340);
                            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                            }
                            if (!File.Exists(filePath))
                            {
                                File.Create(filePath).Dispose();
                            }
                            ExportProcess(filePath, importExportFileType, w340);
                            return w340.Entry.Count();
                        }
                    }
                case DataSourceKind.Worksheet351:
                    {
                        var w351 = new Worksheet351Contents
                        {
                            Name = GetXMLHeaderName(),
                            Entry = new List<Entry351>()
                        };
                        PopulateDataContent(rows, w351);
                        if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                        }
                        if (!File.Exists(filePath))
                        {
                            File.Create(filePath).Dispose();
                        }
                        ExportProcess(filePath, importExportFileType, w351);
                        return w351.Entry.Count();
                    }
                // These kinds, and any other value, write nothing and return 0. CmdOK_Click still
                // reports 0 rows exported.
                case DataSourceKind.Worksheet270:
                case DataSourceKind.Worksheet380:
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Populates the data content.
        /// </summary>
        /// <typeparam name="T">generic type</typeparam>
        /// <param name="rows">Rows</param>
        /// <param name="worksheetContents">The worksheet contents.</param>
        private void PopulateDataContent<T>(RowsCollection rows, WorksheetContents<T> worksheetContents) where T : Entry
        {
            // Every public property of T is mapped. Each one needs a grid column named by its
            // HeaderContent attribute or, without that attribute, by the property name.
            List<PropertyInfo> propertyInfos = typeof(T).GetProperties().ToList();

            // One new entry is made per grid row through Activator.CreateInstance, which needs a
            // public parameterless constructor on T.
            foreach (UltraGridRow row in rows)
            {
                //object instance
                object instance = Activator.CreateInstance(typeof(T));

                foreach (PropertyInfo property in propertyInfos)
                {
                    string name = property.Name;
                    HeaderContent attr = (HeaderContent)Attribute.GetCustomAttribute(property, typeof(HeaderContent));
                    if (attr != null)
                    {
                        name = attr.Name;//column header name
                    }
                    // The cell is looked up by column key using the name chosen above.
                    object value = row.Cells[name].Value;//column value
                    // The type-name test also matches nullable DateTime, whose type name contains
                    // System.DateTime. DBNull becomes null, and any other value is cast directly
                    // to DateTime?.
                    if (value?.GetType().ToString() == "System.DateTime" || property.PropertyType.ToString().Contains("System.DateTime"))
                    {
                        DateTime? dt = Convert.IsDBNull(value) ? (DateTime?)null : (DateTime?)value;
                        property.SetValue(instance, dt, null);
                    }
                    else
                    {
                        if (value?.GetType() == typeof(string))
                        {
                            // Strings lose trailing whitespace only, e.g. "ABC  " becomes "ABC";
                            // leading spaces are kept.
                            property.SetValue(instance, value != null ? value.ToString().TrimEnd() : null, null);
                        }
                        else
                        {
                            // Non-string values go through ChangeType with the property's type,
                            // while a null cell stays null without conversion.
                            property.SetValue(instance, value?.ChangeType(property.PropertyType), null);
                        }
                    }
                }
                // Entries are added in the order of the rows collection, so the file keeps the
                // grid's row order.
                worksheetContents.Entry.Add((T)instance);
            }
        }

        /// <summary>
        /// Exports the process.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath">The file path.</param>
        /// <param name="importExportFileType">Type of the import export file.</param>
        /// <param name="worksheetContents">The worksheet contents.</param>
        private void ExportProcess<T>(string filePath, ImportExportFileType importExportFileType, WorksheetContents<T> worksheetContents) where T : Entry
        {
            // The XML is built as one string in memory and then written. StreamWriter with a path
            // replaces any existing content.
            if (importExportFileType == ImportExportFileType.XML)
            {
                //Serialize object to xml file
                var xml = SerializeXML(worksheetContents);
                using (var streamWriter = new StreamWriter(filePath))
                {
                    streamWriter.Write(xml);
                }
            }
            else
            {
                //Serialize object to csv file
                var separator = (importExportFileType == ImportExportFileType.CSVComma ? ',' : '\t');
                // FileMode.Create truncates an existing file, so nothing remains from a longer
                // earlier export.
                using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    // Same settings as the delimited reader in ImportDataProcess.
                    CsvSerializer<T> sr = new CsvSerializer<T>()
                    {
                        Separator = separator,
                        UseLineNumbers = false,
                        IgnoreEmptyLines = true,
                        IgnoreReferenceTypesExceptString = true
                    };
                    // The entries are copied into a new IList<T>, and that list, not the contents
                    // wrapper, is handed to Serialize.
                    IList<T> contents = new List<T>();
                    foreach (var item in worksheetContents.Entry)
                    {
                        contents.Add(item);
                    }
                    sr.Serialize(fileStream, contents);
                }
            }
        }

        /// <summary>
        /// Gets the name of the XML header.
        /// </summary>
        /// <returns>xml header</returns>
        private string GetXMLHeaderName()
        {
            // The header is a fixed label for each kind. Worksheet251, Worksheet351 and any other
            // unlisted kind get an empty name.
            switch (_form.DataSourceKind)
            {
                case DataSourceKind.Worksheet261:
                    return "206 Download Items";

                case DataSourceKind.Worksheet303:
                    return "303 Change Ordering Info";

                case DataSourceKind.Worksheet304:
                    return "304 Change Item Prices (Regular)";

                case DataSourceKind.Worksheet308:
                    return "308 Change Item Restocking Info";

                case DataSourceKind.Worksheet330:
                    return "330 Inventory Transfer";

                case DataSourceKind.Worksheet340:
                    return "340 PO Planner";
            }
            return "";
        }

        /// <summary>
        /// Serializes the XML.
        /// </summary>
        /// <param name="dataToSerialize">The data to serialize.</param>
        /// <returns>xml string</returns>
        public string SerializeXML(object dataToSerialize)
        {
            // A null argument yields null rather than an empty string.
            if (dataToSerialize == null) return null;

            // The XML is written into an in-memory writer so it can be returned as one string for
            // ExportProcess to save.
            using (StringWriter stringwriter = new Utf8StringWriter())
            {
                var serializerNamespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
                // its default xsi and xsd namespace declarations to the root element.
                serializerNamespaces.Add("", "");
                // The serializer is built for the runtime type, so whatever concrete contents type
                // ExportProcess received is written with all of its members.
                var serializer = new System.Xml.Serialization.XmlSerializer(dataToSerialize.GetType());
                serializer.Serialize(stringwriter, dataToSerialize, serializerNamespaces);
                return stringwriter.ToString();
            }
        }

        /// <summary>
        /// Deserializes the XML.
        /// </summary>
        /// <typeparam name="T">generic type</typeparam>
        /// <param name="filePath">The file path.</param>
        /// <returns>T</returns>
        public T DeserializeXML<T>(string filePath)
        {
            // The file is opened for reading with FileShare.Read, so other readers are allowed but
            // writers are not while deserializing.
            using (var fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var bs = new BufferedStream(fileStream))
            using (var sr = new StreamReader(bs))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                // Errors from Deserialize propagate to ImportDataAsync; ImportDataProcess casts
                // the result to the contents base type.
                return (T)serializer.Deserialize(sr);
            }
        }
    }
}
