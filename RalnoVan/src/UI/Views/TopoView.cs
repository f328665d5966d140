using System;
using System.Drawing;

using RalnoVan.UI.Models;
using RalnoVan.UI.Presenters;
using RalnoVan.Utils;

namespace RalnoVan.UI.Views
{
    /// <summary>
    /// Density view: how often each amplitude was seen at each frequency, as a color map between
    /// NoiseFloor and DataCeiling. Markers show their current amplitude.
    /// </summary>
    public class TopoView : PixelMapView
    {
        #region - private variables -

        private TopoPresenter _presenter = null;

        #endregion

        public TopoView()
        {
            Name = "TopoView";
        }

        #region - public properties -

        /// <summary>
        /// Gives the inspector the density under the pointer.
        /// </summary>
        public TopoPresenter Presenter
        {
            get { return _presenter; }
            set { _presenter = value; }
        }

        public override string DisplayedName
        {
            get { return ResourceService.GetString("TopoView"); }
        }

        #endregion

        #region - public methods -

        /// <summary>
        /// Copies the rows from NoiseFloor to DataCeiling out of the map, the highest on top. May be
        /// called on any thread.
        /// </summary>
        public void UpdateView(TopoColorMap colorMap)
        {
            Color[,] map = colorMap.Map;
            int width = map.GetLength(0);
            int ceiling = DataCeiling;
            int height = ceiling - NoiseFloor;
            if (height <= 0)
            {
                return;
            }

            // Rows outside the map stay transparent, so the graph's back color shows there.
            int[] pixels = new int[width * height];
            for (int row = 0; row < height; row++)
            {
                int rssi = ceiling - 1 - row;
                if (rssi >= 0 && rssi < map.GetLength(1))
                {
                    for (int x = 0; x < width; x++)
                    {
                        pixels[row * width + x] = map[x, rssi].ToArgb();
                    }
                }
            }

            SetPixels(pixels, width, height);
        }

        /// <summary>
        /// Shows the frequency, amplitude and density under the pointer.
        /// </summary>
        public override void DisplayInspector(int mouseX, int mouseY, int tipX, int tipY)
        {
            base.DisplayInspector(mouseX, mouseY, tipX, tipY);

            // The model does not check negative points, so both are kept inside the map.
            int freqPt = Math.Max(0, Math.Min(xToFreqPt(mouseX), _info.SamplesWidth - 1));
            int rssi = Math.Max(0, Math.Min(yToRssi(mouseY), _info.SamplesHeight - 1));
            string text = String.Format("{0:0.0} MHz\n{1:0.0} dBm", GetFreqAtX(mouseX), _info.RssiToAmp(rssi));
            if (null != _presenter)
            {
                text += String.Format("\n{0}: {1:0.0%}", DisplayedName, _presenter.GetDensity(freqPt, rssi));
            }

            ShowInspector(text, tipX, tipY);
        }

        #endregion

        #region - overrides -

        protected override bool ShowCurrentMarker
        {
            get { return true; }
        }

        #endregion
    }
}
