namespace MELDADEX.APP.DB
{
    /// <summary>
    /// A named value of a select query's parameters (rrSelectQuery.Parameters).
    /// </summary>
    [System.Serializable]
    public class SqlParamValue
    {
        public SqlParamValue(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
