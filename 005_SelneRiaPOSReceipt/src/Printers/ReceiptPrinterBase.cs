/*
 * Walks a parsed receipt node tree for one printer and leaves the device output to subclasses.
 * Print opens the printer when needed, runs OnPrint, and closes it again only if it opened it
 * itself; device and other errors become message boxes instead of propagating. OnPrint builds a
 * fresh context of type T, and PrintNode brackets each node with context.AddNode and RemoveNode
 * around a dispatch on NodeType to a typed OnPrintNode overload. The root, document, call, sub,
 * table and paragraph overloads recurse down the tree, while the leaf overloads are empty hooks
 * for subclasses, which must also supply OnOpenPrinter and OnClosePrinter.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.Printer;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using SelneRia.POS.Resources;
using Microsoft.PointOfService;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;

namespace SelneRia.POS.Receipt.Printers {
    /// <summary>
    /// T must have a public parameterless constructor, because OnPrint creates it with
    /// Activator.CreateInstance and a missing one fails only at print time.
    /// </summary>
    public abstract class ReceiptPrinterBase<T> : IReceiptPrinter where T : PrintContext {
        /// <summary>
        /// These names are compared against lowercased sub names, so they must stay lowercase to
        /// match.
        /// </summary>
        private const string DuplicateBeforeSubName = "duplicatebefore";
        private const string DuplicateAfterSubName = "duplicateafter";
        private const string DuplicateSubName = "duplicate";

        private readonly string printerName;


        public ReceiptPrinterBase(string printerName, bool isShowDialog = false) {
            this.printerName = printerName;
        }

        public string PrinterName {
            get { return printerName; }
        }

        /// <summary>
        /// Set from the root node's margin during printing and left in place afterwards.
        /// </summary>
        public MarginNode GlobalMargin { get; set; }
        /// <summary>
        /// Becomes true only when OnOpenPrinter returns without throwing, and false again in Close.
        /// </summary>
        public bool IsOpened { get; set; }
        protected int PrintCount { get; set; }


        public void Print(INode root) {
            Print(root, false);
        }

        public void Print(INode root, bool isGift) {
            Print(root, isGift, false);
        }

        /// <summary>
        /// toClose is taken before Open, so a printer the caller already opened stays open
        /// afterwards. If Open swallows an error, IsOpened stays false and OnPrint is skipped, but
        /// Close still runs in the finally block.
        /// </summary>
        public void Print(INode root, bool isGift, bool printDuplicate) {
            var toClose = !IsOpened;

            if(!IsOpened) {
                Open();
            }
            
            // The inner finally closes the printer before the outer catches run, so an exception
            // thrown by Close is reported through the same message boxes.
            try {
                try {
                    if (IsOpened) {
                        OnPrint(root, isGift, printDuplicate);
                    }
                } finally {
                    if(toClose) {
                        Close();
                    }
                }
            } catch(DeviceNotFoundException) {
                // Possibly the Printer not found
                SelvaRel.Show(string.Format(SharedConstants.RECEIPT_ACTION_PRINTERNOTFOUND_PROMPT, printerName), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
            } catch (PosControlException ex) {
                SelvaRel.Show(string.Format(Strings.DEVICE_DEVICEERROR_MESSAGE, printerName, ex.Message), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception ex) {
                SelvaRel.Show(SharedConstants.DEVICE_ACTION_OPOSNETNOTAVAILABLE_MESSAGE + " | Error: " + ex.ToString(), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Resolves the transaction from the service provider on every access and yields null when
        /// none is registered.
        /// </summary>
        private ITransaction transaction {
            get {
                if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction))) {
                    return (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                }
                return null;
            }
        }

        /// <summary>
        /// Failures are reported to the user and leave IsOpened false rather than propagating; only
        /// when showing the message itself throws is the original exception rethrown.
        /// </summary>
        public void Open() {
            try {
                OnOpenPrinter();
                IsOpened = true;
            } catch(DeviceNotFoundException ex) {
                try {
                    if(!String.IsNullOrWhiteSpace(printerName)) {
                        // Possibly the Printer not found
                        SelvaRel.Show(string.Format(SharedConstants.RECEIPT_ACTION_PRINTERNOTFOUND_PROMPT, printerName), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    } else {
                        // The printer property in xml configuration is empty!
                        SelvaRel.Show(string.Format(SharedConstants.RECEIPT_ACTION_PRINTERISMISSING_MESSAGE, printerName), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                } catch {
                    throw ex;
                }
            } catch (PosControlException ex) {
                try {
                    SelvaRel.Show(string.Format(Strings.DEVICE_DEVICEERROR_MESSAGE, printerName, ex.Message), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                } catch {
                    throw ex;
                }
            }
            catch (Exception ex) {
                // An exception whose text contains this name is treated as the POS driver being
                // absent, and the user is asked whether to carry on.
                if (ex.ToString().Contains("IsCeipOptInEnabled")) {
                    // Answering Yes sets the transaction flag, so later opens skip the prompt;
                    // answering No requests application shutdown and returns.
                    if (transaction != null && !transaction.IsForceAppRunningWithoutPOSForDotNetDriverInstalled) {
                        var messageBoxResult = SelvaRel.Show("The 'POS for Dot Net-1.14' driver was not found!\r\nMake sure to install for the OPOS device to work!\r\nDo you wish to continue?", SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo);
                        if (messageBoxResult == MessageBoxResult.No) {
                            try {
                                Application.Current.Shutdown();
                            } catch {
                                // nothing - just close
                            }
                            return;
                        }
                        if (transaction != null) {
                            transaction.IsForceAppRunningWithoutPOSForDotNetDriverInstalled = true;
                        }
                    }
                } else {
                    try {
                        SelvaRel.Show("Error: " + ex.ToString(), SharedConstants.GLOBAL_RMHPOS_TITLE);
                    } catch {
                        throw ex;
                    }
                }
            }
        }

        public void Close() {
            OnClosePrinter();
            IsOpened = false;
        }

        protected abstract void OnOpenPrinter();
        protected abstract void OnClosePrinter();


        /// <summary>
        /// Each print job gets a new context, so gift and duplicate settings never leak between
        /// jobs.
        /// </summary>
        protected virtual void OnPrint(INode root, bool isGift, bool printDuplicate) {
            var context = Activator.CreateInstance<T>();
            context.IsGift = isGift;
            context.PrintDuplicate = printDuplicate;
            PrintNode(root, context);
        }

        /// <summary>
        /// Compared case-sensitively with CallNode.SubName; in gift mode calls to these subs are
        /// dropped entirely.
        /// </summary>
        private readonly string[] IgnoredGiftSub = new[] { "PrintTransactionTotals", "PrintVATAnalysis", "PrintCreditCardSlip" };

        /// <summary>
        /// Nodes reached through here see AddNode before and RemoveNode after their subtree;
        /// overloads that call OnPrintNode directly, such as the margin and duplicate subs, skip
        /// that pairing.
        /// </summary>
        protected virtual void PrintNode(INode node, T context) {
            context.AddNode(node);
            OnPrintNodeSelection(node, context);
            context.RemoveNode(node);
        }

        /// <summary>
        /// An unknown NodeType is walked as a parent if it implements IParentNode and is ignored
        /// otherwise.
        /// </summary>
        protected virtual void OnPrintNodeSelection(INode node, T context) {
            switch(node.NodeType) {
                case "XML":
                    OnPrintNode(node as RootNode, context);
                    break;
                case "OPOS":
                    OnPrintNode(node as OposNode, context);
                    break;
                case "DOCUMENT":
                    OnPrintNode(node as DocumentNode, context);
                    break;
                case "CALL":
                    OnPrintNode(node as CallNode, context);
                    break;
                case "SUB":
                    OnPrintNode(node as SubNode, context);
                    break;
                case "BARCODE":
                    OnPrintNode(node as BarCodeNode, context);
                    break;
                case "TEXT":
                    OnPrintNode(node as TextNode, context);
                    break;
                case "TABLE":
                    OnPrintNode(node as TableNode, context);
                    break;
                case "COLUMNHEADER":
                    OnPrintNode(node as ColumnHeaderNode, context);
                    break;
                case "ROW":
                    OnPrintNode(node as RowNode, context);
                    break;
                case "NEWPAGE":
                    OnPrintNode(node as NewPageNode, context);
                    break;
                // The picture's FileName is overwritten with the resolved path before the hook
                // runs, and becomes empty when no file is found.
                case "PICTURE": {
                    var picture = node as PictureNode;
                    picture.FileName = GetPictureFileName(picture.FileName);
                    OnPrintNode(picture, context);
                }
                break;
                case "PARAGRAPH":
                    OnPrintNode(node as ParagraphNode, context);
                    break;
                case "MARGIN":
                    OnPrintNode(node as MarginNode, context);
                    break;
                default: {
                    // check ParentNode
                    if(node is IParentNode) {
                        OnPrintNode(node as IParentNode, context);
                    }
                }
                break;
            }
        }

        protected virtual void OnPrintNode(IParentNode node, T context) {
            foreach(var child in node.Children) {
                PrintNode(child, context);
            }
        }

        /// <summary>
        /// The margin is handled first and then kept as GlobalMargin.
        /// </summary>
        protected virtual void OnPrintNode(RootNode node, T context) {
            if(node.Margin != null) {
                OnPrintNode(node.Margin, context);
                GlobalMargin = node.Margin;
            }

            PrintCount = 1;
            // A ReceiptCount of 0 or 1 prints once; for 3, the documents print three times with a
            // page break after the first and second copies but none after the last.
            if(node.ReceiptCount > 1) {
                PrintCount = node.ReceiptCount;
            }


            for(var i = 1; i <= PrintCount; i++) {
                foreach(var document in node.Documents) {
                    PrintNode(document, context);
                }
                if(i < PrintCount) {
                    PrintNode(new NewPageNode(null), context);
                }
            }

        }

        protected virtual void OnPrintNode(OposNode node, T context) {
        }

        /// <summary>
        /// With PrintDuplicate, the sub named duplicatebefore in any case is printed first.
        /// Afterwards duplicateafter is tried, falling back to duplicate.
        /// </summary>
        protected virtual void OnPrintNode(DocumentNode node, T context) {
            if(context.PrintDuplicate) {
                var before = context.SubNodes.FirstOrDefault(o => o.Name.ToLower() == DuplicateBeforeSubName);
                if(before != null) {
                    OnPrintNode(before, context);
                }
            }

            OnPrintNode(node as IParentNode, context);

            if(context.PrintDuplicate) {
                var after = context.SubNodes.FirstOrDefault(o => o.Name.ToLower() == DuplicateAfterSubName);
                if(after == null) {
                    after = context.SubNodes.FirstOrDefault(o => o.Name.ToLower() == DuplicateSubName);
                }

                if(after != null) {
                    OnPrintNode(after, context);
                }
            }

        }

        /// <summary>
        /// In gift mode a SubName of "Header" is looked up as "headergift", then "headerforgift",
        /// both case-insensitively. After that comes an exact, case-sensitive match on "Header". If
        /// no sub matches, nothing prints.
        /// </summary>
        protected virtual void OnPrintNode(CallNode node, T context) {
            if(context.IsGift && IgnoredGiftSub.Contains(node.SubName)) {
                return;
            }

            var sub = (SubNode)null;

            if(sub == null) {
                if(context.IsGift) {
                    sub = context.SubNodes.FirstOrDefault(o => o.Name.ToLower() == $"{node.SubName.ToLower()}gift");
                    if(sub == null) {
                        sub = context.SubNodes.FirstOrDefault(o => o.Name.ToLower() == $"{node.SubName.ToLower()}forgift");
                    }
                }
                if(sub == null) {
                    sub = context.SubNodes.FirstOrDefault(o => o.Name == node.SubName);
                }
            }
            if(sub != null) {
                PrintNode(sub, context);
            }
        }

        protected virtual void OnPrintNode(SubNode node, T context) {
            OnPrintNode((IParentNode)node, context);
        }

        protected virtual void OnPrintNode(BarCodeNode node, T context) {
        }

        protected virtual void OnPrintNode(TextNode node, T context) {
            if(node.SkipBlank && String.IsNullOrWhiteSpace(node.Text)) {
                return;
            }
            // Standalone text is always left aligned; paragraph texts bring their own alignment
            // instead.
            OnPrintNode(node, context, Alignment.Left);
        }

        protected virtual void OnPrintNode(TextNode node, T context, Alignment alignment) {
        }

        /// <summary>
        /// Only Rows pass through PrintNode here.
        /// </summary>
        protected virtual void OnPrintNode(TableNode node, T context) {
            foreach(var row in node.Rows) {
                PrintNode(row, context);
            }
        }

        protected virtual void OnPrintNode(ColumnHeaderNode node, T context) {
        }

        protected virtual void OnPrintNode(RowNode node, T context) {
        }

        protected virtual void OnPrintNode(NewPageNode node, T context) {
        }

        protected virtual void OnPrintNode(PictureNode node, T context) {
        }

        /// <summary>
        /// Paragraph texts go straight to the aligned hook, bypassing PrintNode and the SkipBlank
        /// check.
        /// </summary>
        protected virtual void OnPrintNode(ParagraphNode node, T context) {
            foreach(var text in node.Texts) {
                OnPrintNode(text, context, node.Alignment);
            }
        }

        protected virtual void OnPrintNode(MarginNode node, T context) {
        }

        #region Utility

        /// <summary>
        /// Leading and trailing CR and LF are trimmed, then the text is HTML-decoded. A
        /// double-escaped bar such as "&amp;amp;#124;" decodes to "&amp;#124;" and the Replace
        /// turns it into "|". Blank input yields an empty string.
        /// </summary>
        protected string GetPrintText(string text) {
            if(String.IsNullOrWhiteSpace(text)) {
                return String.Empty;
            }

            return HttpUtility.HtmlDecode(text.Trim('\r', '\n')).Replace("&#124;", "|");
        }

        /// <summary>
        /// A blank name falls back to the store logo. A path that does not exist is retried in
        /// decoded form, and an empty string is returned when neither exists.
        /// </summary>
        protected virtual string GetPictureFileName(string fileName) {
            if(string.IsNullOrWhiteSpace(fileName)) {
                fileName = RHSettingsBase.StoreLogo;
            }

            if(!File.Exists(fileName)) {
                fileName = GetPrintText(fileName);
            }

            if(File.Exists(fileName)) {
                return fileName;
            } else {
                return string.Empty;
            }
            
        }

        #endregion

    }
}
