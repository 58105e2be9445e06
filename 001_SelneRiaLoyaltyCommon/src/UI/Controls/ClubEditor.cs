/*
 * Multi-value editor control specialised for Club values, adding no behaviour.
 */
using SelneRia.Loyalty.Common.Models.Helper;

namespace SelneRia.Loyalty.Common.UI.Controls
{
    public class ClubEditor : MultiValueEditor<Club>
    {

    }
}
