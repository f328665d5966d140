/*
 * Shows the workspace's channel list in the grid GridTool builds, one row per channel with its
 * current, average and maximum level.
 */
using System;
using RalnoVan.Utils;
using Cohiba.Core.Workspace;

namespace Cohiba.Core.Tools
{
    /// <summary>
    /// Lists the Wi-Fi channels with the levels measured in them.
    /// </summary>
    public class ChannelTool : GridTool
    {
        private static readonly Guid ToolGuid = new Guid("9c810b3f-34c6-44ed-a926-1645c21339ed");

        public ChannelTool()
            : base(ToolGuid, ResourceService.GetString("Channels"))
        {
            AddColumn("Name", ResourceService.GetString("Channel"), null);
            // "0.0" shows each level with one decimal, e.g. -72.46 as -72.5.
            AddColumn("Current", ResourceService.GetString("CurrentDbm"), "0.0");
            AddColumn("Average", ResourceService.GetString("AverageDbm"), "0.0");
            AddColumn("Max", ResourceService.GetString("MaxDbm"), "0.0");
        }

        protected override object GetDataSource(IWorkspace workspace)
        {
            // This is null until the workspace has a channel source; GridTool binds again once its
            // window is made.
            return workspace.ChannelSource;
        }
    }
}
