/*
 * Fans one network-graph interface out to a list of graphs, so callers can treat several graphs as
 * one. Each interface call loops over the graphs in the order they were added, and the property
 * getter reads only the first. When the provider finishes a scan, its access points are copied and
 * pushed to every graph through UpdateGraph.
 */
using System;
using System.Collections.Generic;
using Cohiba.Core.Components;
using RalnoVan.WiFi;

namespace RalnoVan.UI
{
    /// <summary>
    /// Forwards network graph calls to every graph added, and gives them the provider's access
    /// points after each scan.
    /// </summary>
    public class NetworkGraphController : INetworkGraph
    {
        #region Private Fields
        private List<INetworkGraph> _graphs = new List<INetworkGraph>(2);
        private APDataProvider _provider = null;
        #endregion Private Fields

        public NetworkGraphController(APDataProvider provider)
        {
            _provider = provider;
            // Each completed scan refreshes whatever graphs are in the list at that moment.
            _provider.ScanCompleted += (sender, e) => UpdateGraphs();
        }

        public void AddGraph(INetworkGraph graph)
        {
            _graphs.Add(graph);
        }

        public void RemoveGraph(INetworkGraph graph)
        {
            _graphs.Remove(graph);
        }

        #region INetworkGraph Members

        public bool DisplayLegend
        {
            // With no graphs there is nothing to read, so the legend reports off. Otherwise the
            // first graph stands for all of them, because the setter gives every graph the same
            // value.
            get { return (_graphs.Count > 0) ? _graphs[0].DisplayLegend : false; }
            set
            {
                foreach (INetworkGraph graph in _graphs)
                    graph.DisplayLegend = value;
            }
        }

        public void AddToGraph(AccessPoint ap)
        {
            foreach (INetworkGraph graph in _graphs)
                graph.AddToGraph(ap);
        }

        public void RemoveFromGraph(AccessPoint ap)
        {
            foreach (INetworkGraph graph in _graphs)
                graph.RemoveFromGraph(ap);
        }

        public void UpdateGraph(IList<AccessPoint> apList, DateTime minTime)
        {
            foreach (INetworkGraph graph in _graphs)
                graph.UpdateGraph(apList, minTime);
        }

        public void Clear()
        {
            foreach (INetworkGraph graph in _graphs)
                graph.Clear();
        }

        #endregion INetworkGraph Members

        private void UpdateGraphs()
        {
            List<AccessPoint> accessPoints = new List<AccessPoint>();
            // The snapshot is taken under the lock on the provider's list, so the graphs then read
            // their own copy while the provider goes on changing its list.
            lock (_provider.AccessPoints)
            {
                foreach (AccessPoint ap in _provider.AccessPoints)
                {
                    accessPoints.Add(ap);
                }
            }
            UpdateGraph(accessPoints, DateTime.MinValue);
        }
    }
}
