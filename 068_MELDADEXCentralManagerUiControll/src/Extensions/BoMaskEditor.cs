using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// Mask editor
    /// </summary>
    public class boMaskEditor : INotifyPropertyChanged
    {
        private List<rrMaskTokenBase> _tokens;
        private BindingList<borMaskEditor> _list;
        private string _prefix;
        private string _mask;
        private string _preview;
        private bool _maskcode;
        private byte _masktype;
        private byte _matrix;
        private byte _dimcount;
        internal const char CHAR_MASK = '%';
        internal const char CHAR_LEN1 = '{';
        internal const char CHAR_LEN2 = '}';
        internal const char CHAR_SPACE = ' ';

        private const string MASK_N = "N";
        private const string MASK_M = "M";
        private const string MASK_K = "K";

        private const byte MAX_DIM = 3;

        #region Constructors
        /// <summary>
        /// Constructs the mask editor.
        /// </summary>
        public boMaskEditor(string mask, bool code, byte type, byte matrix, byte dimcount)
        {
            _tokens = new List<rrMaskTokenBase>();
            _list = new BindingList<borMaskEditor>();
            _maskcode = code;
            _masktype = type;
            _matrix = matrix;
            // A dimension count of 0 or above MAX_DIM falls back to MAX_DIM, so 0 gives 3, 5 gives
            // 3 and 2 stays 2.
            _dimcount = dimcount == 0 || dimcount > MAX_DIM ? MAX_DIM : dimcount;
            rrMaskTokenBase[] tokens = null;
            if (code)
                tokens = rrMaskFactory.GetCodeMasks(type, matrix);
            else
                tokens = rrMaskFactory.GetTextMasks(type, matrix);
            if (tokens != null)
                _tokens.AddRange(tokens);
            // Parse must run before Update, because Update builds Mask and Preview from _prefix
            // and _list, which Parse fills.
            Parse(mask, tokens);
            Update();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Collection of available tokens.
        /// </summary>
        public ReadOnlyCollection<rrMaskTokenBase> Tokens
        {
            get { return _tokens.AsReadOnly(); }
        }
        /// <summary>
        /// Collection of tokens that have been assigned to the mask.
        /// </summary>
        public IBindingList List
        {
            // Entries edited through this list call back into NotifyChange, so Mask and Preview
            // follow every edit.
            get { return _list; }
        }
        /// <summary>
        /// Complete mask, including Prefix.
        /// </summary>
        public string FullMask
        {
            get { return _prefix + _mask; }
        }
        /// <summary>
        /// The token portion of the mask.
        /// </summary>
        public string Mask
        {
            get { return _mask; }
        }
        /// <summary>
        /// Preview of the mask using the Preview value of each token.
        /// </summary>
        public string Preview
        {
            get { return _preview; }
        }
        /// <summary>
        /// A prefix to the mask.
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            // NotifyChange rebuilds the preview, which starts with the prefix, so FullMask and
            // Preview change together.
            set { _prefix = value; NotifyChange(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new token to the end of the current token collection.
        /// </summary>
        /// <param name="token">The token to be added.</param>
        /// <returns>The index of the token, or -1 if no token added.</returns>
        public int Add(rrMaskTokenBase token)
        {
            if (token == null)
                return -1;
            // Only code masks limit N, K and M. Text masks accept any token any number of times.
            if (_maskcode)
            {
                //Check token validity
                if (token.Mask == MASK_N)
                {
                    //N can only appear once
                    foreach (borMaskEditor bor in _list)
                    {
                        if (bor.Mask == MASK_N)
                            return -1;
                    }
                }
                // The comparison is exact, so tokens such as M1, M2 and M3 are not counted against
                // this limit.
                if (token.Mask == MASK_K || token.Mask == MASK_M)
                {
                    //Only a limited number of M and K tokens are possible.
                    byte count = 0;
                    foreach (borMaskEditor bor in _list)
                    {
                        if (bor.Mask == MASK_K || bor.Mask == MASK_M)
                            count++;
                    }
                    // MaxMatrixTokens is 0 unless the type is 0 and the matrix is 1 or 3, so K and
                    // M are always refused in every other case.
                    if (count >= MaxMatrixTokens)
                        return -1;
                }
            }
            rrMaskEntry entry = new rrMaskEntry(token);
            // Text tokens get one trailing space by default so that adjacent tokens stay
            // separated.
            if (!_maskcode)
                entry.Spaces = 1;
            _list.Add(new borMaskEditor(this, entry));
            Update();
            NotifyChange();
            return _list.Count - 1;
        }
        /// <summary>
        /// Deletes the associated token.
        /// </summary>
        /// <param name="bor">The boMaskEditor instance to delete</param>
        /// <returns>The index of the deleted item or -1 if not found</returns>
        public int Delete(borMaskEditor bor)
        {
            if (bor == null)
                return -1;
            int index = _list.IndexOf(bor);
            if (index < 0)
                return -1;
            _list.RemoveAt(index);
            Update();
            NotifyChange();
            return index;
        }
        /// <summary>
        /// Swaps the associate token with the previous or next token.
        /// </summary>
        /// <param name="bor">The boMaskEditor instance to move</param>
        /// <param name="up">true to move up (towards beginning), false to move down (towards end).</param>
        /// <returns>The index of the moved item if so or -1 if not found</returns>
        public int Swap(borMaskEditor bor, bool up)
        {
            if (bor == null)
                return -1;
            int current = _list.IndexOf(bor);
            if (current < 0)
                return -1;
            int next = current;
            if (up)
                next--;
            else
                next++;
            // Moving the first entry up or the last entry down changes nothing and returns -1.
            if (next < 0 || next >= _list.Count)
                return -1;
            _list[current] = _list[next];
            _list[next] = bor;
            Update();
            NotifyChange();
            return next;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The mask always writes every entry, duplicates included. The preview skips a second N
        /// and any K or M entry past mtotal, but it still appends their suffix and spaces.
        /// </summary>
        private void Update()
        {
            StringBuilder tokens = new StringBuilder();
            // The preview starts with the prefix, but the mask does not. FullMask adds the prefix
            // back.
            StringBuilder preview = new StringBuilder(_prefix);
            bool hasN = false;
            byte kindex = 0;
            byte mcount = 0;
            byte mtotal = 0;
            bool suspend = false;
            if (_maskcode)
            {
                //N market number, if present must come first
                //K matrix numbers, must be at the end
                //M matrix codes, if missing from end, results substituted
                mtotal = MaxMatrixTokens;
                if (mtotal > 0)
                {
                    // mtotal is MaxMatrixTokens capped by _dimcount. For example, matrix 1 with a
                    // dimension count of 2 gives 2.
                    if (mtotal > _dimcount)
                        mtotal = _dimcount;
                    // kindex ends up as the position of the last K or M entry among all K and M
                    // entries.
                    foreach (borMaskEditor bor in _list)
                    {
                        if (bor.Mask == MASK_K || bor.Mask == MASK_M)
                            kindex++;
                    }
                }
            }
            foreach (borMaskEditor bor in _list)
            {
                suspend = false;
                if (_maskcode)
                {
                    if (bor.Mask == MASK_N)
                    {
                        if (hasN)
                            suspend = true;
                        else
                            hasN = true;
                    }
                    if (bor.Mask == MASK_K || bor.Mask == MASK_M)
                    {
                        mcount++;
                        if (mcount <= mtotal)
                        {
                            // At the last K or M entry, any missing ones are previewed first. For
                            // example, with mtotal 3 and one M entry, it is previewed twice here
                            // and once below, giving three copies.
                            if (mcount == kindex)
                            {
                                //Add the missing matrix tokens to the preview
                                for (int loop = 0; loop < (mtotal - mcount); loop++)
                                    bor.FormatPreview(preview);
                            }
                        }
                        else
                            suspend = true;
                    }
                }
                bor.FormatMask(tokens);
                bor.FormatSuffix(tokens);
                if (!suspend)
                    bor.FormatPreview(preview);
                bor.FormatSuffix(preview);
            }
            // TrimEnd drops trailing spaces, so the default space after the last text token never
            // shows in Mask or Preview.
            _mask = tokens.ToString().TrimEnd();
            _preview = preview.ToString().TrimEnd();
        }
        /// <summary>
        /// Parses an existing mask into the associated tokens.
        /// </summary>
        private void Parse(string mask, rrMaskTokenBase[] tokens)
        {
            //Reset
            _list.Clear();
            _prefix = string.Empty;
            if (string.IsNullOrEmpty(mask))
                return;
            //Split
            string[] entries = mask.Split(CHAR_MASK);
            if (entries == null || entries.Length < 1)
                return;
            //Look
            List<rrMaskEntry> MaskEntries = new List<rrMaskEntry>();
            _prefix = entries[0];
            for (int x = 1; x < entries.Length; x++)
            {
                rrMaskTokenBase token = null;
                string entry = entries[x];
                //Find longest mask token that matches the start of the string (for instance PARENT would match before P)
                foreach (rrMaskTokenBase baseToken in tokens)
                {
                    if (entry.StartsWith(baseToken.Mask))
                    {
                        if (token == null)
                            token = baseToken;
                        else if (baseToken.Mask.Length > token.Mask.Length)
                            token = baseToken;
                    }
                }
                if (token != null)
                {
                    //Create a mask entry from valid token
                    rrMaskEntry me = new rrMaskEntry(token);
                    //Process the remainder after token
                    string remainder = entry.Substring(token.Mask.Length);
                    // An optional length in braces may follow the token, so "N{3}-" gives Length 3
                    // and the suffix "-". If there is no closing brace, or the content is not a
                    // number from 0 to 255, the braces stay in the suffix.
                    if (remainder.StartsWith(CHAR_LEN1.ToString()))
                    {
                        int index = remainder.IndexOf(CHAR_LEN2.ToString());
                        byte length;
                        if (index > 0 && byte.TryParse(remainder.Substring(1, index - 1), out length))
                        {
                            me.Length = length;
                            remainder = remainder.Substring(index + 1);
                        }
                    }
                    me.Suffix = remainder;
                    //Add
                    MaskEntries.Add(me);
                }
                else if (MaskEntries.Count > 0)
                {
                    //Not a token, add the entire entry to the last suffix
                    rrMaskEntry me = MaskEntries[MaskEntries.Count - 1];
                    // The '%' is put back so that unrecognised text survives a parse and format
                    // round trip unchanged.
                    me.Suffix += CHAR_MASK + entry;
                }
                else
                {
                    //Not a token, must be a prefix
                    _prefix += CHAR_MASK + entry;
                }
            }
            //Scan for spaces for each found entry
            foreach (rrMaskEntry me in MaskEntries)
            {
                // Trailing spaces move from Suffix into Spaces. For example, "-  " becomes the
                // suffix "-" with Spaces 2, which FormatSuffix writes back.
                for (; me.Suffix.EndsWith(CHAR_SPACE.ToString()); me.Spaces++)
                    me.Suffix = me.Suffix.Remove(me.Suffix.Length - 1);
            }
            //Default to single space
            if (!_maskcode && MaskEntries.Count > 0)
            {
                if (MaskEntries[MaskEntries.Count - 1].Spaces == 0)
                    MaskEntries[MaskEntries.Count - 1].Spaces = 1;
            }
            //Add to BindingList
            foreach (rrMaskEntry me in MaskEntries)
            {
                _list.Add(new borMaskEditor(this, me));
            }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Only type 0 allows K and M tokens: matrix 1 allows 3 and matrix 3 allows 1. Every other
        /// combination gives 0.
        /// </summary>
        private byte MaxMatrixTokens
        {
            get
            {
                if (_masktype == 0)
                {
                    switch (_matrix)
                    {
                        case 1:
                            return 3;
                        case 3:
                            return 1;
                    }
                }
                return 0;
            }
        }
        #endregion

        #region Events
        internal void NotifyChange()
        {
            // The mask is rebuilt before the event is raised, so handlers read current values. A
            // null property name means all properties changed.
            Update();
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(null));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

    }
}
