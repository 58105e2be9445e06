namespace MELDADEX.Central.Communications.Common.Extensions
{
    /// <summary>
    /// An extension that the classic central server gives its database.
    /// </summary>
    public interface IRMHCServerExtensionSupportDatabase
    {
        string ConnectionString { get; set; }
    }
}
