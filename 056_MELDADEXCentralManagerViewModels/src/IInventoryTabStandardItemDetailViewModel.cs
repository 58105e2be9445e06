/*
 * Declares the item screen's inventory tab: on-hand, committed, on-order, transfer-out and
 * available quantities, and the unit of measure. It also holds the creation date, the optional
 * last received, ordered and sold dates, and replacement and last cost.
 */
using System;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item screen's inventory tab: quantities, dates and costs.
    /// </summary>
    public interface IInventoryTabStandardItemDetailViewModel
    {
        double OnHand { get; set; }
        double Committed { get; set; }
        double OnOrder { get; set; }
        double TransferOut { get; set; }
        string UnitOfMeasure { get; set; }
        double QuantityAvailable { get; set; }
        DateTime DateCreated { get; set; }
        DateTime? LastReceived { get; set; }
        DateTime? LastOrdered { get; set; }
        DateTime? LastSold { get; set; }
        decimal ReplacementCost { get; set; }
        decimal LastCost { get; set; }
    }
}
