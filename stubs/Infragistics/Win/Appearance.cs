// Stand-in for the Infragistics WinForms controls: appearances. They only style a control, so
// they are plain properties here; the controls keep the look of their System.Windows.Forms base.
using System.Drawing;

namespace Infragistics.Win
{
    public abstract class AppearanceBase
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public object Image { get; set; }
        public VAlign ImageVAlign { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public Alpha ThemedElementAlpha { get; set; }
        public FontData FontData { get; } = new FontData();
        public HAlign ImageHAlign { get; set; }
        public Alpha BorderAlpha { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public System.Drawing.Color BorderColor3DBase { get; set; }
        public ImageBackgroundStyle ImageBackgroundStyle { get; set; }
        public object ImageBackground { get; set; }

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)System.Enum.Parse(typeof(HAlign), value); }
        }

        public string TextVAlignAsString
        {
            get { return TextVAlign.ToString(); }
            set { TextVAlign = (VAlign)System.Enum.Parse(typeof(VAlign), value); }
        }

        public Color BackColorDisabled { get; set; }
        public Color ForeColorDisabled { get; set; }
    }

    public class Appearance : AppearanceBase
    {
        public Appearance()
        {
        }

        public Appearance(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
    }

    public class AppearanceData : AppearanceBase
    {
    }

    public class FontData
    {
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Strikeout { get; set; }
        public DefaultableBoolean Italic { get; set; }

        public string BoldAsString
        {
            get { return Bold.ToString(); }
            set { Bold = (DefaultableBoolean)System.Enum.Parse(typeof(DefaultableBoolean), value); }
        }
    }
}
