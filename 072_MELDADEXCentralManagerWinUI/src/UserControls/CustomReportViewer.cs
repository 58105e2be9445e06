/*
 * Hosts a report viewer beneath an Infragistics toolbar and routes toolbar clicks either to the
 * viewer's own actions or to subscribers of OnToolButtonClicked. InitializeComponent builds the
 * toolbar, and the constructor then hooks ToolClick. OnLoad binds the viewer's named actions to
 * toolbar buttons by their position. Each tool click also runs the ToolClick handler. For the
 * email button, that handler first shows a mail export dialog and builds a parameter dictionary.
 * It then raises the event with a (type, parameters) tuple and reports any failure through
 * Dialog.HandleError.
 */
using Infragistics.Win.UltraWinToolbars;
using PerpetuumSoft.Reporting.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;
using CentralResource = MELDADEX.APP.Resources.CentralResource;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public partial class CustomReportViewer : UserControl
    {
        /// <summary>
        /// Raised for any tool click that gets past the email dialog, not only for email.
        /// Params.Item1 is "email" or an empty string, and Item2 is the email dictionary or null.
        /// </summary>
        public event EventHandler<ToolButtonEventArgs> OnToolButtonClicked;

        public CustomReportViewer()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because ultraToolbarsManager1 is only created
            // there.
            ultraToolbarsManager1.ToolClick += ultraToolbarsManager1_ToolClick;
        }

        /// <summary>
        /// Used only as the email subject, through Convert.ToString. When it is null the subject is
        /// "Emailing Order", and a value of 42 gives the subject "42".
        /// </summary>
        public object ReportParam { get; set; }

        /// <summary>
        /// Passes straight through to the viewer, and the same source is handed to frmMailExport
        /// when emailing.
        /// </summary>
        public PerpetuumSoft.Reporting.Components.IReportSource Source
        {
            get { return reportViewer1.Source; }
            set { reportViewer1.Source = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binding runs on load, after InitializeComponent has filled the toolbar whose tools
            // it looks up by index.
            BindNewToolBar();
        }

        private void BindNewToolBar()
        {
            // GetItem picks tools by position in ultraToolbar1's NonInheritedTools order from the
            // designer: 0 Print, 1 Open, 2 Save, up to 22 forwards. Reordering those tools shifts
            // every index and binds actions to the wrong buttons. An index that lands on the group
            // popup at 25 would also make the ButtonTool cast throw.
            ToolStripButtonActionBind print = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(0));
            // Each viewer action is unbound before it is bound to the toolbar button, with the
            // action keyed by the viewer's own name such as "Load" or "RefreshReport", not the
            // button caption.
            reportViewer1.Actions["Print"].Unbind();
            reportViewer1.Actions["Print"].Bind(print);

            ToolStripButtonActionBind Open = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(1));
            reportViewer1.Actions["Load"].Unbind();
            reportViewer1.Actions["Load"].Bind(Open);

            ToolStripButtonActionBind Save = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(2));
            reportViewer1.Actions["Save"].Unbind();
            reportViewer1.Actions["Save"].Bind(Save);

            ToolStripButtonActionBind Export = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(3));
            reportViewer1.Actions["Export"].Unbind();
            reportViewer1.Actions["Export"].Bind(Export);

            ToolStripButtonActionBind Find = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(4));
            reportViewer1.Actions["Find"].Unbind();
            reportViewer1.Actions["Find"].Bind(Find);

            ToolStripButtonActionBind Refresh = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(5));
            reportViewer1.Actions["RefreshReport"].Unbind();
            reportViewer1.Actions["RefreshReport"].Bind(Refresh);

            ToolStripButtonActionBind Edit = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(6));
            reportViewer1.Actions["EditReport"].Unbind();

            ToolStripButtonActionBind Pan = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(7));
            reportViewer1.Actions["Pan"].Unbind();
            reportViewer1.Actions["Pan"].Bind(Pan);

            ToolStripButtonActionBind Dynamic = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(8));
            reportViewer1.Actions["DynamicZoom"].Unbind();
            reportViewer1.Actions["DynamicZoom"].Bind(Dynamic);

            ToolStripButtonActionBind zoomIn = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(9));
            reportViewer1.Actions["ZoomIn"].Unbind();
            reportViewer1.Actions["ZoomIn"].Bind(zoomIn);

            ToolStripButtonActionBind zoomOut = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(10));
            reportViewer1.Actions["ZoomOut"].Unbind();
            reportViewer1.Actions["ZoomOut"].Bind(zoomOut);

            ToolStripButtonActionBind Rectangle = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(11));
            reportViewer1.Actions["ZoomRectangle"].Unbind();
            reportViewer1.Actions["ZoomRectangle"].Bind(Rectangle);

            ToolStripButtonActionBind WholePage = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(12));
            reportViewer1.Actions["WholePage"].Unbind();
            reportViewer1.Actions["WholePage"].Bind(WholePage);

          
            ToolStripButtonActionBind PageWidth = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(13));
            reportViewer1.Actions["PageWidth"].Unbind();
            reportViewer1.Actions["PageWidth"].Bind(PageWidth);

            ToolStripButtonActionBind ActualSize = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(14));
            reportViewer1.Actions["ActualSize"].Unbind();
            reportViewer1.Actions["ActualSize"].Bind(ActualSize);

            ToolStripButtonActionBind SinglePage = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(15));
            reportViewer1.Actions["SinglePage"].Unbind();
            reportViewer1.Actions["SinglePage"].Bind(SinglePage);

            ToolStripButtonActionBind ContinuedPage = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(16));
            reportViewer1.Actions["ContinuedPage"].Unbind();
            reportViewer1.Actions["ContinuedPage"].Bind(ContinuedPage);

            ToolStripButtonActionBind FirstPage = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(17));
            reportViewer1.Actions["FirstPage"].Unbind();
            reportViewer1.Actions["FirstPage"].Bind(FirstPage);

            ToolStripButtonActionBind PreviousPage = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(18));
            reportViewer1.Actions["PrevPage"].Unbind();
            reportViewer1.Actions["PrevPage"].Bind(PreviousPage);

            ToolStripButtonActionBind NextPage = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(19));
            reportViewer1.Actions["NextPage"].Unbind();
            reportViewer1.Actions["NextPage"].Bind(NextPage);

            ToolStripButtonActionBind LastPage = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(20));
            reportViewer1.Actions["LastPage"].Unbind();
            reportViewer1.Actions["LastPage"].Bind(LastPage);

            ToolStripButtonActionBind BackWards = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(21));
            reportViewer1.Actions["Backwards"].Unbind();
            reportViewer1.Actions["Backwards"].Bind(BackWards);

            // Index 22 is the last bound tool. Columns, email, the group popup, chart, memorise
            // and ButtonTool1 at indexes 23 to 28 get no viewer action, so their clicks matter
            // only to the ToolClick handler.
            ToolStripButtonActionBind Forwards = new ToolStripButtonActionBind((ButtonTool)ultraToolbarsManager1.Toolbars[0].Tools.GetItem(22));
            reportViewer1.Actions["Forward"].Unbind();
            reportViewer1.Actions["Forward"].Bind(Forwards);

            reportViewer1.SetContextMenu(null);
        }
     
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            try
            {
                // The wait cursor covers the dialog and the event raise, and is disposed even on
                // the early return from a cancelled dialog.
                using (new WaitCursor(this))
                {
                    object exportParams = null;
                    string exportType = string.Empty;

                    // Only the email key gets special handling. Every other key, including buttons
                    // bound to viewer actions above, still raises the event with an empty type and
                    // null parameters.
                    if (e.Tool.Key == "emailButton")
                    {
                        exportType = "email";
                        using (frmMailExport frm = new frmMailExport(Source))
                        {
                            // Cancelling the dialog returns without raising the event, so
                            // subscribers never see a cancelled email.
                            if (frm.ShowDialog() != DialogResult.OK) return;
                            // Subscribers read the keys EXPORTFILE, the file name chosen in the
                            // dialog, and SUBJECT. The dictionary is built before the dialog is
                            // disposed, while ExportFileName is still read from the live form.
                            exportParams = new Dictionary<string, string>
                            {
                                {"EXPORTFILE", frm.ExportFileName},
                                {"SUBJECT", ReportParam != null ? Convert.ToString(ReportParam) : "Emailing Order"}
                            };
                        }
                    }
                    // Subscribers do the actual export or sending. Anything they throw propagates
                    // back here and is caught below.
                    if (OnToolButtonClicked != null)
                        OnToolButtonClicked(this, new ToolButtonEventArgs { Params = new Tuple<string, object>(exportType, exportParams) });
                }
            }
            catch (Exception exception)
            {
                // Only a WebException found as the inner exception with status ConnectFailure adds
                // the SMTP settings message. A WebException thrown directly, or with any other
                // status, shows just the exception message.
                var exc = exception.InnerException as WebException;
                if (exc != null && exc.Status == WebExceptionStatus.ConnectFailure)
                {
                    Dialog.HandleError(exception.Message + Environment.NewLine + CentralResource.MSG_VALID_SMPT_SETTINGS);
                }
                else
                {
                    Dialog.HandleError(exception.Message);
                }
                
            }
        }
    }
}
