// Stand-in for the chart library, which is not to be had: a plain chart control with only the
// members that MainWindow calls. It draws the header and each series as one polyline, and counts
// frames per second. Built as TeeChart.WPF, and again as TeeChart.WPFDirect2D with DIRECT2D set.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

#if DIRECT2D
namespace Steema.TeeChart.WPFDirect2D
#else
namespace Steema.TeeChart.WPF
#endif
{
    public static class Utils
    {
        private static readonly Stopwatch watch = new Stopwatch();
        private static int frames;

        public static bool CalcFramesPerSecond { get; set; }
        public static double FramesPerSecond { get; set; }
        public static string NewLine { get; } = Environment.NewLine;

        public static int Round(double value)
        {
            return (int)Math.Round(value);
        }

        /// <summary>
        /// Counts a draw. Once a second or more has passed since the count began, FramesPerSecond
        /// becomes draws divided by seconds and the count starts again.
        /// </summary>
        internal static void CountFrame()
        {
            if (!CalcFramesPerSecond)
            {
                return;
            }
            watch.Start();
            frames++;
            double seconds = watch.Elapsed.TotalSeconds;
            if (seconds >= 1)
            {
                FramesPerSecond = frames / seconds;
                frames = 0;
                watch.Restart();
            }
        }
    }

    public class TChart : FrameworkElement
    {
        public TChart()
        {
            // A vertical StackPanel offers unbounded height, so the chart asks for a fixed one.
            Height = 300;
        }

        public Chart Chart { get; } = new Chart();
        public Stretch Stretch { get; set; }
        public Aspect Aspect { get; } = new Aspect();
        public ChartPanel Panel { get; } = new ChartPanel();
        public Legend Legend { get; } = new Legend();
        public Walls Walls { get; } = new Walls();
        public Axes Axes { get; } = new Axes();
        public Title Header { get; } = new Title();
        public List<Styles.FastLine> Series => Chart.Series;

        public Styles.FastLine this[int index] => Chart.Series[index];

        public void Invalidate()
        {
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Utils.CountFrame();
            FormattedText header = new FormattedText(Header.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 12, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            drawingContext.DrawText(header, new Point((ActualWidth - header.Width) / 2, 0));

            Rect plot = new Rect(0, header.Height, ActualWidth, Math.Max(0, ActualHeight - header.Height));
            foreach (Styles.FastLine series in Series)
            {
                series.Draw(drawingContext, plot);
            }
        }
    }

    public class Chart
    {
        internal List<Styles.FastLine> Series { get; } = new List<Styles.FastLine>();
    }

    public class Aspect
    {
        public bool View3D { get; set; } = true;
    }

    public class ChartPanel
    {
        public double MarginLeft { get; set; }
        public ChartPen Pen { get; } = new ChartPen();
        public Bevel Bevel { get; } = new Bevel();
    }

    public class Bevel
    {
        public Drawing.BevelStyles Inner { get; set; }
        public Drawing.BevelStyles Outer { get; set; }
    }

    public class ChartPen
    {
        public Color Color { get; set; } = Colors.Black;
        public bool UseStyling { get; set; } = true;
    }

    public class Legend
    {
        public bool Visible { get; set; } = true;
    }

    public class Walls
    {
        public bool Visible { get; set; } = true;
    }

    public class Title
    {
        public string Text { get; set; } = "";
    }

    public class Axes
    {
        public Axis Bottom { get; } = new Axis(null);
        public List<Axis> Custom { get; } = new List<Axis>();
    }

    public class Axis
    {
        /// <summary>
        /// The chart is not kept: a series draws its values in the band of its CustomVertAxis on
        /// the chart that it belongs to.
        /// </summary>
        public Axis(Chart chart)
        {
        }

        public ChartPen AxisPen { get; } = new ChartPen();
        public ChartPen Grid { get; } = new ChartPen();
        public AxisLabels Labels { get; } = new AxisLabels();
        public bool Horizontal { get; set; }
        /// <summary>Where the axis starts and ends, in percent of the chart's height.</summary>
        public double StartPosition { get; set; }
        public double EndPosition { get; set; } = 100;
        public double MaximumOffset { get; set; }
        public double MinimumOffset { get; set; }
    }

    public class AxisLabels
    {
        public ChartPen Font { get; } = new ChartPen();
    }

    namespace Drawing
    {
        public enum BevelStyles
        {
            None
        }
    }

    namespace Styles
    {
        public enum DrawAllPointsStyle
        {
            Disabled
        }

        public class FastLine
        {
            private static readonly Color[] palette =
            {
                Colors.Red, Colors.Green, Colors.Blue, Colors.Orange, Colors.Purple, Colors.Teal
            };

            /// <summary>
            /// The series joins the chart's series and takes the next colour of the palette.
            /// </summary>
            public FastLine(Chart chart)
            {
                Color = palette[chart.Series.Count % palette.Length];
                chart.Series.Add(this);
            }

            public Color Color { get; set; }
            public bool DrawAllPoints { get; set; } = true;
            public DrawAllPointsStyle DrawAllPointsStyle { get; set; }
            public ChartPen LinePen { get; } = new ChartPen();
            public Axis CustomVertAxis { get; set; }
            public ValueList XValues { get; } = new ValueList();
            public ValueList YValues { get; } = new ValueList();

            /// <summary>
            /// Draws the first Count points as one polyline: X across the plot's width, Y between
            /// its own minimum and maximum inside the band of CustomVertAxis. Unless DrawAllPoints
            /// is set, a point on the same pixel column as the last point drawn is skipped.
            /// </summary>
            internal void Draw(DrawingContext drawingContext, Rect plot)
            {
                double bandTop = plot.Top + plot.Height * CustomVertAxis.StartPosition / 100;
                double bandHeight = plot.Height * (CustomVertAxis.EndPosition - CustomVertAxis.StartPosition) / 100;
                XValues.Bounds(out double minX, out double spanX);
                YValues.Bounds(out double minY, out double spanY);

                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    int lastColumn = 0;
                    for (int i = 0; i < YValues.Count; i++)
                    {
                        Point point = new Point(plot.Left + (XValues[i] - minX) / spanX * plot.Width,
                            bandTop + bandHeight - (YValues[i] - minY) / spanY * bandHeight);
                        int column = (int)point.X;
                        if (i == 0)
                        {
                            context.BeginFigure(point, false, false);
                        }
                        else if (DrawAllPoints || column != lastColumn)
                        {
                            context.LineTo(point, true, false);
                        }
                        lastColumn = column;
                    }
                }
                geometry.Freeze();
                drawingContext.DrawGeometry(null, new Pen(new SolidColorBrush(Color), 1), geometry);
            }
        }

        public class ValueList
        {
            public int Count { get; set; }
            public double[] Value { get; set; }

            public double this[int index]
            {
                get { return Value[index]; }
                set { Value[index] = value; }
            }

            /// <summary>The least of the first Count values, and how far the greatest lies above it.</summary>
            internal void Bounds(out double min, out double span)
            {
                min = double.MaxValue;
                double max = double.MinValue;
                for (int i = 0; i < Count; i++)
                {
                    min = Math.Min(min, Value[i]);
                    max = Math.Max(max, Value[i]);
                }
                span = max > min ? max - min : 1;
            }
        }
    }
}
