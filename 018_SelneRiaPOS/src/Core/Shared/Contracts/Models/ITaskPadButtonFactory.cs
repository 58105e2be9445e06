/*
 * Extends the cacheable factory for task pad buttons with a lookup of one pad's buttons. The
 * lookup returns an ObservableCollection, so bound views are told when buttons are added or
 * removed.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITaskPadButtonFactory", 
        "ITaskPadButtonFactory", 
        "01DE6B96-0974-406E-93E2-F0EFEA148CB2",
        true, 
        false,
        "Factory")]
    public interface ITaskPadButtonFactory : ICacheableFactory<ITaskPadButton>
    {
        ObservableCollection<ITaskPadButton> GetByTaskPad(int taskPadID);
    }
}
