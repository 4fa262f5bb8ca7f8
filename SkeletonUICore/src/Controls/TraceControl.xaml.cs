/*
 * A WPF control that draws tracing statistics as a chart. Setting Statistics, a dependency
 * property, and changing GraphFunction both call BindStatistics, which rebuilds the chart from
 * scratch. Each statistics entry becomes a series named after it. Each of the entry's snaps
 * becomes one point, labelled with the snap's Vector. The point's value is the last, summed or
 * averaged snap duration in milliseconds, as GraphFunction selects.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using Skeleton.Service.Tracing;
using Skeleton.Service;

namespace Skeleton.Controls {
    public partial class TraceControl : UserControl {
        private GrapFunctionValues _graphFunction;

        /// <summary>
        /// Change callback registered in StatisticsProperty's metadata, so every new Statistics
        /// value rebuilds the chart.
        /// </summary>
        private static void StatisticsPropertyChange(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            (source as TraceControl).BindStatistics();
        }

        public TraceControl() {
            InitializeComponent();
        }

        public TracingStatistics Statistics {
            get { return (TracingStatistics)GetValue(StatisticsProperty); }
            set { SetValue(StatisticsProperty, value); }
        }

        public void BindStatistics() {
            // All series are cleared first. The lookup below therefore finds a series only when
            // two entries share a name, and the later entry's points then replace the earlier
            // ones.
            chart.Series.Clear();
            if (Statistics != null) {
                foreach (var statistics in Statistics.Statistics) {
                    var ser = chart.Series.FirstOrDefault(s => s.Name == statistics.Name);
                    if (ser == null) {
                        ser = chart.Series.Add(statistics.Name);
                        ser.IsValueShownAsLabel = true;
                        // Two decimals followed by " ms", e.g. 12.345 is shown as "12.35 ms".
                        ser.LabelFormat = "0.00' ms'";
                    }
                    ser.Points.Clear();
                    foreach (var snap in statistics.Snaps) {
                        DataPoint p;
                        // For durations 10, 20 and 30 ms, Last gives 30, Sum gives 60, and any
                        // other value, including the default, averages to 20. On an empty
                        // Durations, Last and Average throw.
                        switch (GraphFunction) {
                            case GrapFunctionValues.Last:
                                p = ser.Points.Add(snap.Durations.Last().TotalMilliseconds);
                                break;
                            case GrapFunctionValues.Sum:
                                p = ser.Points.Add(snap.Durations.Sum(d => d.TotalMilliseconds));
                                break;
                            default:
                                p = ser.Points.Add(snap.Durations.Average(d => d.TotalMilliseconds));
                                break;
                        }
                        p.AxisLabel = snap.Vector;
                    }
                }
            }
        }

        public GrapFunctionValues GraphFunction {
            get { return _graphFunction; }
            set {
                // Rebuilds only on an actual change of value.
                if (_graphFunction != value) {
                    _graphFunction = value;
                    BindStatistics();
                }
            }
        }

        /// <summary>
        /// No default value is given, so Statistics starts null and the chart stays empty until it
        /// is set.
        /// </summary>
        public static readonly DependencyProperty StatisticsProperty =
            DependencyProperty.Register("Statistics", typeof(TracingStatistics), typeof(TraceControl), new FrameworkPropertyMetadata(StatisticsPropertyChange));
    }
}
