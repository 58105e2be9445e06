/*
 * Describes a voucher: number, decimal balance, nullable expiration date, item and store ids,
 * serial status and serial link, and its history as an ObservableCollection of IVoucherEntry.
 * Status is get-only and derived by the implementation, while SerialStatus is settable.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    public interface IVoucher : IModel, INotifyPropertyChanged
    {
        #region member description comments

        decimal Balance { get; set; }

        DateTime? ExpirationDate { get; set; }

        int ID { get; set; }

        int ItemID { get; set; }

        string Number { get; set; }

        int StoreID { get; set; }

        int voucheronlineID { get; set; }
        string Description { get; set; }
        string Status { get; }

        SerialStatus SerialStatus { get; set; }

        ISerial NewSerial { get; set; }

        int SerialID { get; set; }

        ObservableCollection<IVoucherEntry> VoucherEntries { get; set; }

        bool IsGlobalvoucher { get; set; }
        Guid ItemSyncGuid { get; set; }

        #endregion
    }
}
