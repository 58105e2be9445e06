/*
 * Central mode flag and server URL for the central connection.
 */
namespace ARAddin.ARModels
{
    public class MELDADEXCentralModel
    {
        public bool CentralMode { get; set; }
        public string ServerURL { get; set; }
    }
}
