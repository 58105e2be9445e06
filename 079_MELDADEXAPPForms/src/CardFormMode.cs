/*
 * Default is 0 and so is the type's zero value, followed by Add 1 and Edit 2.
 */
namespace MELDADEX.APP.Forms
{
    public enum CardFormMode
    {
        Default,
        Add,
        Edit,
    }
}
