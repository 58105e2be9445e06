/*
 * One movement on a voucher: a decimal Amount and a Date, plus int ids for store, tender entry,
 * transaction entry, transaction number and voucher. VoucherID has the same int type as
 * IVoucher.ID.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    public interface IVoucherEntry : IModel, INotifyPropertyChanged
    {
        #region member description comments

        decimal Amount { get; set; }

        DateTime Date { get; set; }

        int ID { get; set; }

        int StoreID { get; set; }

        int TenderEntryID { get; set; }

        int TransactionEntryID { get; set; }

        int TransactionNumber { get; set; }

        int VoucherID { get; set; }

        int voucheronlineID { get; set; }
        #endregion
    }
}
