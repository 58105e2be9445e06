// Stand-in for the Infragistics WinForms controls: the tooltip manager (a System.Windows.Forms
// ToolTip), the calendar combo (a DateTimePicker), the progress bar (a ProgressBar) and the
// formatted link label (a LinkLabel).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public UltraToolTipInfo()
        {
        }

        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
            ToolTipTitle = toolTipTitle;
            Enabled = enabled;
        }

        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public DefaultableBoolean Enabled { get; set; }
    }

    public enum ToolTipImage { Default, None, Info, Warning, Error }

    public class UltraToolTipManager : Component
    {
        private readonly ToolTip tip = new ToolTip();
        private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();

        public UltraToolTipManager()
        {
        }

        public UltraToolTipManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public Control ContainingControl { get; set; }

        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            infos[control] = info;
            tip.SetToolTip(control, info == null || info.Enabled == DefaultableBoolean.False ? null : info.ToolTipText);
        }

        public UltraToolTipInfo GetUltraToolTip(Control control)
        {
            UltraToolTipInfo info;
            if (!infos.TryGetValue(control, out info))
            {
                info = new UltraToolTipInfo();
                infos[control] = info;
            }
            return info;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace Infragistics.Win.UltraWinSchedule
{
    public class UltraCalendarCombo : DateTimePicker, ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public bool AllowNull { get; set; }
        public string NullDateLabel { get; set; }

        /// <summary>A read-only calendar takes no input.</summary>
        public bool ReadOnly
        {
            get { return !Enabled; }
            set { Enabled = !value; }
        }

        public new object Value
        {
            get { return base.Value; }
            set { if (value != null && value != DBNull.Value) base.Value = Convert.ToDateTime(value); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : ProgressBar
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance FillAppearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }
    }
}

namespace Infragistics.Win.FormattedLinkLabel
{
    public class LinkClickedEventArgs : EventArgs
    {
        public LinkClickedEventArgs(string linkText) { LinkText = linkText; }
        public string LinkText { get; }
        public bool OpenLink { get; set; }
    }

    public delegate void LinkClickedEventHandler(object sender, LinkClickedEventArgs e);

    public class UltraFormattedLinkLabel : LinkLabel
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public new event LinkClickedEventHandler LinkClicked;

        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            LinkClicked?.Invoke(this, new LinkClickedEventArgs(Text));
        }
    }
}
