/*
 * Lays out a receipt node tree as WPF visual elements on page-sized containers and sends them to a
 * Windows print queue. OnPrint builds a fresh WindowPrintContext and calls AnalysisPrintData,
 * which resets the shared state, resolves the named queue and walks the tree with the inherited
 * PrintNode, whose node handlers are the OnPrintNode overrides below. It then fills in page-number
 * tokens, and OnPrint wraps the finished Pages list in a ReceiptPaginator for a PrintDialog. Most
 * visible content goes through AddElement, which opens a new page when the current one rejects an
 * element, unless overlay mode or one-page mode forces content onto the current page. The pages
 * list, currentPage, pageMargin, currentMargin and specialTextElement are shared by every handler,
 * so a print must start from AnalysisPrintData and token substitution must run only after all
 * pages exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using SelneRia.POS.Receipt.Printers.Window;
using Colors = SelneRia.POS.Receipt.Models.ReceiptNode.Helpers.Colors;
using TelerikBarcode = Telerik.Windows.Controls.Barcode;
using TelerikControls = Telerik.Windows.Controls;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace SelneRia.POS.Receipt.Printers
{
    /// <summary>
    /// SelneRia.POS.Receipt.Printers.WindowReceiptPrinter
    /// Receipt printer prints to window printer device
    /// </summary>
    public class WindowReceiptPrinter : ReceiptPrinterBase<WindowPrintContext>
    {
        /// <summary>
        /// Minimum WAM font size metric (8 pt)
        /// </summary>
        private const int MinimumWAMFontSize = 8;

        /// <summary>
        /// Prints one page
        /// </summary>
        private readonly bool printOnePage;

        /// <summary>
        /// Is Show Print Data On Dialog Window
        /// </summary>
        private readonly bool isShowdialog;

        /// <summary>
        /// Pages
        /// </summary>
        private List<WindowReceiptPage> pages;

        /// <summary>
        /// Current page
        /// </summary>
        private WindowReceiptPage currentPage;

        /// <summary>
        /// Page margin
        /// </summary>
        private Thickness pageMargin;

        /// <summary>
        /// Current margin node
        /// </summary>
        private MarginNode currentMargin;

        /// <summary>
        /// Initializes an instance of WindowReceiptPrinter class
        /// </summary>
        /// <param name="printerName">Printer name</param>
        public WindowReceiptPrinter(string printerName) : this(printerName, false, false)
        {
        }

        /// <summary>
        /// Keeps one-page mode off; a true isShowdialog makes OnPrint ask the user through a print
        /// dialog before anything is sent to the queue.
        /// </summary>
        public WindowReceiptPrinter(string printerName, bool isShowdialog) : this(printerName, isShowdialog, false)
        {
        }

        /// <summary>
        /// Maps a page index to the TextBlocks whose text held a \p or \t token when created.
        /// OnProcessSpecialCharacter fills it during layout and OnProcessTotalSpecialCharacter
        /// rewrites the texts once the page count is known. AnalysisPrintData clears it so tokens
        /// from an earlier print are not rewritten again.
        /// </summary>
        private readonly Dictionary<int, List<TextBlock>> specialTextElement = new Dictionary<int, List<TextBlock>>();

        /// <summary>
        /// Initializes an instance of WindowReceiptPrinter class
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <param name="printOnePage">Prints one page</param>
        public WindowReceiptPrinter(string printerName, bool isShowdialog, bool printOnePage) : base(printerName, isShowdialog)
        {
            // In one-page mode pages get a NaN height, tables and elements never break to a new
            // page, NewPageNode is ignored, and the DrawHeader/DrawLastFooter sub nodes are
            // printed instead of the page overlays.
            this.printOnePage = printOnePage;
            // Also passed to the base constructor; the copy kept here is what OnPrint tests to
            // choose between the dialog path and the direct print path.
            this.isShowdialog = isShowdialog;
        }

        /// <summary>
        /// Gets a value indicating prints one page
        /// </summary>
        public bool PrintOnePage
        {
            get
            {
                return printOnePage;
            }
        }

        /// <summary>
        /// Gets the receipt page collection
        /// </summary>
        public List<WindowReceiptPage> Pages
        {
            get
            {
                // Created lazily, so callers never see a null list even before the first print.
                if (pages == null)
                {
                    pages = new List<WindowReceiptPage>();
                }

                return pages;
            }
        }

        /// <summary>
        ///  Gets the current receipt page
        /// </summary>
        public WindowReceiptPage CurrentPage
        {
            get
            {
                // When no page is selected but pages exist, the last page becomes current through
                // MoveCurrentPageTo, which also reapplies pageMargin. With no pages this still
                // returns null, so AddElement and the margin handler create a page before using
                // it.
                if (currentPage == null && Pages.Count > 0)
                {
                    MoveCurrentPageTo(Pages.Count - 1);
                }

                return currentPage;
            }
        }
        /// <summary>
        /// Gets or set printing the overlay
        /// </summary>
        public bool IsPrintingOverlay { get; set; }

        #region Properties

        /// <summary>
        /// Gets the page margin
        /// </summary>
        protected Thickness PageMargin
        {
            get
            {
                return pageMargin;
            }
        }

        /// <summary>
        /// Gets the value indicating small template
        /// </summary>
        private bool IsSmallTemplate { get; set; }

        #endregion

        #region Print Methods

        /// <summary>
        /// Builds the pages without sending them anywhere, so the same layout can be produced for
        /// OnPrint or for a caller that only wants the Pages list. Each call starts from empty
        /// pages and an empty token map; state from an earlier print on this instance is dropped
        /// before layout.
        /// </summary>
        public void AnalysisPrintData(INode root, WindowPrintContext context)
        {
            // Runs before the tree walk so the context already holds the resolved queue and the
            // page size that CreateNewPage reads when the first page is made.
            OpenPrinter(PrinterName, context);

            IsPrintingOverlay = false;
            // Overlay mode must be off for normal content, otherwise AddElement and the table
            // handler would never break to a new page.
            Pages.Clear();
            currentPage = null;
            specialTextElement.Clear();

            // Every handler reached from here adds to Pages and CurrentPage; the total page count
            // used for \t only becomes final when this returns.
            PrintNode(root, context);

            // Ouputs special receipt characters after total pages are evaluated
            OnProcessTotalSpecialCharacter();
        }
        /// <summary>
        /// Prints the receipt
        /// </summary>
        /// <param name="root">Receipt root node</param>
        /// <param name="isGift">Gift receipt flag</param>
        /// <param name="printDuplicate">Print duplicate flag</param>
        protected override void OnPrint(INode root, bool isGift, bool printDuplicate)
        {
            // A new context per print carries the gift and duplicate flags; the flags are only
            // stored here and are read elsewhere.
            WindowPrintContext context = new WindowPrintContext(PrintOnePage) { IsGift = isGift, PrintDuplicate = printDuplicate };
            AnalysisPrintData(root, context);

            // The paginator receives the same list the layout filled, so nothing may change Pages
            // between layout and PrintDocument.
            ReceiptPaginator paginator = new ReceiptPaginator(Pages);
            // The dialog targets the queue OpenPrinter put in the context and selects all pages,
            // so the user does not need to pick a range.
            PrintDialog dialog = new PrintDialog()
            {
                PrintQueue = context.PrintQueue,
                PageRangeSelection = PageRangeSelection.AllPages
            };
            
            // Calls DoEvents on the current dispatcher after layout and before the dialog or the
            // print call; the silent path calls it once more after printing.
            DispatcherExtensions.DoEvents(Dispatcher.CurrentDispatcher);
            
            // Printing only follows a dialog result of true; a cancelled or closed dialog ends the
            // call without output and without an error.
            if (isShowdialog)
            {
                if (dialog.ShowDialog() == true)
                {
                    dialog.PrintDocument(paginator, "SelneRia Receipt");
                }
                
            }
            else
            {
                // The silent path prints straight to the queue already set on the dialog, without
                // showing any window.
                dialog.PrintDocument(paginator, "SelneRia Receipt");
                DispatcherExtensions.DoEvents(Dispatcher.CurrentDispatcher);
            }
        }

        /// <summary>
        /// Receives the root and sets page-level geometry before any content. Paper sizes in inches
        /// are multiplied by 96 to get WPF device-independent units, e.g. a 3.125 inch wide paper
        /// gives 300 units. A root with Opos set is treated as a small template, which also centres
        /// every picture.
        /// </summary>
        protected override void OnPrintNode(RootNode node, WindowPrintContext context)
        {
            if (node.Margin != null)
            {
                // This margin is the one CreateNewPage and MoveCurrentPageTo apply to every page;
                // a root without a margin leaves the value from before in place.
                pageMargin = context.GetMargin(node.Margin);
            }

            // In one-page mode the template height is NaN so it has no fixed limit; otherwise it
            // is the paper height in units, e.g. 11 inches gives 1056.
            context.TemplatePaperSize = new Size(node.PaperWidth * 96, PrintOnePage ? double.NaN : node.PaperHeight * 96);
            // OPOS printing
            IsSmallTemplate = node.Opos != null;
            if (IsSmallTemplate)
            {
                // The conditional operator binds weaker than ??, so in paged mode the height is
                // the context's existing page height when it has one, else the paper height times
                // 96 when positive, else 11 inches (1056 units). OpenPrinter has already pushed
                // the earlier size to the print ticket, so this new size is what CreateNewPage
                // uses for pages made from here on.
                context.PageMediaSize = new PageMediaSize(node.PaperWidth * 96, PrintOnePage ? double.NaN : context.PageMediaSize.Height ?? (node.PaperHeight > 0 ? node.PaperHeight * 96 : 11 * 96));
            }

            base.OnPrintNode(node, context);
        }

        /// <summary>
        /// Records where this document begins so PrintOverlay only decorates this document's pages.
        /// The start is the index of the last existing page, or 0 when there are none; e.g. with
        /// three pages already built the document starts on index 2, the page still being filled.
        /// One-page mode wraps the content in the header and footer sub nodes, paged mode adds the
        /// overlays after all the content is laid out.
        /// </summary>
        protected override void OnPrintNode(DocumentNode node, WindowPrintContext context)
        {
            // Resets the number of pages
            context.CurrentStartPage = Math.Max(Pages.Count - 1, 0);

            // Prints the receipt header if print only one page
            if (PrintOnePage)
            {
                // Printed before the base walk so the header content is the first thing added to
                // the single page.
                PrintHeader(context);
            }

            base.OnPrintNode(node, context);

            if (PrintOnePage)
            {
                // Prints the receipt footer if print only one page
                PrintFooter(context);
            }
            else
            {
                // Prints overlayes
                PrintOverlay(context);
            }
        }

        /// <summary>
        /// The text becomes one TextBlock in the current font and alignment; AddElement moves it to
        /// a new page when it does not fit.
        /// </summary>
        protected override void OnPrintNode(TextNode node, WindowPrintContext context, Alignment alignment)
        {
            AddElement(CreateTextElement(node.Text, alignment, false, context), context);
            base.OnPrintNode(node, context, alignment);
        }

        /// <summary>
        /// Builds a table as one or more Grid chunks, each starting with a header row, and cuts the
        /// table at a page boundary. rowIndex is the next grid row in the chunk being built, where
        /// 0 means a new grid with its header is needed, and rowNodeIndex is the next entry of
        /// node.Rows. Rows containing a newline are first split so the continuation becomes a row
        /// of its own. With no data rows the do-while still runs once and a header-only table is
        /// added.
        /// </summary>
        protected override void OnPrintNode(TableNode node, WindowPrintContext context)
        {
            Grid table = new Grid()
            {
                ClipToBounds = true,
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            // The grid row counter: row 0 is always the header, data rows follow from 1.
            int rowIndex = 0;
            // Index into node.Rows, which may grow during the loop because SplitRowNode inserts
            // continuation rows; the loop test rereads Rows.Count each pass.
            int rowNodeIndex = 0;
            do
            {
                List<UIElement> rowElements = null;
                // A new chunk starts with a fresh grid, fixed-width columns and a header row;
                // otherwise the next data row is split at its first newline in each cell and
                // turned into cell elements. Splitting an already split row changes nothing,
                // because the part left in the row holds no newline, so retrying a row on a new
                // page is harmless.
                if (rowIndex == 0)
                {
                    table = CreateTable(node, context);
                    BuildTableColumns(node, table.ColumnDefinitions, context);
                    
                    
                    // A shaded rectangle in grid row 0 gives the header its background; it is
                    // added before the header cells so they draw on top of it.
                    Rectangle header = new Rectangle()
                    {
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        Fill = GetColor(node.HeaderShade)
                    };
                    if (table.ColumnDefinitions.Count > 0)
                    {
                        Grid.SetColumnSpan(header, table.ColumnDefinitions.Count);
                    }

                    table.Children.Add(header);
                    rowElements = CreateHeaderRow(node, context);
                }
                else
                {
                    // Check if column has separator ("\n")
                    SplitRowNode(node, rowNodeIndex);
                    rowElements = CreateRowElements(node.Rows[rowNodeIndex], context);
                    rowNodeIndex++;
                }

                // Each row gets Auto height so wrapped cell text makes the row taller; element i
                // of the row goes to column i.
                table.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                for (int columnIndex = 0; columnIndex < rowElements.Count; columnIndex++)
                {
                    Grid.SetColumn(rowElements[columnIndex], columnIndex);
                    Grid.SetRow(rowElements[columnIndex], rowIndex);
                    table.Children.Add(rowElements[columnIndex]);
                }
                // Adds table into queue
                if (!IsPrintingOverlay && !PrintOnePage && !CurrentPage.CanAddContent(table))
                {
                    // The fit test runs on the whole chunk before it is placed. A chunk of the
                    // header plus at most one data row is not cut: a new page is started and the
                    // same grid carries on there. A larger chunk drops the row that overflowed and
                    // is committed to the current page, and that row is retried under a fresh
                    // header on a new page.
                    if (table.RowDefinitions.Count <= 2)
                    {
                        // The grid is not yet on any page, so opening a new page lets the same
                        // chunk continue and be placed there later.
                        CreateNewPage(context);
                        rowIndex += 1;
                    }
                    else
                    {
                        // Removes the last row
                        table.RowDefinitions.Remove(table.RowDefinitions.Last());
                        // Only this row's elements are removed; the header rectangle and earlier
                        // rows stay in the committed chunk.
                        foreach (UIElement element in rowElements)
                        {
                            table.Children.Remove(element);
                        }

                        // Stepping back makes the next pass rebuild the same source row. For
                        // example, if the page fits a header and five rows, the sixth row fails
                        // with seven grid rows, is removed, and rowNodeIndex goes back from 6 to 5
                        // so that row starts the next page.
                        rowNodeIndex--;
                        // Hook for subclasses, called after a row has been pushed to the next
                        // page; the base version does nothing.
                        OnRemoveLastTableRow();

                        // Adds table into queue
                        rowIndex = 0;

                        table.DataContext = node;
                        // Borders are drawn only after the last row is removed, because the border
                        // lines span the grid's current row count.
                        DrawTableBorder(table, node, context);
                        CurrentPage.AddContent(table);

                        // Creates the next page
                        CreateNewPage(context);
                    }
                }
                else
                {
                    // The row fitted, or overlay or one-page mode skips the fit test, so the next
                    // row goes below it in the same grid.
                    rowIndex += 1;
                }
            }
            while (rowNodeIndex < node.Rows.Count);

            // Adds table into queue
            if (rowIndex > 0)
            {
                // The final chunk goes through AddElement, which can still move it to a new page
                // when it does not fit.
                DrawTableBorder(table, node, context);
                AddElement(table, context);
            }
        }

        /// <summary>
        /// Rows are laid out by the TableNode handler from node.Rows, so this override adds nothing
        /// and does not call the base handler.
        /// </summary>
        protected override void OnPrintNode(RowNode node, WindowPrintContext context)
        {
        }

        /// <summary>
        /// Wraps the barcode control in a Grid sized in inches, with an optional caption row under
        /// it. The control itself never shows text; the caption is a separate centred TextBlock so
        /// it uses the current receipt font.
        /// </summary>
        protected override void OnPrintNode(BarCodeNode node, WindowPrintContext context)
        {
            TelerikBarcode.BarcodeBase barcode = OnCreateBarcode(node, context);
            Grid barcodeNode = new Grid();
            // A width of zero or less falls back to 3 inches; converted through the context's inch
            // conversion.
            barcodeNode.Width = context.FromHorizontalInch(node.Width > 0 ? node.Width : 3.0);
            // The height is at least half an inch, e.g. a node height of 0.2 still gives 0.5 inch.
            barcodeNode.Height = context.FromVerticalInch(Math.Max(node.Height, 0.5));
            barcodeNode.HorizontalAlignment = HorizontalAlignment.Stretch;
            barcodeNode.Children.Add(barcode);

            // A positive Left offset pins the barcode to the left; otherwise the node alignment is
            // mapped, with Left and unknown values becoming Stretch.
            if (node.Left > 0)
            {
                barcodeNode.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else
            {
                barcodeNode.HorizontalAlignment = GetAligment(node.Alignment);
            }

            // Adds a star row for the barcode, which stays in default row 0, and an Auto row sized
            // to the caption text.
            if (node.PrintCaption)
            {
                barcodeNode.RowDefinitions.Add(new RowDefinition());
                barcodeNode.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

                TextBlock caption = CreateTextElement(node.Text, Alignment.Center, false, context);
                Grid.SetRow(caption, 1);
                barcodeNode.Children.Add(caption);
            }

            barcodeNode.DataContext = node;
            AddElement(barcodeNode, context);
            base.OnPrintNode(node, context);
        }

        /// <summary>
        /// In one-page mode page breaks are ignored entirely, including the base handling of the
        /// node.
        /// </summary>
        protected override void OnPrintNode(NewPageNode node, WindowPrintContext context)
        {
            if (!PrintOnePage)
            {
                CreateNewPage(context);
                base.OnPrintNode(node, context);
            }
        }

        /// <summary>
        /// Makes sure a page exists, then applies the node's margin to the current page only; later
        /// pages still start with pageMargin.
        /// </summary>
        protected override void OnPrintNode(MarginNode node, WindowPrintContext context)
        {
            if (CurrentPage == null)
            {
                CreateNewPage(context);
            }

            // AddElement separately compares context.CurrentMargin against the last margin it
            // applied and reapplies it when they differ.
            CurrentPage.UpdateMargin(context.GetMargin(node));
            base.OnPrintNode(node, context);
        }

        /// <summary>
        /// Builds an Image for a picture node. Without a usable file the image keeps a 1 inch
        /// height and no source. The maximum width is the current page width, or int.MaxValue while
        /// no page exists. Small templates always centre the picture, other templates use the node
        /// alignment.
        /// </summary>
        protected override void OnPrintNode(PictureNode node, WindowPrintContext context)
        {
            Image picture = new Image()
            {
                Stretch = Stretch.Uniform,
                HorizontalAlignment = IsSmallTemplate ? HorizontalAlignment.Center : GetAligment(node.Alignment),
                Height = context.FromVerticalInch(1d),
                Width = double.NaN,
                MaxWidth = CurrentPage?.Width ?? int.MaxValue,
                DataContext = node
            };

            // The file name is trimmed and made absolute before loading; any exception from path
            // resolution or bitmap loading is swallowed, leaving an empty image that still takes
            // up layout space.
            if (!string.IsNullOrWhiteSpace(node.FileName))
            {
                string path = string.Empty;

                try
                {
                    path = System.IO.Path.GetFullPath(node.FileName.Trim());

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // It must be screen valid path
                        BitmapImage bitmap = new BitmapImage(new Uri(path));
                        // A loaded bitmap is never scaled above its pixel width, and the height
                        // turns to auto so Uniform stretch keeps the aspect ratio.
                        picture.Source = bitmap;
                        picture.MaxWidth = Math.Min(bitmap.PixelWidth, picture.MaxWidth);
                        picture.Height = double.NaN;
                    }
                }
                catch (Exception)
                {
                }
            }

            // A positive node width in inches sets the final width.
            if (node.Width > 0)
            {
                double width = context.FromHorizontalInch(node.Width);
                if (width > picture.Width)
                {
                    double margin = (width - picture.Width) / 2.0;
                    if (double.IsNaN(margin) || double.IsInfinity(margin) || margin < 0)
                    {
                        margin = 0;
                    }

                    picture.Margin = new Thickness(margin / 2, 0, margin / 2, 0);
                }

                picture.Width = width;
            }

            // A positive node height in inches replaces both the 1 inch default and the auto
            // height set after loading.
            if (node.Height > 0)
            {
                picture.Height = context.FromVerticalInch(node.Height);
            }

            // Only the presence of Left and Top matters here: they pin the picture to the left and
            // the top, and their values are not used.
            if (node.Left.HasValue)
            {
                picture.HorizontalAlignment = HorizontalAlignment.Left;
            }

            if (node.Top.HasValue)
            {
                picture.VerticalAlignment = VerticalAlignment.Top;
            }

            AddElement(picture, context);
            base.OnPrintNode(node, context);
        }

        #endregion

        #region Element Create Methods

        /// <summary>
        /// Makes a new page sized from context.PageMediaSize, appends it, makes it current and
        /// applies the root margin. In one-page mode the height is NaN so the page has no height
        /// limit. Virtual so subclasses can change how pages are made; every page break in this
        /// class goes through it.
        /// </summary>
        protected virtual void CreateNewPage(WindowPrintContext context)
        {
            // The cast gives both branches the type double?, which matches the nullable
            // PageMediaSize.Height used in paged mode.
            currentPage = new WindowReceiptPage(context.PageMediaSize.Width, PrintOnePage ? (double?)double.NaN : context.PageMediaSize.Height);
            Pages.Add(currentPage);
            CurrentPage.UpdateMargin(pageMargin);
        }

        /// <summary>
        /// Each table chunk gets the body shade as its background; GetColor returns Transparent for
        /// colours it does not know.
        /// </summary>
        protected virtual Grid CreateTable(TableNode node, WindowPrintContext context)
        {
            Grid table = new Grid();
            table.HorizontalAlignment = HorizontalAlignment.Stretch;
            table.VerticalAlignment = VerticalAlignment.Top;
            table.Background = GetColor(node.BodyShade);
            
            return table;
        }

        /// <summary>
        /// Turns a row into one TextBlock per column, using the column headers of
        /// context.CurrentTable for alignment and truncation. The context must already hold the
        /// current table and a page must exist, since the spacing is read from CurrentPage.
        /// </summary>
        protected virtual List<UIElement> CreateRowElements(RowNode node, WindowPrintContext context)
        {
            TableNode table = context.CurrentTable;
            List<UIElement> rowElements = new List<UIElement>();
            // Each cell gets half the page spacing on every side, so neighbouring cells are one
            // full spacing apart; e.g. a horizontal spacing of 6 gives 3 on each side.
            double verticalMargin = CurrentPage.VerticalItemSpacing / 2;
            double horizontalMargin = CurrentPage.HorizontalItemSpacing / 2;
            // A row without cells still produces one blank text in column 0 so the row keeps the
            // height of one line of text.
            if (node.Cells.Count == 0)
            {
                TextBlock textBlock = CreateTextElement(" ", Alignment.Left, false, context);
                textBlock.Margin = new Thickness(horizontalMargin, verticalMargin, horizontalMargin, verticalMargin);
                rowElements.Add(textBlock);
            }
            else
            {
                // Extra cells beyond the header count are dropped; a row with fewer cells leaves
                // its last columns empty.
                for (int columnIndex = 0; columnIndex < Math.Min(node.Cells.Count, table.ColumHeaders.Count); columnIndex++)
                {
                    ColumnHeaderNode headerNode = table.ColumHeaders[columnIndex];
                    TextBlock textBlock = CreateTextElement(node.Cells[columnIndex], headerNode.Alignment, headerNode.IsTruncate, context);
                    textBlock.Margin = new Thickness(horizontalMargin, verticalMargin, horizontalMargin, verticalMargin);
                    // A truncating column keeps its text on one line, clipped by the grid's
                    // ClipToBounds; other columns wrap and grow the row.
                    textBlock.TextWrapping = headerNode.IsTruncate ? TextWrapping.NoWrap : TextWrapping.Wrap;
                    rowElements.Add(textBlock);
                }
            }

            return rowElements;
        }

        /// <summary>
        /// Builds the header row as a RowNode whose Content is the header texts joined with '|',
        /// e.g. "Qty|Item|Price|", the same separated form SplitRowNode writes for continuation
        /// rows. It then reuses CreateRowElements so headers get the same spacing, alignment and
        /// truncation as data cells.
        /// </summary>
        protected virtual List<UIElement> CreateHeaderRow(TableNode node, WindowPrintContext context)
        {
            RowNode header = new RowNode(null);
            foreach (ColumnHeaderNode headerNode in node.ColumHeaders)
            {
                header.Content += string.Format("{0}|", GetPrintText(headerNode.Text));
            }

            return CreateRowElements(header, context);
        }

        /// <summary>
        /// Creates the text view
        /// </summary>
        /// <param name="text">Target text</param>
        /// <param name="alignment">Target alignment</param>
        /// <param name="isTruncate">Truncate flag</param>
        /// <param name="context">Window print context</param>
        /// <returns>Return the text view</returns>
        protected virtual TextBlock CreateTextElement(string text, Alignment alignment, bool isTruncate, WindowPrintContext context)
        {
            // Stretching the block across its cell is what lets TextAlignment place the text
            // within the full column width.
            TextBlock view = new TextBlock()
            {
                Text = GetPrintText(text),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                TextWrapping = isTruncate ? TextWrapping.NoWrap : TextWrapping.Wrap
            };

            // Without a current font the block keeps the WPF default family, size, weight and
            // style.
            if (context.CurrentFont != null)
            {
                view.FontWeight = context.CurrentFont.Bold ? FontWeights.Bold : FontWeights.Normal;
                view.FontStyle = context.CurrentFont.Italic ? FontStyles.Italic : FontStyles.Normal;
                view.TextDecorations = context.CurrentFont.Underline ? new TextDecorationCollection { TextDecorations.Underline } : null;
                // Receipt font sizes are in points and WPF sizes are in 1/96 inch, and 1 pt equals
                // 1/0.75 unit; e.g. 9 pt becomes 12.
                view.FontSize = context.CurrentFontSize / 0.75;

                // Checks the font size for WAM
                if (context.IsWAMEnable)
                {
                    // When WAM is enabled the converted size is raised to at least the
                    // MinimumWAMFontSize value.
                    view.FontSize = Math.Max(view.FontSize, MinimumWAMFontSize);
                }

                // A blank font name keeps the default family instead of creating a FontFamily from
                // an empty name.
                if (!string.IsNullOrWhiteSpace(context.CurrentFont.FontName))
                {
                    // Sets the font name
                    view.FontFamily = new FontFamily(context.CurrentFont.FontName);
                }
            }

            // Alignment values other than Left, Right and Center leave the TextBlock's default
            // alignment.
            switch (alignment)
            {
                case Alignment.Left:
                    view.TextAlignment = System.Windows.TextAlignment.Left;
                    break;
                case Alignment.Right:
                    view.TextAlignment = System.Windows.TextAlignment.Right;
                    break;
                case Alignment.Center:
                    view.TextAlignment = System.Windows.TextAlignment.Center;
                    break;
            }

#pragma warning disable S1121 // Assignments should not be made from within sub-expressions

            // Registers the block for later page-number substitution while CurrentPage still
            // identifies the page being filled.
            OnProcessSpecialCharacter(view);
#pragma warning restore S1121 // Assignments should not be made from within sub-expressions

            return view;
        }

        #endregion

        /// <summary>
        /// Selects an existing page as current and reapplies the root margin to it; an index
        /// outside Pages throws from the list indexer. Used by the CurrentPage getter and by
        /// PrintOverlay to revisit earlier pages.
        /// </summary>
        protected virtual void MoveCurrentPageTo(int pageIndex)
        {
            currentPage = Pages[pageIndex];
            CurrentPage.UpdateMargin(pageMargin);
        }

        /// <summary>
        /// Extension point called by the table handler after it removes an overflowing row; it does
        /// nothing here.
        /// </summary>
        protected virtual void OnRemoveLastTableRow()
        {
        }

        /// <summary>
        /// Creates the barcode control for the node's style and fills it with the node text.
        /// </summary>
        protected virtual TelerikBarcode.BarcodeBase OnCreateBarcode(BarCodeNode node, WindowPrintContext context)
        {
            TelerikBarcode.BarcodeBase barcode = GetBarCodeControl(node.Style);
            barcode.Text = node.Text;
            // Text under the bars stays hidden because the BarCodeNode handler adds its own
            // caption when PrintCaption is set.
            barcode.ShowText = false;
            barcode.HorizontalAlignment = HorizontalAlignment.Stretch;
            barcode.VerticalAlignment = VerticalAlignment.Stretch;

            return barcode;
        }

        /// <summary>
        /// Checks that the configured printer is among the local and connected queues, matched by
        /// exact, case-sensitive name. A blank PrinterName passes without a check; a missing
        /// printer throws DeviceNotFoundException.
        /// </summary>
        protected override void OnOpenPrinter()
        {
            // Checking printer connection
            LocalPrintServer localServer = new LocalPrintServer();
            PrintQueueCollection localPrinter = localServer.GetPrintQueues(new[] {
                                    EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections});

            PrintQueue currentPrinter = localServer.DefaultPrintQueue;
            currentPrinter = localPrinter.FirstOrDefault(o => o.Name == PrinterName);

            if (!string.IsNullOrWhiteSpace(PrinterName) && currentPrinter == null)
            {
                throw new DeviceNotFoundException(PrinterName);
            }
        }

        /// <summary>
        /// Resolves the queue for the context and pushes the context's page size into the queue's
        /// user print ticket. With a blank name nothing happens and context.PrintQueue keeps
        /// whatever value it had. A name that matches no local or connected queue throws
        /// DeviceNotFoundException before anything is changed.
        /// </summary>
        protected virtual void OpenPrinter(string printerName, WindowPrintContext context)
        {
            if (!string.IsNullOrWhiteSpace(printerName))
            {
                LocalPrintServer localServer = new LocalPrintServer();
                PrintQueueCollection localPrinter = localServer.GetPrintQueues(new[] {
                                        EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections});
                PrintQueue currentPrinter = localServer.DefaultPrintQueue;
                currentPrinter = localPrinter.FirstOrDefault(o => o.Name == printerName);

                if (currentPrinter == null)
                {
                    throw new DeviceNotFoundException(printerName);
                }

                // This queue is the one OnPrint hands to the PrintDialog.
                context.PrintQueue = currentPrinter;

                try
                {
                    // Preset the paper size
                    System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();
                    printerSettings.PrinterName = printerName;
                    // If the ticket rejects the size, the catch copies the ticket's own page size
                    // back into the context, so pages are laid out at the size the printer will
                    // actually use.
                    currentPrinter.UserPrintTicket.PageMediaSize = context.PageMediaSize;
                }
                catch
                {
                    // Restore the WPF default paper size
                    context.PageMediaSize = currentPrinter.UserPrintTicket.PageMediaSize;
                }
            }
        }

        /// <summary>
        /// Nothing is held open between prints, so there is nothing to release.
        /// </summary>
        protected override void OnClosePrinter()
        {
            // Do Nothing
        }

        /// <summary>
        /// Outputs the TextBlocks that contain special characters for total pages
        /// and total count of current page
        /// </summary>
        protected virtual void OnProcessTotalSpecialCharacter()
        {
            // Integer division gives the pages per printed copy; e.g. 6 pages with a PrintCount of
            // 2 gives 3. A block registered on page index 4 then shows \p as 4 % 3 + 1 = 2 and \t
            // as 3, so numbering restarts for each copy.
            int eachPageCount = Pages.Count / PrintCount;
            // The page index is the one recorded when each block was created, not the page where
            // AddElement finally placed it.
            foreach (KeyValuePair<int, List<TextBlock>> each in specialTextElement)
            {
                foreach (TextBlock block in each.Value)
                {
                    // Page Number
                    if (block.Text.Contains(@"\p"))
                    {
                        // The tokens are verbatim strings, so templates must contain a backslash
                        // followed by p or t, not a tab character; every occurrence in the block
                        // is replaced.
                        block.Text = block.Text.Replace(@"\p", ((each.Key % eachPageCount) + 1).ToString());
                    }
                    // Total Page
                    if (block.Text.Contains(@"\t"))
                    {
                        block.Text = block.Text.Replace(@"\t", eachPageCount.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the received text contain special characters
        /// </summary>
        /// <param name="block">TextBlock element being queue to be printed</param>
        protected virtual void OnProcessSpecialCharacter(TextBlock block)
        {
            // Registers blocks whose text contains \p or \t under the index of the current page.
            if (block.Text.Contains(@"\p") || block.Text.Contains(@"\t"))
            {
                // IndexOf gives -1 while no page exists yet, so such blocks are recorded under
                // page 0.
                int currentPageIndex = Math.Max(Pages.IndexOf(CurrentPage), 0);
                if (specialTextElement.ContainsKey(currentPageIndex))
                {
                    specialTextElement[currentPageIndex].Add(block);
                }
                else
                {
                    specialTextElement.Add(currentPageIndex, new List<TextBlock> { block });
                }
            }
        }

        /// <summary>
        /// Splits each cell of one row at its first newline. The part before it is written back
        /// into the cell, and the rest becomes the matching cell of a new row inserted right after
        /// this one. Cells without a newline, or with one as their first character, leave an empty
        /// cell in the new row. For example, cells "Coffee\nlarge" and "3.50" become "Coffee" and
        /// "3.50", followed by a row with Content "large|". A tail holding more newlines is split
        /// again when the table loop reaches that inserted row.
        /// </summary>
        private void SplitRowNode(TableNode node, int rowNodeIndex)
        {
            RowNode rowNode = node.Rows[rowNodeIndex];
            string[] splitCells = new string[rowNode.Cells.Count];
            bool splitted = false;
            for (int index = 0; index < rowNode.Cells.Count; index++)
            {
                string text = rowNode.Cells[index];
                int splitterIndex = text.IndexOf('\n');
                // Only a newline after at least one character splits, so a cell starting with '\n'
                // stays whole.
                if (splitterIndex > 0)
                {
                    rowNode.Cells[index] = text.Substring(0, splitterIndex);
                    splitCells[index] = text.Substring(splitterIndex += 1);
                    splitted = true;
                }
                else
                {
                    splitCells[index] = string.Empty;
                }
            }

            if (splitted)
            {
                // The continuation row is built from '|'-joined text and is only inserted when at
                // least one cell was split.
                node.Rows.Insert(rowNodeIndex + 1, new RowNode() { Content = string.Join("|", splitCells) });
            }
        }

        /// <summary>
        /// Central placement routine for text, barcodes, pictures and finished tables. It ensures a
        /// page exists and reapplies the context margin when it changed since the last element. In
        /// overlay or one-page mode the element is added to the current page without a fit check;
        /// otherwise a failed try opens a new page and adds the element unconditionally, so an
        /// element taller than a page still lands on its own page.
        /// </summary>
        private void AddElement(FrameworkElement element, WindowPrintContext context)
        {
            if (CurrentPage == null)
            {
                CreateNewPage(context);
            }

            // currentMargin remembers the margin node applied last, so the page margin is only
            // recomputed when the context switches to a different node.
            if (context.CurrentMargin != currentMargin)
            {
                Thickness margin = context.GetMargin(context.CurrentMargin);
                currentMargin = context.CurrentMargin;
                CurrentPage.UpdateMargin(margin);
            }

            // Overlay content must stay on the page PrintOverlay selected, and in one-page mode
            // the single page grows without limit, so neither checks fit.
            if (IsPrintingOverlay || PrintOnePage)
            {
                if (element is Image)
                {
                    CurrentPage.AddContentIsImage(element);
                }
                else
                {
                    CurrentPage.AddContent(element);
                }
            }
            else
            {
                // Images go through the separate image-specific add methods on the page; every
                // other element uses the general ones.
                if (element is Image)
                {
                    if (!CurrentPage.TryAddContentIsImage(element))
                    {
                        CreateNewPage(context);
                        CurrentPage.AddContentIsImage(element);
                    }
                }
                else if (!CurrentPage.TryAddContent(element))
                {
                    CreateNewPage(context);
                    CurrentPage.AddContent(element);
                }
            }
        }

        #region Build Report Methods

        /// <summary>
        /// Adds overlay sub nodes to the pages of the current document only, starting at
        /// context.CurrentStartPage. A document with one page gets only OverlayOnlyPage. Longer
        /// documents get OverlayFirstPage on the start page, OverlayLastPage on the last and
        /// OverlayMiddlePage on each page between. For example, with a start of 0 and 4 pages,
        /// pages 0 and 3 get the first and last overlays and pages 1 and 2 the middle one.
        /// </summary>
        private void PrintOverlay(WindowPrintContext context)
        {
            if (!this.PrintOnePage)
            {
                // Each overlay is looked up by exact name; a missing one simply skips those pages.
                SubNode firstPage = context.SubNodes.FirstOrDefault(o => o.Name == "OverlayFirstPage");
                SubNode middlePage = context.SubNodes.FirstOrDefault(o => o.Name == "OverlayMiddlePage");
                SubNode lastPage = context.SubNodes.FirstOrDefault(o => o.Name == "OverlayLastPage");
                SubNode onlyPage = context.SubNodes.FirstOrDefault(o => o.Name == "OverlayOnlyPage");

                if (Pages.Count > 0)
                {
                    // While this flag is set, AddElement and the table handler add to the page
                    // chosen below and never break to a new one.
                    IsPrintingOverlay = true;

                    // Counts only pages from this document's start; if OverlayOnlyPage is missing,
                    // a single page gets no overlay at all.
                    if ((Pages.Count - context.CurrentStartPage) == 1)
                    {
                        if (onlyPage != null)
                        {
                            MoveCurrentPageTo(context.CurrentStartPage);
                            OnPrintNode(onlyPage, context);
                        }
                    }
                    else
                    {
                        if (firstPage != null)
                        {
                            MoveCurrentPageTo(context.CurrentStartPage);
                            OnPrintNode(firstPage, context);
                        }

                        if (lastPage != null)
                        {
                            MoveCurrentPageTo(Pages.Count - 1);
                            OnPrintNode(lastPage, context);
                        }

                        if (middlePage != null)
                        {
                            // Middle pages lie strictly between the start and the last page, so a
                            // two-page document gets none; afterwards the current page stays on
                            // the last page visited.
                            for (int index = context.CurrentStartPage + 1; index < Pages.Count - 1; index++)
                            {
                                MoveCurrentPageTo(index);
                                OnPrintNode(middlePage, context);
                            }
                        }
                    }

                    // Reset here so content printed after the overlays is paginated normally
                    // again.
                    IsPrintingOverlay = false;
                }
            }
        }

        /// <summary>
        /// In one-page mode prints the sub node named DrawHeader, if the context has one, before
        /// the document content.
        /// </summary>
        private void PrintHeader(WindowPrintContext context)
        {
            if (this.PrintOnePage)
            {
                SubNode headerReceiptType = context.SubNodes.FirstOrDefault(o => o.Name == "DrawHeader");
                if (headerReceiptType != null)
                {
                    OnPrintNode(headerReceiptType, context);
                }
            }
        }

        /// <summary>
        /// In one-page mode prints the sub node named DrawLastFooter, if present, after all
        /// document content.
        /// </summary>
        private void PrintFooter(WindowPrintContext context)
        {
            if (this.PrintOnePage)
            {
                SubNode receiptType = context.SubNodes.FirstOrDefault(o => o.Name == "DrawLastFooter");
                if (receiptType != null)
                {
                    OnPrintNode(receiptType, context);
                }
            }
        }

        #endregion

        #region Report Format Assist Methods

        /// <summary>
        /// Gets the corresponding bar code.
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        private TelerikBarcode.BarcodeBase GetBarCodeControl(BarCodeStyles style)
        {
            // Maps the receipt's barcode style to a Telerik barcode control; the ANSI 3 of 9
            // styles reuse the plain and extended 3 of 9 controls.
            switch (style)
            {
                case BarCodeStyles.MSS2OF5:
                    return new TelerikControls.RadBarcode25Standard();
                case BarCodeStyles.MSSINTERLEAVED2OF5:
                    return new TelerikControls.RadBarcode25Interleaved();
                case BarCodeStyles.MSS3OF9:
                    return new TelerikControls.RadBarcode39();
                case BarCodeStyles.MSSCODABAR:
                    return new TelerikControls.RadBarcodeCodebar();
                case BarCodeStyles.MSS3OF9X:
                    return new TelerikControls.RadBarcode39Extended();
                case BarCodeStyles.MSSCODE128A:
                    return new TelerikControls.RadBarcode128A();
                case BarCodeStyles.MSSCODE128B:
                    return new TelerikControls.RadBarcode128B();
                case BarCodeStyles.MSSCODE128C:
                    return new TelerikControls.RadBarcode128C();
                case BarCodeStyles.MSSUPCA:
                    return new TelerikControls.RadBarcodeUPCA();
                case BarCodeStyles.MSSMSI:
                    return new TelerikControls.RadBarcodeMSI();
                case BarCodeStyles.MSSCODE93:
                    return new TelerikControls.RadBarcode93();
                case BarCodeStyles.MSSEXTENDEDCODE93:
                    return new TelerikControls.RadBarcode93Extended();
                case BarCodeStyles.MSSEAN13:
                    return new TelerikControls.RadBarcodeEAN13();
                case BarCodeStyles.MSSEAN8:
                    return new TelerikControls.RadBarcodeEAN8();
                case BarCodeStyles.MSSPOSTNET:
                    return new TelerikControls.RadBarcodePostnet();
                case BarCodeStyles.MSSANSI3OF9:
                    return new TelerikControls.RadBarcode39();
                case BarCodeStyles.MSSANSI3OF9X:
                    return new TelerikControls.RadBarcode39Extended();
                case BarCodeStyles.MSSCODE128AUTO:
                    return new TelerikControls.RadBarcode128();
                case BarCodeStyles.MSSUPCE:
                    return new TelerikControls.RadBarcodeUPCE();
                // Any unlisted style falls back to Code 39.
                default:
                    return new TelerikControls.RadBarcode39();
            }
        }

        /// <summary>
        /// Get the corresponding horizontal alignment.
        /// </summary>
        /// <param name="alignment"></param>
        /// <returns></returns>
        private HorizontalAlignment GetAligment(Alignment alignment)
        {
            // Only Center and Right map directly; Left and every other value become Stretch.
            switch (alignment)
            {
                case Alignment.Center:
                    return HorizontalAlignment.Center;
                case Alignment.Right:
                    return HorizontalAlignment.Right;
                default:
                    return HorizontalAlignment.Stretch;
            }
        }

        /// <summary>
        /// Builds the table columns.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="columns"></param>
        /// <param name="context"></param>
        private void BuildTableColumns(TableNode node, ColumnDefinitionCollection columns, WindowPrintContext context)
        {
            // Builds one fixed-width column per header, with the width converted from inches.
            // Every grid built from the same TableNode gets the same SharedSizeGroup names, e.g.
            // the group name with suffix 0 for the first column, so all chunks of one table carry
            // matching column group names.
            string columnGroupId = string.Format("SharedSizeGroup{0}Column", node.GetHashCode());
            int index = 0;
            foreach (ColumnHeaderNode columnHeader in node.ColumHeaders)
            {
                ColumnDefinition column = new ColumnDefinition()
                {
                    Width = new GridLength(context.FromHorizontalInch(columnHeader.Width), GridUnitType.Pixel),
                    SharedSizeGroup = columnGroupId + index.ToString(),
                    DataContext = columnHeader
                };

                columns.Add(column);
                index++;
            }
        }

        /// <summary>
        /// Gets the correspoding color.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private Brush GetColor(Colors color)
        {
            // The plain and vb-prefixed colour members map to the same brush; any other value
            // gives Transparent, which DrawTableBorder treats as "no pen colour".
            switch (color)
            {
                case Colors.Black:
                case Colors.vbBlack:
                    return Brushes.Black;
                case Colors.Blue:
                case Colors.vbBlue:
                    return Brushes.Blue;
                case Colors.Cyan:
                case Colors.vbCyan:
                    return Brushes.Cyan;
                case Colors.Green:
                case Colors.vbGreen:
                    return Brushes.Green;
                case Colors.Magenta:
                case Colors.vbMagenta:
                    return Brushes.Magenta;
                case Colors.Red:
                case Colors.vbRed:
                    return Brushes.Red;
                case Colors.White:
                case Colors.vbWhite:
                    return Brushes.White;
                case Colors.Yellow:
                case Colors.vbYellow:
                    return Brushes.Yellow;
                default:
                    return Brushes.Transparent;
            }
        }

        /// <summary>
        /// Gets the row elements.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private List<UIElement> GetRowElements(RowNode node, WindowPrintContext context)
        {
            TableNode table = context.CurrentTable;
            List<UIElement> rowElements = new List<UIElement>();
            double verticalMargin = CurrentPage.VerticalItemSpacing / 2;
            double horizontalMargin = CurrentPage.HorizontalItemSpacing / 2;
            if (node.Cells.Count == 0)
            {
                TextBlock infoText = CreateTextElement(" ", Alignment.Left, false, context);
                infoText.Margin = new Thickness(horizontalMargin, verticalMargin, horizontalMargin, verticalMargin);
                rowElements.Add(infoText);
            }
            else
            {
                for (int i = 0; i < Math.Min(node.Cells.Count, table.ColumHeaders.Count); i++)
                {
                    ColumnHeaderNode columnHeader = table.ColumHeaders[i];
                    TextBlock infoText = CreateTextElement(node.Cells[i], columnHeader.Alignment, columnHeader.IsTruncate, context);
                    infoText.Margin = new Thickness(horizontalMargin, verticalMargin, horizontalMargin, verticalMargin);
                    rowElements.Add(infoText);
                }
            }

            return rowElements;
        }

        /// <summary>
        /// Gets the header row.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private List<UIElement> GetHeaderRow(TableNode node, WindowPrintContext context)
        {
            RowNode header = new RowNode(null);
            foreach (ColumnHeaderNode columnHeader in node.ColumHeaders)
            {
                header.Content += string.Format("{0}|", GetPrintText(columnHeader.Text));
            }

            return GetRowElements(header, context);
        }

        /// <summary>
        /// Draws the table border.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tableNode"></param>
        /// <param name="context"></param>
        private void DrawTableBorder(Grid table, TableNode tableNode, WindowPrintContext context)
        {
            // Adds border lines as Line children of a finished table grid, so it must run after
            // the last row is in place, because lines span the grid's current row count. The
            // Border value selects which lines to draw; a transparent pen style draws none.
            bool drawVertical = false;
            bool drawLeft = false;
            bool drawHorizontal = false;
            bool drawTop = false;
            bool drawBottom = false;

            if (tableNode.PenStyle != PenStyles.psTransparent)
            {
                switch (tableNode.Border)
                {
                    // tbAll enables every line; the cases below enable subsets, and any other
                    // Border value enables none.
                    case TableBorder.tbAll:
                        drawVertical = true;
                        drawHorizontal = true;
                        drawLeft = true;
                        drawTop = true;
                        drawBottom = true;
                        break;
                    case TableBorder.tbBoxColumns:
                        drawVertical = true;
                        drawLeft = true;
                        drawTop = true;
                        drawBottom = true;
                        break;
                    case TableBorder.tbBoxRows:
                        drawHorizontal = true;
                        drawLeft = true;
                        drawTop = true;
                        drawBottom = true;
                        break;
                    case TableBorder.tbColumns:
                        drawVertical = true;
                        break;
                    case TableBorder.tbColTopBottom:
                        drawVertical = true;
                        drawTop = true;
                        drawBottom = true;
                        break;
                    case TableBorder.tbTopBottom:
                        drawTop = true;
                        drawBottom = true;
                        break;
                    case TableBorder.tbBox:
                        drawLeft = true;
                        drawTop = true;
                        drawBottom = true;
                        break;
                    case TableBorder.tbBottom:
                        drawBottom = true;
                        break;
                    case TableBorder.tbTop:
                        drawTop = true;
                        break;
                }
            }

            if (drawVertical || drawLeft || drawHorizontal || drawTop || drawBottom)
            {
                // No pen colour, or an unknown one, falls back to black.
                Brush color = GetColor(tableNode.PenColor);
                if (color == Brushes.Transparent)
                {
                    color = Brushes.Black;
                }

                // The base thickness is the pen width with a floor of 1, e.g. a pen width of 0.5
                // still gives 1.
                double thickness = 1;
                thickness = Math.Max(thickness, tableNode.PenWidth);
                DoubleCollection style = null;
                // Dash values in WPF are multiples of the stroke thickness, so patterns scale with
                // the line; solid and other styles leave the array null.
                switch (tableNode.PenStyle)
                {
                    case PenStyles.psDash:
                        style = new DoubleCollection() { 4, 4 };
                        break;
                    case PenStyles.psDashDot:
                        style = new DoubleCollection() { 4, 4, 2, 4 };
                        break;
                    case PenStyles.psDashDotDot:
                        style = new DoubleCollection() { 4, 4, 2, 4, 2, 4 };
                        break;
                    case PenStyles.psDot:
                        style = new DoubleCollection() { 2, 2 };
                        break;
                }

                // Interior vertical lines sit on the left edge of columns 1 to n-1 and span all
                // rows, so a three-column table gets two.
                if (drawVertical)
                {
                    for (int i = 1; i < table.ColumnDefinitions.Count; i++)
                    {
                        Line line = GetVerticalLine(color, thickness, style);
                        Grid.SetColumn(line, i);
                        Grid.SetRowSpan(line, table.RowDefinitions.Count);
                        table.Children.Add(line);
                    }
                }

                // The side flag draws both outer edges: one line on the left of column 0 and one
                // right-aligned in the last column.
                if (drawLeft)
                {
                    // A PenTB entry overrides the thickness with its parsed text, or with the
                    // smaller of the current thickness and the pen width when it yields no number.
                    // This value stays in the shared variable, so the interior horizontal lines
                    // drawn next use it as well.
                    if (tableNode.PenTB != null)
                    {
                        thickness = DataParser.ToDouble(tableNode.PenTB.Text) ?? Math.Min(thickness, tableNode.PenWidth);
                    }

                    Line line = GetVerticalLine(color, thickness, style);
                    Grid.SetColumn(line, 0);
                    Grid.SetRowSpan(line, table.RowDefinitions.Count);
                    table.Children.Add(line);

                    line = GetVerticalLine(color, thickness, style);
                    line.HorizontalAlignment = HorizontalAlignment.Right;
                    Grid.SetColumn(line, tableNode.ColumHeaders.Count - 1);
                    Grid.SetRowSpan(line, table.RowDefinitions.Count);
                    table.Children.Add(line);
                }

                // Interior horizontal lines sit on the top of rows 1 to n-1, which also separates
                // the header row from the first data row.
                if (drawHorizontal)
                {
                    for (int i = 1; i < table.RowDefinitions.Count; i++)
                    {
                        Line line = GetHorizontalLine(color, thickness, style);
                        Grid.SetRow(line, i);
                        Grid.SetColumnSpan(line, table.ColumnDefinitions.Count);
                        table.Children.Add(line);
                    }
                }

                // Top and bottom lines take their thickness from PenLR, with the same fallback as
                // the sides.
                if (drawTop)
                {
                    if (tableNode.PenLR != null)
                    {
                        thickness = DataParser.ToDouble(tableNode.PenLR.Text) ?? Math.Min(thickness, tableNode.PenWidth);
                    }

                    Line line = GetHorizontalLine(color, thickness, style);
                    Grid.SetRow(line, 0);
                    Grid.SetColumnSpan(line, table.ColumnDefinitions.Count);
                    table.Children.Add(line);
                }

                if (drawBottom)
                {
                    if (tableNode.PenLR != null)
                    {
                        thickness = DataParser.ToDouble(tableNode.PenLR.Text) ?? Math.Min(thickness, tableNode.PenWidth);
                    }

                    Line line = GetHorizontalLine(color, thickness, style);
                    line.VerticalAlignment = VerticalAlignment.Bottom;
                    // The bottom line sits in the last row and is aligned to that row's bottom
                    // edge.
                    Grid.SetRow(line, table.RowDefinitions.Count - 1);
                    Grid.SetColumnSpan(line, table.ColumnDefinitions.Count);
                    table.Children.Add(line);
                }
            }
        }

        /// <summary>
        /// Gets the vertical line.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="width"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        private Line GetVerticalLine(Brush color, double width, DoubleCollection style)
        {
            // Coordinates 0 to 1 with Fill stretch scale the line to the full height of its grid
            // cell, and left alignment places it on the cell's left edge.
            Line line = new Line()
            {
                X1 = 0,
                X2 = 0,
                Y1 = 0,
                Y2 = 1,
                Stretch = System.Windows.Media.Stretch.Fill,
                StrokeThickness = width,
                Stroke = color,
                StrokeDashArray = style,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Stretch
            };

            return line;
        }

        /// <summary>
        /// Gets the horizonta line.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="width"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        private Line GetHorizontalLine(Brush color, double width, DoubleCollection style)
        {
            // Coordinates 0 to 1 with Fill stretch scale the line to the full width of its grid
            // cell, and top alignment places it on the cell's top edge.
            Line line = new Line()
            {
                X1 = 0,
                X2 = 1,
                Y1 = 0,
                Y2 = 0,
                Stretch = System.Windows.Media.Stretch.Fill,
                StrokeThickness = width,
                Stroke = color,
                StrokeDashArray = style,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Top
            };

            return line;
        }

        #endregion
    }
}
