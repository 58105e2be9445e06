namespace SelneRia.POS.Core.Shared.Attributes
{
    /// <summary>
    /// The display lable attribute.
    /// </summary>
    public class DisplayLableAttribute : System.Attribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayLableAttribute"/> class. 
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public DisplayLableAttribute(string value)
        {
            // Stores the given text as is, null included.
            this.DisplayLable = value;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the display label.
        /// </summary>
        public string DisplayLable { get; protected set; }

        #endregion
    }
}
