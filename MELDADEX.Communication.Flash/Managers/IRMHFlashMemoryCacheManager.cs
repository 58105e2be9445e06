namespace MELDADEX.Communication.Flash.Managers
{
    /// <summary>
    /// Keeps what the hub reads often in memory.
    /// </summary>
    public interface IRMHFlashMemoryCacheManager
    {
    }
}
