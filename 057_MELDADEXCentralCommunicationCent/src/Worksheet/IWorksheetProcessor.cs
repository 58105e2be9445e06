/*
 * Contract for a flash component that is initialized with WorksheetProcessorInitArgument and
 * handles one worksheet style against a table and connection. It is prepared with a worksheet
 * store and processed either by store ID or by store job. It is finished with Complete or
 * CompleteWithError, and it also accepts BO group status feedback packages.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    using MELDADEX.Central.Communication.Central.Worksheet.Processors.Arguments;
    using MELDADEX.Communication.Flash.Components;
    using MELDADEX.Communication.Flash.Models.DTOPackages;
    using System.Threading.Tasks;

    public interface IWorksheetProcessor : IRMHFlashComponent<WorksheetProcessorInitArgument>
    {
        int WorksheetStyle { get; }
        string TableName { get; }
        string ConnectionString { get; }
        IRMHFlashContext FlashContext { get; }

        Task PrepareForProcess(WorksheetStore worksheet);
        Task<bool> Process(int storeID);
        Task<bool> Process(WorksheetStoreJob worksheetStoreJob);
        void Complete();
        void CompleteWithError();
        Task ProcessFeedbackBoGroupStatus(RMHDTOFeedbackBoGroupStatusPackage package);
    }
}
