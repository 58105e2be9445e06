namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// endpoint transport 
    /// </summary>
    public enum EndpointTransportEnum
    {
        /// <summary>
        /// local
        /// </summary>
        Local,

        /// <summary>
        /// tcp
        /// </summary>
        Tcp,

        /// <summary>
        /// http
        /// </summary>
        Http
    }
}
