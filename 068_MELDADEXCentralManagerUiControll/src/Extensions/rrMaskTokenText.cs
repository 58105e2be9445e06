namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// Mask token for text, left aligned.
    /// </summary>
    public class rrMaskTokenText : rrMaskTokenBase
    {
        private string _test;
        /// <summary>
        /// Construct a new mask text token.
        /// </summary>
        /// <param name="mask">The token value</param>
        /// <param name="name">The common name</param>
        /// <param name="test">The test value used for the preview.</param>
        public rrMaskTokenText(string mask, string name, string test)
            : base(mask, name)
        {
            _test = test;
        }
        /// <summary>
        /// Format a preview of the mask with the restricted length.
        /// </summary>
        /// <param name="text">The value of the token (optional)</param>
        /// <param name="length">Length restriction (0=default)</param>
        /// <returns></returns>
        public override string Format(string text, byte length)
        {
            // An empty text uses the test value. A positive length truncates longer values, so
            // "PARENT" with length 3 gives "PAR". Length 0 or a shorter value leaves the text
            // unchanged.
            string value = string.IsNullOrEmpty(text) ? _test : text;
            if (length > 0 && value != null && value.Length > length )
            {
                return value.Substring(0, length);
            }
            return value;
        }
    }
}
