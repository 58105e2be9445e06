namespace MELDADEX.Communication.Core.Models.Field
{
    /// <summary>
    /// A column that refers to a row of another table: its value is the ReferenceColumn value
    /// (the sync key) of that row in ReferenceTable, which the receiving side turns back into its
    /// own ReferenceReturn (ID). Where no such row is found, the Coalesce fields are tried in
    /// order.
    /// </summary>
    public class ForeignField : Field
    {
        public string ReferenceTable { get; set; }

        public string ReferenceColumn { get; set; } = "SyncGuid";

        public string ReferenceReturn { get; set; } = "ID";

        public ForeignFieldCollection Coalesce { get; set; }

        /// <summary>
        /// The table the field refers to, as a rule file's foreigntable names it.
        /// </summary>
        public string ForeignTable
        {
            get { return ReferenceTable; }
            set { ReferenceTable = value; }
        }

        public override object Clone()
        {
            var copy = (ForeignField)base.Clone();
            if (Coalesce != null)
                copy.Coalesce = new ForeignFieldCollection(Coalesce.ConvertAll(o => (ForeignField)o.Clone()));
            return copy;
        }
    }
}
