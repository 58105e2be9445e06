/*
 * Defines column data types and a column's display and source metadata; constructors without a
 * table or field argument use the column name as Field.
 */
using System;

namespace CYVANO.MultiLicensingManager.Common
{
	public enum rrTableColumnType
	{
		Text = 0,
		Code = 1,
		Integer = 2,
		Decimal = 3,
		Option = 4,
		Boolean = 5,
		Date = 6,
		Time = 7,
		DateTime = 8
	}

	public class rrTableColumn
	{
		public string Name;
		public string Caption;
		public rrTableColumnType Type;
		public int SubType;
		public string Param;
		public string Table;
		public string Field;
		public string Format;
		
		/// <summary>
		/// Defaults to int whichever constructor is used, because none of them sets it.
		/// </summary>
		public System.Type SourceColumnType = typeof(int);

		public rrTableColumn()
		{ }

		public rrTableColumn(string name, string caption, rrTableColumnType type)
		{
			Name = name;
			Caption = caption;
			Type = type;
			Field = name;
		}

		public rrTableColumn(string name, string caption, rrTableColumnType type, string table, string field)
		{
			Name = name;
			Caption = caption;
			Type = type;
			Table = table;
			Field = field;
		}

		public rrTableColumn(string name, string caption, rrTableColumnType type, int subType, string param, string format)
		{
			Name = name;
			Caption = caption;
			Type = type;
			Field = name;
			SubType = subType;
			Param = param;
			Format = format;
		}

		public rrTableColumn(string name, string caption, rrTableColumnType type, string table, string field, int subType, string param, string format)
		{
			Name = name;
			Caption = caption;
			Type = type;
			Table = table;
			Field = field;
			SubType = subType;
			Param = param;
			Format = format;
		}

		/// <summary>
		/// True only when Field, Name and Caption are all non-null; the parameterless constructor
		/// leaves all three null.
		/// </summary>
		public bool Searchable
		{
			get { return (Field != null && Name != null && Caption != null); }
		}

		/// <summary>
		/// Splits Param on semicolons, so "A;B" gives {"A","B"}; an empty Param gives one empty
		/// element, and a null one gives null.
		/// </summary>
		public string[] ParamArray
		{
			get
			{
				if (Param == null)
					return null;
				else
					return Param.Split(';');
			}
		}
	}
}
