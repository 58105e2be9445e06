/*
 * Produces a scaled-down copy of an image file and returns the path the caller should display.
 * That is the thumbnail path when one is written or kept, and the original path when the image is
 * already small enough or any step fails.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Interop;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class ImageHelper
    {
        public static string GenerateThumbnail(string imagePath, string thumbPath, int thumbSize, bool overwrite = true)
        {
            try
            {

                if (File.Exists(thumbPath))
                {
                    // With overwrite false, an existing thumbnail is returned as is, without
                    // opening or checking the source image.
                    if (overwrite)
                    {
                        File.Delete(thumbPath);
                    }
                    else
                    {
                        return thumbPath;
                    }
                }

                using (Image image = Image.FromFile(imagePath))
                {
                // An image that fits inside the thumbSize square is not resized. The original path
                // is returned and no thumbnail is written.
                if (image.Width <= thumbSize && image.Height <= thumbSize)
                {
                    return imagePath;
                }

                var newWidth = thumbSize;
                var newHeight = thumbSize;
                // The longer side becomes thumbSize and the other side keeps the ratio, truncated
                // by the int cast. For example, 800x600 with thumbSize 200 gives 200x150.
                if (image.Width > image.Height)
                {
                    newHeight = (int)(((double)thumbSize / image.Width) * image.Height);
                }
                else
                {
                    newWidth = (int)(((double)thumbSize / image.Height) * image.Width);
                }

                var thumb = image.GetThumbnailImage(newWidth, newHeight, () => false, IntPtr.Zero);
                thumb.Save(thumbPath);
                return thumbPath;
                }
            }
            catch (Exception exc)
            {
                // Every exception is logged, and the source path is still returned so the caller
                // always has an image to show.
                Logger.WriteErrorWithoutPopError(exc.ToString(), true);
                return imagePath;
            }
        }
    }
}
