/*
 * Record holding a NextNumber per RegisterID and TransactionHolderType, with a LastUpdated stamp.
 * All five properties are settable, so advancing NextNumber and updating LastUpdated are separate
 * writes that the contract does not combine.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("ITransactionNumberHolder", "ITransactionNumberHolder", "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5", true, false, "Model")]
    public interface ITransactionNumberHolder : IModel, INotifyPropertyChanged
    {
        #region member description comments

        int ID { get; set; }
        int NextNumber { get; set; }
        int RegisterID { get; set; }
        TransactionHolderType TransactionType { get; set; }
        DateTime LastUpdated { get; set; }

        #endregion
    }
}
