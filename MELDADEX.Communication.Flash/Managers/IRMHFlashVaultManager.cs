namespace MELDADEX.Communication.Flash.Managers
{
    /// <summary>
    /// Keeps the jobs waiting for each destination.
    /// </summary>
    public interface IRMHFlashVaultManager
    {
    }
}
