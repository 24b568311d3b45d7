// Stand-in for the chart control of System.Windows.Forms.DataVisualization (a chart renderer, not
// rebuilt; Mono ships that assembly as an empty shell). It keeps the series, points, titles and
// legends the code gives it and draws them plainly: a pie for Pie/Doughnut series, columns for every
// other type, with the point labels, the X labels, the Y values (through FormatNumber), the titles
// and the legend names, so the numbers can be read on screen and in DrawToBitmap.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Solid }

    public enum LabelMarkStyle { None }

    public enum ChartElementType { AxisLabels }

    public enum SeriesChartType
    {
        Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column, StackedColumn, StackedColumn100, Area,
        SplineArea, StackedArea, StackedArea100, Pie, Doughnut, Stock, Candlestick, Range, SplineRange, RangeBar, RangeColumn, Radar, Polar,
        ErrorBar, BoxPlot, Renko, ThreeLineBreak, Kagi, PointAndFigure, Funnel, Pyramid
    }

    public class Grid
    {
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }

    public class LabelStyle
    {
        public Font Font { get; set; }
        public string Format { get; set; } = "";
        public bool Enabled { get; set; } = true;
    }

    public class CustomLabel
    {
        /// <summary>
        /// Only the text is kept; the positions, label row and mark style are dropped, and the
        /// drawn X labels never use CustomLabels, whereas the library shows custom labels over
        /// their axis ranges in place of the automatic ones.
        /// </summary>
        public CustomLabel(double fromPosition, double toPosition, string text, int labelRow, LabelMarkStyle markStyle)
        {
            Text = text;
        }

        public string Text { get; }
    }

    public class Axis
    {
        public Grid MajorGrid { get; } = new Grid();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public bool IsMarginVisible { get; set; } = true;
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();
    }

    public class ChartArea
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        /// <summary>
        /// Set but never drawn; the plot shows the control's back colour (white when it is not
        /// opaque), where the library fills the area with this colour.
        /// </summary>
        public Color BackColor { get; set; }
    }

    public class Title
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public Font Font { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
    }

    public class DataPoint
    {
        internal object XValue { get; private set; }
        internal double YValue { get; private set; }
        public string Label { get; set; } = "";
        public string LabelToolTip { get; set; }
        public string LegendText { get; set; } = "";
        public string AxisLabel { get; set; } = "";
        public Font Font { get; set; }
        /// <summary>
        /// LabelAngle and LabelToolTip are kept but never used, so labels are drawn unrotated and
        /// show no tooltip, unlike in the library.
        /// </summary>
        public int LabelAngle { get; set; }

        /// <summary>
        /// Only the first Y value is kept and any others are dropped, while the library's point
        /// keeps every Y value given.
        /// </summary>
        public void SetValueXY(object xValue, params object[] yValue)
        {
            XValue = xValue;
            YValue = Convert.ToDouble(yValue[0]);
        }
    }

    public class Series
    {
        public Series(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public Collection<DataPoint> Points { get; } = new Collection<DataPoint>();
    }

    /// <summary>A list of the chart's parts; a change redraws the chart.</summary>
    public class ChartCollection<T> : Collection<T>
    {
        private readonly Control owner;

        internal ChartCollection(Control owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.Invalidate();
        }
    }

    public class SeriesCollection : ChartCollection<Series>
    {
        internal SeriesCollection(Control owner) : base(owner)
        {
        }

        public Series this[string name] => this.FirstOrDefault(s => s.Name == name) ?? throw new ArgumentException("No series named '" + name + "'.");

        public Series Add(string name)
        {
            if (this.Any(s => s.Name == name))
            {
                throw new ArgumentException("A series named '" + name + "' already exists.");
            }
            Series series = new Series(name);
            Add(series);
            return series;
        }
    }

    public class LegendCollection : ChartCollection<Legend>
    {
        internal LegendCollection(Control owner) : base(owner)
        {
        }

        public Legend Add(string name)
        {
            Legend legend = new Legend { Name = name };
            Add(legend);
            return legend;
        }
    }

    public class FormatNumberEventArgs : EventArgs
    {
        public ChartElementType ElementType { get; internal set; }
        public string Format { get; internal set; }
        public double Value { get; internal set; }
        public string LocalizedValue { get; set; }
    }

    public class Chart : Control
    {
        private static readonly Color[] palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple, Color.Goldenrod, Color.Teal, Color.Sienna };

        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            ChartAreas = new ChartCollection<ChartArea>(this);
            Series = new SeriesCollection(this);
            Titles = new ChartCollection<Title>(this);
            Legends = new LegendCollection(this);
        }

        public ChartCollection<ChartArea> ChartAreas { get; }
        public SeriesCollection Series { get; }
        public ChartCollection<Title> Titles { get; }
        public LegendCollection Legends { get; }

        public event EventHandler<FormatNumberEventArgs> FormatNumber;

        /// <summary>Nothing is computed ahead of drawing, so there is nothing to reset.</summary>
        public void ResetAutoValues()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor.A == 255 ? BackColor : Color.White);
            Rectangle area = new Rectangle(8, 8, Width - 16, Height - 16);
            foreach (Title title in Titles)
            {
                Font font = title.Font ?? Font;
                g.DrawString(title.Text, font, Brushes.Black, new RectangleF(area.X, area.Y, area.Width, font.Height), new StringFormat { Alignment = StringAlignment.Center });
                area.Y += font.Height + 4;
                area.Height -= font.Height + 4;
            }
            if (Legends.Count > 0)
            {
                area.Width -= DrawLegend(g, area);
            }
            Series pie = Series.FirstOrDefault(s => s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut);
            if (pie != null)
            {
                DrawPie(g, area, pie);
            }
            else if (Series.Count > 0 && ChartAreas.Count > 0)
            {
                // Only the first chart area is drawn, holding every series, whereas the library
                // draws each chart area in the collection.
                DrawColumns(g, area, ChartAreas[0]);
            }
        }

        /// <summary>Lists the series (or a pie's points) on the right with their colours; returns the width taken.</summary>
        private int DrawLegend(Graphics g, Rectangle area)
        {
            // Only the first legend's font is used and its Alignment and BackColor are ignored;
            // the library applies them.
            Font font = Legends[0].Font ?? Font;
            Series pie = Series.FirstOrDefault(s => s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut);
            string[] names = pie != null ? pie.Points.Select(p => p.LegendText != "" ? p.LegendText : Convert.ToString(p.XValue)).ToArray() : Series.Select(s => s.Name).ToArray();
            int width = names.Length == 0 ? 0 : (int)names.Max(n => g.MeasureString(n, font).Width) + 24;
            for (int i = 0; i < names.Length; i++)
            {
                int y = area.Y + i * (font.Height + 2);
                using (Brush brush = new SolidBrush(palette[i % palette.Length]))
                {
                    g.FillRectangle(brush, area.Right - width, y + 2, 12, font.Height - 4);
                }
                g.DrawString(names[i], font, Brushes.Black, area.Right - width + 16, y);
            }
            return width + 8;
        }

        private void DrawPie(Graphics g, Rectangle area, Series series)
        {
            double total = series.Points.Sum(p => Math.Abs(p.YValue));
            int size = Math.Min(area.Width, area.Height) - 8;
            if (total == 0 || size <= 0)
            {
                return;
            }
            Rectangle circle = new Rectangle(area.X + (area.Width - size) / 2, area.Y + (area.Height - size) / 2, size, size);
            float start = -90;
            for (int i = 0; i < series.Points.Count; i++)
            {
                DataPoint point = series.Points[i];
                float sweep = (float)(Math.Abs(point.YValue) / total * 360);
                using (Brush brush = new SolidBrush(palette[i % palette.Length]))
                {
                    g.FillPie(brush, circle, start, sweep);
                }
                double middle = (start + sweep / 2) * Math.PI / 180;
                PointF at = new PointF(circle.X + size / 2 + (float)Math.Cos(middle) * size / 3, circle.Y + size / 2 + (float)Math.Sin(middle) * size / 3);
                g.DrawString(point.Label, point.Font ?? Font, Brushes.Black, at, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                start += sweep;
            }
        }

        /// <summary>One group of columns per point index, one column per series in the group.</summary>
        private void DrawColumns(Graphics g, Rectangle area, ChartArea chartArea)
        {
            double max = Math.Max(0, Series.SelectMany(s => s.Points).Select(p => p.YValue).DefaultIfEmpty(0).Max());
            double min = Math.Min(0, Series.SelectMany(s => s.Points).Select(p => p.YValue).DefaultIfEmpty(0).Min());
            if (max == min)
            {
                max = min + 1;
            }
            Font yFont = chartArea.AxisY.LabelStyle.Font ?? Font;
            Font xFont = chartArea.AxisX.LabelStyle.Font ?? Font;
            string[] ticks = Enumerable.Range(0, 5).Select(i => YLabel(min + (max - min) * i / 4, chartArea.AxisY.LabelStyle.Format)).ToArray();
            int left = area.X + (int)ticks.Max(t => g.MeasureString(t, yFont).Width) + 4;
            int bottom = area.Bottom - (chartArea.AxisX.LabelStyle.Enabled ? xFont.Height + 4 : 0);
            Rectangle plot = new Rectangle(left, area.Y + yFont.Height + 4, area.Right - left, bottom - area.Y - yFont.Height - 4);
            if (plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }
            Func<double, float> yOf = v => (float)(plot.Bottom - (v - min) / (max - min) * plot.Height);
            for (int i = 0; i < 5; i++)
            {
                float y = yOf(min + (max - min) * i / 4);
                g.DrawString(ticks[i], yFont, Brushes.Black, new RectangleF(area.X, y - yFont.Height / 2, left - area.X - 2, yFont.Height), new StringFormat { Alignment = StringAlignment.Far });
                if (chartArea.AxisY.MajorGrid.LineDashStyle != ChartDashStyle.NotSet)
                {
                    g.DrawLine(Pens.LightGray, plot.Left, y, plot.Right, y);
                }
            }
            g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Black, plot.Left, yOf(0), plot.Right, yOf(0));
            int groups = Series.Max(s => s.Points.Count);
            float groupWidth = (float)plot.Width / Math.Max(1, groups);
            float columnWidth = groupWidth * 0.8f / Series.Count;
            for (int j = 0; j < groups; j++)
            {
                float x = plot.Left + j * groupWidth + groupWidth * 0.1f;
                for (int s = 0; s < Series.Count; s++, x += columnWidth)
                {
                    if (j >= Series[s].Points.Count)
                    {
                        continue;
                    }
                    DataPoint point = Series[s].Points[j];
                    float top = Math.Min(yOf(point.YValue), yOf(0));
                    using (Brush brush = new SolidBrush(palette[s % palette.Length]))
                    {
                        g.FillRectangle(brush, x, top, Math.Max(1, columnWidth - 2), Math.Abs(yOf(point.YValue) - yOf(0)));
                    }
                    Font font = point.Font ?? Font;
                    g.DrawString(point.Label, font, Brushes.Black, new RectangleF(x - columnWidth, top - font.Height, columnWidth * 3, font.Height), new StringFormat { Alignment = StringAlignment.Center });
                }
                if (chartArea.AxisX.LabelStyle.Enabled)
                {
                    DataPoint first = Series.First(s => j < s.Points.Count).Points[j];
                    string text = first.AxisLabel != "" ? first.AxisLabel : Convert.ToString(first.XValue);
                    g.DrawString(text, xFont, Brushes.Black, new RectangleF(plot.Left + j * groupWidth, bottom + 2, groupWidth, xFont.Height), new StringFormat { Alignment = StringAlignment.Center });
                }
            }
        }

        /// <summary>A Y-axis label: the value, as FormatNumber handlers localize it.</summary>
        private string YLabel(double value, string format)
        {
            // The label starts as the value with at most two decimals, and LabelStyle.Format
            // reaches handlers only as Format; the library formats the value with
            // LabelStyle.Format first.
            FormatNumberEventArgs args = new FormatNumberEventArgs { ElementType = ChartElementType.AxisLabels, Format = format, Value = value, LocalizedValue = value.ToString("0.##") };
            FormatNumber?.Invoke(this, args);
            return args.LocalizedValue;
        }
    }
}
