/*
 * Six values, numbered in declaration order from Group 0 to Report 5.
 */
namespace MELDADEX.APP.Forms
{
    public enum rrAppItemType
    {
        Group,
        Form,
        Dialog,
        Worksheet,
        Job,
        Report,
    }
}
