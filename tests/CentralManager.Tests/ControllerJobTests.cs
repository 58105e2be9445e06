using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Core;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Processors;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using Cryptographer = MELDADEX.Central.Models.Cryptographer.Cryptographer;
using MELDADEX.Central.Models.Security;
using MELDADEX.ProdLicense.Rules;
using Moq;
using Xunit;

namespace CentralManager.Tests
{
    /// <summary>
    /// The detail, worksheet and licensing controllers, each opened as its screen opens it.
    /// </summary>
    [Collection("central manager")]
    public class ControllerJobTests
    {
        private readonly CentralManagerFixture fixture;

        public ControllerJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A new record's screen, opened from its grid's New button.
        /// </summary>
        private async Task<DetailContext> NewRecordAsync(DataSourceKind kind)
        {
            var grid = await GridJobTests.OpenGridAsync(fixture, kind);
            return new DetailContext { IsNew = true, DataSource = kind, GridController = (IParentGridManipulator)grid };
        }

        private static T View<T>() where T : class
        {
            var view = new Mock<T>();
            view.SetupAllProperties();
            return view.Object;
        }

        /// <summary>
        /// A new standard item is saved from its screen (opened here with no grid behind it: the
        /// stand-in types a column that is NULL in every row as int, which the items grid's
        /// refresh of one row trips on).
        /// </summary>
        [Fact]
        public async Task AStandardItemIsSavedFromItsScreen()
        {
            var mock = new Mock<IStandardItemDetailViewModel>();
            mock.SetupAllProperties();
            // The inventory tab's unit of measure is text, the purchase tab's a number.
            mock.As<IInventoryTabStandardItemDetailViewModel>().Setup(v => v.UnitOfMeasure).Returns("each");
            mock.As<IPurchaseTabStandardItemDetailViewModel>().Setup(v => v.UnitOfMeasure).Returns(0);
            var view = mock.Object;
            view.ItemType = ItemType.StandardItem;
            var controller = fixture.Resolve<StandardItemDetailController>();
            await controller.InitializeAsync(view, new ItemDetailContext { IsNew = true, ItemType = ItemType.StandardItem, DataSource = DataSourceKind.Items });
            view.ItemLookupCode = "PLUM-1";
            view.Description = "Plum";
            view.Price = 1.25m;
            Assert.Null(await controller.TrySaveOrGetErrorMessageAsync());
            Assert.Equal(1.25m, fixture.Scalar("SELECT Price FROM Item WHERE ItemLookupCode = 'PLUM-1'"));
        }

        /// <summary>
        /// The head office options, which the item screen reads, are there when the head office
        /// configuration was read first (as the reports window reads it).
        /// </summary>
        [Fact]
        public void TheHeadOfficeOptionsAreThereAfterItsConfigurationWasRead()
        {
            ICentralConfigurationHolder holder = new MELDADEX.Central.Manager.Services.Data.Configuration.CentralConfigurationHolder(
                fixture.Resolve<IConnectionStringFactory>(), fixture.Resolve<ICentralConfigurationQueries>());
            Assert.Equal("1000", holder.Config.NextNumber);
            Assert.False(holder.Options.UseValueAddedTax);
        }

