namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A context of its own that a module opened and closes again.
    /// </summary>
    public interface IRemoteContextManager : IContextManager
    {
        void Close();
    }
}
