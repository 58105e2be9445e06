namespace MELDADEX.APP.DB
{
    /// <summary>
    /// One condition of a list filter: the column (or a joined table's field), the comparison,
    /// its one or two values, how it joins the condition before it, and the brackets around it.
    /// </summary>
    public class rrFilterConditionSql
    {
        public rrTableColumn Column { get; set; }

        public string Table { get; set; }

        public string Field { get; set; }

        public rrFilterComparisionOperator Operator { get; set; }

        public object Value { get; set; }

        public object Value2 { get; set; }

        public bool LogicalOr { get; set; }

        public bool LogicalNot { get; set; }

        public int OpenBrackets { get; set; }

        public int CloseBrackets { get; set; }
    }
}
