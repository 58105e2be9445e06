namespace MELDADEX.Central.Manager.Interfaces.Data
{
    /// <summary>
    /// The payment term writes; the payment terms manager takes it beside the queries.
    /// </summary>
    public interface IPaymentTermCommands
    {
    }
}
