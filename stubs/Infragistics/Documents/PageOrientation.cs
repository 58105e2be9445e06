// Stand-in for the Infragistics WinForms controls: the page orientation of document reports.
namespace Infragistics.Documents.Reports.Report
{
    public enum PageOrientation { Portrait, Landscape }
}
