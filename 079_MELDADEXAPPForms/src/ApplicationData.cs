/*
 * Holds process-wide application identity and folder settings as static properties that can be
 * overridden. Name, Path and ReportPath each return an assigned value when it is non-empty and
 * otherwise fall back to a runtime default, so setting null or "" restores the default.
 * CommonDataPath is derived from Path, and DataPath and LocalDataPath are derived from Company, so
 * changing either through its setter moves the derived folders too.
 */
using System;

using System.Windows.Forms;
using System.IO;

namespace MELDADEX.APP.Forms
{
    public static class ApplicationData
    {
        public const string APP_COMPANY = "Northwind Store Systems";

        private static string name = null;
        public static string Name 
        {
            get
            {
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }

                return Application.ProductName;
            }
            set
            {
                name = value;
            }
        }

        private static string company = APP_COMPANY;
        public static string Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
            }
        }

        private static string version = null;
        public static string Version
        {
            get
            {
                // Version has no override: every read passes through the core shared value.
                return MELDADEX.APP.Core.SharedData.Version;
            }
        }

        private static string path = null;
        public static string Path
        {
            get
            {
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }

                return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            }
            set
            {
                path = value;
            }
        }

        public static string CommonDataPath
        {
            get
            {
                string fullPath = Path;
                string progPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string commPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                // if you install the application on c:\\, then PROGA proposes you to install it by default in c:\\PROGRA~1. 
                if (fullPath.StartsWith(progPath) && (fullPath.Length == progPath.Length || fullPath[progPath.Length] == System.IO.Path.DirectorySeparatorChar || fullPath[progPath.Length] == System.IO.Path.AltDirectorySeparatorChar))
                {
                    // Example: Path "C:\Program Files\Shop\" with ProgramFiles "C:\Program Files"
                    // and CommonApplicationData "C:\ProgramData" gives "C:\ProgramData\Shop\". The
                    // separator test stops a sibling such as "C:\Program Files2\Shop" from being
                    // remapped. Any Path outside ProgramFiles is returned unchanged.
                    return commPath + fullPath.Substring(progPath.Length);
                }

                return fullPath;
            }
        }

        public static string DataPath
        {
            get
            {
                // Gives the per-user roaming folder named after Company. Path.Combine only builds
                // the name and does not create the folder.
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Company);
            }
        }

        public static string LocalDataPath
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Company);
            }
        }

        private static string report = null;
        public static string ReportPath
        {
            get
            {
                if (string.IsNullOrEmpty(report))
                {
                    // The default is a "Reports" subfolder of the AppDomain base directory, which
                    // does not depend on any Path override.
                    return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
                }
                return report;
            }
            set
            {
                report = value;
            }
        }
    }
}
