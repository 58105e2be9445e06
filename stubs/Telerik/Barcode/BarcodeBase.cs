// Stand-in for Telerik UI for WPF: the barcode controls. Each encodes its Text in its symbology and draws the bars.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.Windows.Controls.Barcode
{
    /// <summary>
    /// Draws the bars of Text: a Grid named after the control's type holds a Path, also named after it,
    /// whose geometry is one rectangle per bar (x and width in modules), and the text below when ShowText is set.
    /// </summary>
    public abstract class BarcodeBase : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(BarcodeBase), new PropertyMetadata(string.Empty, (d, e) => ((BarcodeBase)d).Redraw()));

        public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register(
            nameof(ShowText), typeof(bool), typeof(BarcodeBase), new PropertyMetadata(true, (d, e) => ((BarcodeBase)d).Redraw()));

        private readonly Grid root;
        private readonly Path bars;
        private readonly TextBlock caption;

        protected BarcodeBase()
        {
            var name = GetType().Name;
            bars = new Path { Name = name + "Path", Fill = Brushes.Black, Stretch = Stretch.Fill };
            caption = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };
            root = new Grid { Name = name + "Grid" };
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(caption, 1);
            root.Children.Add(bars);
            root.Children.Add(caption);
            AddVisualChild(root);
            AddLogicalChild(root);
            Redraw();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool ShowText
        {
            get => (bool)GetValue(ShowTextProperty);
            set => SetValue(ShowTextProperty, value);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index)
        {
            return root;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            root.Measure(constraint);
            return root.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        /// <summary>The bars and spaces of the text, in module widths: true for a bar.</summary>
        protected abstract IList<bool> Encode(string text);

        /// <summary>The height of each bar as a share of the full height, from its top; Postnet's short bars override it.</summary>
        protected virtual double BarTop(int barIndex)
        {
            return 0;
        }

        private void Redraw()
        {
            if (bars == null)
            {
                return;
            }
            var group = new GeometryGroup();
            IList<bool> modules;
            try
            {
                modules = Encode(Text ?? string.Empty);
            }
            catch (ArgumentException)
            {
                modules = new List<bool>();
            }
            var barIndex = 0;
            for (var i = 0; i < modules.Count; i++)
            {
                if (!modules[i])
                {
                    continue;
                }
                var start = i;
                while (i + 1 < modules.Count && modules[i + 1])
                {
                    i++;
                }
                var top = BarTop(barIndex++);
                group.Children.Add(new RectangleGeometry(new Rect(start, top * 100, i - start + 1, 100 - top * 100)));
            }
            bars.Data = group;
            caption.Text = Text;
            caption.Visibility = ShowText ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Appends bars and spaces given as widths, starting with a bar.</summary>
        protected static void AddWidths(List<bool> modules, string widths, bool startWithBar = true)
        {
            var bar = startWithBar;
            foreach (var w in widths)
            {
                for (var n = 0; n < w - '0'; n++)
                {
                    modules.Add(bar);
                }
                bar = !bar;
            }
        }

        /// <summary>Appends a narrow/wide pattern ('n', 'w'), starting with a bar; wide is three modules.</summary>
        protected static void AddNarrowWide(List<bool> modules, string pattern, bool startWithBar = true)
        {
            AddWidths(modules, pattern.Replace('n', '1').Replace('w', '3'), startWithBar);
        }

        /// <summary>Appends modules given as '1' (bar) and '0' (space).</summary>
        protected static void AddBits(List<bool> modules, string bits)
        {
            foreach (var b in bits)
            {
                modules.Add(b == '1');
            }
        }

        protected static int[] Digits(string text)
        {
            var digits = new int[text.Length];
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] < '0' || text[i] > '9')
                {
                    throw new ArgumentException("Only digits can be encoded.", nameof(text));
                }
                digits[i] = text[i] - '0';
            }
            return digits;
        }
    }
}
