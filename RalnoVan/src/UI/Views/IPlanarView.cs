/*
 * Combines the spectrum view contracts with an update that takes current, max and average
 * readings, a resize event and display bounds.
 */
using System;
using Cohiba.Core.UI;

namespace RalnoVan.UI.Views
{
    public interface IPlanarView : ISpectrumView, IChanalyzerView, IDisposable
    {
        void UpdateView(int[] current, int[] max, float[] average);
		event EventHandler ViewResized;
        int NoiseFloor { get; set;}
        int DataCeiling { get; set;}
    }
}
