namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The ItemClass.ClassType codes.
    /// </summary>
    public enum ClassType
    {
        MatrixItem,
        Assembly,
        LotMatrix,
    }
}
