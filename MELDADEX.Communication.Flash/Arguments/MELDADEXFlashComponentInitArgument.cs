/*
 * Base initialization argument of the flash components, carrying only the logger they write to.
 */
using MELDADEX.Framework.Logger;

namespace MELDADEX.Communication.Flash.Arguments
{
    public class MELDADEXFlashComponentInitArgument
    {
        public IRMHLogger Logger { get; set; }
    }
}
