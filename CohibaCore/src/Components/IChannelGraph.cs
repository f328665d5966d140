using System;
using System.Collections.Generic;
using Ralnovan.Core.Utils;

namespace Cohiba.Core.Components
{
    /// <summary>
    /// Interface used by all graphs.
    /// </summary>
    public interface IChannelGraph
    {
        /// <summary>
        /// Shows/Hides the legend.
        /// </summary>
        bool DisplayLegend { get; set; }

        /// <summary>
        /// Adds the specifed channel to the graph.
        /// </summary>
        /// <param name="channel">The channel to add.</param>
        void AddToGraph(Channel channel);

        /// <summary>
        /// Removes the specifed channel from the graph.
        /// </summary>
        /// <param name="channel">The channel to remove.</param>
        void RemoveFromGraph(Channel channel);

        /// <summary>
        /// Updates the state of the graph with the given
        /// channel list.
        /// </summary>
        /// <param name="channelList">The list of channels to show on the graph.</param>
        void UpdateGraph(IList<Channel> channelList, DateTime minTime);

        /// <summary>
        /// Clears the data fromthe graph.
        /// </summary>
        void ClearData();

        /// <summary>
        /// Removes the channels from the graph, unlike ClearData, which clears their data.
        /// </summary>
        void ClearChannels();
    }
}
