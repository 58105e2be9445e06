/*
 * Extension contract for a device that reports its name and whether it is enabled.
 */
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("IDevice", "IDevice", "9DE0A214-54F7-471D-AFD5-AF5AFC84EB22", true, false, "Extension")]
    public interface IDevice
    {
        string DeviceName { get; }

        bool IsEnabled { get; }
    }
}
