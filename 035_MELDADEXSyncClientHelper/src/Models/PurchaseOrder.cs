/*
 * Groups one OrderBase header with its EntryInfo rows, and OrderItemsInfo stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace MELDADEX.SyncClientHelper.Models
{
    public class PurchaseOrder
    {
        public OrderBase Header { get; set; }
        public List<EntryInfo> OrderItemsInfo { get; set; }
    }

    public class EntryInfo
    {
        public int ID;
        public int RmsID;
        public APP.Core.Shared.Contracts.OrderEntryType EntryType;
        public int StoreID;
        public int RmsOrderID;
        /// <summary>
        /// A double, unlike the decimal amounts on OrderBase.
        /// </summary>
        public double QtyCurrentReceived;
        public int OrderID;
    }
}
