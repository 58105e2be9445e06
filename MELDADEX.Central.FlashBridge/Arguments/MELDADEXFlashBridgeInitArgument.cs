namespace MELDADEX.Central.FlashBridge.Arguments
{
    /// <summary>
    /// The database the job holder writes to, and the store it runs at (0 for central).
    /// </summary>
    public class MELDADEXFlashBridgeInitArgument
    {
        public string ConnectionString { get; set; }

        public int StoreID { get; set; }
    }
}
