/*
 * Declares one read of custom captions filtered by CustomCaptionStyle values.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICustomCaptionQueries
    {
        /// <summary>
        /// Because of params, callers may pass several styles or none, and none arrives as an empty
        /// array.
        /// </summary>
        Task<IEnumerable<CustomCaptionModel>> GetCustomCaptionsOfStylesAsync(params CustomCaptionStyle[] styles);
    }
}