        /// <summary>
        /// A new department, a supplier and a customer are saved from their screens, and their grids
        /// show them.
        /// </summary>
        [Fact]
        public async Task DepartmentSupplierAndCustomerScreensSaveNewRecords()
        {
            var department = View<IDepartmentDetailViewModel>();
            var departments = fixture.Resolve<DepartmentDetailController>();
            await departments.InitializeAsync(department, await NewRecordAsync(DataSourceKind.Departments));
            department.Code = "FRU";
            department.Name = "Fruit";
            Assert.Null(await departments.TrySaveOrGetErrorMessageAsync());
            Assert.Equal("Fruit", fixture.Scalar("SELECT Name FROM Department WHERE Code = 'FRU'"));

            var supplier = View<ISupplierDetailViewModel>();
            var suppliers = fixture.Resolve<SupplierDetailController>();
            await suppliers.InitializeAsync(supplier, await NewRecordAsync(DataSourceKind.Suppliers));
            supplier.Code = "VALE";
            supplier.SupplierName = "Valley Growers";
            Assert.Null(await suppliers.TrySaveOrGetErrorMessageAsync());
            Assert.Equal("Valley Growers", fixture.Scalar("SELECT SupplierName FROM Supplier WHERE Code = 'VALE'"));

            fixture.Execute("INSERT INTO Customer (AccountNumber, FirstName, LastName) VALUES ('C-2000', 'Tom', 'Reed')");
            var customer = View<ICustomerDetailViewModel>();
            var customers = fixture.Resolve<CustomerDetailController>();
            await customers.InitializeAsync(customer, await NewRecordAsync(DataSourceKind.Customers));
            customer.AccountNumber = "C-2001";
            customer.FirstName = "Rita";
            customer.LastName = "Moss";
            Assert.Null(await customers.TrySaveOrGetErrorMessageAsync());
            Assert.Equal("Moss", fixture.Scalar("SELECT LastName FROM Customer WHERE AccountNumber = 'C-2001'"));
        }

        /// <summary>
        /// The supplier screen's current model carries what the user typed, not yet saved.
        /// </summary>
        [Fact]
        public async Task TheSupplierScreensCurrentModelKeepsUnsavedEdits()
        {
            var view = new Mock<ISupplierDetailViewModel>();
            view.SetupAllProperties();
            view.Setup(v => v.LoadFields(It.IsAny<MELDADEX.Central.Models.Item.SupplierModel>())).Callback<MELDADEX.Central.Models.Item.SupplierModel>(s => view.Object.SupplierName = s.SupplierName);
            var suppliers = fixture.Resolve<SupplierDetailController>();
            await suppliers.InitializeAsync(view.Object, await NewRecordAsync(DataSourceKind.Suppliers));
            view.Object.SupplierName = "Hill Farms";
            Assert.Equal("Hill Farms", suppliers.GetCurrentModel().SupplierName);
            Assert.Equal("Hill Farms", view.Object.SupplierName);
        }

        /// <summary>
        /// The AR reason code list offers Add with no row selected, and Edit only on a selected row.
        /// </summary>
        [Fact]
        public void TheARReasonCodeListOffersEditOnASelectedRowOnly()
        {
            var grid = fixture.Resolve<GridControllerLocator>().GetController(DataSourceKind.ARReasonCodes);
            var none = grid.GetOperationPermissions(new Dictionary<string, object>());
            var row = grid.GetOperationPermissions(new Dictionary<string, object> { ["ID"] = 1, ["Code"] = "DMG" });
            Assert.Equal((true, false), (none.HasFlag(OperationPermission.Add), none.HasFlag(OperationPermission.Edit)));
            Assert.Equal((true, true), (row.HasFlag(OperationPermission.Add), row.HasFlag(OperationPermission.Edit)));
        }

        /// <summary>
        /// The item creation wizard's list fetches the batch's first entry.
        /// </summary>
        [Fact]
        public async Task TheItemCreationWizardListFetchesTheBatchsFirstEntry()
        {
            fixture.Execute("INSERT INTO MELDADEX_ICW_Item (ID, ItemLookupCode, Description) VALUES (1, 'ICW-1', 'Wizard cap')");
            var grid = (ItemCreationWizardGridController)fixture.Resolve<GridControllerLocator>().GetController(DataSourceKind.ItemCreationWizard);
            Assert.Equal("ICW-1", (await grid.GetItemCreationWizardAsync()).ItemLookupCode);
        }

