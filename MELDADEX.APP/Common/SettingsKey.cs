/*
 * Reads and writes the settings of one key as attributes on an XElement that belongs to a
 * SettingsFile. Getters return the caller's default when an attribute is missing or can't be
 * parsed. Every Store call sets the attribute and then saves the whole file, so several stores
 * mean several saves. Points and sizes are stored as two invariant-culture integers joined by a
 * comma, such as "10,20".
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// One key of a settings file: its values are the attributes of the key's element. A stored
    /// value is written to the file at once.
    /// </summary>
    public class SettingsKey
    {
        private readonly SettingsFile _file;
        private readonly XElement _element;

        internal SettingsKey(SettingsFile file, XElement element)
        {
            _file = file;
            _element = element;
        }

        public string ToXml()
        {
            return _element.ToString();
        }

        public string GetSetting(string name, string defaultValue)
        {
            XAttribute attr = _element.Attribute(name);
            return attr == null ? defaultValue : attr.Value;
        }

        public bool GetSetting(string name, bool defaultValue)
        {
            bool value;
            // bool.TryParse accepts "true" or "false" in any letter case. Anything else, or a
            // missing attribute, gives the default.
            return bool.TryParse(GetSetting(name, (string)null), out value) ? value : defaultValue;
        }

        public Point GetPoint(string name, Point defaultValue)
        {
            int[] v = GetInts(name);
            return v == null ? defaultValue : new Point(v[0], v[1]);
        }

        public Size GetSize(string name, Size defaultValue)
        {
            int[] v = GetInts(name);
            return v == null ? defaultValue : new Size(v[0], v[1]);
        }

        public void StoreSetting(string name, string value)
        {
            // SetAttributeValue with a null value removes the attribute, so a later read returns
            // the default.
            _element.SetAttributeValue(name, value);
            _file.Save();
        }

        public void StoreSetting(string name, bool value)
        {
            // bool.ToString writes "True" or "False", which GetSetting(name, bool) reads back.
            StoreSetting(name, value.ToString());
        }

        public void StorePoint(string name, Point value)
        {
            StoreSetting(name, string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.X, value.Y));
        }

        public void StoreSize(string name, Size value)
        {
            StoreSetting(name, string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.Width, value.Height));
        }

        private int[] GetInts(string name)
        {
            string text = GetSetting(name, (string)null);
            // For example, "12,34" gives {12, 34}, and "12, 34" also works because
            // NumberStyles.Integer allows surrounding spaces. "12", "1,2,3" and "a,5" all give
            // null, so the caller gets the default.
            if (string.IsNullOrEmpty(text)) return null;
            string[] parts = text.Split(',');
            int a, b;
            if (parts.Length != 2
                || !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out a)
                || !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
            {
                return null;
            }
            return new[] { a, b };
        }
    }
}
