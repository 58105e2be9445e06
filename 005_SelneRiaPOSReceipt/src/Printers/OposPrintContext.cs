/*
 * Works out how many printer characters fit on one receipt line and splits that count among table
 * columns. A font change picks a line width from RecLineCharList. Changing RecLineChars or
 * PageWidth recomputes CharPerLine from the page width, the current margin and the font's
 * horizontal scale. AddTable divides CharPerLine among the columns by their widths and keeps the
 * sizes in ColumnLengths until RemoveTable drops them.
 */
using SelneRia.POS.Receipt.Models.ReceiptNode;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.POS.Receipt.Printers
{
    public class OposPrintContext : PrintContext
    {
        private double pageWidth = 2.75;
        private int recLineChars;
        private Dictionary<ColumnHeaderNode, int> columnLengths;

        public Dictionary<ColumnHeaderNode, int> ColumnLengths => this.columnLengths ?? (this.columnLengths = new Dictionary<ColumnHeaderNode, int>());

        public List<int> RecLineCharList { get; set; }

        public int RecLineChars
        {
            get => this.recLineChars;
            set
            {
                if (this.recLineChars == value)
                    return;
                this.recLineChars = value;
                this.CalculateCharPerLine();
            }
        }

        public double PageWidth
        {
            get => this.pageWidth;
            set
            {
                if (this.pageWidth == value)
                    return;
                this.pageWidth = value;
                this.CalculateCharPerLine();
            }
        }

        public string LeftMarginChar { get; protected set; }

        public int CharPerLine { get; set; }

        protected override void AddTable(TableNode node)
        {
            base.AddTable(node);
            if (node.ColumHeaders.Count <= 0)
                return;
            // Each column but the last gets its share minus one character, which leaves a
            // one-character gap after it, and the last column takes the rest. Example: CharPerLine
            // 40 and widths 1, 1 and 2 give 10 characters per width unit, so the lengths are 9, 9
            // and 40 - 18 - 3 + 1 = 20, which with two gaps fills all 40.
            double sum = node.ColumHeaders.Sum(o => o.Width);
            double charsPerWidth = this.CharPerLine / sum;
            int usedChars = 0;
            for (int index = 0; index < node.ColumHeaders.Count - 1; ++index)
            {
                int columnLength = Math.Max((int)Math.Round(node.ColumHeaders[index].Width * charsPerWidth) - 1, 0);
                this.ColumnLengths[node.ColumHeaders[index]] = columnLength;
                usedChars += columnLength;
            }
            this.ColumnLengths[node.ColumHeaders.Last()] = Math.Max(this.CharPerLine - usedChars - node.ColumHeaders.Count + 1, 0);
        }

        protected override void RemoveTable(TableNode node)
        {
            foreach (ColumnHeaderNode colName in node.ColumHeaders)
                this.ColumnLengths.Remove(colName);
            base.RemoveTable(node);
        }

        protected override void OnApplyFont(FontNode font)
        {
            base.OnApplyFont(font);
            // Picks the smallest listed line width that is at least the font's Cpl, or the largest
            // width if Cpl reaches it. With a list of 42 and 56, Cpl 48 gives 56 and Cpl 30 gives
            // 42. The list must be non-null and non-empty, or Max throws.
            this.RecLineChars = font.Cpl >= this.RecLineCharList.Max() ? this.RecLineCharList.Max() : this.RecLineCharList.Where(o => o >= font.Cpl).Min();
            // The RecLineChars setter skips recalculation when the value is unchanged, but the new
            // font's ScaleH can still change CharPerLine.
            this.CalculateCharPerLine();
        }

        protected override void OnClearFont()
        {
            base.OnClearFont();
            if (this.CurrentFont != null)
                this.RecLineChars = (this.CurrentFont.Cpl >= this.RecLineCharList.Max() ? this.RecLineCharList.Max() : this.RecLineCharList.Where(o => o >= this.CurrentFont.Cpl).Min());
            this.CalculateCharPerLine();
        }

        private void CalculateCharPerLine()
        {
            this.CharPerLine = this.RecLineChars;
            // Margins in inches become whole characters by truncation: with 2.75 inches and 42
            // characters, a 0.25-inch margin gives 3. If RecLineChars is 0, CharPerLine ends at 0.
            double inchesPerChar = this.PageWidth / this.RecLineChars;
            double pageWidth = this.PageWidth;
            int leftMarginChars = 0;
            int rightMarginChars = 0;
            if (this.CurrentMargin != null)
            {
                double? margin = this.CurrentMargin.Left;
                if (margin > 0.0)
                    leftMarginChars = (int)(this.CurrentMargin.Left.Value / inchesPerChar);
                margin = this.CurrentMargin.Right;
                if (margin > 0.0)
                    rightMarginChars = (int)(this.CurrentMargin.Right.Value / inchesPerChar);
            }
            this.CharPerLine = Math.Max((int)(pageWidth / inchesPerChar) - leftMarginChars - rightMarginChars, 0);
            // Any horizontal scale above 1 halves the line, whatever the exact factor.
            if (this.CurrentFont != null && this.CurrentFont.ScaleH > 1.0)
                this.CharPerLine /= 2;
            this.LeftMarginChar = string.Empty.PadRight(Math.Max(leftMarginChars, 0), ' ');
        }
    }
}
