/*
 * Option sets for building filters, namely comparison and logic operators with fixed numeric
 * values, plus the generation scope and item group choices. Also included are the physical
 * inventory status, running from Open through Calculated to Closed and stored as a byte, and the
 * tab indices.
 */
namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Enums
{
    public enum FilterComparisionOperator : int
    {
        Equals = 0,
        NotEquals = 1,
        LessThan = 2,
        LessThanOrEqualTo = 3,
        GreaterThan = 4,
        GreaterThanOrEqualTo = 5,
        Like = 6,
        Between = 7,
        Blank = 8,
    }

    public enum FilterLogicOperator : int
    {
        AND = 0,
        OR = 1,
        NOT = 2,
    }

    public enum GenerationSelectionOption
    {
        For_All_Items,

        For_Manual_Entry_Items,

        For_Specified_Filter,

        For_Specified_Date,
    }

    public enum GroupSelectionOption
    {
        All_Items,

        Selected_Departments_Item,

        Selected_Category_Item,

        Selected_Supplier_Item,

        Selected_Primary_Supplier_Item,
    }

    public enum PhysicalInventoryStatus : byte
    {
        Open = 0,

        Calculated = 1,

        Closed = 2,
    }

    public enum TabEnum
    {
        Home = 0,

        Counted = 1,

        Calculated = 2,
    }
}
