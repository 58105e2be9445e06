/*
 * Renders a receipt node tree to a UnifiedPOS receipt printer through POS for .NET. OnOpenPrinter
 * finds the device by logical or service object name, then claims and enables it and picks a code
 * page. OnPrint opens a print transaction, hands the tree to PrintNode, and lets
 * PrintInClosePrinter feed the paper and commit the transaction. The OnPrintNode overloads render
 * each node type: text and table rows become fixed-width lines joined by the ESC newline sequence
 * and sent through PrintText, which prefixes font sequences taken from the context, while barcodes
 * and pictures go to the device's own calls. Pictures pass through temporary BMP files that
 * OnClosePrinter deletes after closing the device.
 */
using Microsoft.PointOfService;
using SelneRia.POS.Core;
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.VisualBasic;
using System.Globalization;
using System.Windows;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.BaseDialogs;

namespace SelneRia.POS.Receipt.Printers
{
    public class OposReceiptPrinter : ReceiptPrinterBase<OposPrintContext>
    {
        /// <summary>
        /// Created on first use by the PosExplorer property and reused for device lookup and for
        /// creating the printer instance.
        /// </summary>
        private PosExplorer posExplorer;
        /// <summary>
        /// Device list filled lazily from PosExplorer and kept for the object's lifetime, so
        /// printers attached later are not seen by GetDevice.
        /// </summary>
        private DeviceCollection posPrinters;
        /// <summary>
        /// Paths of every temporary file written for pictures; OnClosePrinter deletes them and
        /// empties the list.
        /// </summary>
        private List<string> tempFiles;

        public OposReceiptPrinter(string printerName)
            : base(printerName, false)
        {

        }

        static readonly string ESCFeedPage = $"{(Char)27}|fP";
        static readonly string ESCNewLine = $"{(Char)27}|1lF";
        static readonly string ESCBoldOn = $"{(Char)27}|bC";
        static readonly string ESCUnderlineOn = $"{(Char)27}|uC";
        static readonly string ESCItalicOn = $"{(Char)27}|iC";
        static readonly string ESCReverse = $"{(Char)27}|rvC";
        static readonly string ESC3HightScale = $"{(Char)27}|4C";
        static readonly string ESC2HorizontalScale = $"{(Char)27}|2hC";
        static readonly string ESC2VerticalScale = $"{(Char)27}|2vC";
        static readonly string ESCCenter = $"{(Char)27}|cA";
        static readonly string ESCRight = $"{(Char)27}|rA";

        public PosExplorer PosExplorer
        {
            get
            {
                if (this.posExplorer == null)
                    this.posExplorer = new PosExplorer();

                return this.posExplorer;
            }
        }
        public DeviceCollection PosPrinters
        {
            get
            {
                if (this.posPrinters == null)
                    this.posPrinters = PosExplorer.GetDevices(DeviceType.PosPrinter);

                return this.posPrinters;
            }
        }

        /// <summary>
        /// Stays null until OpenPrinter assigns it. OnPrint and the node printers use it without a
        /// null check, so the printer must be opened before anything is printed.
        /// </summary>
        public PosPrinter CurrentPrinter
        {
            get;
            set;
        }

        protected List<string> TempFiles
        {
            get
            {
                if (this.tempFiles == null)
                    this.tempFiles = new List<string>();

                return this.tempFiles;
            }
        }

