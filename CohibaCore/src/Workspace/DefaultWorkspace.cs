/*
 * Holds the state that the main window, its content views and its tool panels share: the open
 * views, the active view, the tool views, the display context and the data objects set after
 * construction. Opening and closing views or tools goes first to the workspace window and then
 * updates the lists and raises events. Window must be set before LoadTools, OpenView, CloseView,
 * OpenToolView or Exit, since they call it without a null check. Title changes reach listeners as
 * property-change notices on the window's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using Ralnovan.WiSpy;
using RalnoVan.Utils;
using RalnoVan.WiFi;
using Cohiba.Core.Components;
using Cohiba.Core.UI;

namespace Cohiba.Core.Workspace
{
    /// <summary>
    /// The workspace of the main window: its views and tool views, the active view, the display
    /// context and the data sources that the views and tools share.
    /// </summary>
    public class DefaultWorkspace : IWorkspace, INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// DisplayContextChanged carries the new context in its arguments.
        /// </summary>
        public event EventHandler<DisplayContextChangedEventArgs> DisplayContextChanged;
        /// <summary>
        /// This is raised only through OnActiveDeviceChanged; the workspace keeps no active device
        /// of its own.
        /// </summary>
        public event EventHandler<ActiveDeviceChangedEventArgs> ActiveDeviceChanged;
        /// <summary>
        /// ViewOpened and ViewClosed pass the view itself as sender, not the workspace.
        /// </summary>
        public event EventHandler ViewOpened;
        public event EventHandler ViewClosed;
        public event EventHandler ActiveViewChanged;
        /// <summary>
        /// Lets the main window's Text binding follow Title.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Fields

        private IToolLoader _toolLoader;
        private IWorkspaceWindow _window;
        private string _title = string.Empty;
        private IContentView _activeView;
        private List<IContentView> _views = new List<IContentView>();
        /// <summary>
        /// LoadTools replaces this list as a whole, so anyone holding the earlier list keeps the
        /// old one.
        /// </summary>
        private IList<IToolView> _toolViews = new List<IToolView>();
        private APDataProvider _apDataProvider;
        private INetworkGraph _networkGraph;
        private IChannelGraph _channelGraph;
        private MarkerCollection _markerCollection;
        private IApplicationController _applicationController;
        private DataPlayer _dataPlayer;
        private BindingCollection<Channel> _channelSource;
        /// <summary>
        /// The context starts at Frequency, and no event is raised for this first value.
        /// </summary>
        private DisplayContext _displayContext = DisplayContext.Frequency;

        #endregion

        /// <summary>
        /// Only the tool loader is taken here; the window and data sources are set through
        /// properties afterwards.
        /// </summary>
        public DefaultWorkspace(IToolLoader toolLoader)
        {
            _toolLoader = toolLoader;
        }

        #region Properties

        public IWorkspaceWindow Window
        {
            get { return _window; }
            set { _window = value; }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                // When the window is not a Control or has no handle yet, the notice is raised on
                // the calling thread.
                Control control = _window as Control;
                // The binding updates the window, so the change is raised on its thread.
                if (null != control && control.IsHandleCreated && control.InvokeRequired)
                {
                    // BeginInvoke returns at once, so a reader of Title sees the new value before
                    // the notice arrives.
                    control.BeginInvoke(new MethodInvoker(OnTitleChanged));
                }
                else
                {
                    OnTitleChanged();
                }
            }
        }

        public IContentView ActiveView
        {
            get { return _activeView; }
            set
            {
                // The event is raised on every set, even when the same view is set again.
                _activeView = value;
                if (null != ActiveViewChanged)
                {
                    ActiveViewChanged(this, EventArgs.Empty);
                }
            }
        }

        public IList<IContentView> Views
        {
            get { return _views; }
        }

        public IList<IToolView> ToolViews
        {
            get { return _toolViews; }
        }

        public APDataProvider APDataProvider
        {
            get { return _apDataProvider; }
            // Setting a data source raises no event, so a tool already bound keeps its old list
            // until it binds again.
            set { _apDataProvider = value; }
        }

        public INetworkGraph NetworkGraph
        {
            get { return _networkGraph; }
            set { _networkGraph = value; }
        }

        public IChannelGraph ChannelGraph
        {
            get { return _channelGraph; }
            set { _channelGraph = value; }
        }

        public MarkerCollection MarkerCollection
        {
            get { return _markerCollection; }
            set { _markerCollection = value; }
        }

        public IApplicationController ApplicationController
        {
            get { return _applicationController; }
            set { _applicationController = value; }
        }

        public DataPlayer DataPlayer
        {
            get { return _dataPlayer; }
            set { _dataPlayer = value; }
        }

        public BindingCollection<Channel> ChannelSource
        {
            get { return _channelSource; }
            set { _channelSource = value; }
        }

        public DisplayContext DisplayContext
        {
            get { return _displayContext; }
            set
            {
                // Comparing first stops a set to the same context from raising the event.
                if (_displayContext != value)
                {
                    _displayContext = value;
                    if (null != DisplayContextChanged)
                    {
                        DisplayContextChanged(this, new DisplayContextChangedEventArgs(value));
                    }
                }
            }
        }

        #endregion

        #region Views and tools

        public void LoadTools()
        {
            // The loader gets this workspace so the tools can reach its data, and each loaded tool
            // is then opened in the window.
            _toolViews = _toolLoader.LoadTools(this);
            foreach (IToolView tool in _toolViews)
            {
                _window.OpenTool(tool);
            }
        }

        public void ResetActiveView()
        {
            // With no views nothing is activated, and ActiveView keeps its value.
            if (_views.Count > 0)
            {
                // Activate is called before ActiveView is set and ActiveViewChanged is raised.
                _views[0].Activate();
                ActiveView = _views[0];
            }
        }

        public void OpenView(IContentView contentView)
        {
            _window.OpenView(contentView);
            // Opening a view already listed shows it in the window and raises ViewOpened again,
            // but adds no duplicate entry.
            if (!_views.Contains(contentView))
            {
                _views.Add(contentView);
            }
            if (null != ViewOpened)
            {
                ViewOpened(contentView, EventArgs.Empty);
            }
        }

        public void CloseView(IContentView contentView)
        {
            _window.CloseView(contentView);
            // For a view not in the list, Remove returns false and ViewClosed is still raised.
            _views.Remove(contentView);
            if (null != ViewClosed)
            {
                ViewClosed(contentView, EventArgs.Empty);
            }
        }

        public IContentView FindView(Guid guid)
        {
            // Returns the first view with the given Guid, or null when none matches.
            return _views.Find(delegate(IContentView view) { return view.Guid == guid; });
        }

        public bool OpenToolView(IToolView tool)
        {
            _window.OpenTool(tool);
            // The result is whether the window reports the tool as open after the attempt.
            return _window.ToolIsOpen(tool);
        }

        public void OnActiveDeviceChanged(Device device)
        {
            if (null != ActiveDeviceChanged)
            {
                ActiveDeviceChanged(this, new ActiveDeviceChangedEventArgs(device));
            }
        }

        #endregion

        #region Application

        /// <summary>
        /// Saves the views' and tools' settings, then releases the application controller.
        /// </summary>
        public void Close()
        {
            foreach (IContentView view in _views)
            {
                view.SaveSettings();
            }
            foreach (IToolView tool in _toolViews)
            {
                tool.SaveSettings();
            }
            // Settings are saved before the controller is disposed.
            if (null != _applicationController)
            {
                _applicationController.Dispose();
            }
        }

        public void Exit()
        {
            _window.Close();
        }

        public void ShowAbout()
        {
            string product = ResourceService.GetString("ChanalyzerLite");
            // Application.ProductVersion is read from the entry assembly's version attributes.
            MessageBox.Show(product + "\r\nVersion " + Application.ProductVersion, "About " + product);
        }

        public void ShowUserGuide()
        {
            OpenUrl(ResourceService.GetString("UserGuideUrl"));
        }

        public void ShowFeedback()
        {
            OpenUrl(ResourceService.GetString("FeedbackUrl"));
        }

        #endregion

        private void OpenUrl(string url)
        {
            try
            {
                // Process.Start opens the address with the shell's default handler; a
                // Win32Exception, e.g. when no handler is registered, leads to a message showing
                // the address.
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                MessageBox.Show("Unable to open web browser.\nPlease visit " + url, "Error");
            }
        }

        private void OnTitleChanged()
        {
            if (null != PropertyChanged)
            {
                // "Title" must match the property's name for a binding to update.
                PropertyChanged(this, new PropertyChangedEventArgs("Title"));
            }
        }
    }
}
