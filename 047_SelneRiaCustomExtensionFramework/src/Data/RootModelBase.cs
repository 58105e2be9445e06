using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelneRia.CustomExtension.Framework.Data
{
    /// <summary>
    /// A model with children (a program and its rules, a group and its entries). The children are
    /// read through OnGetChildren on first use, then kept up by AddChild and RemoveChild.
    /// </summary>
    public abstract class RootModelBase<TChild> : ModelBase, IParentModel<TChild> where TChild : IModel
    {
        private ObservableCollection<TChild> children;
        private ReadOnlyObservableCollection<TChild> readOnlyChildren;

        public ReadOnlyObservableCollection<TChild> Children
        {
            get
            {
                if (children == null)
                {
                    children = new ObservableCollection<TChild>(OnGetChildren() ?? Enumerable.Empty<TChild>());
                    readOnlyChildren = new ReadOnlyObservableCollection<TChild>(children);
                }
                return readOnlyChildren;
            }
        }

        public void AddChild(TChild child)
        {
            if (!Children.Contains(child))
            {
                children.Add(child);
            }
        }

        public void RemoveChild(TChild child)
        {
            if (children != null)
            {
                children.Remove(child);
            }
        }

        public IEnumerable<IModel> GetChildren()
        {
            return Children.Cast<IModel>();
        }

        protected virtual IEnumerable<TChild> OnGetChildren()
        {
            return Enumerable.Empty<TChild>();
        }
    }
}
