/*
 * Declares read-write Title, AgeLimit and Message properties, plus SelectRecordWithID, which takes
 * an int record id.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IItemMessageDetailViewModel
    {
        string Title { get; set; }
        short AgeLimit { get; set; }
        string  Message { get; set; }
        void SelectRecordWithID(int currentRecordId);
    }
}
