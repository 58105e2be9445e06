/*
 * Describes database tables as rrTable objects, each with columns (field, caption, type) and
 * optional join relations, and hands them out by name. The string indexer lowercases the requested
 * key, picks a private builder method for that key and returns what it builds, or null when no key
 * matches. Every builder creates a new rrTable, adds columns in a fixed order and adds relations
 * whose first argument matches the join name given to related columns. ItemListCol and SupplierCol
 * fill a table passed in, so one column set can serve several builders and the public AddColumns
 * method. The class keeps no state, so calls can come in any order.
 */
using System;
using MELDADEX.RMSPOP.DB;
using MELDADEX.APP.BO;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Helper.table
{
    /// <summary>
    /// Has no fields. Every table it returns is built anew on each request, so a caller that
    /// changes a returned table does not affect later requests. The indexer and AddColumns are
    /// virtual, so a derived class can override them to change which keys or column sets are
    /// served.
    /// </summary>
    public class TableSchemaCentral
    {
        /// <summary>
        /// Needs no setup. Every instance answers every key the same way because there is no state
        /// to initialise.
        /// </summary>
        public TableSchemaCentral ()
        {
        }
        /// <summary>
        /// Finds a table description by key. Matching ignores case because the key is lowercased
        /// before the switch, so "Departments" and "departments" both reach Department(). Several
        /// keys share one builder, for example "salesreps" and "salesrepresentative", or
        /// "customers" and "purchasecustomer", and each request still gets its own newly built
        /// table. Keys with no case return null, so callers must check the result before using it.
        /// </summary>
        public virtual rrTable this[string index]
        {
            // The property is read-only. Keys cannot be registered at run time; a new table needs
            // a case in this switch and a builder method below it.
            get
            {
                // A null index throws NullReferenceException at ToLower before any case is tried.
                // Every case label must be written in lower case, since a label containing an
                // upper-case letter can never equal the lowercased input. C# compares switch
                // strings ordinally, so an extra space or underscore in the key also prevents a
                // match.
                switch (index.ToLower())
                {

                    //central
                    case "inventoryoffline":
                        // The key "inventoryoffline" builds the InventoryOffline table through
                        // OfflineInv. The key follows the table name, not the method name.
                        return OfflineInv();
                    case "netdisplaychannel":
                        return NetDisplayChannel();
                    case "reasoncode":
                    case "reasoncodes":
                        // The singular and plural spellings both arrive here. The result is the
                        // ReasonCode table, which is separate from the AR_ReasonCode table
                        // returned for "arreasoncodes".
                        return ReasonCode();
                    case "timeclock":
                        // Returns TimeClock, whose rows pair a CashierID with TimeIn and TimeOut
                        // times.
                        return TimeClock();
                    case "poledisplaymessage":
                        return PoleDisplayMessage();
                    case "posprofile":
                        // "posprofile" is the only key that reaches POSProfile. That builder's ID,
                        // Description and Profile columns have no relations.
                        return POSProfile();

                    case "tendertypes":
                        // "tendertypes" and the later "tender" case both call Tender(). Both keys
                        // therefore yield the same two-column Tender table, with Code and
                        // Description.
                        return Tender();

                    case "salesrepresentative":
                    case "salesreps":
                        // Both spellings build the SalesRep table. Its caption is
                        // SalesRepresentative.
                        return SalesRepresentative();
                    case "shippingcarrier":
                    case "shippingcarriers":
                        // Both spellings build the ShippingCarrier table, which has the caption
                        // "Shipping Carrier", with a space.
                        return ShippingCarrier();
                    case "registers":
                        return Registers();
                    case "checks":
                        return Checks();
                    case "shppingaddress":
                        // This key is matched exactly as spelled here. Callers must send
                        // "shppingaddress", in any case, to receive the shipto table.
                        return ShippingAddress();
                    case "department":
                    case "departments":
                        // Department() is also returned for "purchasedepartment" further down. A
                        // change to its columns therefore affects both the department lookup and
                        // the purchase lookup.
                        return Department();
                    case "category":
                    case "categories":
                        // Category() is shared with "purchasecategory". Its DepartmentID and
                        // Department columns rely on the Department relation that Category adds
                        // itself.
                        return Category();
                    case "supplier":
                    case "suppliers":
                        return Supplier();
                    case "customer":
                    case "customers":
                        // Customer() is reached by three keys: "customer", "customers" and
                        // "purchasecustomer".
                        return Customer();
                    case "itemclass":
                        return ItemClass();
                    case "serial":
                        return Serial();
                    case "rrserial":
                        return RRSerial();
                    case "bbitem":
                        return BBitem();
                    case "tender":
                        return Tender();
                    case "gv":
                        // "gv" returns a two-column view of the Item table: ItemLookupCode as its
                        // ALIAS column, plus Description.
                        return GV();

                    case "poh_batch":
                        // "poh_batch" is the only key with an underscore before "meldadex_layout",
                        // "meldadex_panel" and "meldadex_wam_tareconfig". Underscores must appear
                        // in the requested key exactly as written here.
                        return POH_Batch();
                    case "lemoncategory":
                        return LemonCategory();
                    case "lemonsiccode":
                        return LemonSicCode();
                    case "itemlist":
                    case "items":
                        // "itemlist", "items" and the later "purchaseitem" all build the same
                        // ItemList shape through ItemListCol.
                        return ItemList();
                    case "matrixitemlist":
                        // MatrixItemList is the only table here whose key is built from two
                        // columns.
                        return MatrixItemList();
                    case "itemtax":
                    case "itemtaxes":
                        return ItemTax();
                    case "dimensionlist":
                        return DimensionList();
                    case "salestax":
                    case "salestaxes":
                        return SalesTax();
                    case "qtydiscount":
                    case "discounts":
                        // "qtydiscount" and "discounts" both return QuantityDiscount. That table
                        // has one column, Description, besides its ID key.
                        return QuantityDiscount();
                    case "itemmessage":
                    case "itemmessages":
                        return ItemMessage();
                    case "itemcustomproperties":
                        return ItemCustomProperties();
                    case "numberseries":
                        return NumberSeries();
                    case "payterm":
                        // "payterm" and "paymentterms" are different tables. The first builds
                        // POA_PayTerm with a Name column, the second AR_PaymentTerms with a
                        // Description column.
                        return PayTerm();
                    case "paymentterms":
                        return PaymentTerms();
                    case "arreasoncodes":
                        return ARReasonCodes();
                    case "charges":
                        return Charges();
                    case "currencies":
                        return Currencies();
                    case "financecharges":
                        return FinanceCharges();
                    case "meldadexcentralusers":
                        // Returns the HQUser table under the caption MELDADEXCentralUsers. Its
                        // role column is labelled from CentralResource rather than AppResource.
                        return MELDADEXCentralUsers();
                    case "purchasers":
                        return Purchasers();
                    case "schedules":
                        return Schedules();
                    case "shippingmethods":
                        return ShippingMethods();
                    case "statementtypes":
                        return StatementTypes();
                    case "storegroups":
                        return StoreGroups();
                    case "stores":
                        // Returns the Store table, keyed by AutoID rather than ID.
                        return Stores();
                    case "unitofmeasures":
                        return UnitOfMeasures();
                    case "touchscreenkeyboard":
                        return TouchScreenKeyboard();

                    case "receipt":
                        // Returns Receipt with Description and Title columns.
                        return Receipt();
                    case "physicalinventory":
                        return PhysicalInventory();
                    case "phiscinventries":
                        // The key "phiscinventries" is matched as written. It returns
                        // physicInvEntry, which carries only an ID column.
                        return PhysicalInvEntries();

                    case "purchaselimit":
                        // The purchase keys form a group. "purchaselimit" has its own builder,
                        // while the other purchase keys reuse Customer, AccountType, Department,
                        // Category and ItemList, so changing those builders also changes what the
                        // purchase keys return.
                        return PurchaseLimit();
                    case "purchasecustomer":
                        return Customer();
                    case "purchaseaccount":
                        return AccountType();
                    case "purchasedepartment":
                        return Department();
                    case "purchasecategory":
                        return Category();
                    case "purchaseitem":
                        return ItemList();
                    case "cashiers":
                    case "cashier":
                        // Both spellings return the Cashier table keyed by ID.
                        return Cashier();

                    case "pseftprofile":
                        // The three PSEFT profile keys each map to a builder with the same
                        // upper-case name. Each builder creates a table whose name and caption are
                        // that same upper-case word.
                        return PSEFTPROFILE();
                    case "pseftdeviceprofile":
                        return PSEFTDEVICEPROFILE();
                    case "pseftfunctionalityprofile":
                        return PSEFTFUNCTIONALITYPROFILE();
                    case "psauthtransaction":
                        // Returns the payment authorisation table. It is the only PS table here
                        // that joins in customer names.
                        return PSAUTHTRANSACTION();
                    case "custombuttons":
                        // "custombuttons" builds the CustomButtons table through CustomPOSButton.
                        return CustomPOSButton();
                    case "userrole":
                    case "centraluserroles":
                    case "manageruserroles":
                    case "posuserroles":
                        // Four role keys share one builder. ApplicationRole takes no argument, so
                        // every one of these keys returns the same Code and Name columns.
                        return ApplicationRole();
                    case "meldadex_layout":
                        return MELDADEX_Layout();
                    case "meldadex_panel":
                        return MELDADEX_Panel();
                    case "batch":
                        return Batch();
                    case "journallist":
                        // "journallist" builds the Journal table. Of all the builders here, it
                        // declares the most relations.
                        return JournalTable();
                    case "meldadex_wam_tareconfig":
                    case "tares":
                        // The table name and the shorter alias "tares" both reach Tares().
                        return Tares();
                    case "taskpad":
                        return TaskPad();
                }
                // Reached when no case matched. An unknown key yields null rather than an
                // exception; only a null key throws.
                return null;
            }

        }
        /// <summary>
        /// Builds the Journal list. ReferenceID, TransactionType and Time are the Journal's own
        /// columns. Batch number, customer names and register number are taken from related tables
        /// through the relations declared at the end.
        /// </summary>
        private rrTable JournalTable()
        {
            rrTable journal = new rrTable("Journal", "Journal", "");

            // The seven-argument column form names a relation in its fourth argument. "Batch" here
            // matches the first argument of the Batch relation added below, and the same pairing
            // holds for Customer and Register. Renaming one side means renaming the other so the
            // two stay matched.
            journal.AddColumn(new rrTableColumn("BatchNumber", "Batch #", rrTableColumnType.SINT, "Batch", "BatchNumber", 1, "BatchNumber"));
            journal.AddColumn(new rrTableColumn("ReferenceID", "Transaction #", rrTableColumnType.SINT ));
            // FirstName and LastName both come from the Customer relation. They are joined once
            // and read twice, not joined separately.
            journal.AddColumn(new rrTableColumn("FirstName", "First Name", rrTableColumnType.SCHAR, "Customer", "FirstName", 1, "Customer"));
            journal.AddColumn(new rrTableColumn("LastName", "Last Name", rrTableColumnType.SCHAR, "Customer", "LastName", 1, "Customer"));
            journal.AddColumn(new rrTableColumn("Register", "Register #", rrTableColumnType.SINT, "Register", "Number", 1, "Register"));
            // The names for TransactionType come from the AppResource.TRAN_TYPE resource string
            // rather than an inline list. To change the labels, edit that resource, not this line.
            journal.AddColumn(new rrTableColumn("TransactionType", "Transasction Type", rrTableColumnType.ENUM, 0, AppResource.TRAN_TYPE));
            // Time is typed TIME, like the opening and closing times in Batch.
            journal.AddColumn(new rrTableColumn("Time", "Time", rrTableColumnType.TIME));

            // Each relation pairs a name with two field names. In every relation in this class,
            // the second argument is a field of the related table (here BatchNumber and ID) and
            // the third is a field on this table's side (BatchNumber, CashierID, CustomerID,
            // RegisterID).
            journal.AddRelation(new rrTableRelation("Batch", "BatchNumber", "BatchNumber"));
            journal.AddRelation(new rrTableRelation("Cashier", "ID", "CashierID"));
            journal.AddRelation(new rrTableRelation("Customer", "ID", "CustomerID"));
            journal.AddRelation(new rrTableRelation("Register", "ID", "RegisterID"));
            return journal;
        }

        /// <summary>
        /// Built for "cashier" and "cashiers". It has four plain columns and no relations.
        /// </summary>
        private rrTable Cashier()
        {

            var cashier = new rrTable("Cashier", "Cashier", "ID");
            cashier.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            cashier.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.SCHAR));
            cashier.AddColumn(new rrTableColumn("Inactive", "Inactive",rrTableColumnType.SINT));
            cashier.AddColumn(new rrTableColumn("Telephone", "Telephone", rrTableColumnType.SINT));
            return cashier;
        }

        /// <summary>
        /// TaskPad keeps its name in TaskpadName and a Layout value. Its only key is "taskpad".
        /// </summary>
        private rrTable TaskPad()
        {
            rrTable taskpad = new rrTable("TaskPad", "TaskPad", "ID");
            taskpad.AddColumn(new rrTableColumn("TaskpadName", "Name", rrTableColumnType.SCHAR));
            taskpad.AddColumn(new rrTableColumn("Layout", "Number", rrTableColumnType.SINT));

            return taskpad;
        }

        /// <summary>
        /// Describes RR1042_PurchaseLimit, returned for "purchaselimit". The limit type, base type,
        /// holder type and period are typed SINT with no name list, unlike the ENUM columns
        /// elsewhere. LimitValue is the only FLOAT column.
        /// </summary>
        private rrTable PurchaseLimit()
        {
            rrTable purchaseLimits = new rrTable("RR1042_PurchaseLimit", "RR1042_PurchaseLimit", "ID");
            purchaseLimits.AddColumn(new rrTableColumn("LimitCode", "LimitCode", rrTableColumnType.SCHAR));
            purchaseLimits.AddColumn(new rrTableColumn("LimitDescription", "LimitDescription", rrTableColumnType.SCHAR));
            purchaseLimits.AddColumn(new rrTableColumn("LimitType", "LimitType", rrTableColumnType.SINT));
            purchaseLimits.AddColumn(new rrTableColumn("LimitBaseType", "LimitBaseType", rrTableColumnType.SINT));
            purchaseLimits.AddColumn(new rrTableColumn("LimitHolderType", "LimitHolderType", rrTableColumnType.SINT));
            purchaseLimits.AddColumn(new rrTableColumn("LimitValue", "LimitValue", rrTableColumnType.FLOAT));
            purchaseLimits.AddColumn(new rrTableColumn("LimitPeriod", "LimitPeriod", rrTableColumnType.SINT));
            return purchaseLimits;
        }
        #region "PSEFT Profile,PSEFTDevice Profile,PSEFT Functionality Profile,PSEFT AuthTransaction"
        /// <summary>
        /// Builds the EFT processor profile for "pseftprofile": the profile identifier and the
        /// processor type, shown by name.
        /// </summary>
        private rrTable PSEFTPROFILE()
        {
            rrTable psEftProfile = new rrTable("PSEFTPROFILE", "PSEFTPROFILE", "ID");
            psEftProfile.AddColumn(new rrTableColumn("PROFILEID", "Profile ID", rrTableColumnType.SCHAR));
            // ENUM columns with an inline list pass 0 before a semicolon-separated string of
            // names. The empty segments hold later names at their positions, so deleting one would
            // move every following name one place earlier. The same names in the same order appear
            // in PSAUTHTRANSACTION, so change both lists together.
            psEftProfile.AddColumn(new rrTableColumn("PROCESSORTYPE", "Processor Type", rrTableColumnType.ENUM, 0, ";Shift4;VeriFone;PceftPos;Vantiv;Tyro;Banctek;;;;WorldPay;Cayan;TranServices;Heartland;Optomany;SmartMerchants"));

            return psEftProfile;
        }

        /// <summary>
        /// The device profile shows PROCESSORTYPE as a plain SINT rather than the named ENUM used
        /// in PSEFTPROFILE. It adds GATEWAYCONTROL.
        /// </summary>
        private rrTable PSEFTDEVICEPROFILE()
        {
            rrTable psEftDeviceProfile = new rrTable("PSEFTDEVICEPROFILE", "PSEFTDEVICEPROFILE", "ID");
            psEftDeviceProfile.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            psEftDeviceProfile.AddColumn(new rrTableColumn("PROFILEID", "PROFILEID", rrTableColumnType.SCHAR));
            psEftDeviceProfile.AddColumn(new rrTableColumn("PROCESSORTYPE", "PROCESSORTYPE", rrTableColumnType.SINT));
            psEftDeviceProfile.AddColumn(new rrTableColumn("GATEWAYCONTROL", "GATEWAYCONTROL", rrTableColumnType.SINT));
            return psEftDeviceProfile;
        }

        /// <summary>
        /// Builds the functionality profile. Its columns are grouped by feature: address
        /// verification, card verification with the default tender, gift-card processing, and
        /// customer-not-present and order-prompt modes. CONFIGURATIONXML ends the list.
        /// </summary>
        private rrTable PSEFTFUNCTIONALITYPROFILE()
        {
            rrTable psEftFunctionalityProfile = new rrTable("PSEFTFUNCTIONALITYPROFILE", "PSEFTFUNCTIONALITYPROFILE", "ID");
            // ID, PROFILEID and PROCESSORTYPE open this table in the same order and with the same
            // types as in the device profile.
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("PROFILEID", "PROFILEID", rrTableColumnType.SCHAR));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("PROCESSORTYPE", "PROCESSORTYPE", rrTableColumnType.SINT));

            psEftFunctionalityProfile.AddColumn(new rrTableColumn("ADDRESSVERIFICATION", "ADDRESSVERIFICATION", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("ADDRESSVERIFICATIONLEVEL", "ADDRESSVERIFICATIONLEVEL", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("ADDRESSVERIFICATIONVOIDUNKNOWN", "ADDRESSVERIFICATIONVOIDUNKNOWN", rrTableColumnType.SINT));

            psEftFunctionalityProfile.AddColumn(new rrTableColumn("CARDVERIFICATIONCHECK", "CARDVERIFICATIONCHECK", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("CARDVERIFICATIONCHECKALLOWBLANK", "CARDVERIFICATIONCHECKALLOWBLANK", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("DEFAULTTENDERTYPEID", "DEFAULTTENDERTYPEID", rrTableColumnType.SCHAR));

            psEftFunctionalityProfile.AddColumn(new rrTableColumn("GIFTCARDPROCESSOR", "GIFTCARDPROCESSOR", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("GIFTCARDTENDERTYPEID", "GIFTCARDTENDERTYPEID", rrTableColumnType.SCHAR));

            psEftFunctionalityProfile.AddColumn(new rrTableColumn("CUSTOMERNOTPRESENT", "CUSTOMERNOTPRESENT", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("ORDERPROMPTMODE", "ORDERPROMPTMODE", rrTableColumnType.SINT));
            psEftFunctionalityProfile.AddColumn(new rrTableColumn("CONFIGURATIONXML", "CONFIGURATIONXML", rrTableColumnType.SCHAR));

            return psEftFunctionalityProfile;
        }

        private rrTable PSTERMINALTABLE()
        {
            rrTable psterminaltable = new rrTable("PSTERMINALTABLE", "PSTERMINALTABLE", "ID");
            psterminaltable.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            psterminaltable.AddColumn(new rrTableColumn("TERMINALID", "Terminal ID", rrTableColumnType.SCHAR));
            psterminaltable.AddColumn(new rrTableColumn("EFTPROFILERECID", "EFTPROFILERECID", rrTableColumnType.SINT));
            psterminaltable.AddColumn(new rrTableColumn("EFTDEVICEPROFILERECID", "EFTDEVICEPROFILERECID", rrTableColumnType.SINT));
            psterminaltable.AddColumn(new rrTableColumn("EFTFUNCTIONALITYPROFILERECID", "EFTFUNCTIONALITYPROFILERECID", rrTableColumnType.SINT));
            psterminaltable.AddColumn(new rrTableColumn("EFTTERMINALNUM", "EFTTERMINALNUM", rrTableColumnType.SINT));
            psterminaltable.AddColumn(new rrTableColumn("Profileid", "Profileid", rrTableColumnType.SCHAR));
            psterminaltable.AddColumn(new rrTableColumn("Deviceid", "Deviceid", rrTableColumnType.SCHAR));
            psterminaltable.AddColumn(new rrTableColumn("Functionalityid", "Functionalityid", rrTableColumnType.SCHAR));
            psterminaltable.AddColumn(new rrTableColumn("RegisterID", "RegisterID", rrTableColumnType.SINT));
            psterminaltable.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            return psterminaltable;
        }

        /// <summary>
        /// Builds the payment authorisation list. Amount, card type, operation type and processor
        /// type are shown directly. The payer's first and last name are joined in from Customer
        /// through the "Cust" relation.
        /// </summary>
        private rrTable PSAUTHTRANSACTION()
        {
            rrTable psauthtransaction = new rrTable("PSAUTHTRANSACTION", "PSAUTHTRANSACTION", "ID");
             
            // TRANSACTIONID and TERMINAL are text columns, captioned "Transaction No" and
            // "Register".
            psauthtransaction.AddColumn(new rrTableColumn("TRANSACTIONID", "Transaction No", rrTableColumnType.SCHAR));
            psauthtransaction.AddColumn(new rrTableColumn("TERMINAL", "Register", rrTableColumnType.SCHAR));
            psauthtransaction.AddColumn(new rrTableColumn("AMOUNT", "Amount", rrTableColumnType.SINT));
            // The card types are an inline name list with five entries, from CreditCard to
            // GiftCard.
            psauthtransaction.AddColumn(new rrTableColumn("CARDTYPEID", "Card Type", rrTableColumnType.ENUM, 0, "CreditCard;DebitCard;Interac;Unknown;GiftCard"));
            // The operation names are a fixed, ordered list. Inserting a name anywhere but at the
            // end moves every later name to a new position in the list.
            psauthtransaction.AddColumn(new rrTableColumn("OPERATIONTYPE", "Operation Type", rrTableColumnType.ENUM,0, "None;Authorize;Sale;VoidSaleByRecordNo;Refund;Void;GetToken;OfflineAuth;OfflineSale;PreAuthCapture;Activate;DeActivate; BalanceEnquiry; MailOrder; TelePhoneOrder; AccOnFile; ReverseFSASale; ReActivate; Recharge; BatchClear;BatchClose; BatchSummary; CashOut; GetSignature"));
            psauthtransaction.AddColumn(new rrTableColumn("PROCESSORTYPE", "Processor Type", rrTableColumnType.ENUM, 0, ";Shift4; VeriFone; PceftPos; Vantiv; Tyro; Banctek; ; ; ; WorldPay; Cayan; TranServices; Heartland; Optomany; SmartMerchants"));

            // Authtransdate is the only DATE column in this table.
            psauthtransaction.AddColumn(new rrTableColumn("Authtransdate", "Transaction Date", rrTableColumnType.DATE));

            // "Cust" in the fourth argument ties both name columns to the "Cust" relation below.
            // This table uses that alias instead of the word Customer that Journal uses.
            psauthtransaction.AddColumn(new rrTableColumn("FirstName", "First Name", rrTableColumnType.SCHAR, "Cust", "FirstName", 1, "Customer"));
            psauthtransaction.AddColumn(new rrTableColumn("LastName", "Last Name", rrTableColumnType.SCHAR, "Cust", "LastName", 1, "Customer"));
            psauthtransaction.AddRelation(new rrTableRelation("T", "TransactionNumber", "TransactionID"));
            // The related customer field is written "Id" here, where other relations in this class
            // write "ID".
            psauthtransaction.AddRelation(new rrTableRelation("Cust", "Id", "CustomerID"));
            psauthtransaction.AddRelation(new rrTableRelation("O", "Orderid", "TransactionID"));
            psauthtransaction.AddRelation(new rrTableRelation("E", "ID", "profileid")); 
            return psauthtransaction;
        }


        #endregion

        /// <summary>
        /// Returned for "phiscinventries". It describes physicInvEntry with just its ID column, so
        /// any further fields must be added here.
        /// </summary>
        private rrTable PhysicalInvEntries()
        {

            var poh_Batch = new rrTable("physicInvEntry","physicInvEntry","ID");
            poh_Batch.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));

            return poh_Batch;
        }

        /// <summary>
        /// Creates the ItemList table and fills it through ItemListCol, which supplies all of its
        /// columns and both relations.
        /// </summary>
        private rrTable ItemList()
        {
            var itemlist = new rrTable("ItemList", "ItemList", "ID");
            ItemListCol(itemlist);
            return itemlist;
        }

        private rrTable MatrixItemList()
        {
            // The key is a string array, so rows are identified by ID together with ItemTypeID.
            // Every other builder passes a single key name.
            var itemlist = new rrTable("MatrixItemList", "MatrixItemList", new string[] { "ID", "ItemTypeID" });

            MatrixItemListCol(itemlist);
            return itemlist;
        }

        /// <summary>
        /// Public, unlike the other table builders, so code outside the indexer can get this table
        /// directly; the "physicalinventory" key calls it too. OpenTime, CloseTime and LastRefresh
        /// are TIME columns, and Status is a plain SINT.
        /// </summary>
        public rrTable PhysicalInventory()
        {
            var itemlist = new rrTable("PhysicalInventory", "PhysicalInventory", "ID");

            itemlist.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            itemlist.AddColumn(new rrTableColumn("StoreID", "Store ID", rrTableColumnType.SINT));
            itemlist.AddColumn(new rrTableColumn("OpenTime", "Open Time", rrTableColumnType.TIME));
            itemlist.AddColumn(new rrTableColumn("CloseTime", "Close Time", rrTableColumnType.TIME));
            itemlist.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.SINT));
            itemlist.AddColumn(new rrTableColumn("LastRefresh", "Last Refresh", rrTableColumnType.TIME));
            itemlist.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            itemlist.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SCHAR));
            return itemlist;
        }


        /// <summary>
        /// ItemMessage holds a Title and a Message for each row, both text.
        /// </summary>
        private rrTable ItemMessage()
        {

            var itemMessage = new rrTable("ItemMessage", "ItemMessage", "ID");
            itemMessage.AddColumn(new rrTableColumn("Title", "Title", rrTableColumnType.SCHAR));
            itemMessage.AddColumn(new rrTableColumn("Message", "Message", rrTableColumnType.SCHAR));
            return itemMessage;
        }

        /// <summary>
        /// As Blank's parameters show, the first argument is the table name and the second its
        /// caption. Here they differ (RR_NumberSeries and NumberSeries), as for the AR_, POA_ and
        /// HQUser tables below. Code is the ALIAS column.
        /// </summary>
        private rrTable NumberSeries()
        {
            var numberSeries = new rrTable("RR_NumberSeries", "NumberSeries", "ID");
            numberSeries.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            numberSeries.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            return numberSeries;
        }

        private rrTable PayTerm()
        {
            // Named POA_PayTerm, captioned PayTerm, with Code and Name columns.
            var payTerm = new rrTable("POA_PayTerm", "PayTerm", "ID");
            payTerm.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            payTerm.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            return payTerm;
        }

        private rrTable PaymentTerms()
        {
            // Named AR_PaymentTerms, captioned PaymentTerms. Its second column is Description
            // rather than Name.
            var paymentTerms = new rrTable("AR_PaymentTerms", "PaymentTerms", "ID");
            paymentTerms.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            paymentTerms.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            return paymentTerms;
        }

        /// <summary>
        /// Column captions come from AppResource, so they follow that resource's text rather than
        /// the field names. Inactive is BOOLEAN, and Type is a plain SINT.
        /// </summary>
        private rrTable ARReasonCodes()
        {
            var reasonCodes = new rrTable("AR_ReasonCode", "ARReasonCodes", "ID");
            reasonCodes.AddColumn(new rrTableColumn("Code", AppResource.FRM_SELECT_CODE, rrTableColumnType.ALIAS));
            reasonCodes.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.SCHAR));
            reasonCodes.AddColumn(new rrTableColumn("Inactive", AppResource.CARD_COLUMN_INACTIVE, rrTableColumnType.BOOLEAN));
            reasonCodes.AddColumn(new rrTableColumn("Type", AppResource.COL_CAPTION_TYPE, rrTableColumnType.SINT));
            return reasonCodes;
        }

        private rrTable ItemCustomProperties()
        {
            // The caption "Item Properties" contains a space, unlike the name ItemCustomProperty.
            // Both columns take their captions from resources.
            var itemCustomProperties = new rrTable("ItemCustomProperty", "Item Properties", "ID");
            itemCustomProperties.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.SCHAR));
            itemCustomProperties.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.BOOLEAN));
            return itemCustomProperties;
        }

        /// <summary>
        /// Builds POA_Charge with a Code, a Description and an Inactive flag. The Description
        /// caption reuses the item-description resource.
        /// </summary>
        private rrTable Charges()
        {
            var charges = new rrTable("POA_Charge", "Charges", "ID");
            charges.AddColumn(new rrTableColumn("Code", AppResource.FRM_SELECT_CODE, rrTableColumnType.ALIAS));
            charges.AddColumn(new rrTableColumn("Description", AppResource.FLD_ITEM_DESC, rrTableColumnType.SCHAR));
            charges.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.BOOLEAN));
            return charges;
        }

        private rrTable Currencies()
        {
            // The grid's rates are texts: its controller rounds and formats them.
            var currencies = new rrTable("Currency", "Currencies", "ID");
            // Code is the ALIAS column. The Description caption reuses a print-list resource
            // entry.
            currencies.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            currencies.AddColumn(new rrTableColumn("Description", AppResource.FRM_PRINT_LST_FLD2, rrTableColumnType.SCHAR));
            currencies.AddColumn(new rrTableColumn("ConversionRate", AppResource.COL_CONVERSION_RATE, rrTableColumnType.SCHAR));
            currencies.AddColumn(new rrTableColumn("ExchangeRate", AppResource.COL_EXCHANGE_RATE, rrTableColumnType.SCHAR));
            return currencies;
        }

        /// <summary>
        /// Builds AR_FinanceCharge. MinimumCharge is the only Money-typed column in this class,
        /// while AnnualInterestRate is FLOAT and ApplyToFinCharge is BOOLEAN.
        /// </summary>
        private rrTable FinanceCharges()
        {
            var financeCharges = new rrTable("AR_FinanceCharge", "FinanceCharges", "ID");
            financeCharges.AddColumn(new rrTableColumn("Code", AppResource.FRM_SELECT_CODE, rrTableColumnType.ALIAS));
            financeCharges.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.SCHAR));
            financeCharges.AddColumn(new rrTableColumn("Inactive", AppResource.CARD_COLUMN_INACTIVE, rrTableColumnType.BOOLEAN));
            financeCharges.AddColumn(new rrTableColumn("ApplyToFinCharge", AppResource.COL_APPLY_TO_FIN_CHARGE, rrTableColumnType.BOOLEAN));
            financeCharges.AddColumn(new rrTableColumn("MinimumCharge", AppResource.COL_MIN_CHARGE, rrTableColumnType.Money));
            financeCharges.AddColumn(new rrTableColumn("AnnualInterestRate", AppResource.COL_ANNUAL_INTREST_RATE, rrTableColumnType.FLOAT));
            return financeCharges;
        }

        private rrTable MELDADEXCentralUsers()
        {
            // The role name is the joined MELDADEX_CentralLoginRole's role, as the users' query returns it.
            var users = new rrTable("HQUser", "MELDADEXCentralUsers", "ID");
            // Account is the ALIAS column, and UserName is the display name beside it.
            users.AddColumn(new rrTableColumn("Account", AppResource.LBL_USER_ID, rrTableColumnType.ALIAS));
            users.AddColumn(new rrTableColumn("UserName", AppResource.LBL_USER_NAME, rrTableColumnType.SCHAR));
            users.AddColumn(new rrTableColumn("CentralRoleName", CentralResource.LBL_CENTRAL_USER_ROLES, rrTableColumnType.SCHAR));
            return users;
        }

        private rrTable Purchasers()
        {
            // Builds POA_Purchaser. Four captions come from resources; EmailAddress uses a literal
            // caption.
            var purchasers = new rrTable("POA_Purchaser", "Purchasers", "ID");
            purchasers.AddColumn(new rrTableColumn("Code", AppResource.FRM_SELECT_CODE, rrTableColumnType.ALIAS));
            purchasers.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.SCHAR));
            purchasers.AddColumn(new rrTableColumn("Telephone", AppResource.SALESREP_COLUMN_TELEPHONE, rrTableColumnType.SCHAR));
            purchasers.AddColumn(new rrTableColumn("Inactive", AppResource.CARD_COLUMN_INACTIVE, rrTableColumnType.BOOLEAN));
            purchasers.AddColumn(new rrTableColumn("EmailAddress", "EmailAddress", rrTableColumnType.SCHAR));
            return purchasers;
        }

        /// <summary>
        /// Schedule has no Code column. It holds a Description and an integer Increment.
        /// </summary>
        private rrTable Schedules()
        {
            var schedules = new rrTable("Schedule", "Schedules", "ID");
            schedules.AddColumn(new rrTableColumn("Description", AppResource.DESCRIPTION_CAPTION, rrTableColumnType.SCHAR));
            schedules.AddColumn(new rrTableColumn("Increment", AppResource.COL_INCREMENT, rrTableColumnType.SINT));
            return schedules;
        }

        private rrTable ShippingMethods()
        {
            // Named POA_ShipVia and captioned ShippingMethods, so the key "shippingmethods"
            // follows the caption, not the table name.
            var shippingMethods = new rrTable("POA_ShipVia", "ShippingMethods", "ID");
            shippingMethods.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.ALIAS));
            shippingMethods.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.SCHAR));
            shippingMethods.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.BOOLEAN));
            return shippingMethods;
        }

        private rrTable StatementTypes()
        {
            // Besides Code, Name and Inactive, it holds a DataSet number and a Customized flag for
            // each statement type.
            var statementTypes = new rrTable("AR_StatementType", "StatementTypes", "ID");
            statementTypes.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.ALIAS));
            statementTypes.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.SCHAR));
            statementTypes.AddColumn(new rrTableColumn("Inactive", AppResource.CARD_COLUMN_INACTIVE, rrTableColumnType.BOOLEAN));
            statementTypes.AddColumn(new rrTableColumn("DataSet", AppResource.LBL_DATASET, rrTableColumnType.SINT));
            statementTypes.AddColumn(new rrTableColumn("Customized", AppResource.LBL_CUSTOMIZED, rrTableColumnType.BOOLEAN));
            return statementTypes;
        }

        private rrTable StoreGroups()
        {
            // Builds MELDADEX_StoreGroup with only Code and Description.
            var storeGroups = new rrTable("MELDADEX_StoreGroup", "StoreGroups", "ID");
            storeGroups.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.ALIAS));
            storeGroups.AddColumn(new rrTableColumn("Description", AppResource.FLD_ITEM_DESC, rrTableColumnType.SCHAR));
            return storeGroups;
        }

        private rrTable Stores()
        {
            // The stores grid's rows are keyed by AutoID; ID is the store number the user sees.
            var stores = new rrTable("Store", "Stores", "AutoID");
            // ID is listed as an ordinary SINT column because the key is AutoID. StoreCode serves
            // as the ALIAS column.
            stores.AddColumn(new rrTableColumn("ID", AppResource.STORE_ID, rrTableColumnType.SINT));
            stores.AddColumn(new rrTableColumn("StoreCode", AppResource.COL_CAP_CODE, rrTableColumnType.ALIAS));
            stores.AddColumn(new rrTableColumn("Name", AppResource.LBL_PROPERTYNAME, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("Region", AppResource.FRM_SNAP_GRID5, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("Address1", AppResource.LBL_ADDRESS1, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("Address2", AppResource.LBL_ADDRESS2, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("City", AppResource.COL_CITY, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("State", AppResource.COL_STATE, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("Zip", AppResource.COL_ZIP, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("Country", AppResource.COL_COUNTRY, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("PhoneNumber", AppResource.SUPPLIER_COLUMN_PHNO, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("FaxNumber", AppResource.CUST_FAXNUMBER, rrTableColumnType.SCHAR));
            stores.AddColumn(new rrTableColumn("Inactive", AppResource.LBL_INACTIVE, rrTableColumnType.BOOLEAN));
            return stores;
        }

        private rrTable UnitOfMeasures()
        {
            // Named POA_UOM and captioned UnitOfMeasures, with Code, Name and Inactive.
            var unitOfMeasures = new rrTable("POA_UOM", "UnitOfMeasures", "ID");
            unitOfMeasures.AddColumn(new rrTableColumn("Code", AppResource.COL_CAP_CODE, rrTableColumnType.ALIAS));
            unitOfMeasures.AddColumn(new rrTableColumn("Name", AppResource.FRM_SELECT_NAME, rrTableColumnType.SCHAR));
            unitOfMeasures.AddColumn(new rrTableColumn("Inactive", AppResource.CARD_COLUMN_INACTIVE, rrTableColumnType.BOOLEAN));
            return unitOfMeasures;
        }

        private rrTable ItemTax()
        {

            // Returned for "itemtax" and "itemtaxes". It has Code and Description, both typed
            // SCHAR.
            var itemTax = new rrTable("ItemTax", "ItemTax", "ID");
            itemTax.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SCHAR));
            itemTax.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            return itemTax;
        }

        private rrTable SalesTax()
        {

            // Returned for "salestax" and "salestaxes". Percentage is a FLOAT column.
            var salesTax = new rrTable("SalesTax", "SalesTax", "ID");
            salesTax.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SCHAR));
            salesTax.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            salesTax.AddColumn(new rrTableColumn("Percentage", "Percentage", rrTableColumnType.FLOAT));
            salesTax.AddColumn(new rrTableColumn("UsePartialDollar", "Percentage", rrTableColumnType.BOOLEAN));

            return salesTax;
        }

        /// <summary>
        /// Fills a table passed in with the item column set and two relations. ItemList is the only
        /// caller, and it adds nothing else. The table passed in must not already hold these
        /// columns or relations.
        /// </summary>
        private void ItemListCol(rrTable table)
        {
            // ItemLookupCode is the ALIAS column for items, as it is in the GV view of Item.
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.ALIAS));
            // The ten item type names form a fixed list from Standard to Voucher. Reordering them
            // moves each name to a different position in the list.
            table.AddColumn(new rrTableColumn("ItemType", "Item Type", rrTableColumnType.ENUM, 0, "Standard;Serialized;Matrix;Kit;LotMatrix;Gasoline;Weighed;NonInventory;Assembly;Voucher"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("BinLocation", "BinLocation", rrTableColumnType.SCHAR));
            // DepartmentID and CategoryID are ENUM columns whose last argument names another table
            // and which pass 1. The inline name lists in this class pass 0 instead.
            table.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.ENUM, 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", "Category", rrTableColumnType.ENUM, 1, "Category"));
            // Supplier reads the Code of the related row through the Supplier relation. For
            // example, an item whose SupplierID matches a Supplier row's ID shows that supplier's
            // Code in this column.
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.ALIAS, "Supplier", "Code", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("Price", "Price", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("Cost", "Cost", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("LastCost", "LastCost", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("ReplacementCost", "ReplacementCost", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("AvailableQty", "Available Quantity", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("QuantityCommitted", "QuantityCommitted", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("ReorderPoint", "ReorderPoint", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("RestockLevel", "RestockLevel", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("ExtendedDescription", "ExtendedDescription", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("SubDescription1", "SubDescription1", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("SubDescription2", "SubDescription2", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("SubDescription3", "SubDescription3", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("SerialNumberCount", "SerialNumberCount", rrTableColumnType.SINT));
            table.AddColumn(new rrTableColumn("LastReceived", "LastReceived", rrTableColumnType.DATE));
            table.AddColumn(new rrTableColumn("LastUpdated", "LastUpdated", rrTableColumnType.DATE));
            table.AddColumn(new rrTableColumn("LastSold", "LastSold", rrTableColumnType.DATE));
            // Alias is joined through the Alias relation, which matches the Alias table's ITEMID
            // to the item's ItemID.
            table.AddColumn(new rrTableColumn("Alias", "Alias", rrTableColumnType.SCHAR, "Alias", "Alias", 1, "Alias"));
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            table.AddRelation(new rrTableRelation("Alias", "ITEMID", "ItemID"));
        }

        /// <summary>
        /// Fills the MatrixItemList table with six flat columns and no relations. ItemType is SCHAR
        /// here, not the ENUM used in ItemListCol.
        /// </summary>
        private void MatrixItemListCol(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("ExtendedDescription", "ExtendedDescription", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("ItemType", "ItemType", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("Price", "Price", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.FLOAT));
        }

        /// <summary>
        /// Builds BBitem with transaction number and date, account number, cashier name and amount.
        /// Amount is stored as text.
        /// </summary>
        private rrTable BBitem()
        {
            var BBitem = new rrTable("BBitem", "BBitem", "ID");
            BBitem.AddColumn(new rrTableColumn("Number", "Transaction number", rrTableColumnType.SINT));
            BBitem.AddColumn(new rrTableColumn("Date", "Transaction date", rrTableColumnType.DATE));
            BBitem.AddColumn(new rrTableColumn("Accountnumber", "Accountnumber", rrTableColumnType.SCHAR));       
            BBitem.AddColumn(new rrTableColumn("Cashiername", "Cashiername", rrTableColumnType.SCHAR));       
            BBitem.AddColumn(new rrTableColumn("Amount", "Amount", rrTableColumnType.SCHAR));       
            return BBitem;
        }

        /// <summary>
        /// Add columns for search criteria
        /// </summary>
        public virtual void AddColumns(rrTable table, string index)
        {
            // The case labels are upper case to match ToUpper, the opposite convention from the
            // indexer's lowercase labels.
            switch (index.ToUpper())
            {
                case "SUPPLIER":
                    SupplierCol(table);
                    break;
                case "PHYSICALINVENTORY":
                    PhysicalInventory();
                    break;
            }
        }

        /// <summary>
        /// Returns an rrTable with no columns or relations, for callers that add their own. Its
        /// parameter names give the argument order used throughout this class: name, caption, key.
        /// </summary>
        public rrTable Blank(string name, string caption, string key)
        {
            return new rrTable(name, caption, key);
        }

        /// <summary>
        /// Builds ItemClass with a GDesc text plus ItemID and ItemClassID as integers.
        /// </summary>
        private rrTable ItemClass()
        {
            var serialItemclass = new rrTable("ItemClass", "ItemClass", "ID");
            serialItemclass.AddColumn(new rrTableColumn("GDesc", "GDesc", rrTableColumnType.SCHAR));
            serialItemclass.AddColumn(new rrTableColumn("ItemID", "ItemID", rrTableColumnType.SINT));
            serialItemclass.AddColumn(new rrTableColumn("ItemClassID", "ItemClassID", rrTableColumnType.SINT));
            return serialItemclass;
        }


        private rrTable Serial()
        {
            var serialItemclass = new rrTable("ItemClass", "ItemClass", "ID");
            serialItemclass.AddColumn(new rrTableColumn("SerialNumber", "SerialNumber", rrTableColumnType.SCHAR));
            serialItemclass.AddColumn(new rrTableColumn("SerialNumber2", "SerialNumber2", rrTableColumnType.SCHAR));
            serialItemclass.AddColumn(new rrTableColumn("SerialNumber3", "SerialNumber3", rrTableColumnType.SCHAR));
            serialItemclass.AddColumn(new rrTableColumn("itemid", "itemid", rrTableColumnType.SINT));
            return serialItemclass;
        }

        /// <summary>
        /// RRSerial holds three serial number fields and a Status shown by name. The status names
        /// are Available, Sold, Offline and Transferred.
        /// </summary>
        private rrTable RRSerial()
        {
            var serialItemclass = new rrTable("RRSerial", "RRSerial", "ID");
            serialItemclass.AddColumn(new rrTableColumn("SerialNumber", "SerialNumber", rrTableColumnType.SCHAR));
            serialItemclass.AddColumn(new rrTableColumn("SerialNumber2", "SerialNumber2", rrTableColumnType.SCHAR));
            serialItemclass.AddColumn(new rrTableColumn("SerialNumber3", "SerialNumber3", rrTableColumnType.SCHAR));
            serialItemclass.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.ENUM,0, "Available;Sold;Offline;Transferred;"));
            return serialItemclass;
        }

        /// <summary>
        /// A minimal Code and Name table, also returned for "departments" and "purchasedepartment".
        /// The string "Department" is also passed as the last argument of ENUM columns in Category
        /// and ItemListCol.
        /// </summary>
        private rrTable Department()
        {
            var department = new rrTable("Department", "Department", "ID");
            department.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            department.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            return department;
        }

        private rrTable DimensionList()
        {
            // The table name is Dimension, while the key is "dimensionlist".
            var DimensionList = new rrTable("Dimension", "Dimension", "ID");
            DimensionList.AddColumn(new rrTableColumn("DimensionName", "DimensionName", rrTableColumnType.SCHAR));
            DimensionList.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            return DimensionList;
        }
        /// <summary>
        /// Builds Category with its parent department shown twice: as an ENUM over the Department
        /// table, and as the department's code read through the relation added below.
        /// </summary>
        private rrTable Category()
        {
            var category = new rrTable("Category", "Category", "ID");
            category.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            category.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.ENUM, 1, "Department"));
            category.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            // The fourth argument "Department" matches the relation added next, which links
            // Department.ID to this table's DepartmentID. The caption Department1 means this
            // column and the DepartmentID column carry different captions.
            category.AddColumn(new rrTableColumn("Department", "Department1", rrTableColumnType.ALIAS, "Department", "code", 1, "Department"));
            category.AddRelation(new rrTableRelation("Department", "ID", "DepartmentID"));
            return category;
        }

        /// <summary>
        /// SupplierCol supplies the columns and the SupplierList relation. This method adds the
        /// Currency and POA_Supplier relations afterwards, so they exist only in tables built here.
        /// </summary>
        private rrTable Supplier()
        {
            var supplier = new rrTable("Supplier", "Supplier", "ID");
            SupplierCol(supplier);
            // The Currency relation name matches the "Currency" table name that the CurrencyID
            // ENUM column passes.
            supplier.AddRelation(new rrTableRelation("Currency", "ID", "CurrencyID"));
            supplier.AddRelation(new rrTableRelation("POA_Supplier", "ID", "ID"));
            return supplier;
        }

        /// <summary>
        /// QuantityDiscount carries only Description besides its ID key.
        /// </summary>
        private rrTable QuantityDiscount()
        {
            var quantityDiscount = new rrTable("QuantityDiscount", "QuantityDiscount", "ID");
            quantityDiscount.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            return quantityDiscount;
        }

        private rrTable TouchScreenKeyboard()
        {
            // Builds TouchScreenKeyboard with a single Name column.
            var touchscreenKeyboard = new rrTable("TouchScreenKeyboard", "TouchScreenKeyboard", "ID");
            touchscreenKeyboard.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            return touchscreenKeyboard;
        }

        private rrTable Receipt()
        {
            var receipt = new rrTable("Receipt", "Description", "ID");
            receipt.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            receipt.AddColumn(new rrTableColumn("Title", "Title", rrTableColumnType.SCHAR));
            return receipt;
        }

        /// <summary>
        /// Fills a supplier table. It is used both by Supplier() and by AddColumns for the
        /// "SUPPLIER" index. It adds one relation, SupplierList, between the columns that use it.
        /// </summary>
        private void SupplierCol(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            table.AddColumn(new rrTableColumn("SupplierName", "Name", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("ContactName", "Contact", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("AccountNumber", "Account #", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("TaxNumber", "Tax #", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("Address1", "Address", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("Address2", "Address 2", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("City", "City", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("Zip", "Zip", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("State", "State", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("Country", "Country", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("PhoneNumber", "Phone #", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("FaxNumber", "Fax #", rrTableColumnType.SCHAR));
            table.AddColumn(new rrTableColumn("EmailAddress", "Email", rrTableColumnType.SCHAR));
            // CurrencyID is an ENUM over the Currency table, using the same 1-and-table-name form
            // as DepartmentID.
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency", rrTableColumnType.ENUM, 1, "Currency"));
            table.AddColumn(new rrTableColumn("Terms", "Terms", rrTableColumnType.SCHAR));
            // ReorderNumber is read through the SupplierList relation on the next line, which
            // matches SupplierList.SupplierID to this table's ID.
            table.AddColumn(new rrTableColumn("ReorderNumber", "ReorderNumber", rrTableColumnType.SCHAR, "SupplierList", "ReorderNumber", 1, "ReorderNumber"));
            table.AddRelation(new rrTableRelation("SupplierList", "SupplierID", "ID"));
            // Inactive names the POA_Supplier relation in its fourth argument. That relation is
            // added by Supplier(), not by this method.
            table.AddColumn(new rrTableColumn("Inactive", "Inactive", rrTableColumnType.BOOLEAN, "POA_Supplier", "Inactive", 1, "Inactive"));

        }

        private rrTable TenderTypes()
        {
            var tenderType = new rrTable("Tender", "TenderTypes", "ID");
            tenderType.AddColumn(new rrTableColumn("HQID", "HQID", rrTableColumnType.SINT));
            tenderType.AddColumn(new rrTableColumn("PreventOverTendering", "PreventOverTendering", rrTableColumnType.BOOLEAN));
            tenderType.AddColumn(new rrTableColumn("VerificationType", "VerificationType", rrTableColumnType.SINT));
            tenderType.AddColumn(new rrTableColumn("VerifyViaEDC", "VerifyViaEDC", rrTableColumnType.BOOLEAN));
            tenderType.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            tenderType.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            tenderType.AddColumn(new rrTableColumn("AdditionalDetailType", "AdditionalDetailType", rrTableColumnType.SINT));
            tenderType.AddColumn(new rrTableColumn("PrinterValidation", "PrinterValidation", rrTableColumnType.BOOLEAN));
            tenderType.AddColumn(new rrTableColumn("ValidationLine1", "ValidationLine1", rrTableColumnType.SCHAR));
            tenderType.AddColumn(new rrTableColumn("ValidationLine2", "ValidationLine2", rrTableColumnType.SCHAR));
            tenderType.AddColumn(new rrTableColumn("ValidationLine3", "ValidationLine3", rrTableColumnType.SCHAR));
            tenderType.AddColumn(new rrTableColumn("GLAccount", "GLAccount", rrTableColumnType.SCHAR));
            tenderType.AddColumn(new rrTableColumn("ScanCode", "ScanCode", rrTableColumnType.SINT));
            tenderType.AddColumn(new rrTableColumn("RoundToValue", "RoundToValue", rrTableColumnType.FLOAT));
            tenderType.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SCHAR));
            tenderType.AddColumn(new rrTableColumn("MaximumAmount", "MaximumAmount", rrTableColumnType.FLOAT));
            tenderType.AddColumn(new rrTableColumn("DoNotPopCashDrawer", "DoNotPopCashDrawer", rrTableColumnType.BOOLEAN));
            tenderType.AddColumn(new rrTableColumn("CurrencyID", "CurrencyID", rrTableColumnType.SINT));
            tenderType.AddColumn(new rrTableColumn("DisplayOrder", "DisplayOrder", rrTableColumnType.SINT));
            tenderType.AddColumn(new rrTableColumn("ValidationMask", "ValidationMask", rrTableColumnType.SCHAR));
            tenderType.AddColumn(new rrTableColumn("SignatureRequired", "SignatureRequired", rrTableColumnType.BOOLEAN));
            tenderType.AddColumn(new rrTableColumn("AllowMultipleEntries", "AllowMultipleEntries", rrTableColumnType.BOOLEAN));
            tenderType.AddColumn(new rrTableColumn("DebitSurcharge", "DebitSurcharge", rrTableColumnType.FLOAT));
            tenderType.AddColumn(new rrTableColumn("SupportCashBack", "SupportCashBack", rrTableColumnType.BOOLEAN));
            tenderType.AddColumn(new rrTableColumn("CashBackLimit", "CashBackLimit", rrTableColumnType.FLOAT));
            tenderType.AddColumn(new rrTableColumn("CashBackFee", "CashBackFee", rrTableColumnType.FLOAT));
            tenderType.AddColumn(new rrTableColumn("Inactive", "Inactive", rrTableColumnType.BOOLEAN));
            return tenderType;
        }

        /// <summary>
        /// Builds SalesRep with commission figures (PercentOfSale, PercentOfProfit and FixedRate as
        /// SINT) and contact details. LastUpdated is TIME.
        /// </summary>
        private rrTable SalesRepresentative()
        {
            var salesrepresentative = new rrTable("SalesRep", "SalesRepresentative", "ID");
            salesrepresentative.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            salesrepresentative.AddColumn(new rrTableColumn("HQID", "HQID", rrTableColumnType.SINT));
            salesrepresentative.AddColumn(new rrTableColumn("LastUpdated", "LastUpdated", rrTableColumnType.TIME));
            salesrepresentative.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.SCHAR));
            salesrepresentative.AddColumn(new rrTableColumn("StoreID", "StoreID", rrTableColumnType.SINT));
            salesrepresentative.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            salesrepresentative.AddColumn(new rrTableColumn("PercentOfSale", "PercentOfSale", rrTableColumnType.SINT));
            salesrepresentative.AddColumn(new rrTableColumn("PercentOfProfit", "PercentOfProfit", rrTableColumnType.SINT));
            salesrepresentative.AddColumn(new rrTableColumn("FixedRate", "FixedRate", rrTableColumnType.SINT));
            salesrepresentative.AddColumn(new rrTableColumn("EmailAddress", "EmailAddress", rrTableColumnType.SCHAR));
            salesrepresentative.AddColumn(new rrTableColumn("Telephone", "Telephone", rrTableColumnType.SCHAR));
            return salesrepresentative;
        }

        /// <summary>
        /// Builds ShippingCarrier with its own ID column, three URL text columns and a LastUpdated
        /// time.
        /// </summary>
        private rrTable ShippingCarrier()
        {

            var shippingcarrier = new rrTable("ShippingCarrier", "Shipping Carrier", "ID");
            shippingcarrier.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            shippingcarrier.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            shippingcarrier.AddColumn(new rrTableColumn("URL", "URL", rrTableColumnType.SCHAR));
            shippingcarrier.AddColumn(new rrTableColumn("TrackingURL", "TrackingURL", rrTableColumnType.SCHAR));
            shippingcarrier.AddColumn(new rrTableColumn("ShippingURL", "ShippingURL", rrTableColumnType.SCHAR));
            shippingcarrier.AddColumn(new rrTableColumn("LastUpdated", "LastUpdated", rrTableColumnType.TIME));
            return shippingcarrier;
        }

        private rrTable Registers()
        {
            // Returned for "registers". The table name is Registers, keyed by ID, and the printer,
            // scanner, display, drawer and scale settings are SINT columns.
            var registers = new rrTable("Registers", "Registers", "ID");
            registers.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            registers.AddColumn(new rrTableColumn("Printer1Options", "Printer1Options", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("Printer2Options", "Printer2Options", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("Printer1GiftOptions", "Printer1GiftOptions", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("Printer2GiftOptions", "Printer2GiftOptions", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("ScannerEnabled", "ScannerEnabled", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("PoleDisplayEnabled", "PoleDisplayEnabled", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("CashDrawer1Enabled", "CashDrawer1Enabled", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("CashDrawer2Enabled", "CashDrawer2Enabled", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("ScaleEnabled", "ScaleEnabled", rrTableColumnType.SINT));

            registers.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            registers.AddColumn(new rrTableColumn("DefaultPriceLevel", "DefaultPriceLevel", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("POSTaskpad", "POSTaskpad", rrTableColumnType.SINT));
            registers.AddColumn(new rrTableColumn("DefaultServiceID", "DefaultServiceID", rrTableColumnType.SINT));

            return registers;
        }

        private rrTable Checks()
        {
            var checks = new rrTable("Check", "Check", "ID");
            checks.AddColumn(new rrTableColumn("LookupCode", "LookupCode", rrTableColumnType.SCHAR));
            checks.AddColumn(new rrTableColumn("AccountName", "AccountName", rrTableColumnType.SCHAR));
            checks.AddColumn(new rrTableColumn("StatusCode", "Printer1Options", rrTableColumnType.SINT));
            checks.AddColumn(new rrTableColumn("StoreID", "StoreID", rrTableColumnType.SINT));
            return checks;
        }

        /// <summary>
        /// Returned for "shppingaddress". It describes the shipto table, which holds one address
        /// per row with a CustomerID integer and contact fields.
        /// </summary>
        private rrTable ShippingAddress()
        {

            var storeaddresses = new rrTable("shipto", "shipto", "ID");
            storeaddresses.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            storeaddresses.AddColumn(new rrTableColumn("Address", "Address", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("Address2", "Address2", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("City", "City", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("Company", "Company", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("Country", "Country", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("CustomerID", "CustomerID", rrTableColumnType.SINT));
            storeaddresses.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("State", "State", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("Zip", "Zip", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("EmailAddress", "EmailAddress", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("PhoneNumber", "PhoneNumber", rrTableColumnType.SCHAR));
            storeaddresses.AddColumn(new rrTableColumn("FaxNumber", "FaxNumber", rrTableColumnType.SCHAR));
            return storeaddresses;
        }

        /// <summary>
        /// Builds InventoryOffline. Each row has an item, a reason code, a FLOAT quantity and a
        /// date, with ItemID and ReasonCodeID as plain integers.
        /// </summary>
        private rrTable OfflineInv()
        {
            var offlineInv = new rrTable("InventoryOffline", "InventoryOffline", "ID");
            offlineInv.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            offlineInv.AddColumn(new rrTableColumn("ItemID", "ItemID", rrTableColumnType.SINT));
            offlineInv.AddColumn(new rrTableColumn("ReasonCodeID", "ReasonCodeID", rrTableColumnType.SINT));
            offlineInv.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.FLOAT));
            offlineInv.AddColumn(new rrTableColumn("Date", "Date", rrTableColumnType.DATE));
            return offlineInv;
        }

        /// <summary>
        /// Builds NetDisplayChannel with only ID and Name.
        /// </summary>
        private rrTable NetDisplayChannel()
        {
            var netDisplayChannel = new rrTable("NetDisplayChannel", "NetDisplayChannel", "ID");
            netDisplayChannel.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            netDisplayChannel.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            return netDisplayChannel;
        }

        /// <summary>
        /// Builds the POS reason code table. Its Type is shown by name, and its StartDate and
        /// EndDate are typed TIME.
        /// </summary>
        private rrTable ReasonCode()
        {
            var reasonCode = new rrTable("ReasonCode", "ReasonCode", "ID");
            reasonCode.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            reasonCode.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SCHAR));
            reasonCode.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            // The ten type names form a fixed, ordered list, from Returnto_Main_Inventory to
            // Payout. A new name belongs at the end so that existing names keep their positions.
            reasonCode.AddColumn(new rrTableColumn("Type", "Type", rrTableColumnType.ENUM, 0, "Returnto_Main_Inventory;Return_to_Offline_Inventory;Inventory_Manual_Adjustment;Inventory_Transfer_From_Mainto_offline;Customer_Discount;No_Sale;Tax_Change;Account_Adjustment;Drop;Payout"));
            reasonCode.AddColumn(new rrTableColumn("StartDate", "StartDate", rrTableColumnType.TIME));
            reasonCode.AddColumn(new rrTableColumn("EndDate", "EndDate", rrTableColumnType.TIME));
            return reasonCode;
        }

        private rrTable TimeClock()
        {
            // Each TimeClock row pairs a CashierID with TimeIn and TimeOut.
            var timeClock = new rrTable("TimeClock", "TimeClock", "ID");
            timeClock.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            timeClock.AddColumn(new rrTableColumn("CashierID", "CashierID", rrTableColumnType.SINT));
            timeClock.AddColumn(new rrTableColumn("TimeIn", "TimeIn", rrTableColumnType.TIME));
            timeClock.AddColumn(new rrTableColumn("TimeOut", "TimeOut", rrTableColumnType.TIME));
            return timeClock;
        }

        private rrTable POSProfile()
        {
            var posProfile = new rrTable("POSProfile", "POSProfile", "ID");
            posProfile.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            posProfile.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            posProfile.AddColumn(new rrTableColumn("Profile", "Profile", rrTableColumnType.SCHAR));
            return posProfile;
        }
        /// <summary>
        /// Describes PoleDisplayMessage, a message with two display lines, each with its own
        /// message, effect, update rate, date-and-time flag and scroll size, plus a StoreID.
        /// </summary>
        private rrTable PoleDisplayMessage()
        {
            var poleDisplayMessage = new rrTable("PoleDisplayMessage", "PoleDisplayMessage", "ID");
            poleDisplayMessage.AddColumn(new rrTableColumn("ID", "ID", rrTableColumnType.SINT));
            poleDisplayMessage.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            poleDisplayMessage.AddColumn(new rrTableColumn("MessageLine1", "MessageLine1", rrTableColumnType.SCHAR));
            poleDisplayMessage.AddColumn(new rrTableColumn("EffectLine1", "EffectLine1", rrTableColumnType.SINT));
            poleDisplayMessage.AddColumn(new rrTableColumn("UpdateRateLine1", "UpdateRateLine1", rrTableColumnType.SINT));
            poleDisplayMessage.AddColumn(new rrTableColumn("DateAndTimeLine1", "DateAndTimeLine1", rrTableColumnType.BOOLEAN));
            poleDisplayMessage.AddColumn(new rrTableColumn("ScrollChangeSizeLine1", "ScrollChangeSizeLine1", rrTableColumnType.SINT));
            poleDisplayMessage.AddColumn(new rrTableColumn("MessageLine2", "MessageLine2", rrTableColumnType.SCHAR));
            poleDisplayMessage.AddColumn(new rrTableColumn("EffectLine2", "EffectLine2", rrTableColumnType.SCHAR));
            poleDisplayMessage.AddColumn(new rrTableColumn("UpdateRateLine2", "UpdateRateLine2", rrTableColumnType.SINT));
            poleDisplayMessage.AddColumn(new rrTableColumn("DateAndTimeLine2", "DateAndTimeLine2", rrTableColumnType.BOOLEAN));
            poleDisplayMessage.AddColumn(new rrTableColumn("ScrollChangeSizeLine2", "ScrollChangeSizeLine2", rrTableColumnType.SINT));
            poleDisplayMessage.AddColumn(new rrTableColumn("StoreID", "StoreID", rrTableColumnType.SINT));
            return poleDisplayMessage;
        }


        /// <summary>
        /// Returned only for "purchaseaccount". It describes AccountType with grace period,
        /// finance-charge and minimum-payment settings plus Code and HQID.
        /// </summary>
        private rrTable AccountType()
        {
            var accountType = new rrTable("AccountType", "AccountType", "ID");
            accountType.AddColumn(new rrTableColumn("Description", "Description.", rrTableColumnType.SCHAR));
            accountType.AddColumn(new rrTableColumn("DateDueType", "Date DueType", rrTableColumnType.SINT));
            accountType.AddColumn(new rrTableColumn("GracePeriod", "Grace Period", rrTableColumnType.SINT));
            accountType.AddColumn(new rrTableColumn("MinimumFinanceCharge", "Minimum Finance Charge", rrTableColumnType.SCHAR));
            accountType.AddColumn(new rrTableColumn("AnnualInterestRate", "Annual Interest Rate", rrTableColumnType.FLOAT));
            accountType.AddColumn(new rrTableColumn("ApplyFinanceChargesOnFinanceCharges", "ApplyFinanceChargesOnFinanceCharges", rrTableColumnType.BOOLEAN));
            accountType.AddColumn(new rrTableColumn("MinimumPayment", "Minimum Payment", rrTableColumnType.FLOAT));
            accountType.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SCHAR));
            accountType.AddColumn(new rrTableColumn("HQID", "HQID", rrTableColumnType.SINT));
            return accountType;
        }

        /// <summary>
        /// Builds the Customer table, reached by "customer", "customers" and "purchasecustomer".
        /// AccountNumber is the ALIAS column; the rest are contact, tax, credit and sales-history
        /// fields.
        /// </summary>
        private rrTable Customer()
        {
            var customer = new rrTable("Customer", "Customer", "ID");
            customer.AddColumn(new rrTableColumn("AccountNumber", "Account No.", rrTableColumnType.ALIAS));
            customer.AddColumn(new rrTableColumn("Title", "Title", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("FirstName", "First Name", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("LastName", "Last Name", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("Employee", "Employee", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("Company", "Company", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("Address", "Address", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("Address2", "Address2", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("City", "City", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("Zip", "Zip", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("State", "State", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("Country", "Country", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("PhoneNumber", "Phone No.", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("FaxNumber", "Fax No.", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("EmailAddress", "Email", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("TaxNumber", "Tax No.", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("GlobalCustomer", "Global", rrTableColumnType.BOOLEAN));
            customer.AddColumn(new rrTableColumn("AccountBalance", "Account Balance", rrTableColumnType.FLOAT));
            customer.AddColumn(new rrTableColumn("CreditLimit", "Credit Limit", rrTableColumnType.FLOAT));
            customer.AddColumn(new rrTableColumn("DefaultShippingServiceID", "DefaultShippingServiceID", rrTableColumnType.SINT));
            customer.AddColumn(new rrTableColumn("TaxExempt", "Tax Exempt", rrTableColumnType.SCHAR));            
            customer.AddColumn(new rrTableColumn("LimitPurchase", "Limit Purchase", rrTableColumnType.SCHAR));
            customer.AddColumn(new rrTableColumn("PriceLevel", "Price Level", rrTableColumnType.SINT));
            customer.AddColumn(new rrTableColumn("CurrentDiscount", "Current Discount", rrTableColumnType.FLOAT));
            customer.AddColumn(new rrTableColumn("SalesRepID", "Sales Rep ID", rrTableColumnType.SINT));
            customer.AddColumn(new rrTableColumn("CashierID", "Cashier ID", rrTableColumnType.SINT));
            customer.AddColumn(new rrTableColumn("LastVisit", "LastVisit", rrTableColumnType.TIME));
            customer.AddColumn(new rrTableColumn("TotalVisits", "TotalVisits", rrTableColumnType.SINT));
            customer.AddColumn(new rrTableColumn("TotalSales", "TotalSales", rrTableColumnType.FLOAT));
            customer.AddColumn(new rrTableColumn("TotalSavings", "TotalSavings", rrTableColumnType.FLOAT));
            customer.AddColumn(new rrTableColumn("Vouchers", "Vouchers", rrTableColumnType.FLOAT));
            // Alias is read from the CustomerAlias relation's AccountAlias field. That relation,
            // added next, matches CustomerAlias.AccountNumber to this table's AccountNumber.
            customer.AddColumn(new rrTableColumn("Alias", "Alias", rrTableColumnType.SCHAR, "CustomerAlias", "AccountAlias", 1, "AccountNumber"));
            customer.AddRelation(new rrTableRelation("CustomerAlias", "AccountNumber", "AccountNumber"));
            return customer;
        }
        private rrTable Tender()
        {
            // Serves both "tender" and "tendertypes". It holds only Code, as ALIAS, and
            // Description.
            var tender = new rrTable("Tender", "Tender", "ID");
            tender.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            tender.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            return tender;
        }

        private rrTable GV()
        {
            // Named Item, not GV. It shows an item's lookup code and description for the "gv" key.
            var gv = new rrTable("Item", "Item", "ID");
            gv.AddColumn(new rrTableColumn("ItemLookupCode", "ItemLookupCode", rrTableColumnType.ALIAS));
            gv.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            return gv;
        }

        private rrTable POH_Batch()
        {
            // Builds POH_ReqBatch with Code and Name.
            var poh_Batch = new rrTable("POH_ReqBatch", "POH_ReqBatch", "ID");
            poh_Batch.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.ALIAS));
            poh_Batch.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            return poh_Batch;
        }
        private rrTable LemonCategory()
        {
            // CategoryID is the ALIAS column but carries the caption Code. Header and Category are
            // text columns.
            var lemon_Category = new rrTable("RRLemon_Category", "RRLemon_Category", "ID");
            lemon_Category.AddColumn(new rrTableColumn("CategoryID", "Code", rrTableColumnType.ALIAS));
            lemon_Category.AddColumn(new rrTableColumn("Header", "Header", rrTableColumnType.SCHAR));
            lemon_Category.AddColumn(new rrTableColumn("Category", "Category", rrTableColumnType.SCHAR));
            return lemon_Category;
        }

        private rrTable LemonSicCode()
        {
            // Builds RRLemon_SICCodes with SICCode as the ALIAS column and header and description
            // text.
            var lemon_Category = new rrTable("RRLemon_SICCodes", "RRLemon_SICCodes", "ID");
            lemon_Category.AddColumn(new rrTableColumn("SICCode", "SICCode", rrTableColumnType.ALIAS));
            lemon_Category.AddColumn(new rrTableColumn("SICHeader", "SICHeader", rrTableColumnType.SCHAR));
            lemon_Category.AddColumn(new rrTableColumn("SICDescription", "SICDescription", rrTableColumnType.SCHAR));
            return lemon_Category;
        }

        private rrTable CustomPOSButton()
        {
            // Named CustomButtons for the "custombuttons" key. It holds a button's Number,
            // Description and Caption.
            var customButton = new rrTable("CustomButtons", "CustomButtons", "ID");
            customButton.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.SINT));
            customButton.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            customButton.AddColumn(new rrTableColumn("Caption", "Caption", rrTableColumnType.SCHAR));
            return customButton;
        }

        private rrTable ApplicationRole()
        {
            // The table is MELDADEX_ApplicationRole, served for the "userrole" key.
            var custom = new rrTable("MELDADEX_ApplicationRole", "MELDADEX_ApplicationRole", "ID");
            // Code and Name are both SCHAR. There is no ALIAS column in this table.
            custom.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.SCHAR));
            custom.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            return custom;
        }
        private rrTable MELDADEX_Layout()
        {
            // MELDADEX_Layout and MELDADEX_Panel below are built the same way: Name, Description
            // and Version, all text.
            var layout = new rrTable("MELDADEX_Layout", "MELDADEX_Layout", "ID");
            layout.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            layout.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            layout.AddColumn(new rrTableColumn("Version", "Version", rrTableColumnType.SCHAR));
            return layout;
        }

        private rrTable MELDADEX_Panel()
        {
            var panel = new rrTable("MELDADEX_Panel", "MELDADEX_Panel", "ID");
            panel.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.SCHAR));
            panel.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.SCHAR));
            panel.AddColumn(new rrTableColumn("Version", "Version", rrTableColumnType.SCHAR));
            return panel;
        }

        /// <summary>
        /// Builds the Batch list. BatchNumber is the ALIAS column, with opening and closing times.
        /// The register number is joined in through the Register relation.
        /// </summary>
        private rrTable Batch()
        {
            var table = new rrTable("Batch", "Batch", "ID");
            table.AddColumn(new rrTableColumn("BatchNumber", "Batch Number", rrTableColumnType.ALIAS));
            table.AddColumn(new rrTableColumn("OpeningTime", "Opening Time", rrTableColumnType.TIME));
            table.AddColumn(new rrTableColumn("ClosingTime", "Closing Time", rrTableColumnType.TIME));
            // "Register" in the fourth argument matches the relation on the next line, which links
            // Register.ID to this table's RegisterId. The same shape appears in Journal.
            table.AddColumn(new rrTableColumn("Register", "Register #", rrTableColumnType.ALIAS, "Register", "Number", 1, "Register"));
            table.AddRelation(new rrTableRelation("Register", "ID", "RegisterId"));
            return table;
        }

        private rrTable Tares()
        {
            // The table is MELDADEX_WAM_TareConfig, served for the "meldadex_wam_tareconfig" key.
            // Weight and Percent are floats.
            var table = new rrTable("MELDADEX_WAM_TareConfig", "MELDADEX_WAM_TareConfig", "ID");
            table.AddColumn(new rrTableColumn("Weight", "Weight", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("Percent", "Percent", rrTableColumnType.FLOAT));
            table.AddColumn(new rrTableColumn("Label", "Label", rrTableColumnType.SCHAR));
            return table;
        }
    }
}
