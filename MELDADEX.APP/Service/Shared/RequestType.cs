namespace MELDADEX.APP.Service.Shared
{
    /// <summary>
    /// What a remote request asks of an access object.
    /// </summary>
    public enum RequestType
    {
        Select,
        Get,
        Post,
        PostAsync
    }
}
