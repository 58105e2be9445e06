using MELDADEX.Framework.Arguments;

namespace MELDADEX.Framework.Structural
{
    /// <summary>
    /// The licence holder with the plain start argument.
    /// </summary>
    public abstract class MELDADEXLicenseSpringBase : MELDADEXLicenseSpringBase<MELDADEXLicenseSpringInitArgument>
    {
    }
}
