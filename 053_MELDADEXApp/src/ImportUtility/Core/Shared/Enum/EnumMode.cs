namespace MELDADEX.App.ImportUtility.Core.Shared.Enum
{
    /// <summary>
    /// Where the import utility runs: the central (head office) program starts it as Central.
    /// </summary>
    public enum EnumMode
    {
        Central
    }
}
