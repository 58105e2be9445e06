/*
 * A model that can be cached, with a DB timestamp and a cache-eligibility flag.
 */
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface ICacheableModel : IModel, INotifyPropertyChanged
    {
        ulong DBTimeStamp { get; set; }

        bool CanCache { get; }
    }
}
