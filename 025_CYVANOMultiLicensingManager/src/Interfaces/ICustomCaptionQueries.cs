/*
 * Asynchronously fetches custom caption models, limited to the caption styles passed in as a
 * params array.
 */
using MELDADEX.Central.Models;
using CYVANO.MultiLicensingManager.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface ICustomCaptionQueries
	{
		Task<IEnumerable<CustomCaptionModel>> GetCustomCaptionsOfStylesAsync(params CustomCaptionStyle[] styles);
	}
}
