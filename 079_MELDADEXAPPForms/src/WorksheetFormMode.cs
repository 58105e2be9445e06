/*
 * Holds a single value, Default, which equals 0.
 */
namespace MELDADEX.APP.Forms
{
    public enum WorksheetFormMode
    {
        Default,
    }
}
