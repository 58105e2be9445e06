using System;

namespace MELDADEX.APP.DB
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
		Similar,
		// The names the list filters (Equal, NotEqual, ...) and the report filters (EqualTo, ...) give the same operators.
		Equal = Equals,
		NotEqual = NotEquals,
		EqualTo = Equals,
		NotEqualTo = NotEquals,
		LessOrEqual = LessThanOrEqualTo,
		GreaterOrEqual = GreaterThanOrEqualTo,
		Like = StartsWith,
		IsNull = Blank,
		// The Central lists' names: LIKE '%v%', LIKE 'v%', LIKE '%v', their negation and an empty text.
		LikeAround = Contains,
		LikeAfter = StartsWith,
		LikeBefore = EndsWith,
		NotLikeArround = 13,
		BlankString = 14,
		// The memorized reports' names; Range is a period picked for a date (from and to).
		IsExactly = Equals,
		BeginsWith = StartsWith,
		DoNotContains = NotLikeArround,
		Greater = GreaterThan,
		Less = LessThan,
		Default = Equals,
		Range = 15,
		// The inventory wizard's name for Between (both ends included).
		BetweenIncluded = Between,
		InBetween = Between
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
		Manual,  // Manual query
		// The names the filter forms give the same dataflows.
		NoFilter = None,
		AdvancedFilter = Filter,
		SelectFilter = Select,
		ManualEntry = Manual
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
		DateTime = 8,
		// The advanced filter's name for text (a code or name the user searches for, as the cashier's role picker).
		Search = Text,
		// Floating and money amounts, entered in a numeric editor; Double (the memorized reports' and the item
		// filters' prices and costs) is the advanced filter's name for money.
		Number = 10,
		Money = 11,
		Double = Money,
		// Dates the report filters compare by day, and a checkbox.
		RichText = 13,
		RichMultilineText = 14,
		RichCheckbox = 15,
		TimeDate = DateTime,
		List = Option,
		YesNo = Boolean,
		String = Text,
		Memo = Text,
		// The Central schemas' names (TableSchemaCentral) for the same types, and a store group column.
		SCHAR = Text,
		ALIAS = Code,
		SINT = Integer,
		FLOAT = Number,
		Real = Double,
		ENUM = Option,
		BOOLEAN = Boolean,
		DATE = Date,
		TIME = Time,
		InGroup = 16,
		// The memorized reports' names.
		Int = Integer,
		Bool = Boolean,
		// The inventory wizard's name for an option list.
		Enum = Option,
		// The cashier card's role picker (072).
		SEARCH = Search,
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
