/*
 * Initialization argument for the BO group status command, extending the base flash command
 * argument with a callback that takes a feedback status package.
 */
namespace MELDADEX.Central.Communication.Central.Extension.Worksheet.Arguments
{
    using MELDADEX.Communication.Flash.Arguments;
    using System;
    using MELDADEX.Communication.Flash.Models.DTOPackages;

    public class UpdateWorksheetStatusCommandInitArgument : MELDADEXFlashCommandProcessorInitArgument
    {        
        public Action<RMHDTOFeedbackBoGroupStatusPackage> FeedbackBoGroupStatus { get; set; }
    }
}
