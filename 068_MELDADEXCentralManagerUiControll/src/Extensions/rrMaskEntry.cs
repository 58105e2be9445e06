using System;

namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// Class for a mask token entry.
    /// </summary>
    public class rrMaskEntry
    {
        /// <summary>
        /// The token is required and fixed. Length 0 means the token default. Spaces starts at 0,
        /// and Suffix and Preview start null, which formatting treats as empty.
        /// </summary>
        private rrMaskTokenBase _token;
        /// <summary>
        /// Constructor for a new token entry.
        /// </summary>
        /// <param name="token">The token to which this entry applies.</param>
        public rrMaskEntry(rrMaskTokenBase token)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            _token = token;
        }
        /// <summary>
        /// Length of the entry
        /// </summary>
        public byte Length { get; set; }
        /// <summary>
        /// Suffix of the entry
        /// </summary>
        public string Suffix { get; set; }
        /// <summary>
        /// Number of spaces to follow suffix
        /// </summary>
        public byte Spaces { get; set; }
        /// <summary>
        /// Preview of the value for formatting purposes.
        /// </summary>
        public string Preview { get; set; }
        /// <summary>
        /// Returns the token to which this entry applies.
        /// </summary>
        public rrMaskTokenBase Token { get { return _token; } }
    }
}
