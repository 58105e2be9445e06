using System;

namespace MELDADEX.Central.Manager.ViewModels.Enums
{
    [Flags]
    public enum OperationPermission
    {
        NONE = 0, // 0000
        CanEdit = 1, // 0001
        CanDelete = 2, // 0010
        CanCopy = 4, // 0100
        CanAdd = 8, // 1000
        ALL = 15,//1111
        None = NONE,
        All = ALL,
        AllOperations = ALL,
        Add = CanAdd,
        AddNew = CanAdd,
        AllowAdd = CanAdd,
        Create = CanAdd,
        Insert = CanAdd,
        New = CanAdd,
        Edit = CanEdit,
        Update = CanEdit,
        AllowUpdate = CanEdit,
        ReadWrite = CanEdit | CanAdd, // the lists that return it (carriers, shipping methods, sales taxes) open a card for a new record too
        Copy = CanCopy,
        AllowCopy = CanCopy,
        Delete = CanDelete,
        View = 16,
        ViewDetail = View,
        Read = View,
        Find = View,
        Approve = 32,
        Release = 64,
        CanDefault = 128,
        Open = View,
        CopyAdd = CanCopy,
    }
    public enum ViewQuantityDiscountType
    {
        None = 0,
        MixAndMatch = 1,
        BuyXGeyY = 2,
        PricingTable = 3,
        AbsoluteQuantityDiscount = MixAndMatch,
        BuyXGetY = BuyXGeyY,
        PriceTableDiscount = PricingTable,
    }

    [Flags]
    public enum StatusInfo
    {
        /// <summary>
        /// No member is 0, so default(StatusInfo) names no status.
        /// </summary>
        Active = 1,
        Inactive = 2,
        /// <summary>
        /// Equals Active | Inactive (1 + 2).
        /// </summary>
        All = 3,
        InActive = Inactive,
        ActiveOnly = Active,
        InactiveOnly = Inactive,
        Both = All,
        New = 4,
        /// <summary>
        /// A list whose rows have no status (a report): all of them.
        /// </summary>
        Ok = All,
        /// <summary>
        /// A picker's list, whose rows the controller filters itself: all of them.
        /// </summary>
        Complete = All,
        InternalSuccessMessage = All,
    }
}
