using System;
using System.Collections.Generic;
using RalnoVan.WiFi;

namespace Cohiba.Core.Components
{
    /// <summary>
    /// Interface used by all graphs.
    /// </summary>
    public interface INetworkGraph
    {
        /// <summary>
        /// Shows/Hides the legend.
        /// </summary>
        bool DisplayLegend { get; set; }

        /// <summary>
        /// Adds the specifed AccessPoint to the graph.
        /// </summary>
        /// <param name="ap">The AP to add.</param>
        void AddToGraph(AccessPoint ap);

        /// <summary>
        /// Removes the specifed AccessPoint from the graph.
        /// </summary>
        /// <param name="ap">The AP to remove.</param>
        void RemoveFromGraph(AccessPoint ap);

        /// <summary>
        /// Updates the state of the graph with the given
        /// APList.
        /// </summary>
        /// <param name="apList">The list of APs to show on the graph.</param>
        void UpdateGraph(IList<AccessPoint> apList, DateTime minTime);

        /// <summary>
        /// Clears the data fromthe graph.
        /// </summary>
        void Clear();
    }
}
