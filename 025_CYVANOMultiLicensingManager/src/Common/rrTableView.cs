/*
 * Binds list settings to an rrTable and a query whose sort order is resolved through that table's
 * columns.
 */
using System.Collections.Generic;

namespace CYVANO.MultiLicensingManager.Common
{
	public class rrTableView : rrTableQueryBase
	{
		private rrTable _table;
		private rrQuery _query;
		private string _filtcol;
		private rrQueryOrderEntrySql[] _sortOrder;
		private string _keycol;

		public rrTableView(rrTable table)
		{
			_table = table;
		}

		public rrTable Table { get { return _table; } }

		public rrQuery Query
		{
			get { return _query; }
			set { _query = value; }
		}

		public string GroupByCriteria { get; set; }

		public string FilterColumn
		{
			get { return _filtcol; }
			set { _filtcol = value; }
		}

		public string KeyColumn
		{
			get { return _keycol; }
			// Setting the key column also resets the filter column to the same value.
			protected set { this._keycol = value; _filtcol = value; }
		}

		/// <summary>
		/// Query must be set first, or assigning SortOrder throws; when no entries are passed, the
		/// view's own _sortOrder is used instead.
		/// </summary>
		public void ApplySortOrder(params rrQueryOrderEntry[] entries)
		{
			List<rrQueryOrderEntrySql> _entries = new List<rrQueryOrderEntrySql>();
			foreach (rrQueryOrderEntry entry in entries)
				_entries.Add(_table.ResolveQueryOrder(entry));

			if (_entries.Count > 0)
				_query.SortOrder = _entries.ToArray();
			else
				_query.SortOrder = _sortOrder;
		}
	}
}
