namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The five user field slots of an item creation profile, as the settings grid shows them.
    /// </summary>
    public enum enumID
    {
        UserField1 = 1,
        UserField2,
        UserField3,
        UserField4,
        UserField5
    }
}
