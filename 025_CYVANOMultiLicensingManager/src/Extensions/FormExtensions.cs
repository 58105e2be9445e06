/*
 * Walks up a control's parent chain and returns the first top-level form, or the starting form
 * when none is top-level.
 */
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.Extensions
{
    public static class FormExtensions
    {
        public static Form GetTopMostForm(this Form form)
        {
            for (Control control = form; control != null; control = control.Parent)
            {
                if (control is Form f && f.TopLevel)
                {
                    return f;
                }
            }

            return form;
        }
    }
}
