/*
 * Cancels system DPI scaling for its child: once loaded, it applies the inverse of its
 * presentation source's device transform as its layout transform.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelneRia.POS.Helpers
{
    /// <summary>
    /// Decorator that adjusts layout transform to accomodate different DPI when rendering child elements
    /// </summary>
    public class DpiDecorator : Decorator
    {
        public DpiDecorator()
        {
            Loaded += (s, e) =>
            {
                var presentationSource = PresentationSource.FromVisual(this);
                var dpiTransform = presentationSource.CompositionTarget.TransformToDevice;
                // At 144 DPI M11 is 1.5, giving a scale of about 0.667, so each child layout unit
                // lands on one device pixel.
                var dpiScaleTransform = new ScaleTransform(1 / dpiTransform.M11, 1 / dpiTransform.M22);
                if (dpiScaleTransform.CanFreeze)
                    dpiScaleTransform.Freeze();
                LayoutTransform = dpiScaleTransform;
            };
        }
    }
}
