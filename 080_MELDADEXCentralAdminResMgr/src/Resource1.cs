using System.Drawing;

namespace MELDADEX.Central.Admin.ResMgr
{
    /// <summary>
    /// The large images of the resource manager's save and export tools: blank placeholders.
    /// </summary>
    public static class Resource1
    {
        public static Bitmap Save_8_48 { get { return new Bitmap(48, 48); } }

        public static Bitmap GeneratResources { get { return new Bitmap(48, 48); } }
    }
}
