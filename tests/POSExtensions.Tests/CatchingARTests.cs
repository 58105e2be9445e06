/*
 * Raises the AR write-log event with a mocked account and checks the log file the loaded extension
 * writes. The file is named after transaction number 501, its text starts with the transaction XML
 * header, and it holds the transaction comment. Dispose removes these files so that Single finds
 * exactly one on the next run.
 */
using System;
using System.IO;
using System.Linq;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using Xunit;

namespace POSExtensions.Tests
{
    public class CatchingARTests : ExtensionTestBase
    {
        private static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "Logs", "MELDADEXDemoCatchingAR");

        [Fact]
        public void TheARAddInsWriteLogEventWritesTheTransactionToTheARLog()
        {
            Transaction.SetupGet(t => t.Transaction_Number).Returns(501);
            Transaction.SetupGet(t => t.Transaction_Comment).Returns("charged to account");
            Load("MELDADEXDemoCatchingAR");

            // After the log the folder is opened in the file manager, which this machine may lack.
            Record.Exception(() => Transaction.Raise(t => t.AREvent_InvokeWriteLogHandler += null, Mock.Of<IAR_Account>()));

            var log = File.ReadAllText(Logs().Single());
            Assert.StartsWith("<!-- Transaction XML -->", log);
            Assert.Contains("charged to account", log);
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (var log in Logs())
                File.Delete(log);
        }

        private static string[] Logs()
        {
            // A missing folder gives an empty array rather than an exception, so Dispose also
            // works when nothing was written.
            return Directory.Exists(LogFolder) ? Directory.GetFiles(LogFolder, "AR Log - (501) - *.log") : new string[0];
        }
    }
}
