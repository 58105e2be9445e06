namespace MELDADEX.Communication.Core.Models.Jobs
{
    /// <summary>
    /// A row that must exist at the receiving side before a job can be written there: the table
    /// and the sync key value of the row.
    /// </summary>
    public class Prerequisite
    {
        public string Table { get; set; }

        public string Value { get; set; }
    }
}
