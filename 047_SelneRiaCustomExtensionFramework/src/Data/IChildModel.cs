/*
 * Lets a model reach its parent. GetParent gives untyped access for code that only knows IModel,
 * and the generic form adds a typed Parent and SetParent.
 */
namespace SelneRia.CustomExtension.Framework.Data
{
    public interface IChildModel : IModel
    {
        IModel GetParent();
    }

    public interface IChildModel<TParent> : IChildModel
        where TParent : IModel
    {
        #region Properties

        TParent Parent { get; }

        #endregion Properties

        #region Methods

        void SetParent(TParent parent);

        #endregion Methods
    }
}
