/*
 * Edits a Promo value; all behaviour is inherited from MultiValueEditor.
 */
using SelneRia.Loyalty.Common.Models.Helper;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public class PromoEditor : MultiValueEditor<Promo>
	{
	}
}
