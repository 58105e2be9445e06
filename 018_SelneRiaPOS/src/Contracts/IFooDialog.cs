namespace SelneRia.POS.Contracts
{
    #region

    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    #endregion

    /// <summary>
    ///     The foo dialog.
    /// </summary>
    public interface IFooDialog
    {
        #region Public Methods and Operators

        /// <summary>
        /// Init dialog parameters
        /// </summary>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        void Init(params object[] parameters);

        #endregion
    }
}
