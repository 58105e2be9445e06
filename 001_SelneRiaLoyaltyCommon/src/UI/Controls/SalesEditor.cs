/*
 * Gives Sales values the shared MultiValueEditor behaviour.
 */
using SelneRia.Loyalty.Common.Models.Helper;

namespace SelneRia.Loyalty.Common.UI.Controls
{
    public class SalesEditor : MultiValueEditor<Sales>
    {
        public SalesEditor()
            : base()
        {

        }
    }
}
