/*
 * Builds and tears down the spectrum-analyzer objects for one device file at a time. Setting File
 * posts Build to the UI thread's synchronization context. Build drops files that have since been
 * replaced and releases the previous set. Once the file has a sweep, it creates the window, model,
 * player, presenters and views and wires them to the workspace and the shared controllers. Release
 * undoes that wiring and also runs from Dispose. The fields from _window down hold the current
 * build and are null between builds.
 */
using System;
using System.Threading;
using Cohiba;
using Cohiba.Core.Workspace;
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using RalnoVan.UI.Models;
using RalnoVan.UI.Presenters;
using RalnoVan.UI.Views;
using RalnoVan.Utils;

namespace RalnoVan.UI
{
    /// <summary>
    /// Builds the spectrum analyzer for each device file: the data window, its model and player,
    /// the presenters and views in the data panes, the channel graph and the 3-D view. A new file
    /// (or none, when the device closes) releases what the last one built.
    /// </summary>
    public class SABuilder : IFileHandler
    {
        private ThreePaneControl _dataView;
        private ThreeDimensionalView _threeDView;
        private IWorkspace _workspace;
        private NetworkGraphController _networkGraph;
        private ChannelGraphController _channelGraph;
        private MarkerCollection _markers;
        private SynchronizationContext _uiContext;

        private IFile _file;
        private DataWindow _window;
        private ApplicationModel _model;
        private DataPlayer _player;
        private SpectralPresenter _spectralPresenter;
        private TopoPresenter _topoPresenter;
        private ChannelBarGraph _channelBarGraph;

        /// <summary>
        /// Must be created on the UI thread: files are built there whatever thread announces them.
        /// </summary>
        public SABuilder(ThreePaneControl dataView, ThreeDimensionalView threeDView, IWorkspace workspace,
                         NetworkGraphController networkGraph, ChannelGraphController channelGraph,
                         MarkerCollection markers)
        {
            _dataView = dataView;
            _threeDView = threeDView;
            _workspace = workspace;
            _networkGraph = networkGraph;
            _channelGraph = channelGraph;
            _markers = markers;
            // Captured here so that later posts run on the thread that created the builder. When
            // this thread has no current context, a Windows Forms context is created instead.
            _uiContext = SynchronizationContext.Current;
            if (null == _uiContext)
            {
                _uiContext = new System.Windows.Forms.WindowsFormsSynchronizationContext();
            }
        }

        public BindingCollection<Channel> ChannelSource
        {
            get { return _channelGraph.Model.DataModel; }
        }

        #region IFileHandler Members

        public IFile File
        {
            get { return _file; }
            set
            {
                _file = value;
                // _file is set before posting, so a Build already queued for an older file sees
                // the mismatch and does nothing. The file itself travels as the post's state
                // argument.
                _uiContext.Post(delegate(object file) { Build((IFile)file); }, value);
            }
        }

        public void Dispose()
        {
            Release();
        }

        #endregion

