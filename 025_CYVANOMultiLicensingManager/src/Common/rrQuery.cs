/*
 * Describes a query as raw SQL fragments plus a sort order, and the two forms a sort entry takes:
 * one named by logical column, and one after rrTable.ResolveQueryOrder has mapped it for SQL.
 */
using System;

namespace CYVANO.MultiLicensingManager.Common
{
	[Serializable]
	public class rrQueryOrderEntry
	{
		public string Column;
		public string Collate;
		public bool Descending;

		/// <summary>
		/// Collate may be null; the shorter overloads pass a null collate and ascending order.
		/// </summary>
		public rrQueryOrderEntry(string column, bool descending, string collate)
		{
			// validate...
			if (string.IsNullOrEmpty(column)) 
				throw new ArgumentNullException("column");

			// setup...
			this.Column = column;
			this.Collate = collate;
			this.Descending = descending;
		}

		public rrQueryOrderEntry(string column, bool descending)
			: this(column, descending, null) { }

		public rrQueryOrderEntry(string column)
			: this(column, false, null) { }
	}

	[Serializable]
	public class rrQueryOrderEntrySql
	{
		public string Column;
		public string Collate;
		public bool Descending;
		/// <summary>
		/// rrTable.ResolveQueryOrder sets this true when the column matched neither the table key
		/// nor a column field, so Column holds the caller's name unchanged.
		/// </summary>
		public bool Alias;
		
		public rrQueryOrderEntrySql(string column, bool alias, bool descending, string collate)
		{
			if (string.IsNullOrEmpty(column))
				throw new ArgumentNullException("column");

			this.Column = column;
			this.Collate = collate;
			this.Descending = descending;
			this.Alias = alias;
		}

		public rrQueryOrderEntrySql(rrQueryOrderEntry entry, bool alias)
		{
			if (entry == null)
				throw new ArgumentNullException("entry");

			this.Column = entry.Column;
			this.Collate = entry.Collate;
			this.Descending = entry.Descending;
			this.Alias = alias;
		}

		public rrQueryOrderEntrySql(string column, bool alias, bool descending)
			: this(column, alias, descending, null) { }

		public rrQueryOrderEntrySql(string column, bool alias)
			: this(column, alias, false, null) { }
	}

	public class rrQuery
	{
		public string Select;
		public string Join;
		public string Filters;
		public string Related;
		/// <summary>
		/// Null until assigned; rrTableView.ApplySortOrder fills it with resolved entries.
		/// </summary>
		public rrQueryOrderEntrySql[] SortOrder;

		public rrQuery(string select)
		{
			this.Select = select;
		}

		public rrQuery(string select, string join, string filters, string related)
		{
			this.Select = select;
			this.Join = join;
			this.Filters = filters;
			this.Related = related;
		}
	}
}
