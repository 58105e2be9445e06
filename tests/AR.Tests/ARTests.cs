/*
 * Tests the AR add-in end to end on a store database and, in two tests, a central server. Each
 * test calls Customer first: it inserts a customer row, puts it on a mocked till transaction and
 * registers that till, a logger and a session context in the singleton ServiceProvider.
 * OpenLocalAccount and Charge read those registrations, so they only work after Customer. Charges
 * then go through AccountTranBaseModel, and the tests check the balances, the credit and the
 * payment rules. Dispose unregisters the services so the next test starts with nothing left from
 * the one before.
 */
using System;
using System.Collections.Generic;
using ARAddin.ARModels;
using ARAddin.ARModels.DTOs;
using ARAddin.BusinessLogicLayer;
using ARAddin.Model;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.RMS.AR.BO;
using Moq;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using ServiceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider;
using CustomerModel = SelneRia.POS.Models.Transaction.CustomerModel;
using Xunit;

namespace AR.Tests
{
    /// <summary>
    /// The AR add-in (030) as the till runs it once a cashier logged in: the session context the
    /// add-in registers (ServiceContext), the engine's transaction (a mock) with the customer on it,
    /// the add-in's service (ARInternalService) on the store database, and the account transaction
    /// (AccountTranBaseModel) that its tender and payment dialogs drive.
    /// </summary>
    [Collection("AR")]
    public class ARTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the "AR" collection; it runs SQL on the store and central
        /// databases and starts the central server.
        /// </summary>
        private readonly ARFixture fixture;
        /// <summary>
        /// DefaultValue.Mock makes an engine member this test never sets return a further mock
        /// rather than null.
        /// </summary>
        private readonly Mock<ITransaction> till = new Mock<ITransaction> { DefaultValue = DefaultValue.Mock };

        public ARTests(ARFixture fixture)
        {
            this.fixture = fixture;
            // The list is static, so it is emptied here; the Assert.Single checks on it then count
            // only the messages raised by the current test.
            ARFixture.Messages.Clear();
        }

        public void Dispose()
        {
            // ServiceProvider.Instance outlives each test, so without this a later test could pick
            // up an earlier test's till or session context.
            foreach (var type in new[] { typeof(ITransaction), typeof(ISessionContext), typeof(IAccountTranBase), typeof(SelneRia.POS.Core.Shared.Contracts.Services.IARService), typeof(ILogger) })
                ServiceProvider.Instance.UnRegisterService(type);
        }

        /// <summary>
        /// A customer of the store (with its SyncGuid) on the till's transaction, and the add-in started on it.
        /// </summary>
        private CustomerModel Customer(bool central, Guid syncGuid)
        {
            // The first eight hex digits of the SyncGuid give the account number; for example, a
            // guid starting 1b4e28ba gives "C-1b4e28ba". A new guid in each test keeps these
            // numbers apart.
            var number = "C-" + syncGuid.ToString("N").Substring(0, 8);
            // SCOPE_IDENTITY returns the identity of this INSERT, and the engine's factory uses it
            // as the customer id to load the row back.
            var id = Convert.ToInt32(fixture.Run(fixture.Store, $"INSERT INTO Customer (AccountNumber, FirstName, LastName, StoreID, SyncGuid) VALUES ('{number}', 'Ann', 'Lee', 1, '{syncGuid}'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            // The till's customer, as its Customer_Get reads it (the engine's CustomerFactory).
            var factory = typeof(CustomerModel).Assembly.GetType("SelneRia.POS.Models.Transaction.Factories.CustomerFactory", true);
            // The factory type is looked up by name with throwOnError true, so if it is missing
            // the test fails here and not later with a null.
            var customer = (CustomerModel)((ICustomerFactory)factory.GetProperty("Instance").GetValue(null)).GetCustomerFull(id);
            // This must come before the assignments below; without SetupAllProperties, a mock's
            // properties do not keep the values assigned to them.
            till.SetupAllProperties();
            till.Object.IsMELDADEXCentralEnabled = central;
            till.Object.Customer = customer;
            // StoreID 1 matches the StoreID of the customer row and of the accounts opened in
            // OpenLocalAccount.
            till.Object.Configuration = Mock.Of<IConfiguration>(c => c.StoreID == 1);
            till.Object.Cashier = Mock.Of<ICashier>(c => c.ID == 1);
            // The list starts empty and not null.
            till.Object.AR_SyncObjectList = new List<object>();
            till.Object.Transaction_TransactionType = TransactionType.Sales;
            ServiceProvider.Instance.RegisterService(typeof(ILogger), Mock.Of<ILogger>());
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), till.Object);
            // boAccountCreate takes its session context from this registration.
            ServiceProvider.Instance.RegisterService(typeof(ISessionContext), new ServiceContext(fixture.ConnectionString).Context);
            // The object is not kept; the next line reads AppSettings.Database, which is static.
            new AppSettings(fixture.ConnectionString);
            if (!central)
                AppSettings.Database.DatabaseType = DatabaseType.SQLServer;
            // Init runs last, after the till, the session and the settings are in place.
            ARInternalService.Instance.Init(fixture.ConnectionString);
            return customer;
        }

