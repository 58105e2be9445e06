namespace MELDADEX.Store.Core.EntityFramework.Extensions
{
    /// <summary>
    /// String checks written as calls on the string.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
