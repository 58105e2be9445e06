/*
 * Loads the UI configuration JSON embedded as a manifest resource in the assembly that contains
 * CYVANO.MultiLicensingManager.Program, and returns it as one string. It throws if that type
 * cannot be resolved or the resource is missing.
 */
using System;
using System.IO;
using CYVANO.MultiLicensingManager.Interfaces;

namespace CYVANO.MultiLicensingManager.Services
{
    public sealed class UiConfigJsonFromMainAssemblyResource : IUiConfigJsonProvider
    {
        string IUiConfigJsonProvider.GetConfigJson()
        {
            // With an assembly-qualified name, Type.GetType returns null instead of throwing when
            // the type or assembly cannot be found, hence the check below.
            var finder = Type.GetType("CYVANO.MultiLicensingManager.Program, RRMultiLicensingManager");
            if (finder == null)
            {
                throw new InvalidOperationException("Cannot find assembly RRMultiLicensingManager.exe");
            }
            // GetManifestResourceStream returns null when no resource has this exact name, which
            // includes case differences.
            using (var s = finder.Assembly.GetManifestResourceStream("CYVANO.MultiLicensingManager.Config.UiConfig.json"))
            {
                if (s == null)
                {
                    throw new ArgumentException("Missing resource CYVANO.MultiLicensingManager.Config.UiConfig.json");
                }
                using (var r = new StreamReader(s))
                {
                    // StreamReader defaults to UTF-8 and detects a byte-order mark, and disposing
                    // it also closes the resource stream.
                    return r.ReadToEnd();
                }
            }
        }
    }
}
