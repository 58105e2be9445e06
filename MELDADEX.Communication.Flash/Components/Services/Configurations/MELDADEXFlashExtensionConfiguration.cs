using System.IO;
using System.Text.Json;

namespace MELDADEX.Communication.Flash.Components.Services.Configurations
{
    /// <summary>
    /// An extension's own settings, kept as JSON in one file (in the extension folder, named
    /// after the extension's GUID).
    /// </summary>
    public class MELDADEXFlashExtensionConfiguration
    {
        public MELDADEXFlashExtensionConfiguration(string file)
        {
            File = file;
        }

        public string File { get; }

        /// <summary>
        /// The saved settings; null when none were saved.
        /// </summary>
        public T GetConfig<T>() where T : class
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<T>(System.IO.File.ReadAllText(File)) : null;
        }

        public void SaveConfig<T>(T config)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(config, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
