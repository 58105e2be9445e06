using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// Binding entry for each token in a mask.
    /// </summary>
    public class borMaskEditor : INotifyPropertyChanged
    {
        private boMaskEditor _parent;
        private rrMaskEntry _entry;

        /// <summary>
        /// Only the parent editor creates entries. Both arguments are required because the
        /// formatting and change notification use them.
        /// </summary>
        internal borMaskEditor(boMaskEditor parent, rrMaskEntry entry)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            if (entry == null)
                throw new ArgumentNullException("entry");
            _parent = parent;
            _entry = entry;
        }

        /// <summary>
        /// Returns the token to which this entry is associated.
        /// </summary>
        public string Mask { get { return _entry.Token.Mask; } }
        /// <summary>
        /// Returns the user friendly description of the token
        /// </summary>
        public string Description { get { return _entry.Token.Description; } }
        /// <summary>
        /// Gets or sets the length of the entry (0=default)
        /// </summary>
        public byte Length
        {
            get { return _entry.Length; }
            // Each setter raises its own event and then the parent's NotifyChange, so the mask and
            // preview are rebuilt after every edit.
            set { _entry.Length = value; NotifyChange(Field.Length); }
        }
        /// <summary>
        /// Gets or sets the suffix of the entry
        /// </summary>
        public string Suffix
        {
            get { return _entry.Suffix; }
            set { _entry.Suffix = value; NotifyChange(Field.Suffix); }
        }
        /// <summary>
        /// Gets or sets the number of spaces between this entry and the next entry.
        /// </summary>
        public byte Spaces
        {
            get { return _entry.Spaces; }
            set { _entry.Spaces = value; NotifyChange(Field.Spaces); }
        }
        /// <summary>
        /// Gets or sets the preview of the value that would be included in the token formatting.
        /// </summary>
        public string Preview
        {
            get { return _entry.Preview; }
            set { _entry.Preview = value; NotifyChange(Field.Preview); }
        }

        /// <summary>
        /// Formats the mask portion of the token.
        /// </summary>
        internal void FormatMask(StringBuilder sb)
        {
            sb.AppendFormat("{0}{1}", boMaskEditor.CHAR_MASK, Mask);
            // Length 0 means the token default, so no braces are written. N with Length 3 writes
            // "%N{3}", which Parse reads back.
            if (Length > 0)
            {
                sb.AppendFormat("{0}{1}{2}", boMaskEditor.CHAR_LEN1, Length, boMaskEditor.CHAR_LEN2);
            }
        }
        /// <summary>
        /// Formats the preview mask of this token.
        /// </summary>
        internal void FormatPreview(StringBuilder sb)
        {
            // An empty Preview lets the token supply its own sample value.
            sb.Append(_entry.Token.Format(Preview, Length));
        }
        /// <summary>
        /// Formats the suffix and spaces portion of this token.
        /// </summary>
        internal void FormatSuffix(StringBuilder sb)
        {
            if (!string.IsNullOrEmpty(Suffix))
                sb.Append(Suffix);
            if (Spaces > 0)
                sb.Append(string.Empty.PadRight(Spaces, boMaskEditor.CHAR_SPACE));
        }

        private void NotifyChange(string field)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(field));
            _parent.NotifyChange();
        }
        /// <summary>
        /// Event raised when any property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Contains the field names raised in the PropertyChange event.
        /// </summary>
        public static class Field
        {
            public const string Mask = "Mask";
            public const string Description = "Description";
            public const string Length = "Length";
            public const string Suffix = "Suffix";
            public const string Spaces = "Spaces";
            public const string Preview = "Preview";
        }
    }
}