        /// <summary>
        /// A store group is saved with the stores ticked on its screen; another group may not take
        /// its code.
        /// </summary>
        [Fact]
        public async Task AStoreGroupIsSavedWithItsTickedStoresAndItsCodeIsItsOwn()
        {
            StoreAndStoreGroupListModel[] stores = null;
            var view = new Mock<IStoreGroupsDetailViewModel>();
            view.SetupAllProperties();
            view.Setup(v => v.InitializeStoreList(It.IsAny<IEnumerable<StoreAndStoreGroupListModel>>())).Callback<IEnumerable<StoreAndStoreGroupListModel>>(list => stores = list.ToArray());
            var controller = fixture.Resolve<StoreGroupsDetailController>();
            await controller.InitializeAsync(view.Object, await NewRecordAsync(DataSourceKind.StoreGroups));
            view.Object.Code = "NORTH";
            view.Object.Description = "North";
            stores.Single(s => s.StoreID == 1).Status = true;
            Assert.Null(await controller.TrySaveOrGetErrorMessageAsync());
            Assert.Equal("NORTH", fixture.Scalar("SELECT G.Code FROM MELDADEX_StoreGroup G JOIN MELDADEX_StoreGroupStoreList L ON L.StoreGroupID = G.ID WHERE L.StoreID = 1"));

            var second = fixture.Resolve<StoreGroupsDetailController>();
            await second.InitializeAsync(view.Object, await NewRecordAsync(DataSourceKind.StoreGroups));
            view.Object.Code = "NORTH";
            view.Object.Description = "North again";
            Assert.Equal(MELDADEX.APP.Resources.AppResource.VAL_CODEUNIQUE, await second.TrySaveOrGetErrorMessageAsync());
        }

