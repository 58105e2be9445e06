/*
 * Turns template inch measurements into WPF units at 96 per inch, scaled by the ratio of the
 * target page media size to the template paper size. Setting PageMediaSize or TemplatePaperSize
 * recomputes the scale. Each font push or pop recomputes CurrentFontSize from the current font.
 */
using SelneRia.POS.Receipt.Models.ReceiptNode;
using System.Printing;
using System.Windows;

namespace SelneRia.POS.Receipt.Printers
{
  public class WindowPrintContext : PrintContext
  {
    public const int DPI = 96;
    private PageMediaSize pageMediaSize;
    private Size templatePaperSize;

    public WindowPrintContext()
      : this(false)
    {
    }

    public WindowPrintContext(bool printOnePage)
    {
      this.PrintOnePage = printOnePage;
      this.ScaleX = 1.0;
      this.ScaleY = 1.0;
      this.CurrentStartPage = 0;
    }

    public bool PrintOnePage { get; }

    public PrintQueue PrintQueue { get; set; }

    public PageMediaSize PageMediaSize
    {
      get => this.pageMediaSize;
      set
      {
        if (this.pageMediaSize == value)
          return;
        this.pageMediaSize = value;
        this.CalculateScale();
      }
    }

    public Size TemplatePaperSize
    {
      get => this.templatePaperSize;
      set
      {
        if (!(this.templatePaperSize != value))
          return;
        this.templatePaperSize = value;
        this.CalculateScale();
      }
    }

    public double ScaleX { get; protected set; }

    public double ScaleY { get; protected set; }

    public double CurrentFontSize { get; protected set; }

    public int CurrentStartPage { get; set; }

    /// <summary>
    /// NaN passes through so GetMargin can mark missing sides. Example: 0.5 inch at ScaleX 1.5
    /// gives 72.
    /// </summary>
    public double FromHorizontalInch(double inch) => double.IsNaN(inch) ? double.NaN : inch * this.ScaleX * 96.0;

    public double FromVerticalInch(double inch) => double.IsNaN(inch) ? double.NaN : inch * this.ScaleY * 96.0;

    public Thickness GetMargin(MarginNode node)
    {
      double left = this.FromHorizontalInch(node.Left ?? double.NaN);
      double top = this.FromVerticalInch(node.Top ?? double.NaN);
      double right = this.FromHorizontalInch(node.Right ?? double.NaN);
      double bottom = this.FromVerticalInch(node.Bottom ?? double.NaN);
      return new Thickness(left, top, right, bottom);
    }

    protected override void OnApplyFont(FontNode font)
    {
      base.OnApplyFont(font);
      this.CalculateFontSize();
    }

    protected override void OnClearFont()
    {
      base.OnClearFont();
      this.CalculateFontSize();
    }

    private void CalculateScale()
    {
      this.ScaleX = 1.0;
      this.ScaleY = 1.0;
      if (this.PageMediaSize != null)
      {
        if (this.PageMediaSize.Width.HasValue && this.TemplatePaperSize.Width > 0.0)
          this.ScaleX = this.PageMediaSize.Width.Value / this.TemplatePaperSize.Width;
        // With PrintOnePage set, only the width is scaled and ScaleY stays 1.
        if (this.PrintOnePage)
          return;
        if (this.PageMediaSize.Height.HasValue && this.TemplatePaperSize.Height > 0.0)
          this.ScaleY = this.PageMediaSize.Height.Value / this.TemplatePaperSize.Height;
      }
      else
        this.PageMediaSize = new PageMediaSize(this.TemplatePaperSize.Width, this.TemplatePaperSize.Height);
    }

    private void CalculateFontSize()
    {
      if (this.CurrentFont != null && (this.CurrentFont.Size > 0.0))
      {
        this.CurrentFontSize = this.CurrentFont.Size;
      }
      else
      {
        // Without an explicit size, the size comes from characters per line: Cpl 48 gives 360 / 48
        // = 7.5. With neither value, 7 is used.
        if (this.CurrentFont != null && this.CurrentFont.Cpl > 0.0)
        {
          this.CurrentFontSize = 360.0 / this.CurrentFont.Cpl;
          return;
        }
        this.CurrentFontSize = 7.0;
      }
    }
  }
}
