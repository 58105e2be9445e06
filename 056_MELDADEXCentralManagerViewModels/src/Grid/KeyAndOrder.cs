namespace MELDADEX.Central.Manager.ViewModels.Grid
{
    /// <summary>
    /// A sorted column: its key and whether it sorts descending.
    /// </summary>
    public class KeyAndOrder
    {
        public KeyAndOrder(string key, bool isDesc)
        {
            Key = key;
            IsDesc = isDesc;
        }

        public string Key { get; }
        public bool IsDesc { get; }
    }
}