        protected override void OnPrint(SelneRia.POS.Receipt.Framework.Models.ReceiptNode.INode root, bool isGift, bool printDuplicate)
        {
            // Picture and barcode sizes divide RecLineWidth by PageWidth, so 2.75 sets how many
            // printer dots one node unit covers.
            OposPrintContext context = new OposPrintContext
            {
                PageWidth = 2.75,
                IsGift = isGift,
                PrintDuplicate = printDuplicate
            };
            // Reading the line-character properties can throw on some devices. In that case the
            // context falls back to a single 40-character width.
            try
            {
                context.RecLineCharList = CurrentPrinter.RecLineCharsList.ToList();
                context.RecLineChars = CurrentPrinter.RecLineChars;
            }
            catch
            {
                context.RecLineCharList = new List<int> { 40 };
                context.RecLineChars = 40;
            }

            // Starts a buffered transaction on the receipt station. Everything printed by the node
            // tree is held until PrintInClosePrinter commits it with
            // PrinterTransactionControl.Normal, so these three calls must stay in this order.
            CurrentPrinter.TransactionPrint(PrinterStation.Receipt, PrinterTransactionControl.Transaction);
            PrintNode(root as RootNode, context);
            PrintInClosePrinter();

            return;
        }
        /// <summary>
        /// A node carrying a font name applies it to the context before the base call and clears it
        /// afterwards. The font therefore covers whatever the base call prints for this node and no
        /// more.
        /// </summary>
        protected override void PrintNode(INode node, OposPrintContext context)
        {
            IFontCustomable itemHasFont = node as IFontCustomable;
            if (itemHasFont != null && !string.IsNullOrEmpty(itemHasFont.Font))
                context.ApplyFont(itemHasFont.Font);

            base.PrintNode(node, context);

            if (itemHasFont != null && !string.IsNullOrEmpty(itemHasFont.Font))
                context.ClearFont(itemHasFont.Font);

        }

        protected override void OnPrintNode(OposNode node, OposPrintContext context)
        {
            base.OnPrintNode(node, context);

            // The node's character set is only applied when the device lists it as supported.
            // Otherwise the current set stays as it is.
            if (CurrentPrinter.CharacterSetList.Contains(node.CharacterSet))
                CurrentPrinter.CharacterSet = node.CharacterSet;

        }

        /// <summary>
        /// Empty or whitespace-only barcode text prints nothing and returns before any rotation is
        /// applied.
        /// </summary>
        protected override void OnPrintNode(BarCodeNode node, OposPrintContext context)
        {
            if (string.IsNullOrWhiteSpace(node.Text))
                return;

            // The cast applies to node.Height alone, so the height is truncated before it is
            // multiplied. For example, Height 1.5 with RecLineHeight 24 gives 1 × 24 = 24 dots. A
            // height below 1 gives 0, which falls back to two line heights.
            int barCodeHeight = (int)node.Height * CurrentPrinter.RecLineHeight;
            if (barCodeHeight == 0)
                barCodeHeight = CurrentPrinter.RecLineHeight * 2;

            // Width is scaled from node units to dots. For example, Width 1.0 with RecLineWidth
            // 512 and PageWidth 2.75 gives 512 / 2.75 ≈ 186 dots; a zero result falls back to one
            // unit's worth.
            int barCodeWidth = (int)(node.Width * CurrentPrinter.RecLineWidth / context.PageWidth);
            if (barCodeWidth == 0)
                barCodeWidth = (int)(CurrentPrinter.RecLineWidth / context.PageWidth);

            // Center is the default, so any alignment other than Left or Right prints centered.
            int alignment = (int)BarCodeAlignment.Center;
            switch (node.Alignment)
            {
                case Alignment.Left:
                    alignment = (int)BarCodeAlignment.Left;
                    break;
                case Alignment.Right:
                    alignment = (int)BarCodeAlignment.Right;
                    break;
            }

            string text = node.Text;
            bool isBrotate = false;
            // Right-to-left only reverses the characters. The vertical directions rotate the
            // station only if the device lists the matching rotation, and isBrotate records
            // whether the rotation has to be undone after printing.
            switch (node.Direction)
            {
                case BarCodeDirection.msDRightToLeft:
                    text = Strings.StrReverse(text);
                    break;
                case BarCodeDirection.msDTopToBottom:
                    if (CurrentPrinter.RecBarCodeRotationList.Any<Rotation>((Func<Rotation, bool>)(o => o == Rotation.Left90)))
                    {
                        CurrentPrinter.RotatePrint(PrinterStation.Receipt, PrintRotation.Left90);
                        isBrotate = true;
                    }
                    break;
                case BarCodeDirection.msDBottomToTop:
                    if (CurrentPrinter.RecBarCodeRotationList.Any<Rotation>((Func<Rotation, bool>)(o => o == Rotation.Right90)))
                    {
                        CurrentPrinter.RotatePrint(PrinterStation.Receipt, PrintRotation.Right90);
                        isBrotate = true;
                    }
                    break;
            }

            CurrentPrinter.PrintBarCode(PrinterStation.Receipt, text, node.Style.ToBarCodeSymbology(), barCodeHeight, barCodeWidth, (int)alignment, node.PrintCaption ? BarCodeTextPosition.Below : BarCodeTextPosition.None);

            // Puts the station back to normal rotation so that later lines are not printed
            // rotated.
            if (isBrotate)
            {
                CurrentPrinter.RotatePrint(PrinterStation.Receipt, PrintRotation.Normal);
            }
        }
        /// <summary>
        /// Code 39 modulo-43 check character: each character's position in the table is summed and
        /// the sum mod 43 indexes back into the table. For example, "AB" gives 10 + 11 = 21, and
        /// position 21 is 'L'. Input is trimmed and upper-cased first.
        /// </summary>
        string GetBarcode39CheckModulo43CheckDigit(string barcode)
        {
            int Checksum;
            int I;
            const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
            string normalized = barcode.Trim().ToUpper();
            Checksum = 0;
            for (I = 0; I < normalized.Length; I++)
            {
                Checksum += digits.IndexOf(normalized.Substring(I, 1));
            }
            return digits.Substring(Checksum % 43, 1);
        }

