using System.Linq;
using System.Text.RegularExpressions;
using SelneRia.POS.Receipt;
using SelneRia.POS.Receipt.Framework;
using Xunit;

namespace Receipts.Tests
{
    /// <summary>
    /// 005 on a receipt document: its copies on the OPOS printer of the POS for .NET stand-in, a
    /// printer that is not installed, the receipt packed for the journal and read back.
    /// </summary>
    public class PrintReceiptTests
    {
        const string Receipt = "<XML><DOCUMENT><TEXT newline=\"true\">Corner Shop</TEXT><TABLE>" +
            "<COLUMNHEADER><WIDTH>1.5</WIDTH><ALIGNMENT>&lt;</ALIGNMENT><TEXT>Item</TEXT></COLUMNHEADER>" +
            "<COLUMNHEADER><WIDTH>1</WIDTH><ALIGNMENT>&gt;</ALIGNMENT><TEXT>Price</TEXT></COLUMNHEADER>" +
            "<ROW>Green tea|3.50</ROW></TABLE></DOCUMENT></XML>";

        static PrintReceiptTests()
        {
            Wpf.Resolve();
        }

        [Fact]
        public void AReceiptCountPrintsThatManyCopiesEachOnItsOwnPage()
        {
            string printed = Paper.Printed(() => PrintReceipt.PrintToOPOSPrinter("PosPrinter", Receipt.Replace("<XML>", "<XML><SET name=\"ReceiptCount\">2</SET>")));

            var pages = Regex.Split(printed, "-+ cut -+");
            Assert.Equal(3, pages.Length);
            Assert.All(pages.Take(2), page => Assert.Contains("Green tea", page));
            Assert.DoesNotContain("Green tea", pages[2]);
        }

        /// <summary>
        /// The cashier is told that the printer is missing; where that message cannot be shown (no
        /// WPF here) the error reaches the caller, and nothing prints.
        /// </summary>
        [Fact]
        public void APrinterThatIsNotInstalledIsReportedMissing()
        {
            string printed = Paper.Printed(() => Assert.Throws<DeviceNotFoundException>(() => PrintReceipt.PrintToOPOSPrinter("Kitchen printer", Receipt)));

            Assert.Equal("", printed);
        }

        [Fact]
        public void AReceiptWrittenForTheJournalReadsBackAsItWas()
        {
            string stored = PrintReceipt.WriteReceipt(Receipt);

            Assert.DoesNotContain("Corner Shop", stored);
            Assert.Equal(Receipt, PrintReceipt.ReadReceipt(stored));
            Assert.Equal(Receipt, PrintReceipt.ReadReceipt(Receipt));
        }
    }
}
