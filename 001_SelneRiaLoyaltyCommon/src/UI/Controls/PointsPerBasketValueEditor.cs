/*
 * Edits a PointsPerBasketValue value; all behaviour is inherited from MultiValueEditor.
 */
using SelneRia.Loyalty.Common.Models.Helper;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public class PointsPerBasketValueEditor : MultiValueEditor<PointsPerBasketValue>
	{
	}
}
