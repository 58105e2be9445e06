using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed partial class ItemsGridSubViewManager
    {
        /// <summary>
        /// The custom caption styles of the three sub-description columns.
        /// </summary>
        private enum CustomCaptionStyle01
        {
            SubDescription1 = CustomCaptionStyle.ItemSubDescription1,
            SubDescription2 = CustomCaptionStyle.ItemSubDescription2,
            SubDescription3 = CustomCaptionStyle.ItemSubDescription3
        }

        /// <summary>
        /// The custom captions of the item sub-descriptions.
        /// </summary>
        private Task<IEnumerable<CustomCaptionModel>> GetSubDescriptionCustomCaptionsAsync()
        {
            return this._ccq.GetCustomCaptionsOfStylesAsync(CustomCaptionStyle.ItemSubDescription1,
                CustomCaptionStyle.ItemSubDescription2, CustomCaptionStyle.ItemSubDescription3);
        }
    }
}
