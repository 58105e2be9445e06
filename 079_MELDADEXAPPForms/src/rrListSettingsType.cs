/*
 * Three values, None 0, Standard 1 and Multiband 2, numbered in declaration order.
 */
namespace MELDADEX.APP.Forms
{
    public enum rrListSettingsType
    {
        None,
        Standard,
        Multiband
    }
}
