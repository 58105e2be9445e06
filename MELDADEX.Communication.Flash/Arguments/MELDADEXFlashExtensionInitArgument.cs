using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Arguments
{
    public class MELDADEXFlashExtensionInitArgument
    {
        public string ConnectionString { get; set; }

        public IRMHLogger Logger { get; set; }
    }
}
