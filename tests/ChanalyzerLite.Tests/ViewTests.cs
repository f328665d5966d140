/*
 * Builds one form that holds a three-pane control and a 3D view, joins them to a workspace, a
 * channel model and SABuilder, and hands the builder a device recording of eight channel-6 sweeps.
 * xUnit makes a new instance for each test, so every test gets its own form, temp file and
 * builder. The tests read private fields by reflection, or click toolbar items and send mouse
 * input, to check what the views built from that file. Checks on data that may arrive later go
 * through Recordings.WaitFor, which runs the message loop while it polls for up to ten seconds.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Cohiba;
using Cohiba.Core.UI;
using Cohiba.Core.Workspace;
using Microsoft.DirectX;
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
        /// <summary>
        /// A fresh GUID-named temp path, so test instances never share a recording.
        /// </summary>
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

            // Writes only the header: 100 samples at resolution 950000. That matches the 100-byte
            // sweeps written next.
            _writer = Recordings.Create(_file, 100, 0);
            // Eight sweeps, at seconds 0 to 7 after Recordings.Start, with raised values 140 to
            // 144 at indices 28 to 50 and a baseline of 30 to 32 elsewhere.
            for (int second = 0; second < 8; second++)
            {
                _writer.WriteData(Recordings.Channel6Sweep(second));
            }
            _builder.File = _file;
            // The test waits for both a data player and all three panes before it runs. WaitFor
            // keeps Application.DoEvents running, so anything posted to the form can finish
            // meanwhile.
            Assert.True(Recordings.WaitFor(delegate { return null != _workspace.DataPlayer && _dataView.Views.Count == 3; }));
        }

        public void Dispose()
        {
            // The builder lets go of the file first, and the test waits for the player to clear.
            // Only then are the writer and file closed, so nothing is still reading them when they
            // close.
            _builder.File = null;
            Recordings.WaitFor(delegate { return null == _workspace.DataPlayer; });
            _writer.Dispose();
            _file.Close();
            _form.Dispose();
        }

        /// <summary>
        /// A linear search on Name that returns the first match, or null when no channel has that
        /// name.
        /// </summary>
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
            // The builder must feed the same data model object that the channel model shows, not a
            // copy.
            Assert.Same(_channelModel.DataModel, _builder.ChannelSource);

            Assert.True(Recordings.WaitFor(delegate
            {
                Channel channel6 = FindChannel(6);
                // Channel 6 sits over the raised band, so its Max should lead channel 1's by more
                // than 20. With the values written here that is about 140 against 32.
                return null != channel6 && channel6.Max > FindChannel(1).Max + 20;
            }));
        }

        [Fact]
        public void DisplayContextChangeReachesTheViews()
        {
            // No wait follows, so the new context must reach every spectrum view and the 3D view
            // while this setter runs.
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

        [Fact]
        public void ViewsCanBeReplacedWhileEnumerated()
        {
            ViewCollection views = new ViewCollection();
            foreach (IChanalyzerView view in _dataView.Views)
            {
                views.Add(view);
            }
            // Adding views that are already present while enumerating must neither throw nor grow
            // the collection, so the count stays at 3.
            foreach (IChanalyzerView view in views)
            {
                views.Add(view);
            }
            Assert.Equal(3, views.Count);
        }

        private static object Field(object target, string name)
        {
            // GetField with NonPublic|Instance finds private fields declared on the runtime type
            // itself, not those of its base classes. A wrong name gives null here and a
            // NullReferenceException on GetValue.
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
                // Chooses, in the top panel's menu, the view now shown in the bottom panel. The
                // panels are expected to trade views rather than show one view twice.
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
            // Index of the first vertex in the grid's last row, which the test treats as the
            // newest sweep.
            int newest = (grid.Rows - 1) * grid.Columns;
            Assert.True(Recordings.WaitFor(delegate
            {
                CustomVertex.PositionNormalColored[] vertices = grid.Vertices;
                // The test expects column 40 to stand more than 10 above column 5. Column 40 lies
                // inside the raised indices 28 to 50 of Channel6Sweep, and column 5 lies outside
                // them.
                return vertices[newest + 40].Y > vertices[newest + 5].Y + 10;
            }));
        }

        [Fact]
        public void ThreeDimensionalViewTakesTheNextFile()
        {
            // The next preset's file: 2400-2500 MHz, a whole number of 10 MHz label steps.
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            using (DataWriter writer = Recordings.Create(file, 100, 1))
            {
                writer.Header.Resolution = 1000000;
                // Rewrites the header after one sweep. 100 samples at 1000000 instead of 950000
                // gives the wider span the comment above names.
                writer.WriteHeader();
                DataWindow window = new DataWindow(file);
                window.Initialize();
                StreamInfo info = new StreamInfo(window.Header);
                _threeDView.Initialize(window, info, new ApplicationModel(info, window));

                // One wheel step zooms once.
                SceneView scene = (SceneView)Field(_threeDView, "sceneView");
                Camera camera = ((RendererBase)scene.Renderer).Camera;
                Vector3 target = (Vector3)Field(camera, "_target");
                float distance = (camera.Position - target).Length();
                // OnMouseWheel is protected, so it is called by reflection. Invoking the virtual
                // Control method on the scene runs SceneView's override.
                typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(scene, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });
                // A delta of -120 is one wheel notch. It must move the camera closer by exactly a
                // factor of 1.05, checked to three decimals.
                Assert.Equal(distance / 1.05f, (camera.Position - target).Length(), 3);
                // The view is cleaned up before its window is disposed, and the file is closed
                // only after the writer's using block ends.
                _threeDView.Cleanup();
                window.Dispose();
            }
            file.Close();
        }

        [Fact]
        public void NodeTurnsInPlaceAtItsPosition()
        {
            SpectrogramModel model = (SpectrogramModel)Field(_threeDView, "_model");
            model.Position = new Vector3(1, 2, 3);
            model.Rotation = Quaternion.RotationAxis(new Vector3(0, 1, 0), 1f);
            Matrix transform = model.Transform;
            // In a DirectX row-vector matrix, M41 to M43 hold the translation. These must still
            // equal Position after a 1-radian turn about Y, so the rotation is applied before the
            // move.
            Assert.Equal(1f, transform.M41, 3);
            Assert.Equal(2f, transform.M42, 3);
            Assert.Equal(3f, transform.M43, 3);
        }

        [Fact]
        public void ColorScaleShowsItsDeclaredDefaultLabel()
        {
            // The designer writes no Label equal to the declared default.
            ColorScale scale = new ColorScale();
            // Ties the constructor's starting Label to the DefaultValue attribute declared on the
            // property.
            DefaultValueAttribute declared = (DefaultValueAttribute)TypeDescriptor.GetProperties(scale)["Label"].Attributes[typeof(DefaultValueAttribute)];
            Assert.Equal(declared.Value, scale.Label);
            scale.Dispose();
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
                // A new view, built on its own window over the shared file, shows High too, so the
                // choice outlives the view where it was made.
                Assert.Equal("Smoothing: High", FindSmoothingButton(next).Text);
                next.Cleanup();
                window.Dispose();
            }
            // Puts smoothing back to Off so later tests start from the usual setting.
            smoothing.DropDownItems["offToolStripMenuItem"].PerformClick();
        }

        private static ToolStripDropDownButton FindSmoothingButton(Control parent)
        {
            // A depth-first search that returns the first ToolStrip holding the key, or null when
            // no control down the tree has one.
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
