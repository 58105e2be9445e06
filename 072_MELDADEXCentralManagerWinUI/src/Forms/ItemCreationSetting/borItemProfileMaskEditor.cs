/*
 * Edits an item code or text mask as an ordered list of token rows, keeping a mask string and a
 * sample preview in step with that list. boMaskEditor splits an incoming mask on '%' into a
 * literal prefix and entries. Each entry is matched to the longest allowed token from
 * rrMaskFactory, with an optional {n} length and a trailing suffix, and each is wrapped in a
 * borMaskEditor row for binding. Add, Delete, Swap, a Prefix change and any row edit all lead to
 * Update, which rebuilds Mask and Preview from the rows in order, and to PropertyChanged on the
 * editor. For code masks, N may appear once and K/M tokens are limited by MaxMatrixTokens.
 */
#region using directives

using MELDADEX.Central.Manager.UiControllers.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;

#endregion using directives

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Owns the rows and the derived strings; rows call back into NotifyChange, so edits made
    /// through a bound grid still rebuild Mask and Preview.
    /// </summary>
    public class boMaskEditor : INotifyPropertyChanged
    {
        /// <summary>
        /// Stored mask syntax: '%' starts a token, '{' and '}' wrap an optional length, and
        /// trailing spaces are counted into Spaces rather than kept in Suffix.
        /// </summary>
        internal const Char CHAR_MASK = '%';
        internal const Char CHAR_LEN1 = '{';
        internal const Char CHAR_LEN2 = '}';
        internal const Char CHAR_SPACE = ' ';

        /// <summary>
        /// In code masks N is allowed once, and K and M share one limit on matrix tokens.
        /// </summary>
        private const String MASK_N = "N";
        private const String MASK_M = "M";
        private const String MASK_K = "K";
        private const Byte MAX_DIM = 3;

        private List<rrMaskTokenBase> _tokens;
        private BindingList<borMaskEditor> _list = new BindingList<borMaskEditor>();
        private String _prefix;
        private String _mask;
        private String _preview;
        private Boolean _maskcode;
        private Byte _masktype;
        private Byte _matrix;
        private Byte _dimcount;

        public boMaskEditor(String mask, Boolean code, Byte type, Byte matrix, Byte dimcount)
        {
            _tokens = new List<rrMaskTokenBase>();

            _maskcode = code;
            _masktype = type;
            _matrix = matrix;
            // A dimcount of 0 or above MAX_DIM becomes 3; for example 0 or 5 give 3, while 2 stays
            // 2.
            _dimcount = dimcount == 0 || dimcount > MAX_DIM ? MAX_DIM : dimcount;

            rrMaskTokenBase[] tokens = null;
            if (code)
                tokens = rrMaskFactory.GetCodeMasks(type, matrix);
            else
                tokens = rrMaskFactory.GetTextMasks(type, matrix);
            // A null token set leaves _tokens empty, so Parse matches nothing and the whole mask
            // text ends up in the prefix.
            if (tokens != null)
                _tokens.AddRange(tokens);

            // Parse must run before Update, because Update builds Mask and Preview from the rows
            // Parse creates; the constructor raises no PropertyChanged.
            Parse(mask, _tokens.ToArray());
            Update();
        }

        /// <summary>
        /// The tokens Parse can match, exposed read-only so callers can offer them to Add without
        /// changing the set.
        /// </summary>
        public ReadOnlyCollection<rrMaskTokenBase> Tokens
        {
            get { return _tokens.AsReadOnly(); }
        }

        /// <summary>
        /// Items added or removed directly on this list do not trigger Update; only Add, Delete,
        /// Swap and row property setters rebuild Mask and Preview.
        /// </summary>
        public IBindingList List
        {
            get { return _list; }
        }

        /// <summary>
        /// Prefix followed by the token part; for example, prefix AB and mask %N{4} give AB%N{4}.
        /// </summary>
        public String FullMask
        {
            get { return _prefix + _mask; }
        }

        public String Mask
        {
            get { return _mask; }
        }

        public String Preview
        {
            get { return _preview; }
        }

        public String Prefix
        {
            get { return _prefix; }
            // NotifyChange rebuilds the preview, which starts with the prefix, before raising the
            // event.
            set { _prefix = value; NotifyChange(); }
        }

        /// <summary>
        /// Returns the new row's index, or -1 when the token is null or a code-mask rule refuses
        /// it.
        /// </summary>
        public Int32 Add(rrMaskTokenBase token)
        {
            if (token == null)
                return -1;

              if (_maskcode)
              {
	                if (token.Mask == MASK_N)
                    {
                        foreach (borMaskEditor mask in this._list)
	                    {
                            if (mask.Mask == MASK_N)
                                return -1;
	                    }
                    }

	                if (token.Mask == MASK_K || token.Mask == MASK_M)
                    {
                        Byte count = 0;
                        foreach (borMaskEditor mask in this._list)
	                    {
                            if (mask.Mask == MASK_K || mask.Mask == MASK_M)
                            {
                                count++;
                            }
	                    }

                        // With type 0 and matrix 1 the limit is 3, so a fourth K or M is refused;
                        // for any other type and matrix the limit is 0, so count >= 0 always
                        // refuses K and M.
                        if (count >= this.MaxMatrixTokens)
                            return -1;
                    }
                }
                rrMaskEntry entry = new rrMaskEntry(token);
                // Text entries start with one trailing space so tokens in the generated text stay
                // separated.
                if (!_maskcode)
                    entry.Spaces = 1;

                _list.Add(new borMaskEditor(this, entry));
                Update();
                NotifyChange();
                return _list.Count - 1;
        }

        /// <summary>
        /// Returns the removed row's former index, or -1 when the row is null or not in the list.
        /// </summary>
        public Int32 Delete(borMaskEditor bor)
        {
            if (bor == null)
                return -1;

            Int32 index = _list.IndexOf(bor);
            if (index < 0)
                return -1;

            _list.RemoveAt(index);
            Update();
            NotifyChange();
            return index;
        }

        /// <summary>
        /// Exchanges the row with its neighbour above or below and returns its new index, or -1
        /// when the row is missing or already at that edge.
        /// </summary>
        public Int32 Swap(borMaskEditor bor, Boolean up)
        {
            if (bor == null)
                return -1;

            Int32 index = _list.IndexOf(bor);
            if (index < 0)
                return -1;

            Int32 swap = index;
            if (up)
                swap--;
            else
                swap++;

            if (swap < 0 || swap >= _list.Count)
                return -1;

            // The neighbour is copied into bor's slot first, then bor fills the neighbour's slot,
            // so no temporary is needed.
            _list[index] = _list[swap];
            _list[swap] = bor;

            Update();
            NotifyChange();
            return swap;
        }

        /// <summary>
        /// Rebuilds Mask from each row's token, length and suffix, and rebuilds Preview from the
        /// prefix plus each row's sample. In code masks only the first N adds a sample, and K/M
        /// rows past max add none. The last K/M row repeats its sample for each unused dimension,
        /// so the preview holds exactly max K/M samples. For example, with max 3 and one K row,
        /// index 1 equals countmxk 1, so that row writes two extra samples and then its own.
        /// </summary>
        private void Update()
        {
            StringBuilder sbm = new StringBuilder();
            StringBuilder sbp = new StringBuilder(_prefix);
            Boolean preview = false;
            Byte countmxk = 0; Byte index = 0;
            Byte max = 0;

            if (_maskcode)
            {
                max = MaxMatrixTokens;
                if (max > 0)
                {
                    // max is the smaller of the token limit and the dimension count, e.g. limit 3
                    // with dimcount 2 gives 2.
                    if (max > _dimcount)
                        max = _dimcount;
                    
                    foreach (borMaskEditor mask in _list)
                    {
                        if (mask.Mask == MASK_K || mask.Mask == MASK_M)
                            countmxk++;
                    }
                }
            }

            foreach (borMaskEditor bor in _list)
            {
                Boolean override_preview = false;

                if (_maskcode)
                {
                    if (bor.Mask == MASK_N)
                    {
                        if (preview)
                            override_preview = true;
                        else
                            preview = true;
                    }

                    if (bor.Mask == MASK_K || bor.Mask == MASK_M)
                    {
                        index++;
                        if (index <= max)
                        {
                            if (index == countmxk)
                                for (Int32 i = 0; i < max - index; i++)
                                    bor.FormatPreview(sbp);
                        }
                        else
                            override_preview = true;
                    }
                }

                bor.FormatMask(sbm);
                bor.FormatSuffix(sbm);

                if (!override_preview)
                    bor.FormatPreview(sbp);
                // A row whose sample was skipped still adds its suffix and spaces to the preview.
                bor.FormatSuffix(sbp);
            }

            // Trailing spaces are trimmed from both strings, so the last row's Spaces never appear
            // in the stored mask.
            _mask = sbm.ToString().TrimEnd();
            _preview = sbp.ToString().TrimEnd();
        }

        /// <summary>
        /// Splits on '%': the first piece becomes the prefix, and each later piece is matched to
        /// the token with the longest mask it starts with. For example, the piece N{4}- gives token
        /// N, Length 4 and Suffix '-'.
        /// </summary>
        private void Parse(String mask, rrMaskTokenBase[] tokens)
        {
            _list.Clear();
            _prefix = String.Empty;

            if (String.IsNullOrEmpty(mask))
                return;

            string[] ss = mask.Split(CHAR_MASK);
            if (ss == null || ss.Length < 1)
                return;

            List<rrMaskEntry> list = new List<rrMaskEntry>();
            _prefix = ss[0];

            for (Int32 j = 1; j < ss.Length; j++)
            {
                rrMaskTokenBase tok = null;
                String entry = ss[j];

                foreach (rrMaskTokenBase v in tokens)
                {
                    if (entry.StartsWith(v.Mask))
                    {
                        if (tok == null)
                            tok = v;
                        else if (v.Mask.Length > tok.Mask.Length)
                            tok = v;
                    }
                }

                if (tok != null)
                {
                    rrMaskEntry ent = new rrMaskEntry(tok);
                    String elem = entry.Substring(tok.Mask.Length);

                    if (elem.StartsWith(CHAR_LEN1.ToString()))
                    {
                        Int32 idx = elem.IndexOf(CHAR_LEN2.ToString());
                        Byte len;

                        // A missing closing brace, a non-numeric length or one outside 0–255
                        // leaves Length unset and keeps the brace text in the suffix.
                        if (idx > 0 && Byte.TryParse(elem.Substring(1, idx - 1), out len))
                        {
                            ent.Length = len;
                            elem = elem.Substring(idx + 1);
                        }
                    }
                    ent.Suffix = elem;
                    list.Add(ent);
                }
                else if (list.Count > 0)
                {
                    rrMaskEntry ent = list[list.Count - 1];
                    ent.Suffix = ent.Suffix + CHAR_MASK + entry;
                }
                else
                    _prefix = _prefix + CHAR_MASK + entry;
            }

            // Each trailing space moves from the suffix into Spaces; a suffix of '-' followed by
            // two spaces becomes '-' with Spaces raised by 2.
            foreach (rrMaskEntry ent in list)
            {
                while (ent.Suffix.EndsWith(CHAR_SPACE.ToString()))
                {
                    ent.Spaces++;
                    ent.Suffix = ent.Suffix.Remove(ent.Suffix.Length - 1);
                }
            }

            // Update trims the final spaces off the mask, so the last text entry gets back here
            // the single separating space that Add gives new entries.
            if (!_maskcode && list.Count > 0 && list[list.Count - 1].Spaces == 0)
                list[list.Count - 1].Spaces = 1;

            foreach (rrMaskEntry ent in list)
                _list.Add(new borMaskEditor(this, ent));
        }

        /// <summary>
        /// Only type 0 allows K/M tokens: matrix 1 allows 3, matrix 3 allows 1, and every other
        /// case allows 0.
        /// </summary>
        private Byte MaxMatrixTokens
        {
            get
            {
                if (_masktype == 0)
                {
                    switch (_matrix)
                    {
                        case 1: return 3;
                        case 3: return 1;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Rebuilds first so handlers reading Mask or Preview see current values; a null property
        /// name tells bindings that every property may have changed.
        /// </summary>
        internal void NotifyChange()
        {
            Update();
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(null));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// One row of the editor, a view over an rrMaskEntry; each setter notifies its own listeners
    /// and then the parent, so the parent's strings follow every edit.
    /// </summary>
    public class borMaskEditor : INotifyPropertyChanged
    {
        /// <summary>
        /// Property names passed in PropertyChangedEventArgs; each matches the row property of the
        /// same name.
        /// </summary>
        public static class Field
        {
            public const String Mask = "Mask";
            public const String Description = "Description";
            public const String Length = "Length";
            public const String Suffix = "Suffix";
            public const String Spaces = "Spaces";
            public const String Preview = "Preview";
        }

        private boMaskEditor _parent;
        private rrMaskEntry _entry;

        /// <summary>
        /// Only boMaskEditor creates rows; a null parent or entry throws, since every row must be
        /// able to notify its parent and read its token.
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
        /// The token is read from the entry, which the constructor alone assigns, so a row's Mask
        /// and Description do not change after creation.
        /// </summary>
        public String Mask
        {
            get { return _entry.Token.Mask; }
        }

        public String Description
        {
            get { return _entry.Token.Description; }
        }

        public Byte Length
        {
            get { return _entry.Length; }

            set
            {
                _entry.Length = value;
                NotifyChange(Field.Length);
            }
        }

        public String Suffix
        {
            get { return _entry.Suffix; }

            set
            {
                _entry.Suffix = value;
                NotifyChange(Field.Suffix);
            }
        }

        public Byte Spaces
        {
            get { return _entry.Spaces; }

            set
            {
                _entry.Spaces = value;
                NotifyChange(Field.Spaces);
            }
        }

        public String Preview
        {
            get { return _entry.Preview; }

            set
            {
                _entry.Preview = value;
                NotifyChange(Field.Preview);
            }
        }

        /// <summary>
        /// Writes '%' and the token mask, then '{n}' only when Length is above 0; token N gives
        /// %N{4} with Length 4 and plain %N with Length 0, which Parse reads back the same way.
        /// </summary>
        internal void FormatMask(StringBuilder sb)
        {
            sb.AppendFormat("{0}{1}", boMaskEditor.CHAR_MASK, Mask);
            if (Length > 0)
                sb.AppendFormat("{0}{1}{2}", boMaskEditor.CHAR_LEN1, Length, boMaskEditor.CHAR_LEN2);
        }

        /// <summary>
        /// The token formats the sample from this row's Preview value and Length.
        /// </summary>
        internal void FormatPreview(StringBuilder sb)
        {
            sb.Append(_entry.Token.Format(Preview, Length));
        }

        /// <summary>
        /// Appends the suffix and then Spaces spaces; suffix '-' with Spaces 2 appends '-' followed
        /// by two spaces.
        /// </summary>
        internal void FormatSuffix(StringBuilder sb)
        {
            if (!String.IsNullOrEmpty(Suffix))
                sb.Append(Suffix);
            if (Spaces > 0)
                sb.Append(String.Empty.PadRight(Spaces, boMaskEditor.CHAR_SPACE));
        }

        /// <summary>
        /// Row listeners hear first; the parent then rebuilds Mask and Preview and raises its own
        /// event.
        /// </summary>
        private void NotifyChange(String field)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(field));
            _parent.NotifyChange();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
