/*
 * Approves a batch of worksheets in one transaction, one command call per ID in list order. The
 * transaction is ended only after all of them have succeeded.
 */
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.UiControllers
{
   using Central.Manager.Interfaces.Data;
    using System.Threading.Tasks;
   
    public class ApproveWorksheetsDetailController 
    {


        private readonly IWorksheetCommands _commands;
        private IDataProvider _data;

        public ApproveWorksheetsDetailController(IWorksheetCommands commands, IDataProvider data)
        {
            _commands = commands;
            _data = data;

        }

        public async Task<string> TrySaveOrGetErrorMessageAsync(List<long> workSheetID)
        {

            using (var context = await _data.StartTransactionContextAsync()) {
                try
                {

                    foreach (var item in workSheetID)
                    {
                        await _commands.ApproveWorksheetAsync(context, (int)item);
                    }

                    // Reached only if every approval returned without throwing.
                    await context.EndTransactionAsync();

                }
                catch (System.Exception ex) {
                    // The failure is recorded on the context and rethrown, so a failure reaches
                    // the caller as an exception; success returns null.
                    context.Error = ex;
                    throw;}
            }

            return null;
        }




    }
}
