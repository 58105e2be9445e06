/*
 * Declares custom-field writes on CustomCaptionModel inside a caller-supplied transaction context,
 * for single records or a whole list at once.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICustomFieldsCommands
    {
        Task UpdateCustomFieldsAsync(IMeldadexTransactionContext context, CustomCaptionModel CustFields);
        Task<CustomCaptionModel> InsertCustomFieldsAsync(IMeldadexTransactionContext context, CustomCaptionModel CustFields);
        /// <summary>
        /// Takes a List, so one call inside one transaction context covers every field in it.
        /// </summary>
        Task UpdateListCustomFieldsAsync(IMeldadexTransactionContext context, List<CustomCaptionModel> CustFields);
    }
}
