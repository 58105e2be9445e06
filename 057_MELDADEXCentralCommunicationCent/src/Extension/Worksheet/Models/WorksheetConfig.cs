/*
 * Persisted worksheet extension settings; the page size defaults to 100.
 */
namespace MELDADEX.Central.Communication.Central.Extension.Worksheet.Models
{
    using MELDADEX.Framework.Structural.BaseClasses;

    public class WorksheetConfig : MELDADEXPocoComponent
    {
        public int WS501PageSize { get; set; } = 100;
    }
}
