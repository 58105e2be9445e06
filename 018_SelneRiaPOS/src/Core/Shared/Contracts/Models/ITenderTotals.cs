/*
 * Models the running totals of one tender within one batch of a store. It holds open, shift and
 * close amounts in local currency with matching foreign amounts, an entry count, a shift rounding
 * error and an amount tendered, plus references to the batch and the tender. It derives from
 * IModel rather than ICacheableModel.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITenderTotals",
        "ITenderTotals",
        "41718f4a-f0e3-4946-9283-7f670a2ee1f5",
        true,
        false,
        "Model")]
    public interface ITenderTotals : IModel
    {
        int StoreID { get; set; }
        int BatchNumber { get; set; }
        int TenderID { get; set; }
        decimal Open { get; set; }
        decimal Shift { get; set; }
        decimal Close { get; set; }
        int Count { get; set; }
        decimal OpenForeign { get; set; }
        decimal CloseForeign { get; set; }
        decimal ShiftForeign { get; set; }
        decimal ShiftRoundingError { get; set; }
        int ID { get; set; }
        IBatch Batch { get; set; }
        ITender Tender { get; set; }
        decimal AmountTendered { get; set; }
    }
}
