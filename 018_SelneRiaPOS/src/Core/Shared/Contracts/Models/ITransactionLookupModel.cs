/*
 * Row shape for listing transactions: number, customer account, name and id, time, comment and
 * hold comment, a decimal total and a reference string, all settable. Unlike ITransactionHold it
 * marks no [Key], and it implements INotifyPropertyChanged so listeners can observe changes.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("ITransactionLookupModel", "ITransactionLookupModel", "578AFF96-7F0A-4784-97E1-12FC0978BCEA", true, false, "Model")]
    public interface ITransactionLookupModel : IModel, INotifyPropertyChanged
    {
        #region member description comments

        int TransactionNumber { get; set; }

        string AccountNumber { get; set; }

        string CustomerFullName { get; set; }

        int CustomerID { get; set; }

        DateTime Time { get; set; }

        string Comment { get; set; }

        string HoldComment { get; set; }

        decimal Total { get; set; }

        string Ref { get; set; }

        #endregion
    }
}
