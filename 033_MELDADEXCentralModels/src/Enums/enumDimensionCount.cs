namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Each value equals its dimension count, so 0 matches no member.
    /// </summary>
    public enum enumDimensionCount
    {
        DimensionOne = 1,
        DimensionTwo = 2,
        DimensionThree = 3,
        fAttribute1 = DimensionOne,
        fAttribute2 = DimensionTwo,
        fAttribute3 = DimensionThree,
        One = DimensionOne,
        Two = DimensionTwo,
        Three = DimensionThree,
        /// <summary>
        /// How the create-components dialog builds a component's code from its attributes.
        /// </summary>
        CODE_ONLY = 1,
        DESC_ONLY = 2,
        CODE_DESCRIPTION = 3,
        COUNT_BASED = 4,
    }
}
