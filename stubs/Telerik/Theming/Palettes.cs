// Stand-in for Telerik UI for WPF: the Windows8 and Windows8Touch theme palettes, the colours and fonts a theme draws with.
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>Fonts of the Windows8 theme.</summary>
    public class Windows8Palette
    {
        /// <summary>
        /// Unlike Telerik's Windows8Palette, which also carries the Windows8 theme's colours such
        /// as AccentColor and MainColor, this stub holds only font sizes and font families.
        /// </summary>
        public static Windows8Palette Palette { get; } = new Windows8Palette();

        public double FontSizeS { get; set; } = 10;

        public double FontSize { get; set; } = 12;

        public double FontSizeL { get; set; } = 14;

        public double FontSizeXL { get; set; } = 16;

        public double FontSizeXXL { get; set; } = 19;

        public double FontSizeXXXL { get; set; } = 24;

        public FontFamily FontFamily { get; set; } = new FontFamily("Segoe UI");

        public FontFamily FontFamilyLight { get; set; } = new FontFamily("Segoe UI Light");

        public FontFamily FontFamilyStrong { get; set; } = new FontFamily("Segoe UI Semibold");
    }

    /// <summary>Colours and fonts of the Windows8Touch theme.</summary>
    public class Windows8TouchPalette
    {
        public static Windows8TouchPalette Palette { get; } = new Windows8TouchPalette();

        public Color AccentColor { get; set; } = Color.FromRgb(0x26, 0xA0, 0xDA);

        public Color MainColor { get; set; } = Colors.White;

        public Color MainForegroundColor { get; set; } = Colors.Black;

        public Color InvertedColor { get; set; } = Colors.Black;

        public Color InvertedForegroundColor { get; set; } = Colors.White;

        public Color LowColor { get; set; } = Color.FromRgb(0xE9, 0xE9, 0xE9);

        public Color MediumColor { get; set; } = Color.FromRgb(0xCC, 0xCC, 0xCC);

        public Color HighColor { get; set; } = Color.FromRgb(0x76, 0x76, 0x76);

        public Color EffectLowColor { get; set; } = Color.FromRgb(0xE1, 0xE1, 0xE1);

        public Color EffectHighColor { get; set; } = Colors.White;

        public Color ValidationColor { get; set; } = Colors.Red;

        public double FontSizeS { get; set; } = 12;

        public double FontSize { get; set; } = 15;

        public double FontSizeL { get; set; } = 20;

        public double FontSizeXL { get; set; } = 24;

        public double FontSizeXXL { get; set; } = 30;

        public FontFamily FontFamily { get; set; } = new FontFamily("Segoe UI");

        public FontFamily FontFamilyLight { get; set; } = new FontFamily("Segoe UI Light");

        public FontFamily FontFamilyStrong { get; set; } = new FontFamily("Segoe UI Semibold");
    }
}
