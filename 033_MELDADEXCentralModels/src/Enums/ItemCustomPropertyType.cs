namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The kind of value an item custom property holds.
    /// </summary>
    public enum ItemCustomPropertyType
    {
        Text,
        Date,
        Price,
        Number,
        Checkbox,
        List
    }
}
