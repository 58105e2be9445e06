namespace MELDADEX.Communication.Core.Base
{
    /// <summary>
    /// The envelope a central API reply may carry its business object in: the object's JSON in
    /// Data.
    /// </summary>
    public class DataRootObject
    {
        public string Data { get; set; }
    }
}
