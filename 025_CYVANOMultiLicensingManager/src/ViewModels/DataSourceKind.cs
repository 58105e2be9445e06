namespace CYVANO.MultiLicensingManager.ViewModels
{
    /// <summary>
    /// Only Items is numbered, and the rest follow by position, e.g. Stores = 19, MultiLicensing =
    /// 68, ExpiredMultiLicensing = 69.
    /// </summary>
    public enum DataSourceKind
    {
        Items = 0,
        ItemMessages,
        ItemsCreationWizard,
        ItemMatrices,
        Departments,
        Categories,
        Discounts,
        Schedules,
        Customers,
        Suppliers,
        PurchaseAndTransferOrders,
        InvoicesAndCreditNotes,
        PurchaseOrdersHistory,
        TransferOutsHistory,
        TransferInsHistory,
        PostedReceiptsHistory,
        PostedInvoicesHistory,
        PostedCreditNotesHistory,
        Reports,
        Stores,
        StoreGroups,
        ReasonCodes,
        Tares,
        ItemCreationSetting,
        MELDADEXCentralUsers,
        StoreUsers,
        SalesRepresentatives,
        POSUserRoles,
        ManagerUserRoles,
        ShippingMethods,
        ShippingCarriers,
        PaymentTerms,
        Purchasers,
        Charges,
        OrderSettings,
        ItemTaxes,
        SalesTaxes,
        Currencies,
        TenderTypes,
        N251ChangeItemsPrices,
        N252UpdateMatrixItemsPrices,
        N303ChangeItemOrderingInfo,
        N330InventoryTransfer,
        N340POPlanner,
        N320AdjustItemSalesTax,
        Dimensions,
        Worksheet,
        /// <summary>
        /// Stocktake (47) and StockTake (58) are distinct members; a case-sensitive Enum.Parse
        /// treats them separately.
        /// </summary>
        Stocktake,
        Configuration,
        Users,
        Connection,
        /// <summary>
        /// Setting (51) and Settings (53) are separate members, as are Reports (18) and Report
        /// (56).
        /// </summary>
        Setting,
        Terminals,
        Settings,
        Licensing,
        Tools,
        Report,
        Options,
        StockTake,
        Discrepancy,
        InventoryValuation,
        HandHeldDiscr,
        HandHeldImport,
        StockTakeExt,
        StockTakeWithQuantity,
        DiscrepancyWithoutZeroQuantity,
        MemorisedReports,
        HandHeld,
        MultiLicensing,
        ExpiredMultiLicensing
    }
}
