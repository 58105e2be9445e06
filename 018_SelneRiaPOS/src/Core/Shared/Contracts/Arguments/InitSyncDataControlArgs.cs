namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// Extends InitRHDialogArgument with an IsMakeOfflineDatabase flag for data sync.
    /// </summary>
    public class InitSyncDataControlArgs : InitRHDialogArgument
    {
        public bool IsMakeOfflineDatabase { get; set; }
    }
}
