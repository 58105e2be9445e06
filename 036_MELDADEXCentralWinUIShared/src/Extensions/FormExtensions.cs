using System.Windows.Forms;

namespace MELDADEX.Central.WinUI.Shared.Extensions
{
    public static class FormExtensions
    {
        public static Form GetTopMostForm(this Form form)
        {
            // Find topmost "stand-alone" form
            for (Control control = form;  control != null;  control = control.Parent)
            {
                // MDI children and forms embedded in another control have TopLevel false, so the
                // walk climbs Parent until a stand-alone form.
                if (control is Form frm && frm.TopLevel)
                {
                    return frm;
                }
            }
            // We didn't find any ... use the form we started from
            return form;
        }
    }
}
