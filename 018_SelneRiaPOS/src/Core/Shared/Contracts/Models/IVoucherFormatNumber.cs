/*
 * Record tying an int ItemID to an int SeedNumber, with its own ID. ITransactionItem exposes a
 * settable int GV_SeedNumber of the same type.
 */
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("IVoucherFormatNumber", "IVoucherFormatNumber", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
    public interface IVoucherFormatNumber : IModel, INotifyPropertyChanged
    {
        #region member description comments

        int ID { get; set; }
        int ItemID { get; set; }
        int SeedNumber { get; set; }

        #endregion
    }
}
