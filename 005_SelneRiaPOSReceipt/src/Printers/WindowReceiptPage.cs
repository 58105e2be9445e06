/*
 * Lays out receipt content on a fixed-size WPF panel by stacking elements downward from a cursor
 * and recording each element's offsets in the attached Position property. Callers check space with
 * CanAddContent, or use the Try methods, before adding, because AddContent places the element at
 * the current top and shrinks the remaining height without checking. UpdateMargin resets the edges
 * and the usable area. A NaN page height makes the page unbounded: the available height is
 * infinite and Height grows with the content.
 */
using System;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Receipt.Printers
{
  public class WindowReceiptPage : Panel
  {
    public static readonly DependencyProperty VerticalItemSpacingProperty = DependencyProperty.Register(nameof (VerticalItemSpacing), typeof (double), typeof (WindowReceiptPage), new PropertyMetadata(0.0));
    public static readonly DependencyProperty HorizontalItemSpacingProperty = DependencyProperty.Register(nameof (HorizontalItemSpacing), typeof (double), typeof (WindowReceiptPage), new PropertyMetadata(4.0));
    private readonly double pageWidth;
    private readonly double pageHeight;
    private Size availableSize;
    private double left;
    private double right;
    private double top;
    /// <summary>
    /// Left and Top are absolute offsets. A Right or Bottom that is not NaN stretches the child to
    /// that inset from the page edge, while NaN keeps its desired size.
    /// </summary>
    public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached("Position", typeof (Thickness), typeof (WindowReceiptPage));

    public WindowReceiptPage(PageMediaSize pageSize)
      : this(pageSize.Width, pageSize.Height)
    {
    }

    public WindowReceiptPage(double? width, double? height)
    {
      // Only null dimensions fall back to the defaults, so a NaN height is kept and marks an
      // unbounded page.
      this.pageWidth = width ?? 816.0;
      this.pageHeight = height ?? 1056.0;
      this.Height = double.IsNaN(this.PageHeight) ? 0.0 : this.PageHeight;
      this.Width = this.PageWidth;
      // A zero margin sets the cursor and the available area from the page size alone.
      this.UpdateMargin(new Thickness());
      this.Resources.MergedDictionaries.Add(new ResourceDictionary()
      {
        Source = new Uri("/SelneRia.POS.Receipt;component/Resource/ReceiptResources.xaml", UriKind.Relative)
      });
    }

    public double VerticalItemSpacing
    {
      get => (double) this.GetValue(WindowReceiptPage.VerticalItemSpacingProperty);
      set => this.SetValue(WindowReceiptPage.VerticalItemSpacingProperty, value);
    }

    public double HorizontalItemSpacing
    {
      get => (double) this.GetValue(WindowReceiptPage.HorizontalItemSpacingProperty);
      set => this.SetValue(WindowReceiptPage.HorizontalItemSpacingProperty, value);
    }

    public Thickness PageMargin { get; private set; }

    public double PageWidth => this.pageWidth;

    public double PageHeight => this.pageHeight;

    public static void SetPosition(UIElement element, Thickness value) => element.SetValue(WindowReceiptPage.PositionProperty, value);

    public static Thickness GetPosition(UIElement element) => (Thickness) element.GetValue(WindowReceiptPage.PositionProperty);

    public bool TryAddContent(FrameworkElement content)
    {
      if (!this.CanAddContent(content))
        return false;
      this.AddContent(content);
      return true;
    }

    public bool TryAddContentIsImage(FrameworkElement content)
    {
      if (!this.CanAddContent(content))
        return false;
      this.AddContentIsImage(content);
      return true;
    }

    public bool CanAddContent(FrameworkElement content)
    {
      // Panels are measured with unlimited height, so their full content height is what gets
      // compared with the remaining space.
      if (content is Panel)
        content.Measure(new Size(this.availableSize.Width, double.PositiveInfinity));
      else
        content.Measure(this.availableSize);
      return content.DesiredSize.Height <= this.availableSize.Height;
    }

    public void AddContent(FrameworkElement content)
    {
      content.Measure(this.availableSize);
      Size desiredSize = content.DesiredSize;
      // Caps the element's width to the usable width. AddContentIsImage differs from this method
      // only by skipping this step.
      if (content.MaxWidth > this.availableSize.Width || double.IsNaN(content.MaxWidth))
        content.MaxWidth = this.availableSize.Width;
      double left = this.left;
      double right = double.NaN;
      // Example: usable width 300, desired width 100 and left edge 20 give left 120 when centered
      // and 220 when right-aligned. Stretch keeps left at 20 and records the right inset, so
      // ArrangeOverride sizes the width from both edges.
      switch (content.HorizontalAlignment)
      {
        case HorizontalAlignment.Center:
          left += (this.availableSize.Width - desiredSize.Width) / 2.0;
          break;
        case HorizontalAlignment.Right:
          left += this.availableSize.Width - desiredSize.Width;
          break;
        case HorizontalAlignment.Stretch:
          right = this.right;
          break;
      }
      Thickness thickness = new Thickness()
      {
        Top = this.top,
        Left = left,
        Right = right,
        Bottom = double.NaN
      };
      WindowReceiptPage.SetPosition(content, thickness);
      this.Children.Add(content);
      // Spacing is taken from the remaining height only while more than the spacing is left, but
      // the top cursor always advances by height plus spacing.
      this.availableSize.Height -= desiredSize.Height;
      if (this.availableSize.Height > this.VerticalItemSpacing)
        this.availableSize.Height -= this.VerticalItemSpacing;
      this.top += desiredSize.Height + this.VerticalItemSpacing;
      // Only an unbounded page grows its Height to the new bottom of its content.
      if (!double.IsNaN(this.PageHeight) || this.Height >= this.top)
        return;
      this.Height = this.top;
    }

    public void AddContentIsImage(FrameworkElement content)
    {
      content.Measure(this.availableSize);
      Size desiredSize = content.DesiredSize;
      double left = this.left;
      double right = double.NaN;
      switch (content.HorizontalAlignment)
      {
        case HorizontalAlignment.Center:
          left += (this.availableSize.Width - desiredSize.Width) / 2.0;
          break;
        case HorizontalAlignment.Right:
          left += this.availableSize.Width - desiredSize.Width;
          break;
        case HorizontalAlignment.Stretch:
          right = this.right;
          break;
      }
      Thickness thickness = new Thickness()
      {
        Top = this.top,
        Left = left,
        Right = right,
        Bottom = double.NaN
      };
      WindowReceiptPage.SetPosition(content, thickness);
      this.Children.Add(content);
      this.availableSize.Height -= desiredSize.Height;
      if (this.availableSize.Height > this.VerticalItemSpacing)
        this.availableSize.Height -= this.VerticalItemSpacing;
      this.top += desiredSize.Height + this.VerticalItemSpacing;
      if (!double.IsNaN(this.PageHeight) || this.Height >= this.top)
        return;
      this.Height = this.top;
    }

    public void UpdateMargin(Thickness margin)
    {
      // A Top of zero or NaN keeps the current cursor, so a margin change mid-page continues below
      // existing content, while a positive Top moves the cursor to that offset. Other sides keep
      // their previous values only when negative or NaN, and zero is accepted.
      if (margin.Top <= 0.0 || double.IsNaN(margin.Top))
        margin.Top = this.top;
      if (margin.Bottom < 0.0 || double.IsNaN(margin.Bottom))
        margin.Bottom = this.PageMargin.Bottom;
      if (margin.Left < 0.0 || double.IsNaN(margin.Left))
        margin.Left = this.left;
      if (margin.Right < 0.0 || double.IsNaN(margin.Right))
        margin.Right = this.right;
      this.PageMargin = margin;
      // Remaining height is measured from the cursor, because Top here is the cursor position
      // rather than the page top.
      this.availableSize = new Size(Math.Max(this.PageWidth - this.PageMargin.Left - this.PageMargin.Right, 0.0), double.IsNaN(this.PageHeight) ? double.PositiveInfinity : Math.Max(this.PageHeight - this.PageMargin.Top - this.PageMargin.Bottom, 0.0));
      this.left = this.PageMargin.Left;
      this.top = this.PageMargin.Top;
      this.right = this.PageMargin.Right;
    }

    /// <summary>
    /// Reports the page's own size and ignores the children, which are measured when they are
    /// added.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize) => new Size(this.Width, this.Height);

    protected override Size ArrangeOverride(Size finalSize)
    {
      foreach (UIElement child in this.Children)
      {
        Thickness position = WindowReceiptPage.GetPosition(child);
        // NaN offsets fall back to the current margin edges. AddContent always sets Bottom to NaN,
        // so heights come from DesiredSize.
        double left = double.IsNaN(position.Left) ? this.left : position.Left;
        double top = double.IsNaN(position.Top) ? this.top : position.Top;
        double width = double.IsNaN(position.Right) ? child.DesiredSize.Width : Math.Max(this.Width - left - position.Right, 0.0);
        double height = double.IsNaN(position.Bottom) ? child.DesiredSize.Height : Math.Max(this.Height - top - position.Bottom, 0.0);
        Rect rect = new Rect(left, top, width, height);
        child.Arrange(rect);
      }
      return new Size(this.Width, this.Height);
    }
  }
}
