/*
 * ObservableCollection subclass whose only members are two constructors passing through to the
 * base, the second copying an existing sequence.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Core.Shared.Extensions
{
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public ObservableCollectionEx()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
