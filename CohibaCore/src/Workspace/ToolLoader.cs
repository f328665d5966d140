/*
 * Builds the network, channel and marker tool views, in that order, and binds each one to the
 * given workspace before returning the list.
 */
using System;
using System.Collections.Generic;
using Cohiba.Core.Tools;

namespace Cohiba.Core.Workspace
{
    /// <summary>
    /// Controls the loading of tools
    /// </summary>
    public class ToolLoader : IToolLoader
    {
        #region IToolLoader Members

        public IList<IToolView> LoadTools(IWorkspace workspace)
        {
            List<IToolView> tools = new List<IToolView>();

            tools.Add(CreateTool<NetworkTool>(workspace));
            tools.Add(CreateTool<ChannelTool>(workspace));
            tools.Add(CreateTool<MarkerTool>(workspace));   
            
            return tools;
        }

        private IToolView CreateTool<T>(IWorkspace workspace)
        {
            // T needs a public parameterless constructor, and the cast throws if T does not
            // implement IToolView.
            IToolView tool = (IToolView)Activator.CreateInstance<T>();
            tool.Workspace = workspace;
            return tool;
        }

        #endregion
    }
}
