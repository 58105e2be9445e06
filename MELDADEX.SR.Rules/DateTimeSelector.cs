using System;
using System.Windows.Forms;

namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// Picks a range of days: two date pickers, From (the start of its day) and To (the end of
    /// its day), laid out side by side or one above the other.
    /// </summary>
    public class DateTimeSelector : UserControl
    {
        private readonly DateTimePicker dtpFrom;
        private readonly DateTimePicker dtpTo;
        private bool _horizontal;

        public DateTimeSelector()
        {
            dtpFrom = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
            dtpTo = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
            Controls.Add(dtpFrom);
            Controls.Add(dtpTo);
            Arrange();
        }

        public DateTime From
        {
            get { return dtpFrom.Value.Date; }
            set { dtpFrom.Value = value; }
        }

        public DateTime To
        {
            get { return dtpTo.Value.Date.AddDays(1).AddSeconds(-1); }
            set { dtpTo.Value = value; }
        }

        /// <summary>
        /// Lays the two pickers side by side (true) or one above the other.
        /// </summary>
        public bool setHorizantal
        {
            get { return _horizontal; }
            set { _horizontal = value; Arrange(); }
        }

        public void SetValue(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }

        private void Arrange()
        {
            dtpFrom.Location = new System.Drawing.Point(0, 0);
            dtpTo.Location = _horizontal ? new System.Drawing.Point(dtpFrom.Width + 6, 0) : new System.Drawing.Point(0, dtpFrom.Height + 4);
            Width = _horizontal ? dtpFrom.Width * 2 + 6 : dtpFrom.Width;
            Height = _horizontal ? dtpFrom.Height : dtpFrom.Height * 2 + 4;
        }
    }
}
