namespace SelneRia.POS.Core.Shared.Attributes
{
    /// <summary>
    /// The is column attribute.
    /// </summary>
    public class IsColumnAttribute : System.Attribute
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IsColumnAttribute"/> class. 
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public IsColumnAttribute(bool value)
        {
            // Takes an explicit value, so the attribute can carry false as well as true.
            this.IsColumn = value;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets a value indicating whether is column.
        /// </summary>
        public bool IsColumn { get; protected set; }

        #endregion
    }
}
