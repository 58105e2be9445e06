/*
 * A model that carries a SyncGuid and a ModelState and raises property change notifications.
 */
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface IModelExt : INotifyPropertyChanged
    {
        System.Guid SyncGuid { get; set; }

        ModelState ModelState { get; set; }
    }
}
