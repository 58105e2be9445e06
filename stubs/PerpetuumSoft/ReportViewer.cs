// Stand-in for the PerpetuumSoft report viewer (WinForms): shows the rendered document of its source as
// text. Its named actions can be bound to toolbar buttons and unbound again; the host's own toolbar
// handling does the work.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Windows.Forms;

namespace PerpetuumSoft.Reporting.View
{
    public enum ViewMode
    {
        Normal
    }

    public class ViewerAction
    {
        public ViewerAction(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ToolStripButtonActionBind Binding { get; private set; }

        public void Bind(ToolStripButtonActionBind binding)
        {
            Binding = binding;
        }

        public void Unbind()
        {
            Binding = null;
        }
    }

    public class ViewerActionCollection
    {
        private readonly Dictionary<string, ViewerAction> actions = new Dictionary<string, ViewerAction>();

        public ViewerAction this[string name]
        {
            get
            {
                if (!actions.TryGetValue(name, out ViewerAction action))
                    actions[name] = action = new ViewerAction(name);
                return action;
            }
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly TextBox page = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Both,
            WordWrap = false,
            Dock = DockStyle.Fill,
            Font = new Font(FontFamily.GenericMonospace, 9f)
        };
        private IReportSource source;

        public ReportViewer()
        {
            Controls.Add(page);
        }

        public ViewerActionCollection Actions { get; } = new ViewerActionCollection();

        public IReportSource Source
        {
            get { return source; }
            set
            {
                source = value;
                Document document = value?.RenderDocument();
                page.Lines = document == null ? new string[0] : new[] { document.Title, string.Empty }.Concat(document.Lines).ToArray();
            }
        }

        /// <summary>
        /// These five properties are only stored and never read, so unlike the library's viewer
        /// this one shows no toolbar, designer or splash form and keeps every page in one text box.
        /// </summary>
        public int PageIndex { get; set; }

        public bool ShowDesigner { get; set; }

        public bool ShowToolBar { get; set; }

        public Form SplashForm { get; set; }

        public ViewMode ViewMode { get; set; }

        public void SetContextMenu(ContextMenuStrip menu)
        {
            page.ContextMenuStrip = menu;
        }
    }
}

namespace PerpetuumSoft.Reporting.Windows.Forms
{
    /// <summary>
    /// Ties a toolbar button to a viewer action.
    /// </summary>
    public class ToolStripButtonActionBind
    {
        public ToolStripButtonActionBind(object button)
        {
            Button = button;
        }

        public object Button { get; }
    }
}
