/*
 * Holds one row of a table filter: a column, a comparison operator, up to two values and
 * AND/OR/NOT flags. Name and Filter produce readable text for the row. BuildFilterCommand appends
 * the row's SQL predicate to a WHERE builder, adds any LEFT OUTER JOIN its column needs, and
 * registers SqlParameter values named @f1, @f2 and so on. The builders, parameter list, join list
 * and counter are passed by reference, so one set can be shared across rows: the join list keeps a
 * join from being added twice, and the counter keeps @f names unique. Operator must be set before
 * Filter or BuildFilterCommand is used on a row with a column.
 */
namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models.Table
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Text;
    using Enums;
    using DataAccess = MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess;
    using SelneRia.POS.Core.Shared.BaseClasses;

    /// <summary>
    /// The filter condition model class.
    /// </summary>
    public class FilterConditionModel : BaseModel
    {
        /// <summary>
        /// The filter delimiter string constant.
        /// </summary>
        private const string FILT_DELIMITER = ":";

        /// <summary>
        /// The filter format string constant.
        /// </summary>
        private const string FILT_FORMAT = "{0}:{1}:{2}:{3}:{4}:{5}";

        /// <summary>
        /// The Operator
        /// </summary>
        public FilterComparisionOperatorModel Operator;

        /// <summary>
        /// The First Item Value
        /// </summary>
        public object FirstValue;

        /// <summary>
        /// The Second Item Value
        /// </summary>
        public object SecondValue;

        /// <summary>
        /// The Logical Or
        /// </summary>
        public bool LogicalOr = false;

        /// <summary>
        /// The Logical Not
        /// </summary>
        public bool LogicalNot = false;

        /// <summary>
        /// The Row Index
        /// </summary>
        public int Index = 0;

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        public TableColumnModel Column { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterConditionModel"/> class.
        /// </summary>
        public FilterConditionModel()
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterConditionModel"/> class.
        /// </summary>
        /// <param name="column">
        /// The column.
        /// </param>
        public FilterConditionModel(TableColumnModel column)
        {
            this.Column = column;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            // Prefixes the caption with the row's connector and negation, and the row with Index 0
            // gets no AND/OR. For example, Index 1 with LogicalOr and LogicalNot set and caption
            // Price gives "OR NOT Price". Without a column the name is empty.
            get
            {
                StringBuilder name = new StringBuilder();

                if (this.Column != null)
                {
                    if (this.Index != 0)
                    {
                        if (this.LogicalOr)
                        {
                            name.Append("OR");
                        }
                        else
                        {
                            name.Append("AND");
                        }

                        name.Append(" ");
                    }

                    if (this.LogicalNot)
                    {
                        name.Append("NOT");
                        name.Append(" ");
                    }

                    name.Append(this.Column.Caption);
                }

                return name.ToString();
            }
        }


         /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <returns> <see cref="string"/></returns>
        public string Filter
        {
            // Shows the operator caption followed by the formatted values. For a Text column with
            // Between and values a and b, it reads "<caption> 'a' AND 'b'", while Blank shows only
            // the caption.
            get
            {
                StringBuilder filter = new StringBuilder();

                if (this.Column != null)
                {
                    filter.Append(this.Operator.Caption);
                    switch (this.Operator.Value)
                    {
                        case FilterComparisionOperator.Blank:
                            break;
                        case FilterComparisionOperator.Between:
                            filter.AppendFormat(
                                " {0} {1} {2}",
                                FilterCommon.FormatValue(this.Column, this.FirstValue, null),
                                FilterCommon.Logic(Enums.FilterLogicOperator.AND),
                                FilterCommon.FormatValue(this.Column, this.SecondValue, null));
                            break;
                        default:
                            // SecondValue is passed along so that Option columns show it in place
                            // of FirstValue.
                            filter.AppendFormat(" {0}", FilterCommon.FormatValue(this.Column, this.FirstValue, this.SecondValue));
                            break;
                    }
                }

                return filter.ToString();
            }
        }

        /// <summary>
        /// Builds the filter command.
        /// </summary>
        /// <param name="filterCommand">The filter command.</param>
        /// <param name="joinCommand">The join command.</param>
        /// <param name="sqlParams">The SQL parameters.</param>
        /// <param name="leftOuterJoinList">The left outer join list.</param>
        /// <param name="paramNumber">The parameter number.</param>
        /// <param name="table">The table.</param>
        /// <param name="isFirstFilterCommand">Indicates whether this is the first filter command.</param>
        public void BuildFilterCommand(ref StringBuilder filterCommand, ref StringBuilder joinCommand, ref ArrayList sqlParams, ref IList<string> leftOuterJoinList, ref int paramNumber, string table, bool isFirstFilterCommand = false)
        {
            // The counter is incremented before use, so a counter at 3 yields @f4 and is left at
            // 4, or at 5 after Between.
            string sqlParam = String.Format("@f{0}", ++paramNumber);
            string filterColumn = string.Empty;
            filterCommand.Append(" ");

            if (Column != null)
            {
                // This is the same as "not (Index 0 and first command)". Only the index-0 row of
                // the first filter command goes without a leading AND/OR.
                if ((Index == 0 && isFirstFilterCommand == false) || Index != 0)
                {
                    if (this.LogicalOr)
                    {
                        filterCommand.Append("OR");
                    }
                    else
                    {
                        filterCommand.Append("AND");
                    }

                    filterCommand.Append(" ");
                }

                if (this.LogicalNot)
                {
                    filterCommand.Append("NOT");
                    filterCommand.Append(" ");
                }

                // A column from another table adds a join and is filtered as Table.Name. Field
                // only needs to be non-empty here and does not appear in the SQL.
                if (!String.IsNullOrEmpty(Column.Table) && !String.IsNullOrEmpty(Column.Field))
                {
                    joinCommand.AppendFormat(" ");
                    string joinString;
                    // Param, when set, names the table to join in place of Table.
                    string joinTable = String.IsNullOrEmpty(this.Column.Param) ? this.Column.Table : this.Column.Param;
                    if (!this.Column.Table.Equals(joinTable))
                    {
                        // When the joined table differs from the column's table, the base table
                        // holds the key. For example, table Item with Param Dept gives "LEFT OUTER
                        // JOIN Dept ON Item.DeptID = Dept.ID".
                        joinString = String.Format("LEFT OUTER JOIN " + joinTable + " ON " + table + "." + joinTable + "ID" + " = " + joinTable + ".ID");
                    }
                    else
                    {
                        // Otherwise the joined table holds a key back to the base table. For
                        // example, Item and SupplierList give "LEFT OUTER JOIN SupplierList ON
                        // Item.ID = SupplierList.ItemID".
                        joinString = "LEFT OUTER JOIN " + joinTable + " ON " + table + ".ID" + " = " + joinTable + "." + table + "ID";
                    }

                    // Join text already in the shared list is skipped, so several conditions on
                    // one table add a single join.
                    if (!leftOuterJoinList.Contains(joinString) && !String.IsNullOrEmpty(joinString))
                    {
                        joinCommand.Append(joinString);
                        leftOuterJoinList.Add(joinString);
                    }

                    filterColumn = Column.Table + "." + Column.Name;
                }
                else if (Column.Name.Equals("ExtendedDescription"))//Work around to allow wild card search on the Extended Description
                {
                    // The cast expression is written straight into the command and filterColumn
                    // stays empty, so the text that follows holds only the operator caption.
                    filterCommand.AppendFormat("CAST({0}.{1} AS nvarchar(4000))", table, Column.Name);
                }
                else
                {
                    switch (this.Column.Type)
                    {
                        case DataAccess.Enums.TableColumnType.Date:
                            // Date columns are cast to DATE so the time of day is ignored in the
                            // comparison.
                            filterColumn = "CAST(" + table + "." + Column.Name + " AS DATE)";
                            break;
                        default:
                            filterColumn = table + "." + Column.Name;
                            break;
                    }
                }

                filterCommand.Append(" " + this.BuildSearchCondition(filterColumn));

                // The FirstValue parameter is added up front and its list index kept, so the
                // operator branches below can remove or replace it.
                int index = sqlParams.Add(new SqlParameter(sqlParam, this.FirstValue));
                switch (this.Operator.Value)
                {
                    case FilterComparisionOperator.Blank:
                        // Blank compares with an empty string and needs no value, so the parameter
                        // is dropped, but its @f number stays used up.
                        sqlParams.RemoveAt(index);
                        break;
                    case FilterComparisionOperator.Between:
                        // Between takes a second parameter, giving "<column> <caption> @f4 AND
                        // @f5" when the counter started at 3.
                        string sqlTmpParam = String.Format("@f{0}", ++paramNumber);
                        filterCommand.AppendFormat(
                            " " + sqlParam + " " + FilterCommon.Logic(Enums.FilterLogicOperator.AND) + " " + sqlTmpParam);
                        sqlParams.Add(new SqlParameter(sqlTmpParam, this.SecondValue));
                        break;
                    default:
                        switch (this.Operator.Value)
                        {
                            case FilterComparisionOperator.Like:
                                // FirstValue must be non-null here, since Equals is called on it.
                                // For the supplier column with value 0, no operand is appended.
                                if (filterColumn.Equals("SupplierList.SupplierID") && FirstValue.Equals(0))
                                {
                                    break;
                                }

                                // Like wraps the value in % wildcards and replaces the parameter
                                // added above, so abc matches any text that contains abc.
                                sqlParams[index] = new SqlParameter(sqlParam, String.Format("%{0}%", this.FirstValue));
                                filterCommand.AppendFormat(" {0}", sqlParam);
                                break;
                            default:
                                // This matches the IS NULL or IS NOT NULL test that
                                // BuildSearchCondition writes for supplier 0 with Equals or
                                // NotEquals, a test that takes no operand.
                                if (filterColumn.Equals("SupplierList.SupplierID") && FirstValue.Equals(0))
                                {
                                    break;
                                }
                                filterCommand.AppendFormat(" {0}", sqlParam);
                                break;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Builds the search condition.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns> <see cref="string"/></returns>
        private string BuildSearchCondition(string columnName)
        {
            string searchCondition;
            // Returns the column plus the operator and leaves the operand to the caller. Blank
            // instead yields a complete test that treats NULL and an empty string alike, e.g.
            // ISNULL(Item.Name, '') = ''.
            switch (this.Operator.Value)
            {
                case FilterComparisionOperator.Blank:
                    searchCondition = "ISNULL(" + columnName + ", '') = ''";
                    break;
                default:
                    // A supplier value of 0 selects items with no supplier or with any supplier.
                    if (columnName.Equals("SupplierList.SupplierID") && FirstValue.Equals(0) && this.Operator.Value == FilterComparisionOperator.Equals)
                    {
                        searchCondition = columnName + " IS NULL";
                    }
                    else if (columnName.Equals("SupplierList.SupplierID") && FirstValue.Equals(0) && this.Operator.Value == FilterComparisionOperator.NotEquals)
                    {
                        searchCondition = columnName + " IS NOT NULL";
                    }
                    else
                    {
                        // In the usual case this is the column then the operator caption, e.g.
                        // "Item.Price >" for a caption of >, and BuildFilterCommand appends the
                        // parameter afterwards.
                        searchCondition = columnName + " " + this.Operator.Caption;
                    }

                    break;
            }

            return searchCondition;
        }
    }
}
