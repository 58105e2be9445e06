/*
 * Reads the UI configuration JSON text from a resource embedded in the main application assembly,
 * which is located by resolving a known type from it.
 */
namespace MELDADEX.Central.Manager.Services
{
    using MELDADEX.Central.Manager.Interfaces;
    using System;
    using System.IO;

    /// <summary>
    /// Ui Config solutions from main assembly resource
    /// </summary>
    /// <seealso cref="MELDADEX.Central.Manager.Interfaces.IUiConfigJsonProvider" />
    public sealed class UiConfigJsonFromMainAssemblyResource : IUiConfigJsonProvider
    {
        string IUiConfigJsonProvider.GetConfigJson()
        {
            // This overload of Type.GetType returns null rather than throwing when the type or
            // assembly cannot be resolved.
            var program = Type.GetType(@"MELDADEX.Central.Manager.WinUI.Program, MELDADEX.CentralManager");
            if (program == null)
                throw new InvalidOperationException("Cannot find assembly MELDADEX.CentralManager.exe");

            // The name must match the full, case-sensitive manifest resource name, or the stream
            // is null.
            using (var resourceStream = program.Assembly.GetManifestResourceStream(@"MELDADEX.Central.Manager.WinUI.Config.UiConfig.json"))
            {
                if (resourceStream == null)
                    throw new ArgumentException("Missing resource MELDADEX.Central.Manager.WinUI.Config.UiConfig.json");

                // Disposing the reader also disposes the resource stream.
                using (var streamReader = new StreamReader(resourceStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }
}
