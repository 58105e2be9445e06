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
    }
}
