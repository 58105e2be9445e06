/*
 * Builds rrTable descriptions of the central manager's record lists, each naming a table, two
 * trailing fields (usually ID and a code or name) and typed, captioned columns, and picks one of
 * them for a DataSourceKind. Construction loads a module core by type name through ObjectFactory,
 * adds it to a ModuleManager over a DesktopContext made from the injected connection string, keeps
 * the resulting module context, and then registers the RMS and RMS AR dictionaries against that
 * same context. The table builders read neither field and share no state: each call creates a new
 * rrTable and adds its columns in a fixed order. Build is a switch that routes a kind to one
 * builder through that builder's out parameter and returns null for kinds it does not list. Option
 * columns take one of two forms here: the flag 1 with the name of another table, or the flag 0
 * with a semicolon-separated label list, given either inline or by an rh helper call.
 */
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.UiControllers.ARHelper;
using MELDADEX.Central.Manager.ViewModels;
using System.Reflection;
using MELDADEX.RMS.BO;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Holds two fields set at construction, the connection string factory and the module context.
    /// None of the table builders reads either field, so the builders give the same columns
    /// whatever the connection, once the constructor has finished.
    /// </summary>
    public class ItemFilterController
    {
        #region Module Core

        /// <summary>
        /// Assigned once, inside Init, from the module manager's indexer using the loaded module's
        /// descriptor number; nothing else in the class writes it.
        /// </summary>
        private IModuleContext _moduleContext;

        /// <summary>
        /// Exposes the context Init stored. There is no setter, so it always reflects the module
        /// registered when this controller was constructed.
        /// </summary>
        public IModuleContext moduleContext
        {
            get { return _moduleContext; }
        }

        /// <summary>
        /// Kept from the constructor; Init asks it for the connection string twice, once for the
        /// DesktopContext and once for AppSettings.
        /// </summary>
        private IConnectionStringFactory _csf;

        #endregion Module Core

        /// <summary>
        /// The factory is stored before Init runs because Init reads the connection string through
        /// _csf; with the two lines swapped, Init would call GetConnectionString on a null field
        /// and throw a NullReferenceException.
        /// </summary>
        public ItemFilterController(IConnectionStringFactory csf)
        {
            this._csf = csf;
            Init();
        }

        #region Module Core

        /// <summary>
        /// Runs its steps in a fixed order: build the desktop context, create the module core, add
        /// it to the manager, read its context back by descriptor number, then register both
        /// dictionaries with the context. The lookup by number comes after AddCore so it reads the
        /// manager once the module has been added.
        /// </summary>
        private void Init()
        {
            // The first argument is a type and assembly name; app.Type is what the following lines
            // hand to ObjectFactory to create the module object.
            rrappApplication app = new rrappApplication("MELDADEX.RMS.Forms.ModuleBuilder, MELDADEX.RMS.Forms", "MELDEZO", false);

            // The same DesktopContext instance serves the module manager and, through ctx, both
            // dictionary registrations further down.
            var context = new DesktopContext(_csf.GetConnectionString(), false);
            var moduleManager = new ModuleManager(context);
            // The object is cast with as, so a type that does not implement IModuleBuilderCore
            // yields null; module is then read for its Descriptor with no null check, so the
            // loaded type must implement the interface.
            IModuleBuilderCore module = ObjectFactory.GetObject(app.Type) as IModuleBuilderCore;
            var appSettings = new AppSettings(_csf.GetConnectionString());
            moduleManager.AddCore(module);
            // The descriptor number keys the module inside the manager, and the context returned
            // here is what the moduleContext property hands out.
            _moduleContext = moduleManager[module.Descriptor.Number];

            // ctx refers to the same object as context, typed as DesktopContext for the two
            // Register calls.
            DesktopContext ctx = context as DesktopContext;

            // Both dictionaries register against the one context, the RMS dictionary first and the
            // RMS AR dictionary second.
            DictionaryRms.Register(ctx);
            DictionaryRmsAr.Register(ctx);
        }

        #endregion Module Core

        #region Central Picker

        /// <summary>
        /// Two String columns, Code and Name, over POA_UOM, with the table name passed twice and ID
        /// and Code as the last two arguments; several builders below repeat this Code and Name
        /// shape.
        /// </summary>
        private rrTable POA_UOMTable()
        {
            var table = new rrTable("POA_UOM", "POA_UOM", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Adds Prefix and NoOfDigit to the Code and Name pair; NoOfDigit is the only column typed
        /// Number, the other three are String.
        /// </summary>
        private rrTable AR_NumberSeries()
        {
            var table = new rrTable("RR_NumberSeries", "RR_NumberSeries", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Prefix", AppResource.LBL_PREFIX, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("NoOfDigit", AppResource.LBL_NOOFDIGIT, rrTableColumnType.Number));
            return table;
        }

        /// <summary>
        /// Code and Name over AR_StatementType, the same table name that the StatementType Option
        /// columns in AccountGroups and Accounts pass as their source.
        /// </summary>
        private rrTable AR_StatementTypes()
        {
            var table = new rrTable("AR_StatementType", "AR_StatementType", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Public, and returns its table directly instead of through an out parameter. Four Option
        /// columns pass the flag 1 with an AR table name (AR_PaymentTerms, AR_FinanceCharge,
        /// AR_AccountManager, AR_StatementType), and CreditLimit is the only Double column.
        /// </summary>
        public rrTable AccountGroups()
        {
            var table = new rrTable("AR_AccountGroup", "AR_AccountGroup", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PayTermsID", AppResource.FRM_PAY_TERMS, rrTableColumnType.Option, 1, "AR_PaymentTerms"));
            table.AddColumn(new rrTableColumn("FinChargeID", AppResource.FORMCAPTION_FINANCECHARGE, rrTableColumnType.Option, 1, "AR_FinanceCharge"));
            table.AddColumn(new rrTableColumn("ManagerID", AppResource.FRM_NAME_ACCOUNT_MANAGER, rrTableColumnType.Option, 1, "AR_AccountManager"));
            table.AddColumn(new rrTableColumn("CreditLimit", AppResource.COL_CREDIT_LIMIT, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("StatementType", AppResource.COL_STATEMENT_TYPE, rrTableColumnType.Option, 1, "AR_StatementType"));

            return table;
        }

        /// <summary>
        /// Code and Name followed by name and contact fields. All eight columns are String, and
        /// each caption comes from AppResource.
        /// </summary>
        public rrTable AccountManager()
        {
            var table = new rrTable("AR_AccountManager", "AR_AccountManager", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FirstName", AppResource.COL_FIRST_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("MiddleName", AppResource.COL_MIDDLE_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("LastName", AppResource.COL_LAST_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", AppResource.COL_PHONE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("MobileNumber", AppResource.COL_MOBILE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Email", AppResource.COL_EMAIL, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// MinimumCharge and AnnualInterestRate are Double and ApplyToFinCharge is YesNo, so only
        /// Code and Name are text columns.
        /// </summary>
        public rrTable FinanceCharge()
        {
            var table = new rrTable("AR_FinanceCharge", "AR_FinanceCharge", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("MinimumCharge", AppResource.COL_MIN_CHARGE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("AnnualInterestRate", AppResource.LBL_FINANCECHARGE_ANNUALINTRATE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("ApplyToFinCharge", AppResource.COL_APPLY_TO_FIN_CHARGE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Reads AR_ReasonCode with Code and Name; this is a different table from ReasonCode, which
        /// is built further down for Build's ReasonCodes kind.
        /// </summary>
        public rrTable AR_ReasonCodes()
        {
            var table = new rrTable("AR_ReasonCode", "AR_ReasonCode", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Sets the out parameter and also returns the same table, so a caller can use either one.
        /// Compared with Worksheets it adds Status and Style as Number columns, Style with a
        /// literal caption, and it captions ID with COL_REF instead of COL_CAP_REF_NO.
        /// </summary>
        public rrTable Acknowledge_ApproveWorksheets(out rrTable table)
        {
            table = new rrTable("Worksheet", "Worksheet", "ID", "Title");
            table.AddColumn(new rrTableColumn("ID", AppResource.COL_REF, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Title", AppResource.RECEIPTFORMAT_LBL_TITLE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Status", AppResource.LBL_STATUS, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Style", "Style", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("EffectiveDate", CentralResource.LBL_EFFECTIVE_DATE, rrTableColumnType.Date));

            return table;
        }

        /// <summary>
        /// The layout Build uses for DataSourceKind.Worksheet: ID, Title and EffectiveDate, with
        /// Title as the last constructor argument and the date caption taken from CentralResource
        /// rather than AppResource.
        /// </summary>
        public rrTable Worksheets(out rrTable table)
        {
            table = new rrTable("Worksheet", "Worksheet", "ID", "Title");
            table.AddColumn(new rrTableColumn("ID", AppResource.COL_CAP_REF_NO, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Title", AppResource.RECEIPTFORMAT_LBL_TITLE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EffectiveDate", CentralResource.LBL_EFFECTIVE_DATE, rrTableColumnType.Date));
            return table;
        }

        /// <summary>
        /// Public and void, so the table is reachable only through the out parameter. It reads the
        /// same Item table as ItemListCol but with its own columns: Dimensions, three Title fields
        /// and a Memo Notes column. ItemLookupCode is typed String here rather than Code.
        /// </summary>
        public void ItemClassListCol(out rrTable table)
        {
            table = new rrTable("Item", "Item", "ID", "ItemLookupCode");
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Dimensions", AppResource.LBL_DIMENTIONS, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Title1", AppResource.LBL_TITLE1, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Title2", AppResource.LBL_TITLE2, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Title3", AppResource.LBL_TITLE3, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ItemLookupCode", AppResource.LBL_LOOKUP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Notes", "Notes", rrTableColumnType.Memo));
            // DepartmentID, CategoryID, SupplierID and TaxID are Option columns that pass the flag
            // 1 with the names Department, Category, Supplier and ItemTax.
            table.AddColumn(new rrTableColumn("DepartmentID", AppResource.COL_CAP_DEPT, rrTableColumnType.Option, 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", AppResource.LBL_CATEGORY, rrTableColumnType.Option, 1, "Category"));
            table.AddColumn(new rrTableColumn("Price", AppResource.LBL_PRICE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Cost", AppResource.FLD_ITEM_COST, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("SupplierID", AppResource.SUPPLIER_CARD_CAPTION, rrTableColumnType.Option, 1, "Supplier"));
            table.AddColumn(new rrTableColumn("SubDescription1", AppResource.ITEM_COLCAP_SUBDESC1, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription2", AppResource.ITEM_COLCAP_SUBDESC2, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription3", AppResource.ITEM_COLCAP_SUBDESC3, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("TaxID", AppResource.LOTMATRIX_TAX, rrTableColumnType.Option, 1, "ItemTax"));
        }

        /// <summary>
        /// The layout behind Build's Items and Item kinds, reached through ItemList. ItemLookupCode
        /// is both the last constructor argument and the first column, typed Code. The quantity,
        /// cost and price fields are Double, and LastReceived, LastUpdated, LastSold and
        /// DateCreated are the four Date columns.
        /// </summary>
        private void ItemListCol(out rrTable table)
        {
            table = new rrTable("Item", "Item", "ID", "ItemLookupCode");
            table.AddColumn(new rrTableColumn("ItemLookupCode", AppResource.LBL_LOOKUP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("BinLocation", AppResource.LBL_BINLOCATION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("DepartmentID", AppResource.COL_CAP_DEPT, rrTableColumnType.Option, 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", AppResource.LBL_CATEGORIES, rrTableColumnType.Option, 1, "Category"));
            table.AddColumn(new rrTableColumn("Price", AppResource.LBL_PRICE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Cost", AppResource.FLD_ITEM_COST, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("LastCost", AppResource.VAL_ITEM_LASTCOST, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("ReplacementCost", AppResource.COL_CAP_REPLACEMENT_COST, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Available", AppResource.ITEM_COLCAP_AVAILQTY, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("QuantityCommitted", AppResource.LOTMATRIX_PREV_QUTCOMM, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("ReorderPoint", AppResource.LOTMATRIX_PREV_REORDERPOINT, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("RestockLevel", AppResource.COL_CAPTION_RESTOCK_LEVEL, rrTableColumnType.Double));
            // ExtendedDescription is the one Memo column in this layout; every other text field is
            // String or Code.
            table.AddColumn(new rrTableColumn("ExtendedDescription", AppResource.ITEM_COLCAP_EXTDESC, rrTableColumnType.Memo));
            table.AddColumn(new rrTableColumn("SubDescription1", AppResource.ITEM_COLCAP_SUBDESC1, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription2", AppResource.ITEM_COLCAP_SUBDESC2, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription3", AppResource.ITEM_COLCAP_SUBDESC3, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SerialNumberCount", AppResource.COL_CAPTION_SERIAL_NUM_CNT, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("LastReceived", AppResource.LOTMATRIX_PREV_LASTRECE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("LastUpdated", AppResource.LOTMATRIX_PREV_LASTUPDATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("LastSold", AppResource.ITEM_COLCAP_LASTSOLD, rrTableColumnType.Date));
            // Alias is a String column that still passes the flag 1 and a table name, the form the
            // Option columns in this file use to name their source table.
            table.AddColumn(new rrTableColumn("Alias", AppResource.LBL_ALIAS, rrTableColumnType.String, 1, "Alias"));
            table.AddColumn(new rrTableColumn("SupplierID", AppResource.LBL_SUPPLIER, rrTableColumnType.Option, 1, "Supplier"));
            table.AddColumn(new rrTableColumn("TaxID", AppResource.LBL_TAX, rrTableColumnType.Option, 1, "ItemTax"));
            table.AddColumn(new rrTableColumn("DateCreated", AppResource.ITEM_COLCAP_DATECREATED, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("WebItem", AppResource.COL_WEB_ITEM, rrTableColumnType.YesNo));
        }

        /// <summary>
        /// Delegates entirely to ItemListCol and passes the out parameter straight through, so
        /// Build's item kinds get exactly that column set.
        /// </summary>
        private void ItemList(out rrTable table)
        {
            ItemListCol(out table);
        }

        /// <summary>
        /// Code, typed Code, and Name, captioned with LBL_PROPERTYNAME. Build uses it for both
        /// Departments and Department, and the Option columns in the item and category layouts name
        /// the same Department table.
        /// </summary>
        private rrTable Department(out rrTable table)
        {
            table = new rrTable("Department", "Department", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Code and Name over the Tax table with Description as the last constructor argument;
        /// Build's two tax kinds use ItemTax and SalesTax instead of this builder.
        /// </summary>
        private rrTable Tax(out rrTable table)
        {
            table = new rrTable("Tax", "Tax", "ID", "Description");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Title and Message, both String, over ItemMessage; Build routes the ItemMessages kind
        /// here.
        /// </summary>
        private rrTable ItemMessage(out rrTable table)
        {
            table = new rrTable("ItemMessage", "ItemMessage", "ID", "Code");
            table.AddColumn(new rrTableColumn("Title", AppResource.RECEIPTFORMAT_LBL_TITLE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Message", AppResource.COL_MESSAGE, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Puts an Option column naming Department between Code and Name, so each category row
        /// carries a department choice; Build uses this for Categories and Category.
        /// </summary>
        private rrTable Category(out rrTable table)
        {
            table = new rrTable("Category", "Category", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("DepartmentID", AppResource.COL_CAP_DEPT, rrTableColumnType.Option, 1, "Department"));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// A single Description column, which is also the last constructor argument.
        /// </summary>
        private rrTable QuantityDiscount(out rrTable table)
        {
            table = new rrTable("QuantityDiscount", "QuantityDiscount", "ID", "Description");
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// The Increment labels come from rhSchedule.Option.Text.Increment(false) instead of an
        /// inline string, under the flag 0 this file uses for label lists.
        /// </summary>
        private rrTable Schedule(out rrTable table)
        {
            table = new rrTable("Schedule", "Schedule", "ID", "Description");
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Increment", AppResource.COL_INCREMENT, rrTableColumnType.Option, 0, rhSchedule.Option.Text.Increment(false)));
            return table;
        }

        /// <summary>
        /// The widest AR layout: contact and address fields, five Option columns whose labels come
        /// from rhAccount helpers under flag 0, five Option columns naming AR tables under flag 1,
        /// and two columns that carry relations to other tables.
        /// </summary>
        private rrTable Accounts(out rrTable table)
        {
            table = new rrTable("AR_Account", "AR_Account", "ID", "Number");
            table.AddColumn(new rrTableColumn("LastUpdated", AppResource.LOTMATRIX_PREV_LASTUPDATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Number", AppResource.SALESREP_COLUMN_NUMBER, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Title", AppResource.RECEIPTFORMAT_LBL_TITLE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FirstName", AppResource.CUST_LBL_FNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("LastName", AppResource.CUST_LBL_LNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("JobTitle", AppResource.CMD_JOB_TITLE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Company", AppResource.COL_COMPANY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Type", AppResource.FLD_ITEM_TYPE, rrTableColumnType.Option, 0, rhAccount.Option.Text.Type(false)));
            table.AddColumn(new rrTableColumn("Role", AppResource.LBL_ROLE, rrTableColumnType.Option, 0, rhAccount.Option.Text.Role(false)));
            table.AddColumn(new rrTableColumn("Status", AppResource.LBL_STATUS, rrTableColumnType.Option, 0, rhAccount.Option.Text.Status(false)));
            // BillingAccount is added with a null caption; it is the field named last in the
            // relation attached on the next line.
            table.AddColumn(new rrTableColumn("BillingAccount", null, rrTableColumnType.Number));
            // AddRelation is chained on the value AddColumn returns, passing Number and a relation
            // over AR_Account built from ID and BillingAccount, the column added just above.
            table.AddColumn(new rrTableColumn("BillingAccountCode", AppResource.LBL_BILLINF_ACC_CODE, rrTableColumnType.Code, 1, "AR_Account")).AddRelation("Number", new rrTableRelation("AR_Account", "ID", "BillingAccount"));
            // GroupID through ManagerID use their own field names as captions rather than resource
            // strings, unlike the same columns in AccountGroups.
            table.AddColumn(new rrTableColumn("GroupID", "GroupID", rrTableColumnType.Option, 1, "AR_AccountGroup"));
            table.AddColumn(new rrTableColumn("PayTermsID", "PayTermsID", rrTableColumnType.Option, 1, "AR_PaymentTerms"));
            table.AddColumn(new rrTableColumn("FinChargeID", "FinChargeID", rrTableColumnType.Option, 1, "AR_FinanceCharge"));
            table.AddColumn(new rrTableColumn("ManagerID", "ManagerID", rrTableColumnType.Option, 1, "AR_AccountManager"));
            table.AddColumn(new rrTableColumn("CreditLimit", AppResource.COL_CREDITLIMIT, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("CreditLimitCheck", AppResource.COL_CREDIT_LIMIT_CHECK, rrTableColumnType.Option, 0, rhAccount.Option.Text.CreditLimitCheck(false)));
            table.AddColumn(new rrTableColumn("StatementType", AppResource.COL_STATEMENT_TYPE, rrTableColumnType.Option, 1, "AR_StatementType"));
            // Balance is chained to a relation over AR_AccountBalance with ID on both sides and
            // Amount passed as the first argument.
            table.AddColumn(new rrTableColumn("Balance", AppResource.COL_BALANCE, rrTableColumnType.Double)).AddRelation("Amount", new rrTableRelation("AR_AccountBalance", "ID", "ID"));
            table.AddColumn(new rrTableColumn("ApplicationMethod", AppResource.LBL_APPLICATION_METHOD, rrTableColumnType.Option, 0, rhAccount.Option.Text.ApplicationMethod(false)));
            table.AddColumn(new rrTableColumn("ClosingDate", AppResource.COL_CLOSING_DATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("ClosingBalance", AppResource.COL_CLOSING_BAL, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("DateOpened", AppResource.LBL_DATE_OPENED, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("LastActivity", CentralResource.LBL_LASTACTIVITY, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Address1", AppResource.LBL_ADDRESS1, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address2", AppResource.LBL_ADDRESS2, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("City", AppResource.COL_CITY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("State", AppResource.COL_STATE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Zip", AppResource.COL_ZIP, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Country", AppResource.COL_COUNTRY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", AppResource.SUPPLIER_COLUMN_PHNO, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("MobileNumber", AppResource.LBL_MOBILE_NUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FaxNumber", AppResource.LBL_FAX, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EMail", AppResource.LBL_EMAIL, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("HomePage", AppResource.LBL_HOME_PAGE, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Customer layout keyed on ID with AccountNumber as the last argument and the first
        /// column, typed Code. Several captions here (Employee, Tax Number, Global Customer, Limit
        /// Purchase, Current Discount) are literal English text rather than resource strings.
        /// </summary>
        private rrTable Customer(out rrTable table)
        {
            table = new rrTable("Customer", "Customer", "ID", "AccountNumber");
            table.AddColumn(new rrTableColumn("AccountNumber", AppResource.COL_ACCOUNT_NUMBER, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Title", AppResource.RECEIPTFORMAT_LBL_TITLE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FirstName", AppResource.CUST_LBL_FNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("LastName", AppResource.CUST_LBL_LNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Employee", "Employee", rrTableColumnType.YesNo));
            table.AddColumn(new rrTableColumn("Company", AppResource.COL_COMPANY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address", AppResource.COL_ADDR, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address2", AppResource.LBL_ADDRESS2, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("City", AppResource.COL_CITY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Zip", AppResource.COL_ZIP, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("State", AppResource.COL_STATE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Country", AppResource.COL_COUNTRY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", AppResource.SUPPLIER_COLUMN_PHNO, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FaxNumber", AppResource.CUST_FAXNUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EmailAddress", AppResource.LBL_EMAIL, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("TaxNumber", "Tax Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("GlobalCustomer", "Global Customer", rrTableColumnType.YesNo));
            table.AddColumn(new rrTableColumn("AccountBalance", AppResource.AR_REPORT_ACC_BAL, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("TaxExempt", AppResource.SUPPLIER_TAXEXEMPT, rrTableColumnType.YesNo));
            table.AddColumn(new rrTableColumn("LimitPurchase", "Limit Purchase", rrTableColumnType.YesNo));
            // Split on semicolons the PriceLevel labels give Standard at entry 0, Level A at 1,
            // Level B at 2 and Level C at 3.
            table.AddColumn(new rrTableColumn("PriceLevel", AppResource.CUST_LBL_PRICELEVEL, rrTableColumnType.Option, 0, "Standard;Level A;Level B;Level C"));
            table.AddColumn(new rrTableColumn("CurrentDiscount", "Current Discount", rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("LastVisit", AppResource.CUST_LBL_LASTVISIT, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("TotalVisits", AppResource.MSG_TOTALVISITS, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("TotalSales", AppResource.CUST_LBL_TOTALSALE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("TotalSavings", AppResource.MSG_TOTALSAVING, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Vouchers", AppResource.CUST_LBL_VOUCHER, rrTableColumnType.Double));
            return table;
        }

        /// <summary>
        /// Supplier layout with Code typed Code; CurrencyID is an Option naming Currency, the table
        /// that the Currency builder describes, and Inactive is the only YesNo column.
        /// </summary>
        private rrTable Supplier(out rrTable table)
        {
            table = new rrTable("Supplier", "Supplier", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("SupplierName", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ContactName", AppResource.COL_CONTACT, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("AccountNumber", AppResource.COL_ACCOUNT_NUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("TaxNumber", "Tax Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address1", AppResource.COL_ADDR, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address2", AppResource.LBL_ADDRESS2, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("City", AppResource.COL_CITY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Zip", AppResource.COL_ZIP, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("State", AppResource.COL_STATE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Country", AppResource.COL_COUNTRY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", AppResource.SUPPLIER_COLUMN_PHNO, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FaxNumber", AppResource.CUST_FAXNUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EmailAddress", AppResource.LBL_EMAIL, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("CurrencyID", AppResource.COL_CAP_CURR, rrTableColumnType.Option, 1, "Currency"));
            table.AddColumn(new rrTableColumn("Terms", AppResource.INVOICE_LBL_TERMS, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Its first two arguments differ, SupplierList and the spaced Supplier List, and ID fills
        /// both of the last two. SupplierID names the Supplier table under flag 1.
        /// </summary>
        private rrTable SupplierItem()
        {
            var table = new rrTable("SupplierList", "Supplier List", "ID", "ID");
            table.AddColumn(new rrTableColumn("ItemLookupCode", AppResource.LBL_LOOKUP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("MasterPackQuantity", AppResource.SUPPLIER_COLUMN_MPQ, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("MinimumOrder", AppResource.LBL_MIN_ORDER, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("ReorderNumber", AppResource.COL_CAP_REORDER_NO, rrTableColumnType.String));
            // The Type list has ten entries: Standard at 0, Serialized 1, Matrix 2, Kit 3,
            // LotMatrix 4, Gasoline 5, Weighed 6, NonInventory 7, Assembly 8 and Voucher 9.
            table.AddColumn(new rrTableColumn("Type", "Item Type", rrTableColumnType.Option, 0, "Standard;Serialized;Matrix;Kit;LotMatrix;Gasoline;Weighed;NonInventory;Assembly;Voucher"));
            table.AddColumn(new rrTableColumn("SupplierID", AppResource.LBL_SUPPLIER, rrTableColumnType.Option, 1, "Supplier"));
            return table;
        }

        /// <summary>
        /// A minimal Item layout with only ItemLookupCode, typed Code, and Description.
        /// </summary>
        private rrTable Task190()
        {
            var table = new rrTable("Item", "Item", "ID", "ItemLookupCode");
            table.AddColumn(new rrTableColumn("ItemLookupCode", AppResource.LBL_LOOKUP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Build uses this for PurchaseAndTransferOrders and PO. DocType has a null caption and
        /// four labels, and the Status, DelStatus and InvStatus lists use empty entries to hold
        /// positions.
        /// </summary>
        private rrTable PurchaseOrder(out rrTable table)
        {
            table = new rrTable("POD_Order", "Order", "ID", "");
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, "Purchase;Return;Transfer In ;Transfer Out"));
            table.AddColumn(new rrTableColumn("Number", AppResource.SALESREP_COLUMN_NUMBER, rrTableColumnType.Code));
            // Split on semicolons: Open is entry 0, Released 1, entries 2 to 4 are blank,
            // Completed 5 and Shipped 6.
            table.AddColumn(new rrTableColumn("Status", AppResource.LBL_STATUS, rrTableColumnType.Option, 0, "Open;Released;;;;Completed;Shipped"));
            // Entry 0 is blank, Partial is 1, entries 2 to 4 are blank and Completed is 5, the
            // same position Completed has in the Status list; InvStatus repeats this list.
            table.AddColumn(new rrTableColumn("DelStatus", AppResource.ORDERCARD_LBL_DELIVERYSTATUS, rrTableColumnType.Option, 0, ";Partial;;;;Completed"));
            table.AddColumn(new rrTableColumn("InvStatus", AppResource.LBL_INVOICE_STATUS, rrTableColumnType.Option, 0, ";Partial;;;;Completed"));
            table.AddColumn(new rrTableColumn("SupplierID", "Supplier", rrTableColumnType.Option, 1, "Supplier"));
            table.AddColumn(new rrTableColumn("DateCreated", CentralResource.LBL_DATECREATED, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("OrderDate", AppResource.ORDERCARD_LBL_ORDERDATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("RequiredDate", AppResource.LBL_REQ_DATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Reference", AppResource.COL_REF, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserID", AppResource.PURCHASER_CARD, rrTableColumnType.Option, 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("Requisitioner", AppResource.ORDERCARD_LBL_REQUISITIONER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ShipViaID", AppResource.LBL_SHIP_VIA, rrTableColumnType.Option, 1, "ShipVia"));
            table.AddColumn(new rrTableColumn("FOBPoint", CentralResource.LBL_FOBPOINT, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Freight", CentralResource.LBL_FREIGHT, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PayTermID", AppResource.COL_PAYTERMSID, rrTableColumnType.Option, 1, "PayTerm"));
            // Built through a local variable and then added, which gives the same result as the
            // inline AddColumn calls around it.
            var column = new rrTableColumn("CurrencyID", AppResource.COL_CAP_CURR, rrTableColumnType.Option, 1, "Currency");
            table.AddColumn(column);
            table.AddColumn(new rrTableColumn("ExchangeRate", AppResource.COL_EXCHANGE_RATE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("InvDiscValue", AppResource.ORDERCARD_LBL_INVOICEDIS, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Comment", AppResource.LBL_COMMENT, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDocNo", CentralResource.LBL_SUPPLIER_DOC_NUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDelNo", AppResource.COL_SUPPLIER_DEL_NO, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDelDate", CentralResource.LBL_SUPPLIER_DEL_DATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("SupplierInvNo", AppResource.COL_SUPP_INV_NO, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvDate", CentralResource.LBL_SUPPLIER_INV_DATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("SupplierInvAmt", CentralResource.LBL_SUPPLIER_INV_AMOUNT, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("PostingComment", CentralResource.LBL_POSTINGCOMMENT, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("POType", CentralResource.LBL_POTYPE, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("ShipTo", AppResource.ORDERCARD_LBL_SHIPTO, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("AddrTo", CentralResource.LBL_ADDRESSTO, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Build uses this for InvoicesAndCreditNotes; it reads POD_Invoice with Number as the last
        /// argument and as the first named column.
        /// </summary>
        private rrTable Invoice(out rrTable table)
        {
            table = new rrTable("POD_Invoice", "Invoice", "ID", "Number");
            // Two labels: Invoice at entry 0 and Credit Note at 1.
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, "Invoice;Credit Note"));
            table.AddColumn(new rrTableColumn("Number", AppResource.SALESREP_COLUMN_NUMBER, rrTableColumnType.Code));
            // Open at entry 0 and Posted at 5, with four blank entries between them, so Posted
            // sits where Completed sits in the order status lists.
            table.AddColumn(new rrTableColumn("Status", AppResource.LBL_STATUS, rrTableColumnType.Option, 0, "Open;;;;;Posted"));
            // UserID passes the Cashier table name under flag 1, the same table StoreUser builds
            // for the StoreUsers kind.
            table.AddColumn(new rrTableColumn("UserID", AppResource.REC_USER_TITLE1, rrTableColumnType.Option, 1, "Cashier"));
            table.AddColumn(new rrTableColumn("DateCreated", CentralResource.LBL_DATECREATED, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("DatePosted", AppResource.COL_POSING_DATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Reference", AppResource.COL_REF, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserID", AppResource.PURCHASER_CARD, rrTableColumnType.Option, 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("PayTermID", AppResource.COL_PAYTERMSID, rrTableColumnType.Option, 1, "PayTerm"));
            table.AddColumn(new rrTableColumn("CurrencyID", AppResource.COL_CAP_CURR, rrTableColumnType.Option, 1, "Currency"));
            table.AddColumn(new rrTableColumn("ExchangeRate", AppResource.COL_EXCHANGE_RATE, rrTableColumnType.Double));
            // Three entries: Nil at 0, Amount at 1 and Percent at 2.
            table.AddColumn(new rrTableColumn("InvDiscMode", CentralResource.LBL_INVOICE_DISCOUNT_METHOD, rrTableColumnType.Option, 0, "Nil ;Amount;Percent"));
            table.AddColumn(new rrTableColumn("InvDiscValue", CentralResource.LBL_INVOICE_DISCOUNT_VALUE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Comment", AppResource.LBL_COMMENT, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvNo", CentralResource.LBL_SUPPLIER_INVOICE_NUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvDate", CentralResource.LBL_SUPPLIER_INV_DATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("SupplierInvAmt", CentralResource.LBL_SUPPLIER_INV_AMOUNT, rrTableColumnType.Double));
            return table;
        }

        /// <summary>
        /// Name is both the first column and the last constructor argument; StoreCode is typed Code
        /// and captioned from CentralResource, and Inactive is the only YesNo column.
        /// </summary>
        private rrTable Store(out rrTable table)
        {
            table = new rrTable("Store", "Store", "ID", "Name");
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("StoreCode", CentralResource.LBL_STORE_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Region", AppResource.FRM_SNAP_GRID5, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address1", AppResource.LBL_ADDRESS1, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address2", AppResource.LBL_ADDRESS2, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("City", AppResource.COL_CITY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Country", AppResource.COL_COUNTRY, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FaxNumber", AppResource.CUST_FAXNUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", AppResource.SUPPLIER_COLUMN_PHNO, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("State", AppResource.COL_STATE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Zip", AppResource.COL_ZIP, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("AccountName", AppResource.COL_ACC_NAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Description and Code columns over MELDADEX_StoreGroup, with Code typed Code.
        /// </summary>
        private rrTable StoreGroup(out rrTable table)
        {
            table = new rrTable("MELDADEX_StoreGroup", "MELDADEX_StoreGroup", "ID", "Name");
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            return table;
        }

        /// <summary>
        /// Build's ReasonCodes kind reads this ReasonCode table. StartDate and EndDate are Date
        /// columns.
        /// </summary>
        private rrTable ReasonCode(out rrTable table)
        {
            table = new rrTable("ReasonCode", "ReasonCode", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            // Ten labels by position: Returnto_Main_Inventory 0, Return_to_Offline_Inventory 1,
            // Inventory_Manual_Adjustment 2, Inventory_Transfer_From_Mainto_offline 3,
            // Customer_Discount 4, No_Sale 5, Tax_Change 6, Account_Adjustment 7, Drop 8, Payout
            // 9.
            table.AddColumn(new rrTableColumn("Type", AppResource.FLD_ITEM_TYPE, rrTableColumnType.Option, 0, "Returnto_Main_Inventory;Return_to_Offline_Inventory;Inventory_Manual_Adjustment;Inventory_Transfer_From_Mainto_offline;Customer_Discount;No_Sale;Tax_Change;Account_Adjustment;Drop;Payout"));
            table.AddColumn(new rrTableColumn("StartDate", AppResource.SUPPLIERDIS_LBL_STARTDATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("EndDate", AppResource.SUPPLIERDIS_LBL_ENDDATE, rrTableColumnType.Date));
            return table;
        }

        /// <summary>
        /// Weight and Percent are Double; Label is String and is also the last constructor
        /// argument.
        /// </summary>
        private rrTable Tares(out rrTable table)
        {
            table = new rrTable("MELDADEX_WAM_TareConfig", "MELDADEX_WAM_TareConfig", "ID", "Label");
            table.AddColumn(new rrTableColumn("Weight", AppResource.LBL_WEIGHT, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Percent", AppResource.LBL_PERCENTTEXT, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("Label", AppResource.LBL_LABEL, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Reads the HQUser table with UserName as the last argument; Build maps the
        /// MELDADEXCentralUsers kind here.
        /// </summary>
        private rrTable CentralUser(out rrTable table)
        {
            table = new rrTable("HQUser", "HQUser", "ID", "UserName");
            table.AddColumn(new rrTableColumn("Account", AppResource.FRM_NAME_ACCOUNT, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("UserName", AppResource.LBL_SMTP_USERNAME, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Build's StoreUsers kind reads the Cashier table, with ID filling both of the last two
        /// arguments. StoreID is a plain Number column, not an Option naming Store.
        /// </summary>
        private rrTable StoreUser(out rrTable table)
        {
            table = new rrTable("Cashier", "Cashier", "ID", "ID");
            table.AddColumn(new rrTableColumn("LastUpdated", AppResource.LOTMATRIX_PREV_LASTUPDATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Number", AppResource.SALESREP_COLUMN_NUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("StoreID", "StoreID", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FloorLimit", AppResource.COL_FLOOR_LIMIT, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("ReturnLimit", AppResource.COL_RETURN_LIMIT, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("CashDrawerNumber", AppResource.COL_CASH_DRAWER_NO, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("SecurityLevel", AppResource.COL_SECURITY_LEVEL, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Privileges", AppResource.TXT_PRIVILEGES, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("EmailAddress", AppResource.MSG_EMAILADDRESS, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FailedLogonAttempts", AppResource.COL_FAILED_LOGON_ATTEMPTS, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("MaxOverShortAmount", AppResource.COL_MAX_OVERSHORT_AMT, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("MaxOverShortPercent", AppResource.COL_MAX_OVERSHORT_PERCENT, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Telephone", AppResource.SALESREP_COLUMN_TELEPHONE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PasswordChangedDate", AppResource.COL_PASS_CHANGE_DATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("PasswordResetFlag", AppResource.COL_PASS_RESET_FLAG, rrTableColumnType.YesNo));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Table SalesRep with SalesRepresentative as the second argument and Number as the last;
        /// PercentOfSale, PercentOfProfit and FixedRate are typed Number.
        /// </summary>
        private rrTable SalesRepresentative(out rrTable table)
        {
            table = new rrTable("SalesRep", "SalesRepresentative", "ID", "Number");
            table.AddColumn(new rrTableColumn("LastUpdated", AppResource.LOTMATRIX_PREV_LASTUPDATE, rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Number", AppResource.SALESREP_COLUMN_NUMBER, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("StoreID", "StoreID", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PercentOfSale", AppResource.LBL_PERCENT_OF_SALE, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("PercentOfProfit", AppResource.LBL_PERCENT_OF_PROFIT, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("FixedRate", "Fixed Rate", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("EmailAddress", AppResource.MSG_EMAILADDRESS, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Telephone", AppResource.SALESREP_COLUMN_TELEPHONE, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// The only builder whose columns depend on an argument. Code and Name are always added,
        /// the three over/short columns only for Store, and LastUpdated for every kind except
        /// Cashier; called from Build with ManagerUserRoles, for example, the table holds Code,
        /// Name and LastUpdated.
        /// </summary>
        private rrTable CentralUserRole(out rrTable table, DataSourceKind dsk)
        {
            table = new rrTable("MELDADEX_ApplicationRole", "MELDADEX_ApplicationRole", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            // Over/short limits are added for the Store kind only, after Code and Name.
            if (dsk == DataSourceKind.Store)
            {
                table.AddColumn(new rrTableColumn("OverShortLimitType", AppResource.COL_OVERSHORT_LIMIT_TYPE, rrTableColumnType.Number));
                table.AddColumn(new rrTableColumn("MaxOverShortAmount", AppResource.COL_MAX_OVERSHORT_AMT, rrTableColumnType.Double));
                table.AddColumn(new rrTableColumn("MaxOverShortPercent", AppResource.COL_MAX_OVERSHORT_PERCENT, rrTableColumnType.Double));
            }
            // Tested on its own after the Store test, so a Store table gets the three over/short
            // columns followed by LastUpdated, and a Cashier table stops at Code and Name.
            if (dsk != DataSourceKind.Cashier)
            {
                table.AddColumn(new rrTableColumn("LastUpdated", AppResource.LOTMATRIX_PREV_LASTUPDATE, rrTableColumnType.Date));
            }

            return table;
        }

        /// <summary>
        /// Code, Name and Inactive over POA_ShipVia, the same three-column shape PaymentTerm uses;
        /// Build maps ShippingMethods here.
        /// </summary>
        private rrTable ShipVia(out rrTable table)
        {
            table = new rrTable("POA_ShipVia", "POA_ShipVia", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// The three URL columns carry literal captions, and LastUpdated closes the list as a Date
        /// column.
        /// </summary>
        private rrTable ShippingCarrier(out rrTable table)
        {
            table = new rrTable("ShippingCarrier", "Shipping Carrier", "ID", "Name");
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("URL", "URL", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("TrackingURL", "Tracking URL", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ShippingURL", "Shipping URL", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("LastUpdated", AppResource.LOTMATRIX_PREV_LASTUPDATE, rrTableColumnType.Date));
            return table;
        }

        /// <summary>
        /// POA_PayTerm with Pay Term as the second argument, and the Code, Name and Inactive
        /// columns.
        /// </summary>
        private rrTable PaymentTerm(out rrTable table)
        {
            table = new rrTable("POA_PayTerm", "Pay Term", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Adds Telephone and EmailAddress to the Code, Name and Inactive shape, over
        /// POA_Purchaser.
        /// </summary>
        private rrTable Purchaser(out rrTable table)
        {
            table = new rrTable("POA_Purchaser", "Purchaser", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Telephone", AppResource.SALESREP_COLUMN_TELEPHONE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EmailAddress", AppResource.LBL_EMAIL, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Description and ExtendedDescription are both String here, whereas ItemListCol types
        /// ExtendedDescription as Memo.
        /// </summary>
        private rrTable Charge(out rrTable table)
        {
            table = new rrTable("POA_Charge", "Charge", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ExtendedDescription", AppResource.LBL_EXT_DESC, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Code and Description, both String, over ItemTax, the table name that the TaxID columns
        /// of the item layouts pass.
        /// </summary>
        private rrTable ItemTax(out rrTable table)
        {
            table = new rrTable("ItemTax", "ItemTax", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Adds Percentage as Double and UsePartialDollar as YesNo to the Code and Description
        /// pair.
        /// </summary>
        private rrTable SalesTax(out rrTable table)
        {
            table = new rrTable("SalesTax", "SalesTax", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Percentage", AppResource.LBL_RPT_PERCENTAGE, rrTableColumnType.Double));
            table.AddColumn(new rrTableColumn("UsePartialDollar", AppResource.COL_USE_PARTIAL, rrTableColumnType.YesNo));
            return table;
        }

        /// <summary>
        /// Captions come from rhCurrencies.Field instead of AppResource; ID fills both of the last
        /// two arguments, and ExchangeRate, LocaleID and ConversionRate are typed Number.
        /// </summary>
        private rrTable Currency(out rrTable table)
        {
            table = new rrTable("Currency", "Currency", "ID", "ID");
            table.AddColumn(new rrTableColumn("ExchangeRate", rhCurrencies.Field.ExchangeRate, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Description", rhCurrencies.Field.Description, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Code", rhCurrencies.Field.Code, rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("LocaleID", rhCurrencies.Field.LocaleID, rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("ConversionRate", rhCurrencies.Field.ConversionRate, rrTableColumnType.Number));
            return table;
        }

        /// <summary>
        /// Code and Description for the TenderTypes kind, with Code typed Code.
        /// </summary>
        private rrTable Tender(out rrTable table)
        {
            table = new rrTable("Tender", "Tender", "ID", "Code");
            table.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Description", AppResource.LBL_GENERAL_DESCRIPTION, rrTableColumnType.String));
            return table;
        }

        /// <summary>
        /// Name is typed Code and is also the last constructor argument; Inactive is YesNo.
        /// </summary>
        private rrTable ItemCustomProperty(out rrTable table)
        {
            table = new rrTable("ItemCustomProperty", "Item Property", "ID", "Name");
            table.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.Code));
            // Six labels: Text 0, Date 1, Price 2, Number 3, Checkbox(Boolean) 4 and List 5.
            table.AddColumn(new rrTableColumn("Type", AppResource.COL_CAPTION_TYPE, rrTableColumnType.Option, 0, "Text;Date;Price;Number;Checkbox(Boolean);List"));
            table.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.YesNo));
            return table;
        }

        #endregion Central Picker

        /// <summary>
        /// The filter table of a list kind, or null for a kind without one.
        /// </summary>
        public rrTable Build(DataSourceKind dsk)
        {
            // There is no default branch, so this initial null is what any kind without a case
            // returns.
            rrTable table = null;
            // Each case calls one builder through its out parameter and drops the builder's return
            // value, which is the same table; every call gives a newly built table.
            switch (dsk)
            {
                // Plural and singular kinds share a builder; Items and Item both get ItemListCol's
                // layout through ItemList.
                case DataSourceKind.Items: case DataSourceKind.Item: ItemList(out table); break;
                case DataSourceKind.Departments: case DataSourceKind.Department: Department(out table); break;
                case DataSourceKind.Categories: case DataSourceKind.Category: Category(out table); break;
                case DataSourceKind.ItemMessages: ItemMessage(out table); break;
                case DataSourceKind.QuantityDiscount: QuantityDiscount(out table); break;
                case DataSourceKind.Schedules: Schedule(out table); break;
                case DataSourceKind.Customers: Customer(out table); break;
                // The vendor kind is treated as a supplier and gets the Supplier layout.
                case DataSourceKind.Suppliers: case DataSourceKind.vendor: Supplier(out table); break;
                // PO shares the purchase order layout with PurchaseAndTransferOrders.
                case DataSourceKind.PurchaseAndTransferOrders: case DataSourceKind.PO: PurchaseOrder(out table); break;
                case DataSourceKind.InvoicesAndCreditNotes: Invoice(out table); break;
                case DataSourceKind.Stores: Store(out table); break;
                case DataSourceKind.StoreGroups: StoreGroup(out table); break;
                case DataSourceKind.ReasonCodes: ReasonCode(out table); break;
                case DataSourceKind.Tares: Tares(out table); break;
                case DataSourceKind.MELDADEXCentralUsers: CentralUser(out table); break;
                case DataSourceKind.StoreUsers: StoreUser(out table); break;
                case DataSourceKind.SalesRepresentatives: SalesRepresentative(out table); break;
                // dsk is forwarded because CentralUserRole chooses its columns from it; the other
                // builders take only the out parameter.
                case DataSourceKind.POSUserRoles: case DataSourceKind.ManagerUserRoles: CentralUserRole(out table, dsk); break;
                case DataSourceKind.ShippingMethods: ShipVia(out table); break;
                case DataSourceKind.ShippingCarriers: ShippingCarrier(out table); break;
                case DataSourceKind.PaymentTerms: PaymentTerm(out table); break;
                case DataSourceKind.Purchasers: Purchaser(out table); break;
                case DataSourceKind.Charges: Charge(out table); break;
                case DataSourceKind.ItemTaxes: ItemTax(out table); break;
                case DataSourceKind.SalesTaxes: SalesTax(out table); break;
                // Currencies get the layout whose captions come from rhCurrencies.Field.
                case DataSourceKind.Currencies: Currency(out table); break;
                case DataSourceKind.TenderTypes: Tender(out table); break;
                // Worksheet maps to the three-column Worksheets layout, not the variant with
                // Status and Style.
                case DataSourceKind.Worksheet: Worksheets(out table); break;
            }
            // Either the table set by the builder that ran, or null when no case matched.
            return table;
        }
    }
}
