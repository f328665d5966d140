// Stand-in for the charting library: the chart control, which draws its column and point series
// on its chart area's axis range, with its legend.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    /// <summary>
    /// A chart control. All series are drawn in the first chart area: one column slot per X
    /// label (in the order the labels first appear), the "StackedColumn" series stacked in that
    /// slot in series order and the "Point" series as round markers. The first segment of a
    /// stack stands on the value axis minimum and reaches its Y value; each further segment
    /// starts at the running top and adds its Y value, so a negative value is drawn downwards
    /// over the segment below it. Enabled legends list every series with its colour.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        #region Constants

        private const string StackedColumnType = "StackedColumn";
        private const string PointType = "Point";
        private const float ColumnWidthShare = 0.6f;
        private const float MarkerSize = 9f;
        private const float TickLength = 4f;
        private const float LabelGap = 6f;
        private const float ValueLineSpacing = 30f;

        #endregion

        #region Fields

        private ChartElementCollection<ChartArea> _chartAreas = new ChartElementCollection<ChartArea>();
        private ChartElementCollection<Legend> _legends = new ChartElementCollection<Legend>();
        private ChartElementCollection<Series> _series = new ChartElementCollection<Series>();
        private BorderSkin _borderSkin = new BorderSkin();
        private Color _backGradientEndColor = Color.Empty;
        private Color _borderLineColor = Color.Empty;
        private bool _alwaysRecreateHotregions;
        private bool _initializing;

        #endregion

        #region Constructor

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        #endregion

        #region Public Properties

        public ChartElementCollection<ChartArea> ChartAreas
        {
            get { return _chartAreas; }
        }

        public ChartElementCollection<Legend> Legends
        {
            get { return _legends; }
        }

        public ChartElementCollection<Series> Series
        {
            get { return _series; }
        }

        /// <summary>
        /// Kept only: no frame is drawn.
        /// </summary>
        public BorderSkin BorderSkin
        {
            get { return _borderSkin; }
        }

        /// <summary>
        /// Kept only: the background is filled with BackColor alone.
        /// </summary>
        public Color BackGradientEndColor
        {
            get { return _backGradientEndColor; }
            set { _backGradientEndColor = value; }
        }

        /// <summary>
        /// Kept only: no border line is drawn around the chart.
        /// </summary>
        public Color BorderLineColor
        {
            get { return _borderLineColor; }
            set { _borderLineColor = value; }
        }

        /// <summary>
        /// Kept only: the chart has no clickable regions.
        /// </summary>
        public bool AlwaysRecreateHotregions
        {
            get { return _alwaysRecreateHotregions; }
            set { _alwaysRecreateHotregions = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Recomputes the automatic range of the first chart area's value axis from the current
        /// points (stack tops and point values). A Minimum or Maximum that is set keeps winning.
        /// </summary>
        public void ResetAutoValues()
        {
            if (_chartAreas.Items.Count == 0)
            {
                return;
            }
            double minimum = double.NaN;
            double maximum = double.NaN;
            List<string> labels = CollectLabels();
            foreach (ColumnSegment segment in StackSegments(labels))
            {
                Include(segment.To, ref minimum, ref maximum);
            }
            foreach (Series series in _series.Items)
            {
                if (series.ChartType == PointType)
                {
                    foreach (DataPoint point in series.Points.Items)
                    {
                        Include(point.YValue, ref minimum, ref maximum);
                    }
                }
            }
            _chartAreas[0].AxisY.SetAutoRange(minimum, maximum);
        }

        #endregion

        #region ISupportInitialize Members

        void ISupportInitialize.BeginInit()
        {
            _initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            _initializing = false;
            Invalidate();
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_initializing)
            {
                return;
            }
            Graphics g = e.Graphics;
            for (int i = 0; i < _chartAreas.Items.Count; i++)
            {
                PaintArea(g, _chartAreas.Items[i], i == 0);
            }
            foreach (Legend legend in _legends.Items)
            {
                if (legend.Enabled)
                {
                    PaintLegend(g, legend);
                }
            }
        }

        private void PaintArea(Graphics g, ChartArea area, bool withSeries)
        {
            RectangleF areaRect = AreaRectangle(area);
            RectangleF plot = PlotRectangle(area, areaRect);
            if (plot.Width <= 1 || plot.Height <= 1)
            {
                return;
            }
            if (!area.BackColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(area.BackColor))
                {
                    g.FillRectangle(brush, plot);
                }
            }

            List<string> labels = withSeries ? CollectLabels() : new List<string>();
            PaintValueAxis(g, area.AxisY, areaRect, plot);
            PaintCategoryAxis(g, area.AxisX, labels, plot);
            if (withSeries)
            {
                PaintSeries(g, area.AxisY, labels, plot);
            }

            if (!area.BorderColor.IsEmpty)
            {
                using (Pen pen = NewPen(area.BorderColor, area.BorderStyle))
                {
                    g.DrawRectangle(pen, plot.X, plot.Y, plot.Width, plot.Height);
                }
            }
            using (Pen pen = new Pen(area.AxisY.LineColor))
            {
                g.DrawLine(pen, plot.Left, plot.Top, plot.Left, plot.Bottom);
            }
            using (Pen pen = new Pen(area.AxisX.LineColor))
            {
                g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            }
        }

        /// <summary>
        /// Grid lines, tick marks and labels of the value axis along the left of the plot, and
        /// its title turned upright at the left edge of the area.
        /// </summary>
        private void PaintValueAxis(Graphics g, Axis axis, RectangleF areaRect, RectangleF plot)
        {
            double autoStep = Axis.NiceStep((axis.ViewMaximum - axis.ViewMinimum) /
                                            Math.Max(1, plot.Height / ValueLineSpacing));

            Grid grid = axis.MajorGrid;
            using (Pen pen = NewPen(grid.LineColor, grid.LineStyle))
            {
                foreach (double value in ValueMarks(axis, axis.StepOf(grid, autoStep), grid.IntervalOffset))
                {
                    float y = ValueToY(axis, value, plot);
                    g.DrawLine(pen, plot.Left, y, plot.Right, y);
                }
            }

            TickMark tick = axis.MajorTickMark;
            using (Pen pen = new Pen(tick.LineColor))
            {
                foreach (double value in ValueMarks(axis, axis.StepOf(tick, autoStep), tick.IntervalOffset))
                {
                    float y = ValueToY(axis, value, plot);
                    g.DrawLine(pen, plot.Left - TickLength, y, plot.Left, y);
                }
            }

            LabelStyle labelStyle = axis.LabelStyle;
            Font font = labelStyle.Font != null ? labelStyle.Font : Font;
            using (Brush brush = new SolidBrush(labelStyle.FontColor))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Center;
                float width = plot.Left - LabelGap - ClientRectangle.Left;
                foreach (double value in ValueMarks(axis, axis.StepOf(labelStyle, autoStep), labelStyle.IntervalOffset))
                {
                    float y = ValueToY(axis, value, plot);
                    string text = value.ToString(labelStyle.Format, CultureInfo.CurrentCulture);
                    g.DrawString(text, font, brush,
                                 new RectangleF(ClientRectangle.Left, y - font.Height, width, 2 * font.Height), format);
                }
            }

            if (!String.IsNullOrEmpty(axis.Title))
            {
                Font titleFont = axis.TitleFont != null ? axis.TitleFont : Font;
                GraphicsState state = g.Save();
                g.TranslateTransform(areaRect.Left + titleFont.Height / 2f + 1, plot.Top + plot.Height / 2f);
                g.RotateTransform(-90);
                using (Brush brush = new SolidBrush(axis.TitleColor))
                using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    g.DrawString(axis.Title, titleFont, brush,
                                 new RectangleF(-plot.Height / 2f, -titleFont.Height / 2f, plot.Height, titleFont.Height), format);
                }
                g.Restore(state);
            }
        }

        /// <summary>
        /// Grid lines, tick marks and labels of the category axis: one slot per X label across
        /// the plot, each mark at the middle of its slot; the title, if any, under the labels.
        /// </summary>
        private void PaintCategoryAxis(Graphics g, Axis axis, List<string> labels, RectangleF plot)
        {
            float slotWidth = plot.Width / Math.Max(1, labels.Count);

            Grid grid = axis.MajorGrid;
            using (Pen pen = NewPen(grid.LineColor, grid.LineStyle))
            {
                foreach (int slot in SlotMarks(axis, grid, labels.Count))
                {
                    float x = plot.Left + slotWidth * (slot + 0.5f);
                    g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
                }
            }

            TickMark tick = axis.MajorTickMark;
            using (Pen pen = new Pen(tick.LineColor))
            {
                foreach (int slot in SlotMarks(axis, tick, labels.Count))
                {
                    float x = plot.Left + slotWidth * (slot + 0.5f);
                    g.DrawLine(pen, x, plot.Bottom, x, plot.Bottom + TickLength);
                }
            }

            LabelStyle labelStyle = axis.LabelStyle;
            Font font = labelStyle.Font != null ? labelStyle.Font : Font;
            using (Brush brush = new SolidBrush(labelStyle.FontColor))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Near;
                int step = (int)Math.Max(1, Math.Round(axis.StepOf(labelStyle, 1)));
                foreach (int slot in SlotMarks(axis, labelStyle, labels.Count))
                {
                    float x = plot.Left + slotWidth * (slot + 0.5f);
                    g.DrawString(labels[slot], font, brush,
                                 new RectangleF(x - slotWidth * step / 2f, plot.Bottom + LabelGap, slotWidth * step, font.Height + 2),
                                 format);
                }
            }

            if (!String.IsNullOrEmpty(axis.Title))
            {
                Font titleFont = axis.TitleFont != null ? axis.TitleFont : Font;
                using (Brush brush = new SolidBrush(axis.TitleColor))
                using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    format.Alignment = StringAlignment.Center;
                    g.DrawString(axis.Title, titleFont, brush,
                                 new RectangleF(plot.Left, plot.Bottom + LabelGap + font.Height + 2, plot.Width, titleFont.Height + 2),
                                 format);
                }
            }
        }

        /// <summary>
        /// The stacked columns, then the point markers over them, clipped to the plot.
        /// </summary>
        private void PaintSeries(Graphics g, Axis valueAxis, List<string> labels, RectangleF plot)
        {
            float slotWidth = plot.Width / Math.Max(1, labels.Count);
            float columnWidth = slotWidth * ColumnWidthShare;
            GraphicsState state = g.Save();
            g.SetClip(plot);

            foreach (ColumnSegment segment in StackSegments(labels))
            {
                float x = plot.Left + slotWidth * (segment.Slot + 0.5f) - columnWidth / 2f;
                // In this stub the first segment of a slot starts at the value axis minimum. The
                // library draws columns up from zero. So when the axis minimum is below zero, a
                // column here reaches further down than it would in the library.
                float yFrom = ValueToY(valueAxis, double.IsNaN(segment.From) ? valueAxis.ViewMinimum : segment.From, plot);
                float yTo = ValueToY(valueAxis, segment.To, plot);
                using (Brush brush = new SolidBrush(SeriesColor(segment.Series)))
                {
                    g.FillRectangle(brush, x, Math.Min(yFrom, yTo), columnWidth, Math.Abs(yTo - yFrom));
                }
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Dictionary<string, int> slots = SlotsByLabel(labels);
            // Only the "StackedColumn" and "Point" chart types are drawn in this stub, and only
            // they set the value axis range. A series of any other chart type, such as a line or
            // area, is skipped. The library draws each of its many chart types.
            foreach (Series series in _series.Items)
            {
                if (series.ChartType != PointType)
                {
                    continue;
                }
                using (Brush brush = new SolidBrush(SeriesColor(series)))
                {
                    foreach (DataPoint point in series.Points.Items)
                    {
                        float x = plot.Left + slotWidth * (slots[point.XLabel] + 0.5f);
                        float y = ValueToY(valueAxis, point.YValue, plot);
                        g.FillEllipse(brush, x - MarkerSize / 2f, y - MarkerSize / 2f, MarkerSize, MarkerSize);
                    }
                }
            }
            g.Restore(state);
        }

        /// <summary>
        /// A box with one line per series (colour swatch, then name): to the right of its chart
        /// area, or in the plot's top right corner when docked inside.
        /// </summary>
        private void PaintLegend(Graphics g, Legend legend)
        {
            if (_series.Items.Count == 0)
            {
                return;
            }
            // The legend always uses the chart's own font in this stub. In the library, the legend
            // is drawn with its own font setting.
            Font font = Font;
            float lineHeight = font.Height + 2;
            float swatch = Math.Max(6, font.Height - 4);
            const float padding = 5;
            float textWidth = 0;
            foreach (Series series in _series.Items)
            {
                textWidth = Math.Max(textWidth, g.MeasureString(series.Name, font).Width);
            }
            float width = padding + swatch + padding + textWidth + padding;
            float height = padding * 2 + lineHeight * _series.Items.Count;

            PointF location;
            ChartArea area = _chartAreas.Find(legend.DockToChartArea);
            if (area == null)
            {
                location = new PointF(ClientRectangle.Right - width - 4, ClientRectangle.Top + 4);
            }
            else
            {
                RectangleF areaRect = AreaRectangle(area);
                RectangleF plot = PlotRectangle(area, areaRect);
                location = legend.DockInsideChartArea
                    ? new PointF(plot.Right - width - 4, plot.Top + 4)
                    : new PointF(areaRect.Right + 4, plot.Top);
            }
            RectangleF box = new RectangleF(location, new SizeF(width, height));

            if (!legend.BackColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(legend.BackColor))
                {
                    g.FillRectangle(brush, box);
                }
            }
            if (!legend.BorderColor.IsEmpty)
            {
                using (Pen pen = new Pen(legend.BorderColor))
                {
                    g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                }
            }

            GraphicsState state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush textBrush = new SolidBrush(legend.FontColor))
            {
                float y = box.Top + padding;
                foreach (Series series in _series.Items)
                {
                    RectangleF swatchRect = new RectangleF(box.Left + padding, y + (lineHeight - swatch) / 2f, swatch, swatch);
                    using (Brush brush = new SolidBrush(SeriesColor(series)))
                    {
                        if (series.ChartType == PointType)
                        {
                            g.FillEllipse(brush, swatchRect);
                        }
                        else
                        {
                            g.FillRectangle(brush, swatchRect);
                        }
                    }
                    g.DrawString(series.Name, font, textBrush, box.Left + padding + swatch + padding, y + 1);
                    y += lineHeight;
                }
            }
            g.Restore(state);
        }

        #endregion

        #region Layout Helpers

        /// <summary>
        /// The area in pixels; an automatic position leaves the right fifth for the legend.
        /// </summary>
        private RectangleF AreaRectangle(ChartArea area)
        {
            return area.Position.Resolve(ClientRectangle, 3, 3, 80, 94);
        }

        /// <summary>
        /// The plot in pixels; an automatic position leaves room for labels and titles.
        /// </summary>
        private static RectangleF PlotRectangle(ChartArea area, RectangleF areaRect)
        {
            return area.InnerPlotPosition.Resolve(areaRect, 10, 5, 88, 82);
        }

        private static float ValueToY(Axis axis, double value, RectangleF plot)
        {
            double minimum = axis.ViewMinimum;
            double share = (value - minimum) / (axis.ViewMaximum - minimum);
            return (float)(plot.Bottom - share * plot.Height);
        }

        /// <summary>
        /// The values inside the axis range that are whole steps from the offset.
        /// </summary>
        private static List<double> ValueMarks(Axis axis, double step, double offset)
        {
            List<double> marks = new List<double>();
            double minimum = axis.ViewMinimum;
            double maximum = axis.ViewMaximum;
            double first = Math.Ceiling((minimum - offset) / step - 1e-9) * step + offset;
            for (int i = 0; i < 1000; i++)
            {
                double value = first + i * step;
                if (value > maximum + step * 1e-9)
                {
                    break;
                }
                marks.Add(value);
            }
            return marks;
        }

        /// <summary>
        /// The category slots a part is drawn at: every whole interval from its offset.
        /// </summary>
        private static List<int> SlotMarks(Axis axis, AxisIntervalElement part, int slotCount)
        {
            List<int> slots = new List<int>();
            int step = (int)Math.Max(1, Math.Round(axis.StepOf(part, 1)));
            for (int slot = (int)Math.Max(0, Math.Round(part.IntervalOffset)); slot < slotCount; slot += step)
            {
                slots.Add(slot);
            }
            return slots;
        }

        private static Pen NewPen(Color color, ChartDashStyle style)
        {
            Pen pen = new Pen(color);
            pen.DashStyle = style == ChartDashStyle.Dot ? DashStyle.Dot : DashStyle.Solid;
            return pen;
        }

        private static Color SeriesColor(Series series)
        {
            // A series without a set colour is always drawn gray in this stub. The library instead
            // gives each such series its own colour from its palette, so series that share the
            // gray here look alike.
            return series.Color.IsEmpty ? Color.Gray : series.Color;
        }

        private static void Include(double value, ref double minimum, ref double maximum)
        {
            if (double.IsNaN(minimum) || value < minimum)
            {
                minimum = value;
            }
            if (double.IsNaN(maximum) || value > maximum)
            {
                maximum = value;
            }
        }

        #endregion

        #region Data Helpers

        /// <summary>
        /// The distinct X labels of all series, in the order they first appear.
        /// </summary>
        private List<string> CollectLabels()
        {
            List<string> labels = new List<string>();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (Series series in _series.Items)
            {
                foreach (DataPoint point in series.Points.Items)
                {
                    if (!seen.ContainsKey(point.XLabel))
                    {
                        seen.Add(point.XLabel, labels.Count);
                        labels.Add(point.XLabel);
                    }
                }
            }
            return labels;
        }

        private static Dictionary<string, int> SlotsByLabel(List<string> labels)
        {
            Dictionary<string, int> slots = new Dictionary<string, int>();
            for (int i = 0; i < labels.Count; i++)
            {
                slots[labels[i]] = i;
            }
            return slots;
        }

        /// <summary>
        /// The stacked column segments in drawing order. In each slot the first segment runs
        /// from the axis minimum (From is NaN) to its Y value; each next one from the running top
        /// to the running top plus its Y value.
        /// </summary>
        private List<ColumnSegment> StackSegments(List<string> labels)
        {
            Dictionary<string, int> slots = SlotsByLabel(labels);
            double[] tops = new double[labels.Count];
            bool[] started = new bool[labels.Count];
            List<ColumnSegment> segments = new List<ColumnSegment>();
            foreach (Series series in _series.Items)
            {
                if (series.ChartType != StackedColumnType)
                {
                    continue;
                }
                foreach (DataPoint point in series.Points.Items)
                {
                    int slot = slots[point.XLabel];
                    double from = started[slot] ? tops[slot] : double.NaN;
                    tops[slot] = started[slot] ? tops[slot] + point.YValue : point.YValue;
                    started[slot] = true;
                    segments.Add(new ColumnSegment(series, slot, from, tops[slot]));
                }
            }
            return segments;
        }

        /// <summary>
        /// One series' part of a stacked column.
        /// </summary>
        private class ColumnSegment
        {
            private Series _series;
            private int _slot;
            private double _from;
            private double _to;

            public ColumnSegment(Series series, int slot, double from, double to)
            {
                _series = series;
                _slot = slot;
                _from = from;
                _to = to;
            }

            public Series Series
            {
                get { return _series; }
            }

            public int Slot
            {
                get { return _slot; }
            }

            /// <summary>
            /// Where the segment starts; NaN for the axis minimum.
            /// </summary>
            public double From
            {
                get { return _from; }
            }

            public double To
            {
                get { return _to; }
            }
        }

        #endregion
    }
}
