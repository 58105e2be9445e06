/*
 * Lets a model carry extra string properties by name and, in the generic form, a typed IExtModel
 * record as well.
 */
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface IExtendableModel
    {
        Dictionary<string, string> ExtendedPropertyCollection { get; set; }
        bool HasExtendedProperty { get; }
    }

    public interface IExtendableModel<T> : IExtendableModel where T : IExtModel
    {
        T ExtModel { get; set; }
    }
}
