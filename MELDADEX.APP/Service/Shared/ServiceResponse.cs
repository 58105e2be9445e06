namespace MELDADEX.APP.Service.Shared
{
    /// <summary>
    /// The answer to a remote request: what the access object gave (BinaryFormatter bytes).
    /// </summary>
    public class ServiceResponse
    {
        public byte[] Data { get; set; }
    }
}
