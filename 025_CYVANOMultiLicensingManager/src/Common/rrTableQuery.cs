/*
 * Holds list query settings (sort column, database index, group column, record limit and a
 * filter-first flag) in a base class, with rrTableQuery adding an rrQuery.
 */
namespace CYVANO.MultiLicensingManager.Common
{
	public class rrTableQueryBase
	{
		private string _sortcol = null;
		private string _dbindex = null;
		/// <summary>
		/// The default cap is 10000; WithLimit is a separate flag and starts false.
		/// </summary>
		private int _maxrecord = 10000;
		private bool _withLimit = false;
		private bool _showFilterFirst = false;
		private string _groupcol = null;

		public string SortColumn
		{
			get { return _sortcol; }
			set { _sortcol = value; }
		}
		public bool HasSortColumn
		{
			// HasSortColumn and HasDatabaseIndex both treat null and empty strings alike as
			// absent.
			get { return (_sortcol != null && _sortcol.Length > 0); }
		}
		public string DatabaseIndex
		{
			get { return _dbindex; }
			set { _dbindex = value; }
		}
		public bool HasDatabaseIndex
		{
			get { return (_dbindex != null && _dbindex.Length > 0); }
		}
		public int MaxRecords
		{
			get { return _maxrecord; }
			set { _maxrecord = value; }
		}
		public bool WithLimit
		{
			get { return _withLimit; }
			set { _withLimit = value; }
		}
		public bool ShowFilterFirst
		{
			get
			{
				return _showFilterFirst;
			}
			set 
			{
				_showFilterFirst = value;
			}
		}
		public string GroupColumn
		{
			get { return _groupcol; }
			set { _groupcol = value; }
		}
	}

	public class rrTableQuery : rrTableQueryBase
	{
		/// <summary>
		/// Starts null; nothing in this class creates it.
		/// </summary>
		private rrQuery _query;

		public rrQuery Query
		{
			get { return _query; }
			set { _query = value; }
		}

	}
}
