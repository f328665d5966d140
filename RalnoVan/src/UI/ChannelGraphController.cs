/*
 * Fans each channel-graph call out to a list of attached graphs and keeps them in step with one
 * ChannelModel. The constructor subscribes to the model, so a model change pushes the current
 * graph items and minimum time to every graph, and a model reset clears every graph's data. Graphs
 * join and leave through AddGraph and RemoveGraph, and calls reach them in the order they were
 * added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalnoVan.UI.Models;
using Cohiba.Core.Components;
using Ralnovan.Core.Utils;
using Ralnovan.Core;

namespace RalnoVan.UI
{
    public class ChannelGraphController : IChannelGraph
    {
        #region Private Fields
        /// <summary>
        /// The capacity is only a starting size. A graph added twice gets every call twice, and
        /// Remove drops only its first entry.
        /// </summary>
        List<IChannelGraph> _graphs = new List<IChannelGraph>(2);
        private ChannelModel _model = null;
        #endregion Private Fields

        /// <summary>
        /// The model must not be null, because its events are used at once. The handlers are never
        /// detached in this class.
        /// </summary>
        public ChannelGraphController(ChannelModel model)
        {
            _model = model;
            _model.ModelChanged += (sender, e) => UpdateGraphs();
            _model.ModelReset += (sender, e) => ClearData();
        }

        #region Public Propertys

        public ChannelModel Model
        {
            get { return _model; }
        }

        #endregion Public Propertys

        public void AddGraph(IChannelGraph graph)
        {
            _graphs.Add(graph);
        }

        public void RemoveGraph(IChannelGraph graph)
        {
            _graphs.Remove(graph);
        }

        #region IGraphView Members

        public bool DisplayLegend
        {
            get
            {
                // With several graphs attached, only the first one decides the value that is read.
                if (_graphs.Count > 0)
                {
                    return _graphs[0].DisplayLegend;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                foreach (INetworkGraph graph in _graphs)
                    graph.DisplayLegend = value;
            }
        }

        #endregion IGraphView Members

        #region IChannelGraph Members

        public void AddToGraph(Channel channel)
        {
            foreach (IChannelGraph graph in _graphs)
                graph.AddToGraph(channel);

        }

        public void RemoveFromGraph(Channel channel)
        {
            foreach (IChannelGraph graph in _graphs)
                graph.RemoveFromGraph(channel);
        }

        public void UpdateGraph(IList<Channel> channelList, DateTime minTime)
        {
            
        }

        public void ClearChannels()
        {
            foreach (IChannelGraph graph in _graphs)
                graph.ClearChannels();
        }

        public void ClearData()
        {
            foreach (IChannelGraph graph in _graphs)
                graph.ClearData();
        }

        #endregion IChannelGraph Members


        #region Private Methods

        private void UpdateGraphs()
        {
            // The same list instance is handed to every graph, so each graph sees the same items.
            IList<Channel> graphItems = _model.GraphItems;
            DateTime minTime = (null != _model) ? _model.ApplicationModel.MinTime : DateTime.MinValue;
            foreach (IChannelGraph graph in _graphs)
                graph.UpdateGraph(graphItems, minTime);
        }

        #endregion
    }
}
