// Stand-in for the Infragistics WinForms controls: the grid's Excel and document exporters. Both
// write the grid's visible columns and rows as CSV text to the file the caller names.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Infragistics.Documents.Reports.Report;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>Writes a grid as CSV: a header line of captions, then a line for each row that shows.</summary>
    internal static class GridCsv
    {
        public static void Write(UltraGrid grid, string fileName, Func<UltraGridRow, bool> include)
        {
            UltraGridColumn[] columns = grid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ThenBy(c => c.Index).ToArray();
            var text = new StringBuilder();
            text.AppendLine(string.Join(",", columns.Select(c => Quote(c.Header.Caption))));
            foreach (UltraGridRow row in grid.Rows.Where(r => !r.Hidden))
            {
                if (include(row))
                {
                    text.AppendLine(string.Join(",", columns.Select(c => Quote(row.Cells[c].Text))));
                }
            }
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter()
        {
        }

        public UltraGridExcelExporter(IContainer container)
        {
            container.Add(this);
        }

        public void Export(UltraGrid grid, string fileName)
        {
            // Writes CSV text to the named file, unlike Infragistics, whose Excel exporter writes
            // an Excel workbook.
            GridCsv.Write(grid, fileName, r => true);
        }
    }
}

namespace Infragistics.Win.UltraWinGrid.DocumentExport
{
    public enum GridExportFileFormat { PDF, XPS }

    public class DocumentExportInitializeRowEventArgs : CancelEventArgs
    {
        public DocumentExportInitializeRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
        public bool SkipRow { get; set; }
        public bool SkipDescendants { get; set; }
    }

    public delegate void DocumentExportInitializeRowEventHandler(object sender, DocumentExportInitializeRowEventArgs e);

    public class UltraGridDocumentExporter : Component
    {
        public UltraGridDocumentExporter()
        {
        }

        public UltraGridDocumentExporter(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Export never reads this property, unlike Infragistics, where it sets the page
        /// orientation of the exported document.
        /// </summary>
        public PageOrientation TargetPaperOrientation { get; set; }

        /// <summary>Raised for each row before it is written; SkipRow leaves it out.</summary>
        public event DocumentExportInitializeRowEventHandler InitializeRow;

        public void Export(UltraGrid grid, string fileName, GridExportFileFormat format)
        {
            // The format argument is ignored and the file is always CSV text, unlike Infragistics,
            // which writes a PDF or an XPS document as the format asks.
            GridCsv.Write(grid, fileName, row =>
            {
                var e = new DocumentExportInitializeRowEventArgs(row);
                InitializeRow?.Invoke(this, e);
                return !e.SkipRow && !e.Cancel;
            });
        }
    }
}
