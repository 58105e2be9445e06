// Stand-in for the Infragistics WinForms controls: the tabbed MDI manager. The MDI children stay
// System.Windows.Forms MDI windows; activating one raises TabActivated with its tab.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
    public class MdiTab
    {
        internal MdiTab(Form form)
        {
            Form = form;
        }

        public Form Form { get; }
        public string Key { get { return Form.Name; } }
        public string Text { get { return Form.Text; } }
    }

    public class MdiTabEventArgs : EventArgs
    {
        public MdiTabEventArgs(MdiTab tab) { Tab = tab; }
        public MdiTab Tab { get; }
    }

    public delegate void MdiTabEventHandler(object sender, MdiTabEventArgs e);

    public class UltraTabbedMdiManager : Component, ISupportInitialize
    {
        private Form mdiParent;

        public UltraTabbedMdiManager()
        {
        }

        public UltraTabbedMdiManager(IContainer container)
        {
            container.Add(this);
        }

        public event MdiTabEventHandler TabActivated;
        public event MdiTabEventHandler TabClosed;
        /// <summary>
        /// These two flags are only stored. This stub draws no tabs or tab groups, while the
        /// Infragistics manager shows each MDI child as a tab that users can drag into horizontal
        /// or vertical groups.
        /// </summary>
        public bool AllowHorizontalTabGroups { get; set; }
        public bool AllowVerticalTabGroups { get; set; }

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent != null)
                {
                    mdiParent.MdiChildActivate -= OnMdiChildActivate;
                }
                mdiParent = value;
                if (mdiParent != null)
                {
                    mdiParent.MdiChildActivate += OnMdiChildActivate;
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void OnChildClosed(object sender, FormClosedEventArgs e)
        {
            TabClosed?.Invoke(this, new MdiTabEventArgs(new MdiTab((Form)sender)));
        }

        private void OnMdiChildActivate(object sender, EventArgs e)
        {
            Form child = mdiParent.ActiveMdiChild;
            if (child != null)
            {
                child.FormClosed -= OnChildClosed;
                child.FormClosed += OnChildClosed;
                TabActivated?.Invoke(this, new MdiTabEventArgs(new MdiTab(child)));
            }
        }
    }
}
