using System.Windows;

namespace MELDADEX.Central.Communication.Assistant.Helpers
{
    public static class WindowHelper
    {
        /// <summary>
        /// Shows the sub-title after the window's own title: "Title - SubTitle".
        /// </summary>
        public static void SetSubTitle(Window window, string subTitle)
        {
            if (window == null)
            {
                return;
            }
            var title = window.Title?.Split(new[] { " - " }, 2, System.StringSplitOptions.None)[0];
            window.Title = string.IsNullOrEmpty(subTitle) ? title : $"{title} - {subTitle}";
        }
    }
}
