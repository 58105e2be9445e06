namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A configuration record that is sent to the stores.
    /// </summary>
    public class ConfigurationSynchronizableModel : SynchronizableModel
    {
    }
}
