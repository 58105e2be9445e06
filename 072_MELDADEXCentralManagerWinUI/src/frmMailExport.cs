using System;
using System.IO;
using System.Windows.Forms;
using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Export.Pdf;

namespace MELDADEX.Central.Manager.WinUI
{
    /// <summary>
    /// Exports the report shown to a PDF file to attach to an e-mail: the file name is asked,
    /// in the temporary folder by default; OK writes it.
    /// </summary>
    public class frmMailExport : Form
    {
        private readonly IReportSource _source;
        private readonly TextBox _txtFile = new TextBox { Name = "txtFile", Left = 12, Top = 12, Width = 360 };

        public frmMailExport(IReportSource source)
        {
            _source = source;
            Text = "E-mail";
            ClientSize = new System.Drawing.Size(384, 76);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var ok = new Button { Name = "cmdOK", Text = "OK", Left = 216, Top = 44 };
            var cancel = new Button { Name = "cmdCancel", Text = "Cancel", Left = 297, Top = 44, DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) => Export();
            Controls.AddRange(new Control[] { _txtFile, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            var document = source.RenderDocument();
            _txtFile.Text = Path.Combine(Path.GetTempPath(), document.Title + ".pdf");
        }

        /// <summary>
        /// The file written, once OK was pressed.
        /// </summary>
        public string ExportFileName { get; private set; }

        private void Export()
        {
            using (var filter = new PdfExportFilter(null))
                filter.Export(_source.RenderDocument(), _txtFile.Text, false);
            ExportFileName = _txtFile.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
