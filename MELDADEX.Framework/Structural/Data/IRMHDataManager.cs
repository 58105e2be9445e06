namespace MELDADEX.Framework.Structural.Data
{
    /// <summary>
    /// A data manager that reaches one database through its connection string.
    /// </summary>
    public interface IRMHDataManager
    {
        string ConnectionString { get; set; }
    }
}
