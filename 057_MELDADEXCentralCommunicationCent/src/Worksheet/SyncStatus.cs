namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// The prefix of the SyncGuids a sender makes: SenderV1, central's (store 0).
    /// </summary>
    public static class SyncStatus
    {
        public const int SenderV1 = 0;
    }
}
