/*
 * Edits a PercentRewardValuePerPoint value; all behaviour is inherited from MultiValueEditor.
 */
using SelneRia.Loyalty.Common.Models.Helper;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public class PercentRewardValuePerPointEditor : MultiValueEditor<PercentRewardValuePerPoint>
	{
	}
}