        /// <summary>
        /// An account opened for the customer in the store, as the account wizard's Finish does.
        /// </summary>
        private void OpenLocalAccount(CustomerModel customer, decimal creditLimit)
        {
            // This needs the ISessionContext that Customer registered.
            var create = new boAccountCreate((ISessionContext)ServiceProvider.Instance.GetService(typeof(ISessionContext)));
            create.Init(customer.ID);
            var account = create.InitAccount();
            // The account takes the customer's account number, which the tests compare with what
            // the service returns.
            account.Number = customer.AccountNumber;
            account.CreditLimit = creditLimit;
            account.StoreID = 1;
            create.Link(account);
        }

        /// <summary>
        /// A charge to the customer's account on an account tender, as the tender's wizard runs it
        /// (AccountTransactionViewModel): the batch opened, its journal line made, then posted.
        /// </summary>
        private static AccountTranBaseModel Charge(decimal amount)
        {
            var model = new AccountTranBaseModel();
            // The amount becomes the charge. The assertion checks that the model found the till's
            // customer before any batch is opened.
            model.InitRegisterTran(amount);
            Assert.True(model.AccountTransaction.CustomerResolved);
            model.AccountBO = model.BOAccountJournalBatch.Create(false);
            // BATCH is static, so every Charge replaces the batch the previous one set.
            AccountTranBaseModel.BATCH.BOR = model.AccountBO;
            // The request carries the GUID of the batch it belongs to.
            model.Request.GUID = AccountTranBaseModel.BATCH.GUID;
            return model;
        }

        [Fact]
        public void An_account_opened_through_central_is_linked_to_its_customer_and_takes_a_charge_and_gives_its_balance_and_credit_limit()
        {
            fixture.StartCentral();
            // The URL is static, so every later ApiConsumerHelper query goes to this test's
            // central server.
            ApiConsumerHelper.RestServerUrl = fixture.CentralUrl;
            var syncGuid = Guid.NewGuid();
            var group = fixture.Run(fixture.CentralDatabase, "INSERT INTO AR_AccountGroup (Description, CreditLimit) VALUES ('Retail', 500); SELECT CAST(SCOPE_IDENTITY() AS int)");
            // The DELETE comes first because the settings row has a fixed id that an earlier test
            // may have inserted. The central customer has the same SyncGuid as the store customer.
            fixture.Run(fixture.CentralDatabase, $"DELETE FROM RR_APPDATA WHERE ID = 101100001; INSERT INTO RR_APPDATA (ID, [TEXT]) VALUES (101100001, '{group}:0:0:0:0:0'); INSERT INTO Customer (SyncGuid) VALUES ('{syncGuid}')");
            var customer = Customer(true, syncGuid);

            var account = ARInternalService.Instance.SaveAR(customer);

            Assert.Equal(customer.AccountNumber, account.Number);
            Assert.Equal(500m, account.CreditLimit);
            Assert.True(ARInternalService.Instance.IsCreatedARAccount(customer));
            // Central linked it to the customer by the customer's SyncGuid, by which the till asks for it
            // when the customer is selected.
            var linked = ApiConsumerHelper.QueryApi("extension/ar/getaraccount?id=" + customer.SyncGuid).Result;
            // The central API returns JSON that is read here as an ARAccountDTO.
            Assert.Equal(customer.AccountNumber, JsonConvert.DeserializeObject<ARAccountDTO>(linked).AccountModel.Number);
            // Posts a 40 charge as document 1001 of type "TR".
            var state = Charge(40m).PostTransaction("TR", 1001);
            Assert.Equal(40m, state.Balance);
            Assert.Equal(500m, state.CreditLimit);
            // 500 limit − 40 balance = 460 available.
            Assert.Equal(460m, state.AvailableCredit);
            // Sums the ledger detail amounts for document 1001 in the store; the posting wrote
            // exactly 40.
            Assert.Equal(40m, Convert.ToDecimal(fixture.Run(fixture.Store, "SELECT SUM(D.Amount) FROM AR_LedgerEntryDetail D JOIN AR_LedgerEntry E ON E.ID = D.LedgerEntryID WHERE E.DocumentID = 1001")));
        }

