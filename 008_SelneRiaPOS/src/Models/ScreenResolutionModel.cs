/*
 * Lists seven fixed screen sizes, smallest first, as a bindable collection. Each Height sits below
 * the height in its ResolutionName: by 20 for the first five entries and by 50 for the last two.
 * ThemeHelper.GetBestFontSize matches these exact Height values to pick a base font size, so
 * changing one here makes that entry fall back to 14.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Models
{
    public class ScreenResolutionModel : IScreenResolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public string ResolutionName { get; set; }
    }

    public class ScreenResolutions : ObservableCollection<ScreenResolutionModel>
    {
        public ScreenResolutions()
        {
            // One variable is reused, but each block creates a new instance before assigning, so
            // every entry is a separate object.
            var accept = new ScreenResolutionModel();
            accept.Width = 800;
            accept.Height = 580;
            accept.ResolutionName = "800x600";
            this.Add(accept);

            accept = new ScreenResolutionModel();
            accept.Width = 1024;
            accept.Height = 748;
            accept.ResolutionName = "1024x768";
            this.Add(accept);

            accept = new ScreenResolutionModel();
            accept.Width = 1152;
            accept.Height = 844;
            accept.ResolutionName = "1152x864";
            this.Add(accept);

            accept = new ScreenResolutionModel();
            accept.Width = 1280;
            accept.Height = 940;
            accept.ResolutionName = "1280x960";
            this.Add(accept);

            accept = new ScreenResolutionModel();
            accept.Width = 1400;
            accept.Height = 1030;
            accept.ResolutionName = "1400x1050";
            this.Add(accept);

            accept = new ScreenResolutionModel();
            accept.Width = 1600;
            accept.Height = 1150;
            accept.ResolutionName = "1600x1200";
            this.Add(accept);

            accept = new ScreenResolutionModel();
            accept.Width = 2600;
            accept.Height = 1550;
            accept.ResolutionName = "2600x1600";
            this.Add(accept);
        }
    }
}
