/*
 * Shows the access points heard by the workspace's Wi-Fi provider in GridTool's grid: address,
 * network name, channel, signal level, vendor and time last seen.
 */
using System;
using RalnoVan.Utils;
using Cohiba.Core.Workspace;

namespace Cohiba.Core.Tools
{
    /// <summary>
    /// Lists the access points the workspace's Wi-Fi provider hears.
    /// </summary>
    public class NetworkTool : GridTool
    {
        private static readonly Guid ToolGuid = new Guid("fb2ccd09-162f-402f-83f2-1683d9bede5a");

        public NetworkTool()
            : base(ToolGuid, ResourceService.GetString("Networks"))
        {
            AddColumn("MacAddress", ResourceService.GetString("MacAddress"), null);
            AddColumn("Ssid", ResourceService.GetString("Ssid"), null);
            AddColumn("Channel", ResourceService.GetString("Channel"), null);
            // The level column has no format, so each value shows as the item's own text.
            AddColumn("Rssi", ResourceService.GetString("RssiDbm"), null);
            AddColumn("Vendor", ResourceService.GetString("Vendor"), null);
            // If LastSeen holds a date and time, "T" is the long time pattern and shows only the
            // time of day in the current culture.
            AddColumn("LastSeen", ResourceService.GetString("LastSeen"), "T");
        }

        protected override object GetDataSource(IWorkspace workspace)
        {
            // This is null until the workspace has a provider; GridTool binds again when its
            // window is made.
            return (null != workspace.APDataProvider) ? workspace.APDataProvider.AccessPoints : null;
        }
    }
}
