/*
 * A form exposes the integer ID of its parent record.
 */
namespace MELDADEX.APP.Forms
{
    public interface IChildForm
    {
        int ParentRecordID { get; }
    }
}
