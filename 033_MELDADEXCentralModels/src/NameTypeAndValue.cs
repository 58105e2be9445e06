namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A field of a sync job: its name, SQL type and value.
    /// </summary>
    public class NameTypeAndValue
    {
        public NameTypeAndValue(string name, string type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; }

        public string Type { get; }

        public object Value { get; }
    }
}
