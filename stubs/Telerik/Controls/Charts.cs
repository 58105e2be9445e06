// Stand-in for Telerik UI for WPF: the charts. A chart holds its series and lists the data points of
// each, one line a point ("category: value"), instead of drawing them; the axes are kept and not drawn.
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    [ContentProperty(nameof(Series))]
    public abstract class RadChartBase : ItemsControl
    {
        protected RadChartBase()
        {
            Series.CollectionChanged += (sender, e) =>
            {
                foreach (ChartSeries series in Series)
                {
                    series.Chart = this;
                    BindingOperations.SetBinding(series, DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
                }
                ShowPoints();
            };
        }

        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();

        internal void ShowPoints()
        {
            Items.Clear();
            foreach (ChartSeries series in Series)
            {
                foreach (object point in series.ItemsSource ?? new object[0])
                {
                    Items.Add(string.Join(": ", new[] { Read(point, series.CategoryBinding), Read(point, series.ValueBinding) }.Where(text => text != null)));
                }
            }
        }

        private static string Read(object point, string property)
        {
            return property == null ? null : point.GetType().GetProperty(property)?.GetValue(point)?.ToString();
        }
    }

    public class RadPieChart : RadChartBase
    {
    }

    public class RadCartesianChart : RadChartBase
    {
        public CartesianAxis HorizontalAxis { get; set; }

        public CartesianAxis VerticalAxis { get; set; }
    }

    public abstract class ChartSeries : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries),
            new PropertyMetadata(null, (d, e) => ((ChartSeries)d).Chart?.ShowPoints()));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>The name of the data item's property that gives the point's value.</summary>
        public string ValueBinding { get; set; }

        /// <summary>The name of the data item's property that gives the point's category.</summary>
        public string CategoryBinding { get; set; }

        internal RadChartBase Chart { get; set; }
    }

    public class PieSeries : ChartSeries
    {
    }

    public class BarSeries : ChartSeries
    {
    }

    public abstract class CartesianAxis
    {
    }

    public class CategoricalAxis : CartesianAxis
    {
    }

    public class LinearAxis : CartesianAxis
    {
    }
}
