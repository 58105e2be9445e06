namespace CYVANO.MultiLicensingManager.Interfaces.MultiLicense
{
    /// <summary>
    /// The licence grids' command service (MultiLicenseCommands); the grid controllers take it from
    /// the container and call none of its members.
    /// </summary>
    public interface IMultiLicenseCommands
    {
    }
}
