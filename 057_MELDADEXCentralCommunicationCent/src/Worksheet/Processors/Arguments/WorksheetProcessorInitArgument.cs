/*
 * Carries what a worksheet processor is initialized with: the database connection string, the
 * flash context, the hub proxy, and the worksheet extension settings, including the 501 page size.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet.Processors.Arguments
{
    using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
    using MELDADEX.Communication.Flash.Arguments;
    using MELDADEX.Communication.Flash.Components;

    public class WorksheetProcessorInitArgument : MELDADEXFlashComponentInitArgument
    {        
        public string ConnectionString { get; set; }

        public IRMHFlashContext FlashContext { get; set; }
        public IRMHFlashHubProxy HubProxy { get; set; }

        public WorksheetConfig WorksheetConfig { get; set; }
    }
}
