/*
 * Shows the workspace's markers in the grid GridTool builds, one row per marker with its frequency
 * and levels. It colours each row through the grid's cell-formatting event, taking the colour from
 * the marker bound to that row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalnoVan.Utils;
using Cohiba.Core.Workspace;

namespace Cohiba.Core.Tools
{
    /// <summary>
    /// Lists the markers with the levels measured at them, each row in its marker's colour.
    /// </summary>
    public class MarkerTool : GridTool
    {
        private static readonly Guid ToolGuid = new Guid("f5d3231a-c632-4528-aff3-2dff7dfc0f28");

        public MarkerTool()
            : base(ToolGuid, ResourceService.GetString("Markers"))
        {
            // "0.000" shows frequencies to three decimals, e.g. 2437 as 2437.000.
            AddColumn("Frequency", ResourceService.GetString("FrequencyMhz"), "0.000");
            AddColumn("Current", ResourceService.GetString("CurrentDbm"), "0.0");
            AddColumn("Average", ResourceService.GetString("AverageDbm"), "0.0");
            AddColumn("Max", ResourceService.GetString("MaxDbm"), "0.0");
            Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(GridCellFormatting);
        }

        protected override object GetDataSource(IWorkspace workspace)
        {
            // This is null when the workspace has no marker collection yet, and the grid then
            // shows no rows.
            return (null != workspace.MarkerCollection) ? workspace.MarkerCollection.Markers : null;
        }

        private void GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The row index is checked against the row count before the row is read, so an index
            // outside the rows leaves the style as it is.
            if (e.RowIndex < 0 || e.RowIndex >= Grid.Rows.Count)
            {
                return;
            }
            Marker marker = Grid.Rows[e.RowIndex].DataBoundItem as Marker;
            if (null != marker)
            {
                e.CellStyle.BackColor = marker.Color;
                // The text is set to black whatever the marker's colour, rather than keeping the
                // grid's default text colour.
                e.CellStyle.ForeColor = Color.Black;
            }
        }
    }
}
