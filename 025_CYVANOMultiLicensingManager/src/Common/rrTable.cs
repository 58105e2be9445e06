/*
 * Holds a table's metadata: columns keyed by name in sorted order, relations keyed by related
 * table name, and either a single key or several primary keys. ResolveQueryOrder uses the key and
 * the columns to turn a logical sort entry into a SQL one.
 */
using System;
using System.Collections;

namespace CYVANO.MultiLicensingManager.Common
{	
	public class rrTable
	{
		private SortedList _cols;
		private Hashtable _rels;

		public string Name;
		public string Caption;
		public string Key;
		public string[] PrimaryKeys;
		public readonly bool UsePrimaryTableName; 

		public rrTable(string name, string caption, string key, bool usePrimaryTableName) : this(name, caption, key)
		{
			this.UsePrimaryTableName = usePrimaryTableName;
		}
		public rrTable(string name, string caption, string key)
		{
			this.Name = name;
			this.Caption = caption;
			this.Key = key;
			_cols = new SortedList();
			_rels = new Hashtable();		
		}

		public rrTable(string name, string caption, string[] keys)
		{
			this.Name = name;
			this.Caption = caption;		
			this.PrimaryKeys = keys;

			_cols = new SortedList();
			_rels = new Hashtable();
		}

		public SortedList Columns
		{
			get { return _cols; }
		}

		public void AddColumn(rrTableColumn col)
		{
			// A null column, or one whose name is already present, is ignored, so the first column
			// added under a name wins.
			if (col != null && !_cols.ContainsKey(col.Name))
				_cols.Add(col.Name, col);		
		}

		public rrTableColumn this[string index]
		{
			get { return _cols[index] as rrTableColumn; }
		}

		public Hashtable Relations
		{
			get { return _rels; }
		}

		public void AddRelation(rrTableRelation rel)
		{
			if (rel != null && !_rels.ContainsKey(rel.Table))
				_rels.Add(rel.Table, rel);		
		}

		/// <summary>
		/// A key match keeps the name as given. A column with a Field maps to that field: ("Desc",
		/// descending) with Field "DESCRIPTION" gives DESCRIPTION descending with Alias false.
		/// Anything else comes back with Alias true.
		/// </summary>
		public rrQueryOrderEntrySql ResolveQueryOrder(rrQueryOrderEntry entry)
		{
			// validate...
			if (entry == null) 
				throw new ArgumentNullException("entry");

			// resolve key...
			if (entry.Column == this.Key)
				return new rrQueryOrderEntrySql(entry, false);

			// resolve...
			rrTableColumn col = this[entry.Column];
			if (col != null && !string.IsNullOrEmpty(col.Field))
				return new rrQueryOrderEntrySql(col.Field, false, entry.Descending, entry.Collate);
			
			// unresolved...
			return new rrQueryOrderEntrySql(entry, true);
		}
	}
}
