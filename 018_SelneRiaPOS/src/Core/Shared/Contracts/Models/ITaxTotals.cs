/*
 * Models the total for one tax within a batch of a store on a given date, with a reference to its
 * sales tax definition. It derives from IModel rather than from ICacheableModel, as tax entries
 * do.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITaxTotals",
        "ITaxTotals",
        "81b2f8c4-8a85-4e13-a5e4-26330fd8490b",
        true,
        false,
        "Model")]
    public interface ITaxTotals : IModel
    {
        int ID { get; set; }
        DateTime Date { get; set; }
        int StoreID { get; set; }
        int BatchNumber { get; set; }
        int TaxID { get; set; }
        decimal Total { get; set; }
        ISalesTax SalesTax { get; set; }

    }
}
