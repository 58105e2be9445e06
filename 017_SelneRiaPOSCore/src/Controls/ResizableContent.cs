/*
 * ContentControl whose size the user changes by dragging a thumb from its template, on the side
 * given by Dock. While dragging, a DragAdorner draws a half-transparent copy of the thumb offset
 * by the drag distance. The new Width or Height is applied only when the drag completes, after
 * which the adorner returns to zero offset. Drag handlers are attached in OnApplyTemplate and
 * again on Loaded, each time removed first so only one copy stays, and are detached on Unloaded.
 * Double-clicking the thumb returns Width to automatic sizing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SelneRia.POS.Core.Controls
{
    [TemplatePart(Name = PARTResizeThumb, Type = typeof(Thumb))]
    public class ResizableContent : ContentControl
    {
        private const string PARTResizeThumb = "PART_ResizeThumb";

        public static readonly DependencyProperty ResizeBarWidthProperty =
            DependencyProperty.Register(nameof(ResizeBarWidth), typeof(double), typeof(ResizableContent), new PropertyMetadata(5.0));

        /// <summary>
        /// Chooses the axis and the sign used in ResizeThumb_DragCompleted; defaults to Left.
        /// </summary>
        public static readonly DependencyProperty DockProperty =
            DependencyProperty.Register(nameof(Dock), typeof(Dock), typeof(ResizableContent), new PropertyMetadata(Dock.Left));

        private Thumb resizeThumb;
        /// <summary>
        /// Created in OnApplyTemplate; null while no thumb has been found.
        /// </summary>
        private DragAdorner adorner;

        static ResizableContent()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizableContent), new FrameworkPropertyMetadata(typeof(ResizableContent)));
        }

        public ResizableContent()
        {
            this.Loaded += new RoutedEventHandler(ResizableContent_Loaded);
        }

        public double ResizeBarWidth
        {
            get { return (double)GetValue(ResizeBarWidthProperty); }
            set { SetValue(ResizeBarWidthProperty, value); }
        }

        public Dock Dock
        {
            get { return (Dock)GetValue(DockProperty); }
            set { SetValue(DockProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            resizeThumb = this.GetTemplateChild(PARTResizeThumb) as Thumb;
            // MouseDoubleClick is not attached here; it is added on Loaded.
            if (resizeThumb != null)
            {
                resizeThumb.DragDelta -= new DragDeltaEventHandler(ResizeThumb_DragDelta);
                resizeThumb.DragCompleted -= new DragCompletedEventHandler(ResizeThumb_DragCompleted);

                resizeThumb.DragDelta += new DragDeltaEventHandler(ResizeThumb_DragDelta);
                resizeThumb.DragCompleted += new DragCompletedEventHandler(ResizeThumb_DragCompleted);

                // Null when no adorner layer is above the thumb; the adorner then still tracks X
                // and Y but is not drawn.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(resizeThumb);
                adorner = new DragAdorner(resizeThumb);
                // Keeps the preview from taking mouse input away from the thumb.
                adorner.IsHitTestVisible = false;
                if (layer != null)
                {
                    layer.Add(adorner);
                }
            }
        }

        /// <summary>
        /// When Width or Height is explicitly set, it is overwritten with the arranged size, so a
        /// fixed value follows what the parent gives. Example: Width 200 arranged at 150 becomes
        /// 150. Automatic (NaN) sizes are left alone.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (!Double.IsNaN(this.Width))
            {
                this.Width = arrangeBounds.Width;
            }
            if (!Double.IsNaN(this.Height))
            {
                this.Height = arrangeBounds.Height;
            }

            return base.ArrangeOverride(arrangeBounds);
        }

        private void ResizableContent_Loaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded += new RoutedEventHandler(ResizableContent_Unloaded);

            if (resizeThumb != null)
            {
                resizeThumb.DragDelta -= new DragDeltaEventHandler(ResizeThumb_DragDelta);
                resizeThumb.DragCompleted -= new DragCompletedEventHandler(ResizeThumb_DragCompleted);
                resizeThumb.MouseDoubleClick -= new MouseButtonEventHandler(ResizeThumb_MouseDoubleClick);

                resizeThumb.DragDelta += new DragDeltaEventHandler(ResizeThumb_DragDelta);
                resizeThumb.DragCompleted += new DragCompletedEventHandler(ResizeThumb_DragCompleted);
                resizeThumb.MouseDoubleClick += new MouseButtonEventHandler(ResizeThumb_MouseDoubleClick);
            }

            this.LayoutUpdated +=new EventHandler(ResizableContent_LayoutUpdated);
            // Forces a layout pass at once rather than waiting for the dispatcher.
            this.UpdateLayout();
        }

        private void ResizableContent_LayoutUpdated(object sender, EventArgs e)
        {
            
        }

        private void ResizableContent_Unloaded(object sender, RoutedEventArgs e)
        {
            if (resizeThumb != null)
            {
                resizeThumb.DragDelta -= new DragDeltaEventHandler(ResizeThumb_DragDelta);
                resizeThumb.DragCompleted -= new DragCompletedEventHandler(ResizeThumb_DragCompleted);
                resizeThumb.MouseDoubleClick -= new MouseButtonEventHandler(ResizeThumb_MouseDoubleClick);
            }

            this.LayoutUpdated -= new EventHandler(ResizableContent_LayoutUpdated);
        }

        private void ResizeThumb_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // NaN lets layout size the width from content and parent again.
            this.Width = Double.NaN;
        }

        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Example with ActualWidth 200: Dock Left with HorizontalChange -30 gives Width 230,
            // and Dock Right with +30 also gives 230. A result below zero, such as Left with +250,
            // is clamped to 0.
            switch (Dock)
            {
                case System.Windows.Controls.Dock.Left:
                    this.Width = Math.Max(this.ActualWidth - e.HorizontalChange, 0);
                    break;
                case System.Windows.Controls.Dock.Right:
                    this.Width = Math.Max(this.ActualWidth + e.HorizontalChange, 0);
                    break;
                case System.Windows.Controls.Dock.Top:
                    this.Height = Math.Max(this.ActualHeight - e.VerticalChange, 0);
                    break;
                case System.Windows.Controls.Dock.Bottom:
                    this.Height = Math.Max(this.ActualHeight + e.VerticalChange, 0);
                    break;
            }

            // Resets the preview so that it sits over the thumb again.
            adorner.X = 0;
            adorner.Y = 0;
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // No adorner exists until a template supplying the thumb is applied.
            if (adorner == null)
            {
                return;
            }

            // Left and Right move the preview only horizontally, and Top and Bottom only
            // vertically, matching the axis that DragCompleted resizes.
            switch (Dock)
            {
                case Dock.Left:
                    adorner.X = e.HorizontalChange;
                    break;
                case Dock.Top:
                    adorner.Y = e.VerticalChange;
                    break;
                case Dock.Right:
                    adorner.X = e.HorizontalChange;
                    break;
                case Dock.Bottom:
                    adorner.Y = e.VerticalChange;
                    break;
            }
        }

    }

    /// <summary>
    /// Adorner that paints a VisualBrush of its adorned element at half opacity, shifted by X and
    /// Y. AffectsRender makes each X or Y change redraw it.
    /// </summary>
    internal class DragAdorner : Adorner
    {
        public static readonly DependencyProperty XProperty = DependencyProperty.Register("X", typeof(double), typeof(DragAdorner), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty YProperty = DependencyProperty.Register("Y", typeof(double), typeof(DragAdorner), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        private VisualBrush brush;
        /// <summary>
        /// A Pen with no brush, so the rectangle gets no visible outline.
        /// </summary>
        private Pen pen = new Pen();

        protected internal DragAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            brush = new VisualBrush(adornedElement);
            this.Opacity = .5;
        }

        public double X
        {
            get { return (double)GetValue(XProperty); }
            set { SetValue(XProperty, value); }
        }
        public double Y
        {
            get { return (double)GetValue(YProperty); }
            set { SetValue(YProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The copy keeps the adorned element's rendered size and moves only its origin.
            drawingContext.DrawRectangle(brush, pen, new Rect(new Point(X, Y), this.AdornedElement.RenderSize));
        }
    }
}
