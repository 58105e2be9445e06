/*
 * Declares one asynchronous hook, OnFormLoadedAsync, that has no arguments.
 */
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IFormController
    {
        Task OnFormLoadedAsync();
    }
}
