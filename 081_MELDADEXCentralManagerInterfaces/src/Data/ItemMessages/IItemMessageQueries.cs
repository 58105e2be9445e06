/*
 * Reads item messages and checks titles. The title check also takes a message id, so one message
 * can be told apart from the others sharing a title.
 */
using MELDADEX.Central.Models.Item;

using System.Collections.Generic;
using System.Threading.Tasks;


namespace MELDADEX.Central.Manager.Interfaces.Data.ItemMessages
{
    public interface IItemMessageQueries
    {
        Task<IEnumerable<ItemMessageModel>> GetItemMessagesAsync();
        Task<ItemMessageModel> GetItemMessageByIdAsync(int iD);
        Task<bool> HasOtherItemMessageWithTitleAsync(int itemMessageId, string title);
    }
}
