namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The input formats an Integer user field may take (the settings grid's Format1 list).
    /// </summary>
    public enum EnumFormat
    {
        SPP_CMN_Frmt_None,
        UppercaseAZ,
        LowercaseAZ,
        NUMBERS0_9,
        UppercaseAlphaNumAZ0_9,
        LowercaseAlphaNumAZ0_9,
        AlphaNumAZaz0_9
    }
}
