/*
 * Contract for the central workspace that holds the window, the open content and tool views,
 * shared data sources and application commands. It declares events for changes to the display
 * context or active device, and for views being opened, closed or made active.
 */
using System.Collections.Generic;
using Ralnovan.Core.IO;
using Ralnovan.WiSpy;
using RalnoVan.WiFi;
using Ralnovan.Core.Utils;
using Cohiba.Core.UI;
using Cohiba.Core.Components;
using Cohiba.Menus;
using RalnoVan.Utils;

namespace Cohiba.Core.Workspace
{
    public interface IWorkspace
    {
        event System.EventHandler<DisplayContextChangedEventArgs> DisplayContextChanged;
        event System.EventHandler<ActiveDeviceChangedEventArgs> ActiveDeviceChanged;

        IWorkspaceWindow Window { get; set; }
        string Title { get; set; }

        IContentView ActiveView { get; set; }
        IList<IContentView> Views { get; }
        IList<IToolView> ToolViews { get; }

        APDataProvider APDataProvider { get; set; }
        INetworkGraph NetworkGraph { get; set; }
        IChannelGraph ChannelGraph { get; set; }
        MarkerCollection MarkerCollection { get; set; }
        IApplicationController ApplicationController { get; set; }
        DataPlayer DataPlayer { get; set; }

        BindingCollection<Channel> ChannelSource { get; set; }
        DisplayContext DisplayContext { get; set; }

        void LoadTools();
        void ResetActiveView();

        void OpenView(IContentView contentView);
        void CloseView(IContentView contentView);
        /// <summary>
        /// Looks up a content view by the same Guid that IContentView exposes.
        /// </summary>
        IContentView FindView(System.Guid guid);

        /// <summary>
        /// Unlike OpenView, this reports its outcome as a bool.
        /// </summary>
        bool OpenToolView(IToolView tool);

        void Close();
        void ShowAbout();
        void ShowUserGuide();
        void ShowFeedback();
        void Exit();

        /// <summary>
        /// Method counterpart to the ActiveDeviceChanged event, taking the new device as its
        /// argument.
        /// </summary>
        void OnActiveDeviceChanged(Device device);

        event System.EventHandler ViewOpened;
        event System.EventHandler ViewClosed;
        event System.EventHandler ActiveViewChanged;
    }
}
