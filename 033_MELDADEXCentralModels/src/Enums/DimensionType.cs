namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// A matrix dimension's kind: plain attributes or numeric ones.
    /// </summary>
    public enum DimensionType
    {
        Normal = 0,
        Numeric = 1
    }
}