        protected override void OnPrintNode(TextNode node, OposPrintContext context, Alignment alignment)
        {
            if (string.IsNullOrWhiteSpace(node.Text))
                return;

            // CRLF is normalised to LF so that both line-ending styles split into the same lines.
            string[] lines = node.Text.Replace("\r\n", "\n").Split('\n');
            List<string> alignedLines = new List<string>();

            int charsPerLine = context.CharPerLine;

            foreach (string line in lines)
            {
                string aligned = GetPrintText(line);

                // Lines wider than the printer are cut into full-width chunks, which are added
                // without alignment. Only the remainder is aligned. For example, 90 characters at
                // 40 per line give two 40-character chunks plus 10 characters padded to 40.
                while (aligned.Length > charsPerLine)
                {
                    alignedLines.Add(aligned.Substring(0, charsPerLine));
                    aligned = aligned.Remove(0, charsPerLine);
                }

                switch (alignment)
                {
                    case Alignment.Left:
                        alignedLines.Add(aligned.PadRight(charsPerLine));
                        break;
                    case Alignment.Right:
                        alignedLines.Add(aligned.PadLeft(charsPerLine));
                        break;
                    case Alignment.Center:
                        // Left padding is half the free space. For example, "HELLO" at 40
                        // characters gives (40 − 5) / 2 + 5 = 22, so PadLeft adds 17 spaces and
                        // PadRight fills the line out to 40.
                        int lineAlignment = (charsPerLine - aligned.Length) / 2 + aligned.Length;
                        alignedLines.Add(aligned.PadLeft(lineAlignment).PadRight(charsPerLine));
                        break;
                }
            }


            // Lines are separated by the newline sequence but the last one is not ended. IsNewLine
            // decides whether a line break follows the block.
            PrintText(string.Join(ESCNewLine, alignedLines), context);

            if (node.IsNewLine)
                PrintNewLine();
        }

        protected override void OnPrintNode(ParagraphNode node, OposPrintContext context)
        {
            base.OnPrintNode(node, context);

            // A paragraph always ends with a line break after its content has printed.
            PrintNewLine();
        }

        protected override void OnPrintNode(TableNode node, OposPrintContext context)
        {
            //Print table header
            RowNode header = new RowNode(null);

            foreach (ColumnHeaderNode col in node.ColumHeaders)
            {
                header.Content += $"{col.Text}|";
            }

            PrintNode(header, context);

            base.OnPrintNode(node, context);
        }

