namespace SelneRia.POS.Core.Shared.Attributes
{
    /// <summary>
    /// The ignore copy attribute.
    /// </summary>
    public class IgnoreCopyAttribute : System.Attribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IgnoreCopyAttribute"/> class. 
        /// </summary>
        public IgnoreCopyAttribute()
        {
            // This constructor always sets true. The setter is protected, so only a subclass can
            // change it.
            this.IgnoreCopy = true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets a value indicating whether ignore copy.
        /// </summary>
        public bool IgnoreCopy { get; protected set; }

        #endregion
    }
}
