using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// The AR module's part of a business context: its lookups.
    /// </summary>
    public class ARModuleContext
    {
        public ARModuleContext(IBusinessContext context)
        {
            Dictionary = new ARDictionary(context);
        }

        public ARDictionary Dictionary { get; }
    }
}
