/*
 * Mirrors IChildModel for parents. GetChildren gives an untyped view, while the generic form
 * exposes Children as read-only, so membership changes go only through AddChild and RemoveChild.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelneRia.CustomExtension.Framework.Data
{
    public interface IParentModel : IModel
    {
        IEnumerable<IModel> GetChildren();
    }

    public interface IParentModel<TChild> : IParentModel
        where TChild : IModel
    {
        #region Properties

        ReadOnlyObservableCollection<TChild> Children { get; }

        #endregion Properties

        #region Methods

        void AddChild(TChild child);

        void RemoveChild(TChild child);

        #endregion Methods
    }
}
