namespace MELDADEX.Communication.Core.Models.Field
{
    /// <summary>
    /// One column of a job's row, its value as invariant text (null for NULL). The sync key
    /// field names the row at every side; a field ignored for update is written only on insert.
    /// </summary>
    public class Field
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }

        public bool IsSyncKey { get; set; }

        public bool IgnoreForUpdate { get; set; }
    }
}
