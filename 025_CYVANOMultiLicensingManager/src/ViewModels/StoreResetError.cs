namespace CYVANO.MultiLicensingManager.ViewModels
{
    /// <summary>
    /// The licence server's refusal of the store list request.
    /// </summary>
    public class StoreResetError
    {
        public string message { get; set; }
    }
}
