/*
 * Plain data holders for the database wizard. MasterDbDetails receives the server values that
 * boCreateDbWzd.GetMasterDetails reads from master, and boDatabaseSize and boDatabaseGrowth carry
 * the name and size texts that boCreateDbWzd.CreateDatabase puts into its CREATE DATABASE
 * statement.
 */
namespace MELDADEX.Central.Admin.WinUI.Views {
    public class MasterDbDetails {
        public string ErrorLogPath { get; set; }
        public string RootDirectory { get; set; }
        public bool IsCaseSensitive { get; set; }
        public int MaxPrecisionb { get; set; }
        public bool IsFullTextInstalled { get; set; }
        public string MasterDBLogPath { get; set; }
        public string MasterDBPath { get; set; }
        public string Collation { get; set; }
    }

    public class boDatabaseSize {
        public string DatabaseName { get; set; }
        /// <summary>
        /// Kept as text: boCreateDbWzd keeps only its letters, digits, dots and percent signs for
        /// the SIZE clause.
        /// </summary>
        public string InitialDbSize { get; set; }
    }
    public class boDatabaseGrowth {
        public bool IsAutoGrowth { get; set; }
        public FileGrowth FileGrowthIn { get; set; }
        public string FileGrowthSize { get; set; }
        public MaximumFileSize MaxFileSizeIn { get; set; }
        public string MaxFileSize { get; set; }
    }
}