        /// <summary>
        /// An HQ user's password that breaks the policy is refused and nothing is saved: a new
        /// user's without a capital letter, an existing user's that is one of their last ones.
        /// </summary>
        [Fact]
        public async Task AnHQUsersPasswordThatBreaksThePolicyIsRefused()
        {
            fixture.Execute("UPDATE HQConfiguration SET ComplexityRequired = 1, PasswordLength = 8, NoOfUpperCase = 1, NoOfNumeric = 1, KeepPasswordHistory = 1");
            try
            {
                var view = View<IHQUserDetailViewModel>();
                var controller = fixture.Resolve<HQUsersDetailController>();
                await controller.InitializeAsync(view, await NewRecordAsync(DataSourceKind.MELDADEXCentralUsers));
                view.Account = "clerk";
                view.Name = "Shop clerk";
                view.Password = "harbour24";
                Assert.Equal("The password must have at least 1 capital letters.", await controller.TrySaveOrGetErrorMessageAsync());
                Assert.Null(fixture.Scalar("SELECT ID FROM HQUser WHERE ACCOUNT = 'clerk'"));

                var id = Convert.ToInt32(fixture.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME) VALUES ('buyer', 'Buyer'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
                fixture.Execute($"INSERT INTO MELDADEX_CentralLoginRole (UserID, UserRoleID) VALUES ({id}, -91933321)");
                fixture.Execute($"INSERT INTO MELDADEX_CentralUserPasswordHistory (HQUserID, Password, LastUpdated) VALUES ({id}, '{Cryptographer.Encrypt("Harbour24")}', GETDATE())");
                var context = await NewRecordAsync(DataSourceKind.MELDADEXCentralUsers);
                context.IsNew = false;
                context.ID = id;
                await controller.InitializeAsync(view, context);
                view.Password = "Harbour24";
                Assert.Equal("The password must differ from the last 1 passwords.", await controller.TrySaveOrGetErrorMessageAsync());
                Assert.Equal(DBNull.Value, fixture.Scalar($"SELECT Password FROM HQUser WHERE ID = {id}"));
            }
            finally
            {
                fixture.Execute("UPDATE HQConfiguration SET ComplexityRequired = 0, PasswordLength = 0, NoOfUpperCase = 0, NoOfNumeric = 0, KeepPasswordHistory = 0");
            }
        }

        /// <summary>
        /// With the licence server refusing, the users licence lists as trial with no seats, and
        /// signing in is refused.
        /// </summary>
        [Fact]
        public async Task WithNoUsersLicenceThereAreNoSeatsAndSignInIsRefused()
        {
            var view = View<ILicensingDetailViewModel>();
            var controller = fixture.Resolve<LicensingDetailController>();
            await controller.InitializeAsync(view);
            var users = view.ProductDetailsList.Single(p => p.ID == LicensingDetailController.MELDEZOPerUserProduct);
            Assert.Equal(EnumLicenseMode.Trial, users.LicenseMode);
            Assert.Equal(0, controller.GetAllSeatsOfProduct(users));

            await fixture.Resolve<IUserLoginQueries>().InsertDefaultUserAsync();
            var admin = await fixture.Resolve<IUserLoginQueries>().GetUserDetailsByAccountNameAsync("Administrator");
            Assert.Throws<Exception>(() => fixture.Resolve<IInstanceManager>().InitInstance(admin.ID));
        }

        /// <summary>
        /// A copied price worksheet gets a header and store rows of its own, waiting for approval;
        /// approving it moves it on.
        /// </summary>
        [Fact]
        public async Task AWorksheetProcessorCopiesAWorksheetWithItsStoresAndTheCopyIsApproved()
        {
            fixture.Resolve<ISecurityManager>().LoggedUser = new HQUserModel { ID = 1, UserName = "Administrator" };
            var source = new WorksheetModel { ID = 40, Title = "Summer prices", Style = 251, Status = 3, EffectiveDate = DateTime.Today };
            var stores = new[] { new WorksheetStoreModel { ID = 9, StoreID = 1, Status = 3 }, new WorksheetStoreModel { ID = 10, StoreID = 2, Status = 3 } };
            WorksheetModel copy;
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                copy = (await fixture.Resolve<Worksheet251Processor>().CopyWorksheet(new PopUpDetailContext { DataSource = DataSourceKind.N251ChangeItemsPrices },
                    context, fixture.Resolve<ISyncGuidGenerator>(), fixture.Resolve<IWorksheetCommands>(), source, stores, null,
                    fixture.Resolve<IItemQueries>(), fixture.Resolve<ICentralConfigurationHolder>(), null, null, fixture.Resolve<ISecurityManager>())).Item1;
                await context.EndTransactionAsync();
            }

            var queries = fixture.Resolve<IWorksheetQueries>();
            Assert.NotEqual(40, copy.ID);
            Assert.Equal(((int)WorksheetStatus.NotYetApproved, "Summer prices"), ((await queries.GetWorksheetByIdAsync(copy.ID)).Status, (await queries.GetWorksheetByIdAsync(copy.ID)).Title));
            Assert.Equal(new[] { 1, 2 }, (await queries.GetWorksheetStoresByWorksheetIdAsync(copy.ID)).Select(s => s.StoreID).OrderBy(s => s));

            Assert.Null(await fixture.Resolve<ApproveWorksheetsDetailController>().TrySaveOrGetErrorMessageAsync(new List<long> { copy.ID }));
            Assert.NotEqual((int)WorksheetStatus.NotYetApproved, (await queries.GetWorksheetByIdAsync(copy.ID)).Status);
        }

        /// <summary>
        /// Price updates round into the band's rule: up, down or to the nearest multiple of 5, then
        /// ending in .99; a price above every band stays.
        /// </summary>
        [Fact]
        public async Task PriceUpdatesRoundByTheBandsRule()
        {
            var bands = new[] { new PriceRoundingModel { PriceFrom = 0, PriceTo = 100, UseMultipleOfRule = true, MultipleOf = 5, UseEndsInRule = true, EndsIn = 0.99m } }
                .Concat(Enumerable.Range(0, 4).Select(_ => new PriceRoundingModel())).ToArray();
            var prices = new boPriceFields();
            Assert.Equal(15.99m, await prices.Calculate(12.30m, 1, bands));
            Assert.Equal(10.99m, await prices.Calculate(12.30m, 2, bands));
            Assert.Equal(15.99m, await prices.Calculate(13.70m, 3, bands));
            Assert.Equal(150m, await prices.Calculate(150m, 1, bands));
        }
    }
}
