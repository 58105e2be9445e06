namespace MELDADEX.Communication.Core.Base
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
