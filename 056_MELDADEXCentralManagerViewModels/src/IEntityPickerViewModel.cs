using System.Threading.Tasks;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A screen that takes the entity picked in a chooser (an item, a supplier ...) by its ID.
    /// </summary>
    public interface IEntityPickerViewModel
    {
        /// <summary>
        /// Takes the entity with this ID; false when it cannot be taken.
        /// </summary>
        Task<bool> TryPickEntityAsync(int entityId, int ItemType, RelatedEntity relatedTo);
    }
}