        protected override void OnPrintNode(RowNode node, OposPrintContext context)
        {
            TableNode table = context.CurrentTable;
            List<string[]> tableRows = new List<string[]>();

            string[] row = null;
            // Each array holds one entry per header. Extra cells are ignored by the copy below,
            // and missing cells stay null, which is printed as empty text.
            string[] currLine = new string[table.ColumHeaders.Count];
            string[] nextLine = new string[table.ColumHeaders.Count];

            Array.Copy(node.Cells.ToArray(), nextLine, Math.Min(nextLine.Length, node.Cells.Count));

            // Each pass builds one printed line of the row. Text that does not fit a cell is
            // carried into nextLine, and the loop ends on the first pass in which no column
            // carried anything.
            while (nextLine != null)
            {
                row = new string[table.ColumHeaders.Count];
                currLine = nextLine;
                nextLine = null;

                for (int i = 0; i < table.ColumHeaders.Count; i++)
                {
                    string text = GetPrintText(currLine[i] ?? string.Empty);
                    // CRLF inside a cell becomes a newline followed by a space, so text continued
                    // after an embedded line break starts one character in.
                    text = text.Replace("\r\n", "\n ");
                    ColumnHeaderNode column = table.ColumHeaders[i];
                    // Cell widths come from the context's ColumnLengths, keyed by the header node.
                    // The cell printer does not compute them.
                    int cellLength = context.ColumnLengths[column];

                    int firstLineLength = cellLength;

                    if (text.Contains("\n"))
                    {
                        // An embedded newline shortens the first piece to the text before it. The
                        // result is never longer than the cell width.
                        firstLineLength = Math.Max(Math.Min(firstLineLength, text.IndexOf('\n', 0)), 0);
                    }

                    if (text.Length > firstLineLength) //if text will be truncated
                    {
                        row[i] = text.Substring(0, firstLineLength);

                        string reserve = text.Substring(firstLineLength, text.Length - firstLineLength);

                        // Overflow carries to the next line unless the column truncates or the
                        // text is made only of '=' characters. For example, width 5 with "Hello
                        // World" prints "Hello", then " Worl", then "d".
                        if (!(column.IsTruncate || (text == string.Empty.PadLeft(text.Length, '='))))
                        {
                            if (nextLine == null)
                                nextLine = new string[table.ColumHeaders.Count];

                            if (reserve.StartsWith("\n"))
                                nextLine[i] = reserve.Remove(0, 1);
                            else
                                nextLine[i] = reserve;
                        }
                        else if (reserve.Contains("\n"))
                        {
                            if (nextLine == null)
                                nextLine = new string[table.ColumHeaders.Count];

                            if (reserve.StartsWith("\n"))
                            {
                                reserve = reserve.Remove(0, 1);
                                nextLine[i] = reserve;
                            }
                            else
                            {
                                var index = reserve.IndexOf('\n');
                                nextLine[i] = index < reserve.Length ? reserve.Substring(index + 1) : string.Empty;
                            }

                        }
                    }
                    else
                        row[i] = text;

                    // Each cell is padded to its column width with the same centering formula as
                    // plain text. Together with the single-space join below, this keeps the
                    // columns lined up.
                    switch (column.Alignment)
                    {
                        case Alignment.Left:
                            row[i] = row[i].PadRight(cellLength);
                            break;
                        case Alignment.Right:
                            row[i] = row[i].PadLeft(cellLength);
                            break;
                        case Alignment.Center:
                            int alignment = (cellLength - row[i].Length) / 2 + row[i].Length;
                            row[i] = row[i].PadLeft(alignment).PadRight(cellLength);
                            break;
                    }
                }

                tableRows.Add(row);
            }

            string line = string.Empty;
            foreach (string[] item in tableRows)
            {
                line = string.Join(" ", item);

                line += ESCNewLine;
                PrintText(line, context);
            }

            base.OnPrintNode(node, context);
        }

        protected override void OnPrintNode(NewPageNode node, OposPrintContext context)
        {
            // Four line feeds come before the cut and one after it.
            PrintNewLine();
            PrintNewLine();
            PrintNewLine();
            PrintNewLine();
            CurrentPrinter.CutPaper(node.CutPercent > 0 ? 75 : node.CutPercent);
            PrintNewLine();

            base.OnPrintNode(node, context);
        }

