namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// One price range's rounding: the range's upper end (its start is the previous range's end),
    /// and the multiple the price is rounded to and the ending it is given, each when chosen.
    /// </summary>
    public class rrPriceRoundingRule
    {
        public decimal RangeTo { get; set; }

        public decimal MultipleOf { get; set; }

        public decimal EndPriceWith { get; set; }

        public bool DoMultiple { get; set; }

        public bool DoEndPrice { get; set; }
    }
}
