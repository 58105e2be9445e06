using System;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    /// <summary>
    /// Specifies the CsvIgnoreAttribute class for CsvIgnoreAttribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CsvIgnoreAttribute : Attribute { }
}
