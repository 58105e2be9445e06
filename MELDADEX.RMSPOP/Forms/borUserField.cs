namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// A user field of the item creation wizard (MELDADEX_ICW_UserField): its number, caption,
    /// kind and format. Format1 is the dimension of a list field.
    /// </summary>
    public class borUserField
    {
        public enumID ID { get; set; }
        public enumID UserField { get; set; }
        public int Number { get; set; }
        public string FieldName { get; set; }
        public enumFieldType FieldType { get; set; }
        public int MaxLength { get; set; }
        public string Format { get; set; }
        public int Format1 { get; set; }
        public int Format2 { get; set; }
        public string ListValue { get; set; }
    }
}
