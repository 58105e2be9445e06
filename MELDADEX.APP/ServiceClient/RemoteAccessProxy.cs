namespace MELDADEX.APP.ServiceClient
{
    /// <summary>
    /// The proxy of a remote access context: the way a store that works through the RMS service
    /// reaches it. Its requests run on the database of the context's access manager.
    /// </summary>
    public class RemoteAccessProxy
    {
    }
}
