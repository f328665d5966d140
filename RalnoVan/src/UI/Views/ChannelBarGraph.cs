/*
 * Draws per-channel signal levels as a chart: each channel gets one stacked column built from the
 * Average and Max series, with the Current series drawn as a point over it, on a Y axis fixed at
 * -110 to -10 dBm. UpdateGraph is the entry point. It moves itself onto the UI thread, clears all
 * three series and refills them from the channel list. The constructor builds the chart, puts the
 * two column series into one stack, and reads the legend flag from application settings.
 * SaveSettings writes that flag back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cohiba.Core.Components;
using System.Drawing;

using Cohiba.Core.UI;

using Dundas.Charting.WinControl;

using Ralnovan.Core.Utils;
using Ralnovan.UI.Properties;
using RalnoVan.Utils;

namespace RalnoVan.UI.Views
{
    /// <summary>
    /// Bar chart with one column per channel: a Current point drawn over a stacked column built
    /// from the Average and Max series.
    /// </summary>
    public class ChannelBarGraph : UserControl, IChanalyzerView, IChannelGraph
    {
        public ChannelBarGraph()
        {
            InitializeComponent();
            // set up axis properties
            chart1.ChartAreas["Default"].AxisX.Margin = false;
            chart1.ChartAreas["Default"].AxisX.TitleColor = chart1.BorderLineColor;
            chart1.ChartAreas["Default"].AxisX.LineColor = Color.Gray;
            // This overrides the AxisY.Margin = false set in InitializeComponent, so the Y axis
            // keeps a margin.
            chart1.ChartAreas["Default"].AxisY.Margin = true;
            chart1.ChartAreas["Default"].AxisY.TitleColor = chart1.BorderLineColor;
            chart1.ChartAreas["Default"].AxisY.LineColor = Color.Gray;
            // Max and Average share one stacked group, so each channel gets a single column
            // combining both.
            chart1.Series["Max"]["StackedGroupName"] = "Group1";
            chart1.Series["Average"]["StackedGroupName"] = "Group1";

            LoadSettings();
            CreateMenuItems();
        }

        #region Public Properties

        /// <summary>
        /// Legends[0] is the single legend named Default that InitializeComponent adds.
        /// </summary>
        public bool DisplayLegend
        {
            get { return chart1.Legends[0].Enabled; }
            set { chart1.Legends[0].Enabled = value; }
        }

        #endregion

        #region Public Methods

        public void AddToGraph(Channel channel)
        {
        }

        public void RemoveFromGraph(Channel channel)
        {
        }

        /// <summary>
        /// Matches UpdateGraph's signature so the method can be passed to Invoke.
        /// </summary>
        public delegate void UpdateGraphHandler(IList<Channel> channelList, DateTime minTime);

        public void UpdateGraph(IList<Channel> channelList, DateTime minTime)
        {
            // Callers may be on any thread. Invoke runs the update on the UI thread and blocks
            // until it finishes.
            if (InvokeRequired)
            {
                UpdateGraphHandler handler = UpdateGraph;
                // The handler calls UpdateGraph again on the UI thread, where InvokeRequired is
                // false, so it takes the else branch and does not recurse further.
                this.Invoke(handler, new object[] { channelList, minTime });
            }
            else
            {
                // All three series are rebuilt from scratch on every call, so an empty list leaves
                // an empty chart.
                chart1.Series["Max"].Points.Clear();
                chart1.Series["Current"].Points.Clear();
                chart1.Series["Average"].Points.Clear();
                foreach (Channel channel in channelList)
                {
                    // The channel name string is the X value, so each channel becomes one category
                    // on the X axis and its three points line up in the same column.
                    chart1.Series["Current"].Points.AddXY(channel.Name.ToString(), channel.Current);
                    chart1.Series["Average"].Points.AddXY(channel.Name.ToString(), channel.Max);

                    //stacked bars need only specify the remaining top portion in the stack in order to work
                    float diffYValue = channel.Max - channel.Average;
                    // With Max -40 and Average -60, diffYValue is 20 and this point's Y value is
                    // -20.
                    chart1.Series["Max"].Points.AddXY(channel.Name.ToString(), -diffYValue);
                }

                // Recomputes the automatic axis values for the new points, then queues a repaint.
                chart1.ResetAutoValues();
                chart1.Invalidate();
            }
        }

        /// <summary>
        /// Runs the same steps as ClearChannels.
        /// </summary>
        public void ClearData()
        {
            // Any exception raised while clearing is swallowed, so callers never see one from
            // here.
            try
            {
                chart1.Series["Max"].Points.Clear();
                chart1.Series["Current"].Points.Clear();
                chart1.Series["Average"].Points.Clear();
            }
            catch { }
        }

        public void ClearChannels()
        {
            // Any exception raised while clearing is swallowed, so callers never see one from
            // here.
            try
            {
                chart1.Series["Max"].Points.Clear();
                chart1.Series["Current"].Points.Clear();
                chart1.Series["Average"].Points.Clear();
            }
            catch { }
        }

        #endregion

        #region Private Methods

        private void LoadSettings()
        {
            // The constructor calls this after InitializeComponent has created the legend that
            // this setter changes.
            DisplayLegend = Settings.Default.ChannelBarGraphDisplayLegend;
        }

        #endregion

        #region IVisualizer Members
        public void Initialize() { }

        #region IChanalyzerView Members
        /// <summary>
        /// ViewCollection uses this localized name as its key, so two instances of this view
        /// replace each other there.
        /// </summary>
        public string DisplayedName { get { return ResourceService.GetString("ChannelBarGraph"); } }

        /// <summary>
        /// Starts as an empty array, so MenuItems returns an empty array rather than null.
        /// </summary>
        private ToolStripItem[] _menuItems = new ToolStripItem[0];

        public ToolStripItem[] MenuItems { get { return _menuItems; } }

        private Cohiba.Menus.EditTool _activeTool = Cohiba.Menus.EditTool.NullTool;

        public Cohiba.Menus.EditTool ActiveTool
        {
            get { return _activeTool; }
            set { _activeTool = value; }
        }

        public UserControl Control
        {
            get { return this; }
        }

        #endregion

        public void SaveSettings()
        {
            // Only sets the value on Settings.Default. Nothing in this method calls Save.
            Settings.Default.ChannelBarGraphDisplayLegend = DisplayLegend;
        }

        private void CreateMenuItems()
        {

        }


        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private Chart chart1;

        /// <summary>
        /// chart1 is in Controls, so base.Dispose disposes it along with the other child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Series are added in the order Average, Max, Current. Average therefore sits at the
        /// bottom of the stack, and the Current points are added last, after both column series.
        /// The fixed AxisY Minimum and Maximum keep the scale from following the data.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Series series2 = new Series();
            Series series3 = new Series();
            this.chart1 = new Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // chart1
            // 
            this.chart1.AlwaysRecreateHotregions = true;
            this.chart1.BackColor = Color.FromArgb(36, 36, 36);
            this.chart1.BackGradientEndColor = Color.FromArgb(36, 36, 36);
            this.chart1.BorderLineColor = Color.FromArgb(204, 204, 204);
            this.chart1.BorderSkin.FrameBackColor = Color.SteelBlue;
            this.chart1.BorderSkin.FrameBackGradientEndColor = Color.LightBlue;
            this.chart1.BorderSkin.PageColor = Color.AliceBlue;
            chartArea1.AlignOrientation = AreaAlignOrientation.All;
            chartArea1.Area3DStyle.WallWidth = 0;
            chartArea1.AxisX.Interval = 1;
            chartArea1.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            chartArea1.AxisX.LabelsAutoFit = false;
            chartArea1.AxisX.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
            chartArea1.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
            chartArea1.AxisX.LabelStyle.FontColor = Color.FromArgb(204, 204, 204);
            chartArea1.AxisX.LabelStyle.Format = "N0";
            chartArea1.AxisX.LabelStyle.Interval = 1;
            chartArea1.AxisX.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisX.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisX.LineColor = Color.FromArgb(204, 204, 204);
            chartArea1.AxisX.MajorGrid.Interval = 1;
            chartArea1.AxisX.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisX.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(75, 255, 255, 255);
            chartArea1.AxisX.MajorGrid.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.MajorTickMark.Interval = 1;
            chartArea1.AxisX.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisX.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisX.MajorTickMark.LineColor = Color.FromArgb(204, 204, 204);
            chartArea1.AxisX.MinorGrid.Interval = 1;
            chartArea1.AxisX.MinorGrid.IntervalType = DateTimeIntervalType.Number;
            chartArea1.AxisX.MinorGrid.LineColor = Color.FromArgb(30, 0, 0, 0);
            chartArea1.AxisX.MinorTickMark.LineColor = Color.White;
            chartArea1.AxisX.StartFromZero = false;
            chartArea1.AxisX.TitleColor = Color.Gray;
            chartArea1.AxisX2.LabelStyle.Interval = 0;
            chartArea1.AxisX2.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisX2.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisX2.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorGrid.Interval = 0;
            chartArea1.AxisX2.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisX2.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorTickMark.Interval = 0;
            chartArea1.AxisX2.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisX2.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisX2.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.Crossing = double.MinValue;
            chartArea1.AxisY.LabelsAutoFitStyle = LabelsAutoFitStyle.OffsetLabels | LabelsAutoFitStyle.WordWrap;
            chartArea1.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
            chartArea1.AxisY.LabelStyle.FontColor = Color.FromArgb(204, 204, 204);
            chartArea1.AxisY.LabelStyle.Format = "N0";
            chartArea1.AxisY.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisY.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.LineColor = Color.FromArgb(204, 204, 204);
            chartArea1.AxisY.MajorGrid.Interval = 0;
            chartArea1.AxisY.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisY.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Number;
            chartArea1.AxisY.MajorGrid.IntervalType = DateTimeIntervalType.Number;
            chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(75, 255, 255, 255);
            chartArea1.AxisY.MajorGrid.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisY.MajorTickMark.Interval = 0;
            chartArea1.AxisY.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisY.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorTickMark.LineColor = Color.White;
            chartArea1.AxisY.Margin = false;
            chartArea1.AxisY.Maximum = -10;
            chartArea1.AxisY.Minimum = -110;
            chartArea1.AxisY.MinorGrid.LineColor = Color.FromArgb(30, 0, 0, 0);
            chartArea1.AxisY.MinorTickMark.LineColor = Color.FromArgb(204, 204, 204);
            chartArea1.AxisY.StartFromZero = false;
            chartArea1.AxisY.Title = "Amplitude [dBm]";
            chartArea1.AxisY.TitleColor = Color.FromArgb(204, 204, 204);
            chartArea1.AxisY.TitleFont = new Font("Microsoft Sans Serif", 8.25F);
            chartArea1.AxisY2.LabelStyle.Interval = 0;
            chartArea1.AxisY2.LabelStyle.IntervalOffset = 0;
            chartArea1.AxisY2.LabelStyle.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisY2.LabelStyle.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorGrid.Interval = 0;
            chartArea1.AxisY2.MajorGrid.IntervalOffset = 0;
            chartArea1.AxisY2.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorTickMark.Interval = 0;
            chartArea1.AxisY2.MajorTickMark.IntervalOffset = 0;
            chartArea1.AxisY2.MajorTickMark.IntervalOffsetType = DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorTickMark.IntervalType = DateTimeIntervalType.Auto;
            chartArea1.BackColor = Color.Black;
            chartArea1.BackGradientEndColor = Color.White;
            chartArea1.BorderColor = Color.FromArgb(204, 204, 204);
            chartArea1.BorderStyle = ChartDashStyle.Solid;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 82.18086F;
            chartArea1.InnerPlotPosition.Width = 88.68889F;
            chartArea1.InnerPlotPosition.X = 10.66507F;
            chartArea1.InnerPlotPosition.Y = 4.46808F;
            chartArea1.Name = "Default";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 94F;
            chartArea1.Position.Width = 81.26439F;
            chartArea1.Position.X = 3F;
            chartArea1.Position.Y = 3F;
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            legend1.BackColor = Color.FromArgb(50, 255, 255, 255);
            legend1.BorderColor = Color.FromArgb(204, 204, 204);
            legend1.DockInsideChartArea = false;
            legend1.DockToChartArea = "Default";
            legend1.FontColor = Color.FromArgb(242, 242, 242);
            legend1.Name = "Default";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new Point(0, 0);
            this.chart1.Name = "chart1";
            series1.ChartType = "StackedColumn";
            series1.Color = Color.FromArgb(102, 204, 0);
            series1.Name = "Average";
            series1.PaletteCustomColors = new Color[0];
            series2.ChartType = "StackedColumn";
            series2.Color = Color.FromArgb(0, 51, 153);
            series2.Name = "Max";
            series2.PaletteCustomColors = new Color[0];
            series3.ChartType = "Point";
            series3.Color = Color.FromArgb(255, 204, 0);
            series3.Name = "Current";
            series3.PaletteCustomColors = new Color[0];
            series3.YValuesPerPoint = 2;
            this.chart1.Series.Add(series1);
            this.chart1.Series.Add(series2);
            this.chart1.Series.Add(series3);
            this.chart1.Size = new Size(949, 230);
            this.chart1.TabIndex = 3;
            this.chart1.Text = "chart1";
            // 
            // ChannelBarGraph
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chart1);
            this.Name = "ChannelBarGraph";
            this.Size = new Size(949, 230);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
