/*
 * Wraps grid export and printing behind three calls that each take a grid. ExportExcel and
 * ExportPDF ask for a file name, export under a wait cursor, and open the file with the program
 * the shell associates with it. Print binds the grid to a shared print document and shows its
 * preview dialog. Each exporter, dialog and print document is created once per manager and reused,
 * so settings from one call, such as the last file name, carry into the next.
 */
namespace MELDADEX.APP.Forms
{
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Win.Printing;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinGrid.DocumentExport;
    using Infragistics.Win.UltraWinGrid.ExcelExport;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;

    public class GridExtManager : Component
    {
        #region Private Fields

        /// <summary>
        /// Owns the exporters, print document and preview dialog, so Dispose releases them
        /// together.
        /// </summary>
        private IContainer components;
        private UltraGridExcelExporter ultraGridExcel;
        private UltraGridPrintDocument ultraGridPrint;
        private UltraPrintPreviewDialog ultraPrintPreview;
        private SaveFileDialog saveFileExcel;
        private UltraGridDocumentExporter ultraGridExport;
        private SaveFileDialog saveFilePDF;

        #endregion Private Fields

        #region Public Constructors

        public GridExtManager()
        {
            // start
            InitializeComponent();
            InitializeComponent2();
        }

        /// <summary>
        /// Adding to the container lets the host dispose this component along with its other
        /// components.
        /// </summary>
        public GridExtManager(IContainer container)
        {
            // start
            container.Add(this);

            // init
            InitializeComponent();
            InitializeComponent2();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// The preview dialog is bound to the print document once here; Print only changes the grid
        /// and page settings on that document.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ultraGridExcel = new UltraGridExcelExporter(components);
            ultraGridPrint = new UltraGridPrintDocument(components);
            ultraPrintPreview = new UltraPrintPreviewDialog(components);
            saveFileExcel = new SaveFileDialog();
            ultraGridExport = new UltraGridDocumentExporter(components);
            saveFilePDF = new SaveFileDialog();

            // print document
            ultraGridPrint.DocumentName = "Preview";

            // print preview
            ultraPrintPreview.Document = ultraGridPrint;
            ultraPrintPreview.Name = "ultraPrintPreview";
        }

        private void InitializeComponent2()
        {
            // excel
            saveFileExcel.CreatePrompt = false;
            // With OverwritePrompt off, choosing an existing file replaces it without asking; the
            // dialogs start in the user's documents folder.
            saveFileExcel.OverwritePrompt = false;
            saveFileExcel.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileExcel.Filter = "Excel Files (*.xls)|*.xls|All files (*.*)|*.*";

            // pdf
            saveFilePDF.CreatePrompt = false;
            saveFilePDF.OverwritePrompt = false;
            saveFilePDF.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFilePDF.Filter = "Portable Document Files (*.pdf)|*.pdf|All files (*.*)|*.*";
        }

        #endregion Private Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// A null grid throws before any dialog is shown. Cancelling or an empty file name returns
        /// quietly, and any exception from exporting or opening the file is passed to
        /// Dialog.HandleError.
        /// </summary>
        public void ExportExcel(UltraGrid grid)
        {
            //Excel Export
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            // show dialog
            if (saveFileExcel.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // init
            string path = saveFileExcel.FileName;

            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            //export
            try
            {
                using (WaitCursor cursor = new WaitCursor())
                {
                    ultraGridExcel.Export(grid, path);

                    //open excel
                    if (!File.Exists(path))
                    {
                        // Skips the shell launch when no file was written at the chosen path.
                        return;
                    }

                    Process.Start(path);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }

        public void ExportPDF(UltraGrid grid, bool portrait)
        {
            //PDF Export
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            // show dialog
            if (saveFilePDF.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // init
            string path = saveFilePDF.FileName;

            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            //export
            try
            {
                using (WaitCursor cursor = new WaitCursor())
                {
                    // Orientation is set on every call because the exporter is shared between
                    // calls.
                    ultraGridExport.TargetPaperOrientation = portrait ? PageOrientation.Portrait : PageOrientation.Landscape;

                    ultraGridExport.Export(grid, path, GridExportFileFormat.PDF);

                    //open pdf
                    if (!File.Exists(path))
                    {
                        return;
                    }

                    Process.Start(path);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Landscape is the inverse of portrait. A negative page count leaves FitWidthToPages
        /// unchanged on the shared document, so Print(g, true, 2) followed by Print(g, true, -1)
        /// still fits the width to 2 pages. Printing itself is started from the modal preview.
        /// </summary>
        public void Print(UltraGrid grid, bool portrait, int pages)
        {
            //Print
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            //init print preview
            ultraGridPrint.Grid = grid;

            //set orientation
            ultraGridPrint.DefaultPageSettings.Landscape = !portrait;

            // set numer of pages
            if (pages >= 0)
            {
                ultraGridPrint.FitWidthToPages = pages;
            }

            // export
            ultraPrintPreview.ShowDialog();
        }

        #endregion Public Methods
    }
}
