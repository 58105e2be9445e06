namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The record a report cell drills down to: its table and its key (AutoID for customers).
    /// </summary>
    public class DrillDownData
    {
        public string TableName { get; set; }

        public int ID { get; set; }

        public int AutoID { get; set; }
    }
}
