/*
 * SynchRecord takes a record ID and one integer parameter.
 */
namespace MELDADEX.APP.Forms
{
    public interface IParentForm
    {
        void SynchRecord(int ID, int param);
    }
}
