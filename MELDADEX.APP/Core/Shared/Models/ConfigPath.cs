namespace MELDADEX.APP.Core.Shared.Models
{
    /// <summary>
    /// The folders the legacy modules keep their files in; empty ones are the program's own.
    /// </summary>
    public class ConfigPath
    {
    }
}
