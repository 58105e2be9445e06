namespace MELDADEX.Communication.Flash.Models.VaultEntries
{
    /// <summary>
    /// What the data of a vault entry is.
    /// </summary>
    public enum DataRootType
    {
        BusinessObject = 0,
        Image = 1,
        BusinessCommand = 2
    }
}
