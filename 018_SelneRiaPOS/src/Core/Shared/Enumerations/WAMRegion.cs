namespace SelneRia.POS.Core.Shared.Enumerations
{
    /// <summary>
    /// Weights-and-measures region; names the SelneRia.POS.WAM.&lt;region&gt;.dll module.
    /// </summary>
    public enum WAMRegion
    {
        US,
        UK,
        AU,
        EU
    }
}
