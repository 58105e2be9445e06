namespace MELDADEX.Central.Manager.WinUI
{
    using PerpetuumSoft.Reporting.Components;
    using System.ComponentModel;
    using System;
    using PerpetuumSoft.Reporting.Export.Pdf;
    using System.IO;

    public class ReportEngine : Component
    {
        private FileReportSlot _fileReportSlot;
        private System.ComponentModel.IContainer components;
        private PerpetuumSoft.Reporting.Components.ReportManager reportManager;

        public ReportEngine()
        {
            this.InitializeComponent();
            _fileReportSlot = new FileReportSlot(components);
            this.reportManager.Reports.Add(_fileReportSlot);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ReportEngine(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.reportManager = new PerpetuumSoft.Reporting.Components.ReportManager(this.components);
            this.reportManager.DataSources = new ObjectPointerCollection(new string[0], new object[0]);
        }

        public FileReportSlot FileReportSlot
        {
            get
            {
                return _fileReportSlot;
            }

            set
            {
                _fileReportSlot = value;
            }
        }

        public ReportManager ReportManager
        {
            get
            {
                return this.reportManager;
            }
        }

        public void PrepareFileReportSlot(string fileName, object dataSource, string dataSourceName = null)
        {
            FileReportSlot = new FileReportSlot(components);
            FileReportSlot.FilePath = fileName;

            ReportManager.Reports.Clear();
            ReportManager.Reports.Add(FileReportSlot);

            if (string.IsNullOrEmpty(dataSourceName)) dataSourceName = "DataSet";
            ReportManager.DataSources.Clear();
            ReportManager.DataSources.Add(dataSourceName, dataSource);

            FileReportSlot.RenderDocument();
        }

        public string GetExportableReportFile(string fileName, object dataSource, string dataSourceName = null)
        {
            var pdfExportFilter = new PdfExportFilter(this.components);

            PrepareFileReportSlot(fileName, dataSource, dataSourceName);

            fileName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
            string reportPath = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(fileName, ".pdf"));

            pdfExportFilter.Export(FileReportSlot.RenderDocument(), reportPath, false);

            if (!File.Exists(reportPath)) return null;

            return reportPath;
        }
    }
}