        protected override void OnPrintNode(PictureNode node, OposPrintContext context)
        {
            try
            {
                // A picture without a file name prints nothing. Any exception further down ends
                // this node without reaching the caller, so an image that cannot be loaded does
                // not stop the receipt.
                if (string.IsNullOrWhiteSpace(node.FileName))
                    return;

                // A missing or negative left offset is stored back on the node as 0, so node.Left
                // is not null below.
                if (node.Left == null || node.Left < 0)
                {
                    node.Left = 0;
                }

                // Dots per node unit. For example, RecLineWidth 576 / PageWidth 2.75 ≈ 209.45.
                double scale = CurrentPrinter.RecLineWidth / context.PageWidth;
                using (var image = new Bitmap(node.FileName))
                {
                    int width = (int)(node.Width * scale);
                    int height = (int)(node.Height * scale);

                    if (width <= 0 && node.Width > 0) width = 1;
                    if (height <= 0 && node.Height > 0) height = 1;

                    int imageWidth;
                    int imageHeight;

                    // With both sizes given, the image is stretched to them. With only one size
                    // given, the other comes from the source aspect ratio: a 400×200 image at
                    // width 209 gets height 209 / 2 = 104.
                    if (node.Width > 0 && node.Height > 0)
                    {
                        imageWidth = width;
                        imageHeight = height;
                    }
                    else if (node.Width > 0)
                    {
                        imageWidth = width;
                        double ratio = (double)image.Width / image.Height;
                        imageHeight = (int)(imageWidth / ratio);
                        if (imageHeight <= 0) imageHeight = 1;
                    }
                    else if (node.Height > 0)
                    {
                        imageHeight = height;
                        double ratio = (double)image.Width / image.Height;
                        imageWidth = (int)(imageHeight * ratio);
                        if (imageWidth <= 0) imageWidth = 1;
                    }
                    else
                    {
                        // With no size given, the pixel count is read at 96 per unit. For example,
                        // a 192-pixel-wide image is 2 units, which is about 418 dots at the scale
                        // above.
                        imageWidth = (int)((image.Width / 96.0) * scale); // Convert pixels to device units (96 DPI)
                        imageHeight = (int)((image.Height / 96.0) * scale);
                        if (imageWidth <= 0) imageWidth = 1;
                        if (imageHeight <= 0) imageHeight = 1;
                    }

                    // The left offset in dots becomes blank space on the left of the canvas. A
                    // positive offset that rounds to 0 is raised to 1 so that it is not lost.
                    int alignment = (int?)(node.Left * scale) ?? 0;
                    if (alignment < 0) alignment = 0;
                    if (alignment == 0 && node.Left > 0)
                    {
                        alignment = 1;
                    }

                    if (imageWidth <= 0) imageWidth = 1;
                    if (imageHeight <= 0) imageHeight = 1;
                    if (alignment < 0) alignment = 0;

                    int canvasWidth = alignment + imageWidth;
                    int canvasHeight = imageHeight;

                    if (canvasWidth <= 0) canvasWidth = 1;
                    if (canvasHeight <= 0) canvasHeight = 1;

                    // The canvas and image are shrunk proportionally so the canvas never exceeds
                    // the receipt line width.
                    if (canvasWidth > CurrentPrinter.RecLineWidth)
                    {
                        // For example, a 700-dot canvas on a 576-dot line gives a factor of about
                        // 0.823, which is applied to the canvas, the offset and the image so that
                        // their proportions are kept.
                        double wback = (double)CurrentPrinter.RecLineWidth / (double)canvasWidth;
                        canvasWidth = (int)(canvasWidth * wback);
                        canvasHeight = (int)(canvasHeight * wback);
                        alignment = (int)(alignment * wback);
                        imageWidth = (int)(imageWidth * wback);
                        imageHeight = (int)(imageHeight * wback);
                    }

                    // GetTempFileName creates a file on disk. It is recorded for deletion along
                    // with the BMP path that reuses its base name.
                    string tempName = Path.GetTempFileName();
                    TempFiles.Add(tempName);
                    string fileName = $"{Path.GetTempPath()}{ Path.GetFileNameWithoutExtension(tempName)}.bmp";

                    using (Bitmap canvasImage = new Bitmap(canvasWidth, canvasHeight))
                    {
                        using (Graphics gr = Graphics.FromImage(canvasImage))
                        {
                            // The canvas is filled white first so that the offset area and any
                            // transparent pixels print as blank paper.
                            gr.InterpolationMode = InterpolationMode.NearestNeighbor;
                            gr.FillRectangle(Brushes.White, 0, 0, canvasWidth, canvasHeight);
                            gr.DrawImage(image, alignment, 0, imageWidth, imageHeight);
                        }

                        try
                        {
                            // The canvas is first saved as a 4-bit indexed bitmap. If that
                            // conversion or save throws, the canvas is saved in its own pixel
                            // format instead.
                            using (var formattedImage = canvasImage.Clone(new Rectangle(0, 0, canvasWidth, canvasHeight), PixelFormat.Format4bppIndexed))
                            {
                                formattedImage.Save(fileName, ImageFormat.Bmp);
                            }
                        }
                        catch (Exception ex)
                        {
                            canvasImage.Save(fileName, ImageFormat.Bmp);
                        }
                    }
                    TempFiles.Add(fileName);

                    // -2 is used when the node's alignment matches none of the cases. Center
                    // reuses the barcode center value, and a positive left offset forces the same
                    // code as Left, because the offset is already drawn into the canvas.
                    int leftAlignment = -2;
                    switch (node.Alignment)
                    {
                        case Alignment.Left:
                            leftAlignment = -1;
                            break;
                        case Alignment.Right:
                            leftAlignment = -3;
                            break;
                        case Alignment.Center:
                            leftAlignment = (int)BarCodeAlignment.Center;
                            break;
                    }
                    if (node.Left != null && node.Left > 0)
                    {
                        leftAlignment = -1;
                    }

                    // The width passed to the device is capped at the receipt line width.
                    CurrentPrinter.PrintBitmap(PrinterStation.Receipt, fileName, Math.Min(canvasWidth, CurrentPrinter.RecLineWidth), leftAlignment);
                }
            }
            catch (Exception ex)
            {

            }
            return;
        }

