namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item field that differs per store (ItemDynamic): the field's name, the store, the item
    /// and its ItemDynamic row, and the value. Edits are kept under FieldKey, "storeId-FieldName".
    /// </summary>
    public class ItemDynamicField : SynchronizableModel
    {
        public ItemDynamicField()
        {
        }

        public ItemDynamicField(string key, int storeID, int itemID, int itemDynamicID, object value)
        {
            Key = key;
            StoreID = storeID;
            ItemID = itemID;
            ItemDynamicID = itemDynamicID;
            Value = value;
        }

        public object Value { get; set; }
        public string Key { get; set; }
        public int StoreID { get; set; }
        public int ItemID { get; set; }
        public int ItemDynamicID { get; set; }

        public static string FieldKey(string key, int storeID)
        {
            return storeID + "-" + key;
        }
    }
}
