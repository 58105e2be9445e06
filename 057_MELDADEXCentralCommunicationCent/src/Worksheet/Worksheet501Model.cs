/*
 * Maps a row onto CentralHolderClient. Date, SyncGuid and Job each keep their own names as
 * columns.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "CentralHolderClient")]
    public class Worksheet501Model : WorksheetModelBase
    {
        [JobFieldMapping(Field = "Date")]
        public DateTime Date { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid SyncGuid { get; set; }
        [JobFieldMapping(Field = "Job")]
        public string Job { get; set; }
    }
}
