/*
 * Extends the view contract with stream info, markers and a display context, plus an inspector
 * popup and a mapping from an x pixel to a frequency.
 */
using System;
using System.Windows.Forms;
using Ralnovan.Core.Utils;
using Cohiba.Menus;

namespace Cohiba.Core.UI
{
    public interface ISpectrumView : IChanalyzerView, IDisposable
    {
        StreamInfo Info { get; set; }
        MarkerCollection Markers { get; set; }
        DisplayContext DisplayContext { get; set; }

        void DisplayInspector(int mouseX, int mouseY, int tipX, int tipY);
        void HideInspector();

        System.Drawing.Size InspectorSize { get; }
        float GetFreqAtX(int x);
    }
}
