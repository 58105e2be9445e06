using System.Drawing;

namespace MELDADEX.Central.Admin.ResMgr
{
    /// <summary>
    /// The resource manager's tool images: blank placeholders of the tools' size.
    /// </summary>
    public static class ImgMenuApp
    {
        public static Bitmap ResMgrLoad { get { return new Bitmap(24, 24); } }

        public static Bitmap ResMgrFilter { get { return new Bitmap(24, 24); } }
    }
}
