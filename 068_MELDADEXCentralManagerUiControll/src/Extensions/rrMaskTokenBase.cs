namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// Provides the abstract base class for a mask token.
    /// </summary>
    public abstract class rrMaskTokenBase
    {
        #region Fields
        /// <summary>
        /// Mask is the text written after '%'. When parsing, masks are matched as prefixes and the
        /// longest match wins, so P and PARENT can coexist, but two tokens must never share the
        /// same mask.
        /// </summary>
        private string _mask;
        private string _name;
        #endregion
        #region Constructors
        /// <summary>
        /// Constructs the mask token providing the actual mask and common name.
        /// </summary>
        /// <param name="mask">The value of the mask.</param>
        /// <param name="name">The common name of the token.</param>
        public rrMaskTokenBase(string mask, string name)
        {
            _mask = mask;
            _name = name;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Given a value and restricted length, returns the formatted text to be used in the formatted text value.
        /// </summary>
        /// <param name="text">The actual text value</param>
        /// <param name="length">An optional length restriction (0 = default)</param>
        /// <returns>Formatted text</returns>
        public abstract string Format(string text, byte length);
        #endregion
        #region Properties
        /// <summary>
        /// The formatting token
        /// </summary>
        public string Mask { get { return _mask; } }
        /// <summary>
        /// A user friendly description
        /// </summary>
        public string Description { get { return _name; } }
        #endregion
    }
}
