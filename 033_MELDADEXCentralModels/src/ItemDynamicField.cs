namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item field that differs per store (ItemDynamic).
    /// </summary>
    public class ItemDynamicField : SynchronizableModel
    {
        public object Value { get; set; }
        public string Key { get; set; }
    }
}
