/*
 * Fills receipt templates through XMLTemplateBuilder from a JournalReceiptData that holds named
 * parameters. It then checks the XML that GetXml returns, either line by line or by substring. The
 * culture is set to en-US before each build, because the expected money and decimal text depend on
 * it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Builders;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter;
using Xunit;

namespace Receipts.Tests
{
    /// <summary>
    /// The register's template filled by 015's template builder: FOR repeats its body for each
    /// item of a list, IF keeps the branch its condition chooses, variables give their values and
    /// amounts come out as money.
    /// </summary>
    public class TemplateTests
    {
        /// <summary>
        /// Runs once, before the first test uses the class, so Wpf.Resolve has been called before
        /// either test builds anything.
        /// </summary>
        static TemplateTests()
        {
            Wpf.Resolve();
        }

        [Fact]
        public void TheTemplateRepeatsEachLineKeepsTheChosenBranchAndFormatsAmounts()
        {
            // With the culture fixed, the expected dollar sign, two decimals and dot separator
            // hold on any machine.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            var data = new JournalReceiptData(Mock.Of<IJournal>());
            // Each DepartmentSales in the list is one pass of the FOR body. Departments.Name and
            // Departments.Sales then read that pass's item, giving Tea, $3.50, then Mugs, $12.00.
            data.AddParameter("Departments", new List<DepartmentSales> { new DepartmentSales { Name = "Tea", Sales = 3.5m }, new DepartmentSales { Name = "Mugs", Sales = 12m } });
            data.AddParameter("Total", 15.5m);
            // Inside XML the condition must be escaped as &gt;. Total 15.5 is above 10, so only
            // the THEN text Large is expected, and the ELSE branch must emit nothing.
            const string template = "<XML><DOCUMENT><FOR Each=\"Departments\"><TEXT>Departments.Name</TEXT><TEXT>Departments.Sales</TEXT></FOR>" +
                "<IF><CONDITION>Total &gt; 10</CONDITION><THEN><TEXT>Large</TEXT></THEN><ELSE><TEXT>Small</TEXT></ELSE></IF><TEXT>Total</TEXT></DOCUMENT></XML>";

            string xml = new XMLTemplateBuilder(data).Build(template).GetXml();

            // Splitting on CRLF with empty entries removed compares the emitted elements one per
            // line, in order. An extra line or a different line break fails the test.
            Assert.Equal(new[] { "<XML>", "<DOCUMENT>", "<TEXT>Tea</TEXT>", "<TEXT>$3.50</TEXT>", "<TEXT>Mugs</TEXT>", "<TEXT>$12.00</TEXT>", "<TEXT>Large</TEXT>", "<TEXT>$15.50</TEXT>", "</DOCUMENT>", "</XML>" },
                xml.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void AnExpressionWithTwoNumbersWrittenFromTheDotIsWorkedOut()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            var data = new JournalReceiptData(Mock.Of<IJournal>());
            data.AddParameter("Total", 15.5m);

            // 15.5 * .5 is 7.75, and + .25 gives 8. The leading-dot numbers must read as 0.5 and
            // 0.25, and the result is expected as plain 8, not as money.
            string xml = new XMLTemplateBuilder(data).Build("<XML><DOCUMENT><TEXT>Total * .5 + .25</TEXT></DOCUMENT></XML>").GetXml();

            Assert.Contains("<TEXT>8</TEXT>", xml);
        }
    }
}
