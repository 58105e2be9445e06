/*
 * Adds Navigate to IParentForm; it takes action, current and param integers and returns an
 * integer.
 */
namespace MELDADEX.APP.Forms
{
    public interface IParentList : IParentForm
    {
        int Navigate(int action, int current, int param);
    }
}
