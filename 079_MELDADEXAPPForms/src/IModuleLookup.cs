using MELDADEX.APP.BO;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// A module's lookups of its own records for other modules' screens (IModuleContext.Lookup).
    /// </summary>
    public interface IModuleLookup
    {
        /// <summary>
        /// The account with this code, or null when there is none.
        /// </summary>
        borAccountBase Account(ILookupFormRule rule, bool multiSelect, string code);
    }
}
