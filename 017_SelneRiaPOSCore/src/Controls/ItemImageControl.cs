/*
 * Templated control that turns a picture path into a BitmapImage. Changing ImageSource resolves
 * the path as given or, when no file is there, under RHSettings.Path_Pictures. It swaps in a
 * generated thumbnail when IsThumbnail is set, and sets Image only if the final file exists. Image
 * changes then collapse or show the control when CollapseWhenEmpty is set, and MultiSelectionCount
 * hides the template's container border when more than one item is selected. IsThumbnail,
 * CollapseWhenEmpty and HiddenWhenHaveMultiSelection are read only inside these callbacks, so
 * changing them has no effect until the watched property changes again.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SelneRia.POS.Core.Controls
{
    /// <summary>
    /// Without this Border in the template, MultiSelectionCount has no visible effect.
    /// </summary>
    [TemplatePart(Name = PARTContainer, Type = typeof(Border))]
    public class ItemImageControl : Control
    {
        public const string PARTContainer = "PART_Container";
        public const string ThumbExtension = ".thmb";
        /// <summary>
        /// Passed to ImageHelper.GenerateThumbnail as the size for generated thumbnails.
        /// </summary>
        public const int ThumbSize = 128;

        public static readonly DependencyProperty IsThumbnailProperty =
            DependencyProperty.Register(nameof(IsThumbnail), typeof(bool), typeof(ItemImageControl), new PropertyMetadata(true));

        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register(nameof(ImageSource), typeof(string), typeof(ItemImageControl), new PropertyMetadata(string.Empty, OnImageSourcePropertyChanged));

        /// <summary>
        /// Set only by OnImageSourcePropertyChanged, since the setter is private.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register(nameof(Image), typeof(BitmapImage), typeof(ItemImageControl), new PropertyMetadata(null, OnImagePropertyChanged));

        public static readonly DependencyProperty CollapseWhenEmptyProperty =
            DependencyProperty.Register(nameof(CollapseWhenEmpty), typeof(bool), typeof(ItemImageControl), new PropertyMetadata(false));

        public static readonly DependencyProperty MultiSelectionCountProperty =
            DependencyProperty.Register(nameof(MultiSelectionCount), typeof(int), typeof(ItemImageControl), new PropertyMetadata(0, OnMultiSelectionCountPropertyChanged));

        public static readonly DependencyProperty HiddenWhenHaveMultiSelectionProperty =
            DependencyProperty.Register(nameof(HiddenWhenHaveMultiSelection), typeof(bool), typeof(ItemImageControl), new PropertyMetadata(true));

        /// <summary>
        /// The path actually loaded after fallback and thumbnail substitution; it is empty when no
        /// file was found.
        /// </summary>
        private string displayImageSource = string.Empty;

        /// <summary>
        /// Null until OnApplyTemplate finds a Border named PART_Container.
        /// </summary>
        private Border container;

        static ItemImageControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ItemImageControl), new FrameworkPropertyMetadata(typeof(ItemImageControl)));
        }

        public ItemImageControl()
        {
            this.Loaded += new RoutedEventHandler(ItemImageControl_Loaded);
        }

        public bool IsThumbnail
        {
            get { return (bool)GetValue(IsThumbnailProperty); }
            set { SetValue(IsThumbnailProperty, value); }
        }

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public BitmapImage Image
        {
            get { return (BitmapImage)GetValue(ImageProperty); }
            private set { SetValue(ImageProperty, value); }
        }

        public bool CollapseWhenEmpty
        {
            get { return (bool)GetValue(CollapseWhenEmptyProperty); }
            set { SetValue(CollapseWhenEmptyProperty, value); }
        }

        public int MultiSelectionCount
        {
            get { return (int)GetValue(MultiSelectionCountProperty); }
            set { SetValue(MultiSelectionCountProperty, value); }
        }

        public bool HiddenWhenHaveMultiSelection
        {
            get { return (bool)GetValue(HiddenWhenHaveMultiSelectionProperty); }
            set { SetValue(HiddenWhenHaveMultiSelectionProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            container = this.GetTemplateChild(PARTContainer) as Border;
        }

        private static void OnImageSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ItemImageControl owner = d as ItemImageControl;
            if (owner == null)
            {
                return;
            }

            // Null, empty or whitespace clears both the resolved path and Image.
            if (string.IsNullOrWhiteSpace(owner.ImageSource))
            {
                owner.displayImageSource = string.Empty;
                owner.Image = null;
                return;
            }

            owner.displayImageSource = owner.ImageSource;
            // Example: "shoe.jpg" that is not found as given becomes Path_Pictures combined with
            // "shoe.jpg", while a path that exists is used unchanged.
            if (!File.Exists(owner.ImageSource))
            {
                owner.displayImageSource = Path.Combine(RHSettings.Path_Pictures, owner.ImageSource);
            }

            if (!File.Exists(owner.displayImageSource))
            {
                owner.displayImageSource = string.Empty;
                owner.Image = null;
                return;
            }

            // A source already ending in .thmb is used as is; otherwise "pics\shoe.jpg" asks for
            // "pics\shoe.thmb" beside it.
            if (owner.IsThumbnail && Path.GetExtension(owner.displayImageSource) != ThumbExtension)
            {
                string thumbFile = Path.ChangeExtension(owner.displayImageSource, ThumbExtension);
                // The returned path replaces the resolved one, so the check below guards against
                // an empty or missing result.
                owner.displayImageSource = ImageHelper.GenerateThumbnail(owner.displayImageSource, thumbFile, ThumbSize, false);
            }

            if (!string.IsNullOrWhiteSpace(owner.displayImageSource) && File.Exists(owner.displayImageSource))
            {
                owner.Image = new BitmapImage(new Uri(owner.displayImageSource));
            }
        }

        private static void OnImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ItemImageControl owner = d as ItemImageControl;
            if (owner == null)
            {
                return;
            }

            // With CollapseWhenEmpty set, a null Image collapses the control and any other value
            // makes it Visible, overriding Visibility set elsewhere.
            if (owner.CollapseWhenEmpty)
            {
                owner.Visibility = owner.Image == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private static void OnMultiSelectionCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ItemImageControl owner = d as ItemImageControl;
            // Before the template is applied there is no container, so the count change is dropped
            // rather than applied later.
            if (owner == null || owner.container == null)
            {
                return;
            }

            // Example: count 2 with the flag set gives Hidden, which keeps the layout space; count
            // 1 or 0, or the flag off, gives Visible.
            if (owner.HiddenWhenHaveMultiSelection && owner.MultiSelectionCount > 1)
            {
                owner.container.Visibility = Visibility.Hidden;
            }
            else
            {
                owner.container.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Covers a control whose Image was never set: with the default null no change callback
        /// runs, so collapsing happens here. An existing image leaves Visibility as it is.
        /// </summary>
        private void ItemImageControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.CollapseWhenEmpty)
            {
                this.Visibility = this.Image == null ? Visibility.Collapsed : this.Visibility;
            }
        }
    }
}
