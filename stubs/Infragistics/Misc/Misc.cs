// Stand-in for the Infragistics WinForms controls: the labels, buttons, panels, group boxes,
// splitters and the grid-bag layout manager of Infragistics.Win.Misc, each built on its
// System.Windows.Forms counterpart.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyleOuter { get; set; }
        public UIElementBorderStyle BorderStyleInner { get; set; }
        public DefaultableBoolean UseHotTracking { get; set; }
        public bool UseAppStyling { get; set; }

        /// <summary>The space around the text, its width left and right, its height above and below.</summary>
        public new System.Drawing.Size Padding
        {
            get { return new System.Drawing.Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }
    }

    public class UltraButton : Button
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool ShowFocusRect { get; set; }

        /// <summary>Whether the button takes the focus when clicked or tabbed to.</summary>
        public bool AcceptsFocus
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); TabStop = value; }
        }
        public bool ShowOutline { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
    }

    /// <summary>A panel whose children stand in its client area, a panel that fills it.</summary>
    public class UltraPanel : Panel
    {
        public UltraPanel()
        {
            ClientArea = new Panel { Dock = DockStyle.Fill };
            Controls.Add(ClientArea);
        }

        public Panel ClientArea { get; }
        public Appearance Appearance { get; set; } = new Appearance();

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        private UIElementBorderStyle borderStyle;
        public bool UseAppStyling { get; set; }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class UltraSplitter : Splitter
    {
        public int RestoreExtent { get; set; }
    }

    /// <summary>
    /// Keeps the grid-bag constraints that the designer gives each control. The controls keep the
    /// positions the designer gave them, so the constraints are only stored.
    /// </summary>
    public class UltraGridBagLayoutManager : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, GridBagConstraint> constraints = new Dictionary<Control, GridBagConstraint>();

        public UltraGridBagLayoutManager()
        {
        }

        public UltraGridBagLayoutManager(IContainer container)
        {
            container.Add(this);
        }

        public Control ContainerControl { get; set; }
        public bool ExpandToFitHeight { get; set; }
        public bool ExpandToFitWidth { get; set; }

        public void SetGridBagConstraint(Control control, GridBagConstraint constraint)
        {
            constraints[control] = constraint;
        }

        public void SetPreferredSize(Control control, System.Drawing.Size size)
        {
            control.Size = size;
        }

        public GridBagConstraint GetGridBagConstraint(Control control)
        {
            GridBagConstraint c;
            return constraints.TryGetValue(control, out c) ? c : null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
