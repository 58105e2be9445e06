/*
 * Custom service that differs from its base only in taking its extension configuration folder from
 * Constants.ExtensionConfigFolder.
 */
using MELDADEX.Communication.Flash.Components;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralCustomService : MELDADEXFlashCustomService
    {
        public override string ExtensionConfigFolder => Central.Constants.ExtensionConfigFolder;
    }
}
