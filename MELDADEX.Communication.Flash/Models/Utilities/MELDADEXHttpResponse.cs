using System.Net;

namespace MELDADEX.Communication.Flash.Models.Utilities
{
    /// <summary>
    /// What an API extension answers: the status code and the body text.
    /// </summary>
    public class MELDADEXHttpResponse
    {
        public HttpStatusCode HttpStatusCode { get; set; }

        public string Result { get; set; }
    }
}
