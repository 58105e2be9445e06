/*
 * Disabled 0, External 1, HTML 3, Internal 4; no member is 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum CustomButtonStyle
    {
        Disabled,
        External,
        HTML = 3,
        Internal
    }
}
