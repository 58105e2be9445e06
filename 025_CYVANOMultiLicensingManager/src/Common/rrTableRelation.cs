/*
 * Describes a join from a table to a related table by primary and foreign key, with an inner-join
 * flag and an optional filter.
 */
namespace CYVANO.MultiLicensingManager.Common
{
	public class rrTableRelation
	{
		/// <summary>
		/// rrTable.AddRelation keys relations by this name, so a second relation to the same table
		/// is ignored.
		/// </summary>
		public string Table;
		public string PrimaryKey;
		public string ForeignKey;
		public bool InnerJoin;
		public string Filter;

		public rrTableRelation() { }

		public rrTableRelation(string table, string primaryKey, string foreignKey)
		{
			this.Table = table;
			this.PrimaryKey = primaryKey;
			this.ForeignKey = foreignKey;
		}

		public rrTableRelation(string table, string primaryKey, string foreignKey, bool innerJoin)
		{
			this.Table = table;
			this.PrimaryKey = primaryKey;
			this.ForeignKey = foreignKey;
			this.InnerJoin = innerJoin;
		}

		public rrTableRelation(string table, string primaryKey, string foreignKey, bool innerJoin, string filter)
		{
			this.Table = table;
			this.PrimaryKey = primaryKey;
			this.ForeignKey = foreignKey;
			this.InnerJoin = innerJoin;
			this.Filter = filter;
		}
	}
}
