namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// Settings that a program adds to its hub's config file.
    /// </summary>
    public interface IRMHFlashAdditionalSetting
    {
    }
}
