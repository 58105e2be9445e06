/*
 * Wraps an UltraCombo whose list is loaded on demand. While the combo has no DataSource, a
 * keypress on an editable combo or an attempt to drop it down raises LoadList so a subscriber can
 * supply one. After a drop-down that produced a list, every active data binding re-reads its value
 * so the bound Text matches the freshly loaded rows. Changing Parameter clears the list, which
 * makes the next key or drop-down load it again. A Parameter of 0 forces the combo read-only.
 * Layout initialisation of the inner grid is passed on to this control's own InitializeLayout
 * subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public partial class RrAdvCombo : UserControl
    {
        /// <summary>
        /// Starts at -1, so the first real assignment always differs and takes effect. Only the
        /// value 0 has a meaning inside this class.
        /// </summary>
        private int _param = -1;
        private bool _ronly;
        /// <summary>
        /// Set only when a drop-down caused a list to load. Consumed by the next AfterDropDown.
        /// </summary>
        private bool _rebind;

        public RrAdvCombo()
        {
            InitializeComponent();
            // Runs after the designer setup and replaces the combo it built with a fresh one. The
            // designer's appearance, sort and drop-down style settings and its 155x22 size do not
            // survive; the settings made in InitializeControl and a 100x21 size apply instead.
            InitializeControl();
        }

        [Browsable(false)]
        public UltraCombo Combo
        {
            get
            {
                return uCombo;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get
            {
                return uCombo.DataSource;
            }
            set
            {
                uCombo.DataSource = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DataMember
        {
            get
            {
                return uCombo.DataMember;
            }
            set
            {
                uCombo.DataMember = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            get
            {
                return _ronly;
            }
            set
            {
                _ronly = value;
                // The effective read-only state combines the user flag with the Parameter rule.
                // For example, ReadOnly = false with Parameter 0 still leaves the combo locked.
                uCombo.ReadOnly = _ronly || _param == 0;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Parameter
        {
            get
            {
                return _param;
            }
            set
            {
                // Returns early when the value is unchanged, so setting the same parameter again
                // keeps the loaded list instead of forcing a reload.
                if (_param == value)
                {
                    return;
                }
                _param = value;
                uCombo.ReadOnly = _ronly || _param == 0;
                // Dropping the list is what triggers a reload: both the KeyPress and
                // BeforeDropDown handlers raise LoadList only while DataSource is null.
                uCombo.DataSource = null;
            }
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event EventHandler LoadList;

        private void InitializeControl()
        {
            // Removes and disposes the designer-built combo so that only the new instance is
            // hosted and receives the handlers wired below.
            if (uCombo != null)
            {
                Controls.Remove(uCombo);
                uCombo.Dispose();
            }
            uCombo = new UltraCombo();
            ((ISupportInitialize)uCombo).BeginInit();
            SuspendLayout();

            var apps9 = new Infragistics.Win.Appearance();
            apps9.BackColor = SystemColors.Window;
            apps9.BorderColor = SystemColors.InactiveCaption;
            uCombo.DisplayLayout.Appearance = apps9;

            var apps7 = new Infragistics.Win.Appearance();
            apps7.BackColor = SystemColors.Window;
            apps7.ForeColor = SystemColors.ControlText;
            uCombo.DisplayLayout.Override.ActiveCellAppearance = apps7;

            var apps8 = new Infragistics.Win.Appearance();
            apps8.BackColor = SystemColors.Highlight;
            apps8.ForeColor = SystemColors.HighlightText;
            uCombo.DisplayLayout.Override.ActiveRowAppearance = apps8;

            var apps3 = new Infragistics.Win.Appearance();
            apps3.BorderColor = Color.Silver;
            apps3.TextTrimming = TextTrimming.EllipsisCharacter;
            uCombo.DisplayLayout.Override.CellAppearance = apps3;

            var apps2 = new Infragistics.Win.Appearance();
            apps2.BackColor = SystemColors.Window;
            apps2.BorderColor = Color.Silver;
            uCombo.DisplayLayout.Override.RowAppearance = apps2;

            uCombo.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            uCombo.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            uCombo.DisplayLayout.MaxColScrollRegions = 1;
            uCombo.DisplayLayout.MaxRowScrollRegions = 1;
            uCombo.DisplayLayout.Override.CellPadding = 0;
            uCombo.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            uCombo.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            uCombo.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            uCombo.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            uCombo.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            uCombo.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            uCombo.Dock = DockStyle.Fill;
            uCombo.Location = new Point(0, 0);
            uCombo.Name = "uCombo";
            uCombo.TabIndex = 0;
            uCombo.ValueMember = "Code";
            // Only the user flag is applied here. The Parameter rule is applied by the setters,
            // and at construction _param is still -1, so the result is the same.
            uCombo.ReadOnly = _ronly;
            uCombo.KeyPress += uCombo_KeyPress;
            uCombo.AfterDropDown += uCombo_AfterDropDown;
            uCombo.BeforeDropDown += uCombo_BeforeDropDown;
            uCombo.InitializeLayout += uCombo_InitializeLayout;
            // Maps Down, and below Up, to ToggleDropdown, passing IsDroppedDown and Alt as the
            // state and special-key arguments of the mapping.
            uCombo.KeyActionMappings.Add(new ComboKeyActionMapping(Keys.Down,
                UltraComboAction.ToggleDropdown, UltraComboState.IsDroppedDown,
                0, SpecialKeys.Alt,
                0));
            uCombo.KeyActionMappings.Add(new ComboKeyActionMapping(Keys.Up,
                UltraComboAction.ToggleDropdown, UltraComboState.IsDroppedDown,
                0, SpecialKeys.Alt,
                0));
            //
            // RrAdvCombo
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(uCombo);
            Name = "RrAdvCombo";
            Size = new Size(100, 21);
            ((ISupportInitialize)uCombo).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void uCombo_KeyDown(object sender, KeyEventArgs e)
        {
            if (uCombo.ReadOnly || uCombo.IsDroppedDown || (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up))
            {
                return;
            }
            try
            {
                e.Handled = true;
                uCombo.ToggleDropdown();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void uCombo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing loads the list only in an editable combo that has no list yet. Once a list is
            // bound, keypresses pass through untouched.
            if (uCombo.ReadOnly || uCombo.DataSource != null)
            {
                return;
            }
            try
            {
                if (LoadList != null)
                {
                    LoadList(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void uCombo_BeforeDropDown(object sender, CancelEventArgs e)
        {
            // Unlike KeyPress, this handler does not check ReadOnly, so opening the drop-down on a
            // locked, empty combo can still raise LoadList.
            if (uCombo.DataSource != null)
            {
                return;
            }
            try
            {
                if (LoadList != null)
                {
                    LoadList(this, EventArgs.Empty);
                }
                // Flags a rebind only if the subscriber actually supplied a DataSource. If no
                // handler is attached, or the handler left the list empty, no re-read follows.
                if (uCombo.DataSource != null)
                {
                    _rebind = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void uCombo_AfterDropDown(object sender, EventArgs e)
        {
            if (!_rebind)
            {
                return;
            }
            // Clears the flag before re-reading, so the bindings refresh once per load rather than
            // on every later drop-down.
            _rebind = false;
            try
            {
                foreach (Binding b in uCombo.DataBindings)
                {
                    if (b.IsBinding)
                    {
                        // Pulls each bound source value back into the control, so a Text bound
                        // through AddBinding can now match an entry in the newly loaded rows.
                        b.ReadValue();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void uCombo_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                if (InitializeLayout != null)
                {
                    // Forwards the grid's layout event with this wrapper as the sender, not the
                    // inner combo, and with the original event arguments.
                    InitializeLayout(this, e);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddBinding(object dataSource, string dataMember)
        {
            // Binds the combo's Text to the given member with formatting enabled. Together with
            // the re-read after loading, this keeps the displayed text in step with the source.
            uCombo.DataBindings.Add(new Binding("Text", dataSource, dataMember, true));
        }
    }
}
