// Stand-in for the Infragistics WinForms controls: the status bar, built on
// System.Windows.Forms.StatusStrip; each panel is a status label.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public class UltraStatusPanel
    {
        private string text;
        private bool visible = true;
        private int width;

        public UltraStatusPanel()
        {
        }

        public UltraStatusPanel(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        /// <summary>
        /// A later change of Style or SizingMode shows only once Text, Visible or Width is set, as
        /// only those setters call Show; Infragistics updates the panel at once.
        /// </summary>
        public PanelStyle Style { get; set; }
        public PanelSizingMode SizingMode { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public int MinWidth { get; set; }
        public DefaultableBoolean WrapText { get; set; }

        public string ToolTipText
        {
            get { return Label.ToolTipText; }
            set { Label.ToolTipText = value; }
        }
        internal ToolStripStatusLabel Label { get; } = new ToolStripStatusLabel();

        public string Text { get { return text; } set { text = value; Show(); } }
        public bool Visible { get { return visible; } set { visible = value; Show(); } }
        public int Width { get { return width; } set { width = value; Show(); } }

        internal void Show()
        {
            // Date and time panels keep the value of the last Show call and are never refreshed,
            // unlike Infragistics, which keeps them current.
            Label.Text = Style == PanelStyle.Date ? DateTime.Now.ToShortDateString()
                : Style == PanelStyle.Time ? DateTime.Now.ToShortTimeString() : text;
            Label.Visible = visible;
            Label.Spring = SizingMode == PanelSizingMode.Spring;
            Label.AutoSize = SizingMode != PanelSizingMode.Fixed;
            if (SizingMode == PanelSizingMode.Fixed && width > 0)
            {
                Label.Width = width;
            }
            Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }
    }

    public class UltraStatusPanelsCollection : IEnumerable<UltraStatusPanel>
    {
        private readonly UltraStatusBar bar;
        private readonly List<UltraStatusPanel> panels = new List<UltraStatusPanel>();

        internal UltraStatusPanelsCollection(UltraStatusBar bar)
        {
            this.bar = bar;
        }

        public int Count { get { return panels.Count; } }
        public UltraStatusPanel this[int index] { get { return panels[index]; } }
        public UltraStatusPanel this[string key] { get { return panels.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public UltraStatusPanel Add(string key)
        {
            var p = new UltraStatusPanel(key);
            AddRange(new[] { p });
            return p;
        }

        public void AddRange(UltraStatusPanel[] range)
        {
            foreach (UltraStatusPanel p in range)
            {
                panels.Add(p);
                p.Show();
                bar.Items.Add(p.Label);
            }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<UltraStatusPanel> GetEnumerator() { return panels.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        public UltraStatusBar()
        {
            Panels = new UltraStatusPanelsCollection(this);
        }

        public UltraStatusPanelsCollection Panels { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance PanelAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStylePanel { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
