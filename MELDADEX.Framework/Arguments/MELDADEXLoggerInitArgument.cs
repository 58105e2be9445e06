namespace MELDADEX.Framework.Arguments
{
    /// <summary>
    /// Where a program's log goes: the folder and file name, and the name its entries carry.
    /// </summary>
    public class MELDADEXLoggerInitArgument
    {
        public string SourceName { get; set; }

        public string Folder { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// A new file each day (FileName_yyyyMMdd.log) rather than one file.
        /// </summary>
        public bool IsRollingTraceListener { get; set; }
    }
}
