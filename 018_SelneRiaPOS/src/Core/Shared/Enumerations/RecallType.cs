namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum RecallType
    {
        /// <summary>
        /// Incomplete is -1; None is 0, so an unset value reads None.
        /// </summary>
        Incomplete = -1,
        None = 0,
        ReturnType = 1,
        FromOffline = 2,
        VoidATransaction = 3,
        WorkOrderLayawayQuotationBackOrder=4,
        TransactionOnHold= 5,
        Bill,
        CustomerOrder,
        DEFAULT,
        Edit,
        Expired,
        InternalInvoice,
        Invalid,
        Order,
        PurchaseHistoryHold,
        SalesOrderBackOrder,
        WorkOrder,
        ForOrder = WorkOrderLayawayQuotationBackOrder,
        ForReturn = ReturnType,
        ForVoid = VoidATransaction,
        HOLDS = TransactionOnHold,
        Offline = FromOffline,
        RETURN = ReturnType,
        VOID = VoidATransaction,
        OpenQuoteSale = WorkOrder + 1,
        CompleteReturn,
        ImportRetailTransaction,
        NoRecall,
        Normal,
        PickUp,
        RecallByOrderDelivery,
        RecallByPickUp,
        Refund,
        Void,
    }
}
