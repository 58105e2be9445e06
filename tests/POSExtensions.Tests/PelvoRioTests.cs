/*
 * Checks that the loaded extension writes a duplication log when a posted sale repeats the sale
 * just before it under a new number. Post fills the mocked transaction with a number, a time that
 * many minutes ahead, a total, and the same shared item and tender collections, then raises
 * PostedAfter. Between sales in these tests only the number, the time and the total differ. Logs
 * are found by the two numbers in their file name, and Dispose deletes the ones the tests expect.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using Xunit;

namespace POSExtensions.Tests
{
    public class PelvoRioTests : ExtensionTestBase
    {
        private static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "Logs", "PelvoRio");
        /// <summary>
        /// The same two items and one tender serve every sale, so item and tender counts always
        /// agree between posts.
        /// </summary>
        private readonly ObservableCollectionEx<ITransactionItem> items = new ObservableCollectionEx<ITransactionItem>(new[] { Mock.Of<ITransactionItem>(), Mock.Of<ITransactionItem>() });
        private readonly ObservableCollectionEx<ITenderEntry> tenders = new ObservableCollectionEx<ITenderEntry>(new[] { Mock.Of<ITenderEntry>() });

        public PelvoRioTests()
        {
            Load("PelvoRio");
        }

        [Fact]
        public void ASalePostedTwiceUnderANewNumberIsLogged()
        {
            Post(301, 12.50m);
            // After the log the folder is opened in the file manager, which this machine may lack.
            Record.Exception(() => Post(302, 12.50m));

            var log = File.ReadAllText(Logs(301, 302).Single());
            Assert.StartsWith("Duplication on (301)(", log);
        }

        [Fact]
        public void ASaleIsComparedWithTheOneBeforeIt()
        {
            Post(501, 12.50m);
            Post(502, 13.50m);
            Record.Exception(() => Post(503, 13.50m));

            // 503 repeats 502 at 13.50, giving one log; 501 and 502 have different totals.
            Assert.Single(Logs(502, 503));
        }

        [Fact]
        public void ASaleWithAnotherTotalIsNotLogged()
        {
            Post(401, 12.50m);
            Post(402, 13.50m);

            Assert.Empty(Logs(401, 402));
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (var log in Logs(301, 302).Concat(Logs(502, 503)))
                File.Delete(log);
        }

        private void Post(int number, decimal total)
        {
            Transaction.SetupGet(t => t.Transaction_Number).Returns(number);
            Transaction.SetupGet(t => t.Number).Returns(number);
            // The time moves one minute per number, so no two sales here share a time.
            Transaction.SetupGet(t => t.Transaction_Time).Returns(DateTime.Now.AddMinutes(number));
            Transaction.SetupGet(t => t.Transaction_Total).Returns(total);
            Transaction.SetupGet(t => t.TransactionItemCollection).Returns(items);
            Transaction.SetupGet(t => t.TenderEntryCollection).Returns(tenders);
            Transaction.Raise(t => t.TransactionEvent_PostedAfter += null, Transaction.Object, new CancelEventArgs());
        }

        private static string[] Logs(int previous, int current)
        {
            return Directory.Exists(LogFolder) ? Directory.GetFiles(LogFolder, $"Duplication Transaction ({previous}) - ({current}) - *.log") : new string[0];
        }
    }
}
