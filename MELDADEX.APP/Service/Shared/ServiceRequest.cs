namespace MELDADEX.APP.Service.Shared
{
    /// <summary>
    /// A remote request to an access object (JSON): the access object's type name, what to do,
    /// the query and record (BinaryFormatter bytes), the key and a parameter.
    /// </summary>
    public class ServiceRequest
    {
        public string Type { get; set; }
        public RequestType Action { get; set; }
        public byte[] Query { get; set; }
        public byte[] Record { get; set; }
        public string Key { get; set; }
        public string Param { get; set; }
    }
}
