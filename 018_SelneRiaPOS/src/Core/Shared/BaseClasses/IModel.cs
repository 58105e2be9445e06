using System;
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    /// <summary>
    /// This interface describe the necessary members to all models in the POS.
    /// </summary>
    public interface IModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Every model carries a SyncGuid. IModelExt declares the same property separately.
        /// </summary>
        Guid SyncGuid { get; set; }
    }
}