        protected override void OnOpenPrinter()
        {
            // OpenPrinter throws when no device matches the name. In that case the character set
            // step below does not run.
            this.OpenPrinter(this.PrinterName);

            try
            {
                int[] supportedCharcterSetList = CurrentPrinter.CharacterSetList;
                // The culture's ANSI code page is preferred, then its OEM code page. If the device
                // supports neither, or reading the list throws, the character set is left as it
                // is.
                if (supportedCharcterSetList.Contains(CultureInfo.CurrentCulture.TextInfo.ANSICodePage))
                {
                    CurrentPrinter.CharacterSet = CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
                }
                else if (CurrentPrinter.CharacterSetList.Contains(CultureInfo.CurrentCulture.TextInfo.OEMCodePage))
                {
                    CurrentPrinter.CharacterSet = CultureInfo.CurrentCulture.TextInfo.OEMCodePage;
                }
            }
            catch { }
        }

        protected override void OnClosePrinter()
        {
            // The device is closed before the temporary picture files are deleted. A file that
            // cannot be deleted is skipped, and the list is cleared either way.
            if (CurrentPrinter != null)
                CurrentPrinter.Close();

            foreach (string file in TempFiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                }
            }
            TempFiles.Clear();
        }


        private void PrintInClosePrinter()
        {
            try
            {
                if (CurrentPrinter != null)
                {
                    // The final page feed is sent inside the open transaction, so it is committed
                    // together with the receipt by the Normal call.
                    CurrentPrinter.PrintNormal(PrinterStation.Receipt, ESCFeedPage);
                    CurrentPrinter.TransactionPrint(PrinterStation.Receipt, PrinterTransactionControl.Normal);
                }
            }
            catch (PosControlException ex)
            {
                // Extended code 203 is the UnifiedPOS receipt-paper-empty error; OK retries the
                // feed and commit recursively, and Cancel abandons the receipt. Other
                // PosControlExceptions go on to the caller.
                if (ex.ErrorCode == ErrorCode.Extended && ex.ErrorCodeExtended == 203)
                {
                    //Printer out of paper
                    if (SelvaRel.Show(SharedConstants.RECEIPT_ACTION_PRINTEROUTOFPAPER_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        // Each retry repeats the feed and the commit. Choosing Cancel leaves the
                        // method without committing and without an error.
                        PrintInClosePrinter();
                    }
                }
                else
                {
                    throw;
                }
            }
        }

        private void OpenPrinter(string printerName)
        {

            DeviceInfo devInfo = this.GetDevice(printerName);

            if (devInfo == null)
                throw new DeviceNotFoundException(printerName);

            // A device that is still claimed or enabled is closed first so that Open and Claim
            // start from a closed state. Errors from that check are ignored.
            PosPrinter printer = (PosPrinter)this.PosExplorer.CreateInstance(devInfo);

            try
            {
                if (printer.Claimed || printer.DeviceEnabled)
                {
                    printer.Close();
                }
            }
            catch (Exception e)
            {

            }

            printer.Open();
            // Claim waits up to 10000 milliseconds for exclusive access. CurrentPrinter is
            // assigned only after open, claim and enable have all succeeded.
            printer.Claim(10000);
            printer.DeviceEnabled = true;

            this.CurrentPrinter = printer;
        }

        private DeviceInfo GetDevice(string printerName)
        {
            // Matching ignores case. Within each device the logical names are checked before the
            // service object name, and the first device that matches in the collection's order is
            // returned. If none matches, the result is null.
            printerName = printerName.ToLower();

            foreach (DeviceInfo devInfo in this.PosPrinters)
            {
                if (devInfo.LogicalNames != null && devInfo.LogicalNames.Length > 0)
                {
                    foreach (string logicName in devInfo.LogicalNames)
                    {
                        if (printerName == logicName.ToLower())
                        {
                            return devInfo;
                        }
                    }
                }

                if (printerName == devInfo.ServiceObjectName.ToLower())
                {
                    return devInfo;
                }
            }

            return null;
        }

        private void PrintNewLine()
        {
            CurrentPrinter.PrintNormal(PrinterStation.Receipt, ESCNewLine);
        }

        private void PrintText(string text, OposPrintContext context)
        {

            // Font sequences are added only when a font is set and the text holds something
            // besides newline sequences. Each one is prepended, so the final order is italic,
            // underline, reverse, vertical, horizontal, bold, then the text.
            if (context.CurrentFont != null && !string.IsNullOrWhiteSpace(text.Replace(ESCNewLine, string.Empty)))
            {
                if (context.CurrentFont.Bold)
                    text = ESCBoldOn + text;

                // A scale of exactly 2 selects the double-size sequence. Anything above 2 selects
                // ESC3HightScale, and values between 1 and 2 add nothing.
                if (context.CurrentFont.ScaleH == 2.0)
                    text = ESC2HorizontalScale + text;
                else if (context.CurrentFont.ScaleH > 2.0)
                    text = ESC3HightScale + text;

                if (context.CurrentFont.ScaleV == 2.0)
                    text = ESC2VerticalScale + text;
                else if (context.CurrentFont.ScaleV > 2.0)
                    text = ESC3HightScale + text;

                if (context.CurrentFont.Reverse)
                    text = ESCReverse + text;

                if (context.CurrentFont.Underline)
                    text = ESCUnderlineOn + text;

                if (context.CurrentFont.Italic)
                    text = ESCItalicOn + text;
            }

            try
            {
                // The line width chosen in OnPrint is written back before every print. Devices
                // that reject the write keep their current width.
                CurrentPrinter.RecLineChars = context.RecLineChars;
            }
            catch { }

            // The context's left margin is prepended to every text block, including row lines and
            // multi-line text.
            CurrentPrinter.PrintNormal(PrinterStation.Receipt, context.LeftMarginChar + text);
        }

    }
}
