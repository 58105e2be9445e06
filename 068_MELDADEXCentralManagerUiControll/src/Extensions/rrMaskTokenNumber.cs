/*
 * Formats a number preview: an empty value becomes "1", and it is left-padded with zeros to the
 * given or default width, e.g. 5 gives "00001". Longer values are not cut.
 */
namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    public class rrMaskTokenNumber : rrMaskTokenBase
    {
        private byte _length;

        public rrMaskTokenNumber(string mask, string name, byte length) : base(mask, name)
        {
            _length = length;
        }
        public override string  Format(string text, byte length)
        {
            string value = string.IsNullOrEmpty(text) ? "1" : text;
 	        if (length == 0)
                length = _length;
            if (length > value.Length)
                return value.PadLeft(length, '0');
            return value;
        }
    }
}
