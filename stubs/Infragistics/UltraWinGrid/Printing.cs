// Stand-in for the Infragistics WinForms controls: printing a grid. The print document is a
// System.Drawing.Printing.PrintDocument that prints the grid's visible columns and rows as a text
// table, under the page header and over the page footer that InitializePrint sets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class LogicalPageLayoutInfo
    {
        public string PageHeader { get; set; }
        public string PageFooter { get; set; }
        public int PageHeaderHeight { get; set; }
        public int PageFooterHeight { get; set; }
        /// <summary>
        /// OnPrintPage draws the header and footer in a fixed black sans-serif font and never reads
        /// these appearances or border styles, unlike Infragistics, which applies them to the
        /// printed page.
        /// </summary>
        public Appearance PageHeaderAppearance { get; } = new Appearance();
        public Appearance PageFooterAppearance { get; } = new Appearance();
        public UIElementBorderStyle PageFooterBorderStyle { get; set; }
        public UIElementBorderStyle PageHeaderBorderStyle { get; set; }
    }

    public class CancelablePrintEventArgs : CancelEventArgs
    {
        public CancelablePrintEventArgs(PrintDocument printDocument) { PrintDocument = printDocument; }
        public PrintDocument PrintDocument { get; }
        public LogicalPageLayoutInfo DefaultLogicalPageLayoutInfo { get; } = new LogicalPageLayoutInfo();
    }

    public delegate void CancelablePrintEventHandler(object sender, CancelablePrintEventArgs e);

    public class UltraGridPrintDocument : PrintDocument
    {
        private LogicalPageLayoutInfo page;
        private int nextRow;

        public UltraGridPrintDocument()
        {
        }

        public UltraGridPrintDocument(IContainer container)
        {
            container.Add(this);
        }

        public UltraGrid Grid { get; set; }
        /// <summary>
        /// OnPrintPage never reads this property and always splits the page width equally among the
        /// columns, unlike Infragistics, where it scales the grid to fit that many pages across.
        /// </summary>
        public int FitWidthToPages { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            nextRow = 0;
            var args = new CancelablePrintEventArgs(this);
            if (Grid != null)
            {
                Grid.OnInitializePrint(args);
            }
            e.Cancel = args.Cancel;
            page = args.DefaultLogicalPageLayoutInfo;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (Grid == null)
            {
                return;
            }
            UltraGridColumn[] columns = Grid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToArray();
            UltraGridRow[] rows = Grid.Rows.Where(r => !r.Hidden).ToArray();
            Rectangle area = e.MarginBounds;
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            using (var bold = new Font(font, FontStyle.Bold))
            {
                float line = font.GetHeight(e.Graphics) + 2;
                float y = area.Top;
                if (page != null && !string.IsNullOrEmpty(page.PageHeader))
                {
                    e.Graphics.DrawString(page.PageHeader, bold, Brushes.Black, area.Left, y);
                    y += Math.Max(line * 2, page.PageHeaderHeight);
                }
                float width = columns.Length == 0 ? area.Width : (float)area.Width / columns.Length;
                for (int i = 0; i < columns.Length; i++)
                {
                    e.Graphics.DrawString(columns[i].Header.Caption, bold, Brushes.Black, new RectangleF(area.Left + i * width, y, width, line));
                }
                y += line;
                float bottom = area.Bottom - (page != null && !string.IsNullOrEmpty(page.PageFooter) ? line * 2 : 0);
                while (nextRow < rows.Length && y + line <= bottom)
                {
                    for (int i = 0; i < columns.Length; i++)
                    {
                        e.Graphics.DrawString(rows[nextRow].Cells[columns[i]].Text, font, Brushes.Black, new RectangleF(area.Left + i * width, y, width, line));
                    }
                    y += line;
                    nextRow++;
                }
                if (page != null && !string.IsNullOrEmpty(page.PageFooter))
                {
                    e.Graphics.DrawString(page.PageFooter, font, Brushes.Black, area.Left, area.Bottom - line);
                }
            }
            e.HasMorePages = nextRow < rows.Length;
        }
    }
}
