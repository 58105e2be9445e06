namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// A filter saved with a memorized report: the field, the comparison and its limits as text
    /// (dates may be named periods such as &lt;Today&gt;).
    /// </summary>
    public class Filter
    {
        public string FieldName { get; set; }

        public FilterOperator FilterOperator { get; set; }

        public string FilterLoLimit { get; set; }

        public string FilterHiLimit { get; set; }

        public FilterConnectorEnum FilterConnector { get; set; }

        public bool FilterNegated { get; set; }
    }
}