        private void Build(IFile file)
        {
            // A later file has replaced this one before it could be built.
            if (file != _file)
            {
                return;
            }
            // Release runs before the null test, so setting File to null tears down the last build
            // and builds nothing.
            Release();
            if (null == file)
            {
                return;
            }

            DataWindow window = new DataWindow(file);
            if (!window.HasData)
            {
                // The window can only start at a sweep: try again once the first one is written.
                window.Dispose();
                // A Windows Forms timer ticks on the UI thread, so the retry runs where Build
                // expects to run. Each timer disposes itself on its first tick, which makes it
                // one-shot. The retried Build returns at once if another file has been set in the
                // meantime.
                System.Windows.Forms.Timer retry = new System.Windows.Forms.Timer();
                retry.Interval = 100;
                retry.Tick += delegate { retry.Dispose(); Build(file); };
                retry.Start();
                return;
            }
            _window = window;
            StreamInfo info = new StreamInfo(window.Header);
            // StreamInfo is read from the header before Initialize, and this one info is shared by
            // the model, the views and the 3D view.
            window.Initialize();

            _model = new ApplicationModel(info, window);
            _model.Markers = _markers;
            _player = new DataPlayer(window, _model);
            _workspace.DataPlayer = _player;

            SpectralView spectralView = new SpectralView();
            InitializeView(spectralView, info);
            _spectralPresenter = new SpectralPresenter(spectralView, _model);
            spectralView.Presenter = _spectralPresenter;
            // Each presenter subscribes to DisplayContextChanged before Initialize. Release must
            // unsubscribe the same handler, or the workspace would keep calling a disposed
            // presenter.
            _workspace.DisplayContextChanged += _spectralPresenter.DisplayContextChanged;
            _spectralPresenter.Initialize();

            TopoView topoView = new TopoView();
            InitializeView(topoView, info);
            _topoPresenter = new TopoPresenter(topoView, _model);
            topoView.Presenter = _topoPresenter;
            _workspace.DisplayContextChanged += _topoPresenter.DisplayContextChanged;
            _topoPresenter.Initialize();

            _channelBarGraph = new ChannelBarGraph();
            _channelGraph.AddGraph(_channelBarGraph);

            // Adding to the pane control's collection raises its AddedView event. That places each
            // view in its own panel if the panel still shows a NullView.
            _dataView.Views.Add(spectralView);
            _dataView.Views.Add(topoView);
            _dataView.Views.Add(_channelBarGraph);

            _channelGraph.Model.ApplicationModel = _model;

            // The 3D view is optional; when present, it reads from the same window and model.
            if (null != _threeDView)
            {
                _threeDView.Initialize(window, info, _model);
                _threeDView.DisplayContext = _workspace.DisplayContext;
                _workspace.DisplayContextChanged += _threeDView.DisplayContextChanged;
            }

            // The player starts last, after all views, presenters and graphs are attached to the
            // model.
            _player.Start();
        }

        private void InitializeView(SpectrumAnalyzerView view, StreamInfo info)
        {
            // Each view gets its own factory and channel collections, limited to the stream's
            // frequency range and bound to that view.
            ChannelFactory factory = new ChannelFactory(info.MinFrequencyMhz, info.MaxFrequencyMhz);
            view.Info = info;
            view.Markers = _markers;
            view.WifiChannels = factory.BuildWifiCollection(new BindingCollection<Channel>(view));
            view.ZigbeeChannels = factory.BuildZigbeeCollection(new BindingCollection<Channel>(view));
            view.DisplayContext = _workspace.DisplayContext;
        }

        /// <summary>
        /// Stops and releases what the last file built; its views stay in the panes until new ones
        /// replace them.
        /// </summary>
        private void Release()
        {
            // The player is disposed first, ahead of the presenters and the model it was built
            // with. The window, which the model, player and 3D view were given, is disposed last.
            if (null != _player)
            {
                _player.Dispose();
                _player = null;
                _workspace.DataPlayer = null;
            }
            if (null != _spectralPresenter)
            {
                _workspace.DisplayContextChanged -= _spectralPresenter.DisplayContextChanged;
                _spectralPresenter.Dispose();
                _spectralPresenter = null;
            }
            if (null != _topoPresenter)
            {
                _workspace.DisplayContextChanged -= _topoPresenter.DisplayContextChanged;
                _topoPresenter.Dispose();
                _topoPresenter = null;
            }
            if (null != _channelBarGraph)
            {
                _channelGraph.RemoveGraph(_channelBarGraph);
                _channelBarGraph = null;
            }
            if (null != _model)
            {
                _channelGraph.Model.ApplicationModel = null;
                // The 3D view is only initialized alongside a model, so its cleanup is tied to
                // _model being set.
                if (null != _threeDView)
                {
                    _workspace.DisplayContextChanged -= _threeDView.DisplayContextChanged;
                    _threeDView.Cleanup();
                }
                _model.Dispose();
                _model = null;
            }
            if (null != _window)
            {
                _window.Dispose();
                _window = null;
            }
        }
    }
}
