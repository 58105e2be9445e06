/*
 * Declares the options tab contract on top of IBaseToolbarViewModel and IBaseViewModel. It holds
 * flags for entry and discount rules and for web and inactive status. It also has a group of
 * sales-blocking settings: a reason, an optional date window, and an optional schedule picked from
 * BlockSalesSchedules.
 */
using System;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IOptionsTabStandardItemDetailViewModel : IBaseToolbarViewModel, IBaseViewModel
    {
        bool PriceMustBeEntered { get; set; }
        bool FoodStampable { get; set; }
        bool QuantityEntryNotAllowed { get; set; }
        bool ItemNotDiscountable { get; set; }
        bool WebItem { get; set; }
        bool Inactive { get; set; }
        bool BlockSales { get; set; }
        string BlockSalesReason { get; set; }
        bool BlockSalesForPeriod { get; set; }
        /// <summary>
        /// Both bounds are nullable, so either can be absent, and any ordering between them is left
        /// to the implementer.
        /// </summary>
        DateTime? BlockSalesBeforeDate { get; set; }
        DateTime? BlockSalesAfterDate { get; set; }
        bool BlockSalesWithSchedule { get; set; }
        int BlockSalesScheduleID { get; set; }
        IdAndName[] BlockSalesSchedules { get; set; }
    }
}
