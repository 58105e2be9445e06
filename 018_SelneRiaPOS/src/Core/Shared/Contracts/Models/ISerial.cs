using System;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the serial entity
    /// </summary>
    public interface ISerial : IModel, INotifyPropertyChanged
    {
        /// <summary>
        ///serial property HQID
        /// </summary>
        int HQID { get; set; }
        /// <summary>
        ///serial property LastUpdated
        /// </summary>
        DateTime LastUpdated { get; set; }
        /// <summary>
        ///serial property SerialNumber2
        /// </summary>
        string SerialNumber2 { get; set; }
        /// <summary>
        ///serial property SerialNumber3
        /// </summary>
        string SerialNumber3 { get; set; }
        /// <summary>
        ///serial property StoreID
        /// </summary>
        int StoreID { get; set; }
        /// <summary>
        ///serial property TransactionEntryID
        /// </summary>
        int TransactionEntryID { get; set; }
        /// <summary>
        ///serial property ID
        /// </summary>
        int ID { get; set; }
        /// <summary>
        ///serial property ItemID
        /// </summary>
        int ItemID { get; set; }
        /// <summary>
        ///serial property SerialNumber
        /// </summary>
        string SerialNumber { get; set; }
        /// <summary>
        ///serial property Status
        /// </summary>
        SerialStatus Status { get; set; }
        /// <summary>
        /// This is read-only, so callers cannot mark a serial as saved through this contract. The
        /// implementation decides its value.
        /// </summary>
        bool IsNotNew { get; }
        /// <summary>
        /// IsPending and IsSelected are settable flags kept apart from Status, and neither is a
        /// SerialStatus value. Filtering by Status alone therefore ignores them.
        /// </summary>
        bool IsPending { get; set; }
        bool IsSelected { get; set; }
    }
}
