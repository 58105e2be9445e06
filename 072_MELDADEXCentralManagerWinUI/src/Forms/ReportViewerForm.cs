using System;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// Shows a prepared report of the report engine in the report viewer, titled; the viewer's
    /// tool clicks (e-mail) go to the host.
    /// </summary>
    public class ReportViewerForm : Form
    {
        private readonly CustomReportViewer _viewer;

        public event EventHandler<ToolButtonEventArgs> OnReportViewerToolButtonClicked;

        public ReportViewerForm(ReportEngine reportEngine, string title)
        {
            Text = title;
            ClientSize = new System.Drawing.Size(923, 591);
            StartPosition = FormStartPosition.CenterParent;
            _viewer = new CustomReportViewer { Dock = DockStyle.Fill, Name = "customReportViewer", ReportParam = title };
            _viewer.OnToolButtonClicked += (sender, e) => OnReportViewerToolButtonClicked?.Invoke(this, e);
            Controls.Add(_viewer);
            _viewer.Source = reportEngine.FileReportSlot;
        }
    }
}
