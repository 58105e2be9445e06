namespace MELDADEX.Central.Models.ICW
{
    /// <summary>
    /// How the item creation wizard makes items (ICW FormModeID): one item, items made from a
    /// quantity, or a matrix.
    /// </summary>
    public enum FormModeEnum
    {
        Single = 0,
        Auto = 1,
        Matrix = 2
    }
}
