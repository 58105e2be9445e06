using System;

namespace CYVANO.MultiLicensingManager.Helper
{
	public enum rrFilterComparisionOperator
	{
		Equals,
		NotEquals,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Between,
		Blank,
		StartsWith,
		Contains,
		EndsWith,
		Match,
		Similar
	}

	public enum rrFilterLogicOperator
	{
		AND,
		OR,
		NOT
	}

	// Defines filter dataflow
	public enum rrFilterQueryType
	{
		None,
		Filter, // Filter keys
		Select, // Select records
		Manual  // Manual query
	}

	/// <summary>
	/// Same names and values as Common.rrTableColumnType but a separate type. Moving between the
	/// two needs a cast, for example (int)Integer is 2 in both.
	/// </summary>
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

	/// <summary>
	/// Inner is 0 and is what an unset field holds.
	/// </summary>
	public enum rrTableRelationType
	{
		Inner,
		Outer,
		Exists
	}
}
