namespace SelneRia.POS.Core.Shared.Helpers.Database
{
    /// <summary>
    /// A table column as DataMapping reads it from the schema: lower-case name and character length.
    /// </summary>
    public class DataMappingColumn
    {
        public string Name { get; set; }

        public int MaximumLength { get; set; }
    }
}
