// Stand-in for the Infragistics WinForms controls: the print preview dialog, the
// System.Windows.Forms PrintPreviewDialog.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Printing
{
    public class UltraPrintPreviewDialog : PrintPreviewDialog
    {
        public UltraPrintPreviewDialog()
        {
        }

        public UltraPrintPreviewDialog(IContainer container)
        {
            container.Add(this);
        }
    }
}
