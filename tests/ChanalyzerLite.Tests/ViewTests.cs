using System;
using System.Reflection;
using System.Windows.Forms;
using Cohiba;
using Cohiba.Core.UI;
using Cohiba.Core.Workspace;
using Microsoft.DirectX.Direct3D;
using Ralnovan.Core.Gfx;
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using RalnoVan.UI;
using RalnoVan.UI.Models;
using RalnoVan.UI.Views;
using RalnoVan.Utils;
using RalnoVan.WiFi;
using Xunit;

namespace ChanalyzerLite.Tests
{
    /// <summary>
    /// The views joined as Program joins them, fed by SABuilder from a device file.
    /// </summary>
    public class ViewTests : IDisposable
    {
        private Form _form = new Form();
        private DefaultWorkspace _workspace = new DefaultWorkspace(new ToolLoader());
        private ThreePaneControl _dataView = new ThreePaneControl();
        private ThreeDimensionalView _threeDView = new ThreeDimensionalView();
        private ChannelModel _channelModel;
        private SABuilder _builder;
        private DataFile _file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
        private DataWriter _writer;

        public ViewTests()
        {
            ResourceService.Initialize();
            _form.Controls.Add(_dataView);
            _form.Controls.Add(_threeDView);
            _channelModel = new ChannelModel(_form);
            APDataProvider provider = new APDataProvider(new NetworkScanner(new WirelessAdapterProvider()), _form, new AdapterVendors());
            _builder = new SABuilder(_dataView, _threeDView, _workspace, new NetworkGraphController(provider),
                                     new ChannelGraphController(_channelModel), new MarkerCollection());

            _writer = Recordings.Create(_file, 100, 0);
            for (int second = 0; second < 8; second++)
            {
                _writer.WriteData(Recordings.Channel6Sweep(second));
            }
            _builder.File = _file;
            Assert.True(Recordings.WaitFor(delegate { return null != _workspace.DataPlayer && _dataView.Views.Count == 3; }));
        }

        public void Dispose()
        {
            _builder.File = null;
            Recordings.WaitFor(delegate { return null == _workspace.DataPlayer; });
            _writer.Dispose();
            _file.Close();
            _form.Dispose();
        }

        private Channel FindChannel(int name)
        {
            foreach (Channel channel in _channelModel.GraphItems)
            {
                if (channel.Name == name)
                {
                    return channel;
                }
            }
            return null;
        }

        [Fact]
        public void DeviceFileFillsThePanesAndTheChannelModel()
        {
            Assert.NotNull(_dataView.Views.Find(delegate(IChanalyzerView view) { return view is SpectralView; }));
            Assert.NotNull(_dataView.Views.Find(delegate(IChanalyzerView view) { return view is TopoView; }));
            Assert.NotNull(_dataView.Views.Find(delegate(IChanalyzerView view) { return view is ChannelBarGraph; }));
            Assert.Same(_channelModel.DataModel, _builder.ChannelSource);

            Assert.True(Recordings.WaitFor(delegate
            {
                Channel channel6 = FindChannel(6);
                return null != channel6 && channel6.Max > FindChannel(1).Max + 20;
            }));
        }

        [Fact]
        public void DisplayContextChangeReachesTheViews()
        {
            _workspace.DisplayContext = DisplayContext.Zigbee;
            foreach (IChanalyzerView view in _dataView.Views)
            {
                if (view is ISpectrumView)
                {
                    Assert.Equal(DisplayContext.Zigbee, ((ISpectrumView)view).DisplayContext);
                }
            }
            Assert.Equal(DisplayContext.Zigbee, _threeDView.DisplayContext);
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        [Fact]
        public void ChoosingAViewAnotherPanelShowsSwapsThePanels()
        {
            SelectableViewPanel[] panels = (SelectableViewPanel[])Field(_dataView, "_panels");
            IChanalyzerView top = panels[0].SelectedView, bottom = panels[2].SelectedView;
            ToolStripDropDownButton topLabel = (ToolStripDropDownButton)Field(panels[0], "currentViewLabel");
            foreach (ToolStripItem item in topLabel.DropDownItems)
            {
                if (item.Text == bottom.DisplayedName)
                {
                    item.PerformClick();
                }
            }

            Assert.Same(bottom, panels[0].SelectedView);
            Assert.Same(top, panels[2].SelectedView);
            Assert.NotNull(panels[1].SelectedView);
            Assert.Equal(top.DisplayedName, ((ToolStripDropDownButton)Field(panels[2], "currentViewLabel")).Text);
        }

        [Fact]
        public void ThreeDimensionalSurfaceRisesWithTheNewestSweep()
        {
            SpectrogramModel model = (SpectrogramModel)Field(_threeDView, "_model");
            Grid grid = (Grid)Field(model, "_grid");
            int newest = (grid.Rows - 2) * grid.Columns;
            Assert.True(Recordings.WaitFor(delegate
            {
                CustomVertex.PositionNormalColored[] vertices = grid.Vertices;
                return vertices[newest + 40].Y > vertices[newest + 5].Y + 10;
            }));
        }

        [Fact]
        public void SmoothingChoiceIsKeptForTheNextView()
        {
            ToolStripDropDownButton smoothing = FindSmoothingButton(_threeDView);
            smoothing.DropDownItems["highToolStripMenuItem"].PerformClick();
            Assert.Equal("Smoothing: High", smoothing.Text);

            using (ThreeDimensionalView next = new ThreeDimensionalView())
            {
                DataWindow window = new DataWindow(_file);
                window.Initialize();
                StreamInfo info = new StreamInfo(window.Header);
                next.Initialize(window, info, new ApplicationModel(info, window));
                Assert.Equal("Smoothing: High", FindSmoothingButton(next).Text);
                next.Cleanup();
                window.Dispose();
            }
            smoothing.DropDownItems["offToolStripMenuItem"].PerformClick();
        }

        private static ToolStripDropDownButton FindSmoothingButton(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                ToolStrip strip = control as ToolStrip;
                if (null != strip && strip.Items.ContainsKey("SmoothingDropDownButton"))
                {
                    return (ToolStripDropDownButton)strip.Items["SmoothingDropDownButton"];
                }
                ToolStripDropDownButton found = FindSmoothingButton(control);
                if (null != found)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
