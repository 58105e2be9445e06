namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A context that keeps cached data, which Clear drops.
    /// </summary>
    public interface IContextManager
    {
        void Clear();
    }
}
