namespace MELDADEX.Communication.Core.Models.Field
{
    /// <summary>
    /// A column that refers to a row of another table: its value is that row's sync key, which
    /// the receiving side turns back into its own ID.
    /// </summary>
    public class ForeignField : Field
    {
        public string ForeignTable { get; set; }
    }
}
