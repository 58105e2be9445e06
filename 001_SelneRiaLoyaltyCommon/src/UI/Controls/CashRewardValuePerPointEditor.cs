/*
 * Gives CashRewardValuePerPoint values the shared MultiValueEditor behaviour.
 */
using SelneRia.Loyalty.Common.Models.Helper;
using SelneRia.Loyalty.Common.UI.Controls;

namespace SelneRia.Loyalty.Common.UI.Controls
{
    public class CashRewardValuePerPointEditor : MultiValueEditor<CashRewardValuePerPoint>
    {
        public CashRewardValuePerPointEditor()
        {
        }
    }
}
