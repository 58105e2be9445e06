namespace SelneRia.CustomExtension.Framework.Data
{
    /// <summary>
    /// A model that belongs to a parent model; the parent is found through OnGetParent on first
    /// use, or set by SetParent.
    /// </summary>
    public abstract class LeafModelBase<TParent> : ModelBase, IChildModel<TParent> where TParent : IModel
    {
        private TParent parent;

        public TParent Parent
        {
            get
            {
                if (parent == null)
                {
                    parent = OnGetParent();
                }
                return parent;
            }
        }

        public void SetParent(TParent parent)
        {
            this.parent = parent;
        }

        public IModel GetParent()
        {
            return Parent;
        }

        protected virtual TParent OnGetParent()
        {
            return default(TParent);
        }
    }
}
