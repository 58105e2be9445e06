/*
 * Sets colors and font sizes on the static Palette instances of Telerik's Windows8 and
 * Windows8Touch palettes. ApplyDarkTheme and ApplyLightTheme each overwrite the touch palette's
 * color slots with a fixed scheme. SetThemeFontSize derives a ladder of sizes for both palettes
 * from one base size. GetBestFontSize maps a window height to such a base size, keyed on the same
 * heights that ScreenResolutions lists, so its result can be passed to SetThemeFontSize. Two
 * private methods are marked obsolete with the error flag, so any call to them fails to compile.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SelneRia.POS.Helpers
{
    public class ThemeHelper
    {
        /// <summary>
        /// Fills every touch palette color slot that ApplyLightTheme sets, plus ValidationColor.
        /// The dark background doubles as EffectHighColor, and the blue accent doubles as LowColor.
        /// </summary>
        public static void ApplyDarkTheme()
        {
            // ColorConverter parses each six-digit hex string into a Color; with no alpha digits,
            // the result is fully opaque.
            var bkg= (Color)ColorConverter.ConvertFromString("#222222");
            var accentLow = (Color)ColorConverter.ConvertFromString("#007ACC");
            var accentHigh = (Color)ColorConverter.ConvertFromString("#1E1E1E");
            var a= (Color)ColorConverter.ConvertFromString("#2D2D2D");

            Telerik.Windows.Controls.Windows8TouchPalette.Palette.AccentColor = accentLow;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MainColor = bkg;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MainForegroundColor = Colors.WhiteSmoke;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.EffectHighColor = bkg;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.EffectLowColor = accentHigh;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.ValidationColor = Colors.Red;

            Telerik.Windows.Controls.Windows8TouchPalette.Palette.InvertedForegroundColor = Colors.WhiteSmoke;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.InvertedColor = Colors.WhiteSmoke;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.LowColor = accentLow;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MediumColor = Colors.SteelBlue;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.HighColor = Colors.GhostWhite;


        }

        /// <summary>
        /// Sets ten touch palette colors from eight-digit strings whose leading FF is full alpha.
        /// ValidationColor is not touched, so it keeps the last value assigned, such as Red after
        /// ApplyDarkTheme.
        /// </summary>
        public static void ApplyLightTheme()
        {
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.AccentColor = (Color)ColorConverter.ConvertFromString("#FF26A0DA");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MainColor = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MediumColor = (Color)ColorConverter.ConvertFromString("#FFCCCCCC");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.HighColor = (Color)ColorConverter.ConvertFromString("#FF767676");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.LowColor = (Color)ColorConverter.ConvertFromString("#FFE9E9E9");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.InvertedColor = (Color)ColorConverter.ConvertFromString("#FF000000");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.InvertedForegroundColor = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MainForegroundColor = (Color)ColorConverter.ConvertFromString("#FF000000");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.EffectHighColor = (Color)ColorConverter.ConvertFromString("#FFFFFFFF");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.EffectLowColor = (Color)ColorConverter.ConvertFromString("#FFE1E1E1");
        }

        /// <summary>
        /// Rebuilds both palettes' size ladders from one base size and resets their font families
        /// on every call. With a base of 14, the Windows8 palette gets S 12.6, L 15.4, XL 18.2, XXL
        /// 21 and XXXL 25.2.
        /// </summary>
        public static void SetThemeFontSize(double newFontSize)
        {
            Telerik.Windows.Controls.Windows8Palette.Palette.FontSize = newFontSize;
            Telerik.Windows.Controls.Windows8Palette.Palette.FontSizeS = newFontSize * 0.9;
            Telerik.Windows.Controls.Windows8Palette.Palette.FontSizeL = newFontSize * 1.1;
            Telerik.Windows.Controls.Windows8Palette.Palette.FontSizeXL = newFontSize * 1.3;
            Telerik.Windows.Controls.Windows8Palette.Palette.FontSizeXXL = newFontSize * 1.5;
            Telerik.Windows.Controls.Windows8Palette.Palette.FontSizeXXXL = newFontSize * 1.8;
            Telerik.Windows.Controls.Windows8Palette.Palette.FontFamily = new FontFamily("Segoe UI");
            Telerik.Windows.Controls.Windows8Palette.Palette.FontFamilyLight = new FontFamily("Segoe UI Light");
            Telerik.Windows.Controls.Windows8Palette.Palette.FontFamilyStrong = new FontFamily("Segoe UI Semibold");


            // The touch palette steps up faster and stops at XXL: with a base of 14 it gets S
            // 12.6, L 16.8, XL 21 and XXL 25.2.
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontSize = newFontSize;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontSizeS = newFontSize * 0.9 ;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontSizeL = newFontSize * 1.2;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontSizeXL = newFontSize * 1.5;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontSizeXXL = newFontSize * 1.8;
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontFamily = new FontFamily("Segoe UI");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontFamilyLight = new FontFamily("Segoe UI Light");
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.FontFamilyStrong = new FontFamily("Segoe UI Semibold");
        }

        /// <summary>
        /// Picks a base font size by exact match of windowHeight against the seven heights in
        /// ScreenResolutions; taller heights give larger sizes. Any other nonzero height yields 14,
        /// and zero yields 26. For example, 748 returns 11, while 750 or 748.5 falls through to 14.
        /// </summary>
        public static double GetBestFontSize(double windowHeight)
        {
            // Reads the desktop DPI through a GDI+ Graphics created for the null window handle.
            var g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            // At 96 DPI the factor is 1; at 120 DPI it is 0.8, so newHeight becomes windowHeight ×
            // 1.25.
            var scaleX = 96 / g.DpiX;
            var scaleY = 96 / g.DpiY;
            var newHeight = windowHeight / scaleX;

            // newHeight is zero only when windowHeight is zero, so this test separates just that
            // case. The matches below compare the unscaled windowHeight, so the DPI factor never
            // changes which size is returned.
            if (newHeight != 0)
            {
                if (windowHeight == 580) //800x600 at 96
                {
                    return 9;
                }
                else if (windowHeight == 748)  //1024x768 at 96
                {
                    return 11;
                }
                else if (windowHeight == 844)  //1152x864 at 96
                {
                    return 12;
                }
                else if (windowHeight == 940) //1280x960 at 96
                {
                    return 14;
                }
                else if (windowHeight == 1030) //1400x1050  at 96
                {
                    return 15;
                }
                else if (windowHeight == 1150) //1600x1200 at 96
                {
                    return 16;
                }
                else if (windowHeight == 1550) //2600x1600 at 96
                {
                    return 20;
                }
                else
                    return 14;
            }
            else
                return 26;
        }

        /// <summary>
        /// Obsolete with error set to true, so any reference stops compilation. It would set a grey
        /// scheme whose HighColor has alpha 76 of 255, about 30 percent opacity.
        /// </summary>
        [Obsolete("deprecated", true)]
        private static void ApplyTheme2()
        {
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MainForegroundColor = Color.FromArgb(255, 221, 221, 221);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.InvertedForegroundColor = Color.FromArgb(255, 51, 51, 51);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.AccentColor = Color.FromArgb(255, 205, 205, 205);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MainColor = Color.FromArgb(255, 51, 51, 51);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.EffectLowColor = Color.FromArgb(255, 87, 88, 89);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.EffectHighColor = Color.FromArgb(255, 87, 88, 89);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.InvertedColor = Color.FromArgb(255, 224, 225, 226);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.LowColor = Color.FromArgb(255, 33, 34, 36);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.MediumColor = Color.FromArgb(255, 112, 112, 112);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.HighColor = Color.FromArgb(76, 224, 225, 226);
            Telerik.Windows.Controls.Windows8TouchPalette.Palette.ValidationColor = Color.FromArgb(255, 154, 0, 0);
        }

        /// <summary>
        /// Also a compile error to call. It empties the application's merged dictionaries and
        /// rebuilds them in order: control theme, Telerik theme assemblies, then the extension
        /// stylesheet. For a repeated key, WPF uses the dictionary added last, so the extension
        /// file overrides the theme.
        /// </summary>
        [Obsolete("Depricated", true)]
        private static void LoadTheme(string themeName)
        {
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/SelneRia.Core.GUI.WPF.Themes;component/RHPOSControlTheme.xaml", UriKind.RelativeOrAbsolute) });
            // themeName becomes part of the assembly name, so "Windows8" reads from
            // Telerik.Windows.Themes.Windows8.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/System.Windows.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Input.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Navigation.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Docking.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.GridView.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Chart.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(string.Format("/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.DataVisualization.xaml", themeName), UriKind.RelativeOrAbsolute) });
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/XAMLStylesheets/TelerikThemeExt.xaml", UriKind.RelativeOrAbsolute) });
        }
    }
}
