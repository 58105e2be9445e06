namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// the base interface for configuration section
    /// </summary>
    public interface IConfigSection
    {
        /// <summary>
        /// Loads this section's values from text.
        /// </summary>
        void Decode(string text);
        /// <summary>
        /// Writes this section as text for Decode.
        /// </summary>
        string Encode();
    }
}
