namespace MELDADEX.Communication.Flash.Models.Utilities
{
    /// <summary>
    /// What an API extension answers: the HTTP status code and the body text.
    /// </summary>
    public class MELDADEXHttpResponse
    {
        public int HttpStatusCode { get; set; }

        public string Result { get; set; }
    }
}