        [Fact]
        public void A_customer_checked_through_central_for_an_account_has_none_and_then_gets_one_saved_in_the_store()
        {
            fixture.StartCentral();
            ApiConsumerHelper.RestServerUrl = fixture.CentralUrl;
            var syncGuid = Guid.NewGuid();
            var group = fixture.Run(fixture.CentralDatabase, "INSERT INTO AR_AccountGroup (Description, CreditLimit) VALUES ('Retail', 500); SELECT CAST(SCOPE_IDENTITY() AS int)");
            fixture.Run(fixture.CentralDatabase, $"DELETE FROM RR_APPDATA WHERE ID = 101100001; INSERT INTO RR_APPDATA (ID, [TEXT]) VALUES (101100001, '{group}:0:0:0:0:0'); INSERT INTO Customer (SyncGuid) VALUES ('{syncGuid}')");
            var customer = Customer(true, syncGuid);

            // As the customer wizard's OK does: the check first, then the save.
            Assert.False(ARInternalService.Instance.IsCreatedARAccount(customer));
            // If SaveAR returns null, ?. makes the comparison fail instead of throwing.
            Assert.Equal(customer.AccountNumber, ARInternalService.Instance.SaveAR(customer)?.Number);
        }

        [Fact]
        public void A_charge_over_the_available_credit_leaves_none()
        {
            // false sets the database type to SQL Server and opens the account in the store,
            // without central.
            var customer = Customer(false, Guid.NewGuid());
            OpenLocalAccount(customer, 500m);

            Assert.Equal(400m, Charge(100m).AccountBO.SummaryAvailableCredit);
            // Neither charge is posted, so each one counts from the full 500: 500 − 100 = 400 and
            // 500 − 600 = −100.
            Assert.Equal(-100m, Charge(600m).AccountBO.SummaryAvailableCredit);
        }

        [Fact]
        public void A_payment_larger_than_the_balance_is_refused_unless_overpayment_is_allowed()
        {
            var customer = Customer(false, Guid.NewGuid());
            OpenLocalAccount(customer, 500m);
            // Posting this charge leaves the open 40 invoice that the payment works against.
            Charge(40m).PostTransaction("TR", 2001);

            var account = new AccountTranBaseModel();
            Assert.True(account.InitRegisterAccountPayment(customer));
            var payment = new PaymentModel();
            payment.Load(account.AccountBO);

            Assert.Equal(40m, payment.PreviousBalance);
            Assert.Equal(40m, Assert.Single(payment.Invoices).Balance);
            payment.PaymentReceived = 100m;
            // 100 received against a 40 balance fails and raises one message.
            Assert.False(payment.ValidateARProcess());
            Assert.Single(ARFixture.Messages);
            payment.IsAllowingOverPayment = true;
            Assert.True(payment.ValidateARProcess());
            payment.IsAllowingOverPayment = false;
            payment.PaymentReceived = 40m;
            // A payment of exactly the balance passes with overpayment off.
            Assert.True(payment.ValidateARProcess());
        }

        [Fact]
        public void An_underpayment_takes_from_a_ticked_credit_memo_only_what_the_invoices_lack()
        {
            var customer = Customer(false, Guid.NewGuid());
            OpenLocalAccount(customer, 500m);
            Charge(100m).PostTransaction("TR", 3002);
            // A credit memo of 30 open on the account.
            fixture.Run(fixture.Store, "INSERT INTO AR_LedgerEntry (AccountID, LedgerType, Positive) SELECT TOP 1 AccountID, 1, 0 FROM AR_LedgerEntry WHERE DocumentID = 3002; " +
                "INSERT INTO AR_LedgerEntryDetail (LedgerEntryID, AccountID, LedgerType, Amount) SELECT ID, AccountID, 1, -30 FROM AR_LedgerEntry WHERE LedgerType = 1 AND ID = (SELECT MAX(ID) FROM AR_LedgerEntry)");

            var account = new AccountTranBaseModel();
            Assert.True(account.InitRegisterAccountPayment(customer));
            // Underpayment is allowed and 80 is received before Load runs.
            var payment = new PaymentModel { IsAllowingUnderPayment = true, PaymentReceived = 80m };
            payment.Load(account.AccountBO);
            Assert.Single(payment.Invoices).Apply = true;
            var memo = Assert.Single(payment.CreditMemoInvoiceList);
            memo.Apply = true;
            // The received amount is also set on the account model that posts the payment.
            account.SetPaymentReceivedAmount(80m);
            account.PostTransaction("PA", 3003, payment);

            // The invoice lacks 100 − 80 = 20, so the memo gives −20 of its −30.
            Assert.Equal(-20m, memo.AmountToApply);
        }
    }
}
