using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RalnoVan.UI.Models
{
    /// <summary>
    /// Maps a density model to one colour per cell. Map is indexed [x, y] with the size given to
    /// the constructor.
    /// </summary>
    public class TopoColorMap
    {
        private Color[,] _map;
        public Color[,] Map
        {
            get { return _map; }
        }

        private int _width = 256;
        private int _height = 265;

        private int _noiseFloor = 0;
        public int NoiseFloor
        {
            get { return _noiseFloor; }
            set { _noiseFloor = value; }
        }

        private float _maxDensity = 0;
        public float MaxDensity
        {
            get { return _maxDensity; }
        }

        public TopoColorMap(int width, int height)
        {
            _width = width;
            _height = height;
            _map = new Color[width, height];
        }

        /// <summary>
        /// The model must cover at least [_width, maxRssi + 1]. Rows outside minRssi..maxRssi keep
        /// their previous colours.
        /// </summary>
        public void TranslateModel(float[,] model, bool lookup, int minRssi, int maxRssi)
        {
            float minDensity = 1.0f;
            float maxDensity = 0.0f;
            int[] hist = new int[100];
            int histIndex = 0;

            // first, find the smallest and largest density values
            for (int y = minRssi + 2; y <= maxRssi; y++)
            {
                for (int x = 0; x < _width; x++)
                {
                    // Histogram bins are 0.005 wide, so 0.25 falls in bin 50. Every value from
                    // 0.495 up shares the last bin.
                    histIndex = (int)Math.Min(model[x, y] * 200, hist.Length-1);
                    hist[histIndex]++;
                    if (model[x, y] < minDensity)
                    {
                        minDensity = model[x, y];
                    }
                    if (model[x, y] > maxDensity)
                    {
                        maxDensity = model[x, y];
                    }
                }
            }

            // walk down the histogram until the top 0.5% of the samples are counted
            int numSamples = _width * (maxRssi - minRssi - 2);
            histIndex = hist.Length-1;
            int histSum = 0;
            // Do-while, so at least one bin is always counted. It stops at the first bin where the
            // count from the top reaches 0.5% of numSamples.
            do
            {
                histSum += hist[histIndex];
                histIndex--;
            }
            while (histSum < (numSamples * ((float)0.005)));

            // convert the RSSI model to a map of color values
            for (int y = minRssi; y <= maxRssi; y++)
            {
                for (int x = 0; x < _width; x++)
                {
                    // Positive densities go through a square root, so 0.04 becomes 0.2, and so does
                    // the top of the scale. Zero or negative densities are drawn black.
                    if (model[x,y] > 0)
                    {
                        _map[x, y] = ColorCalculator.GetColorUsingAlgorithm((float)Math.Sqrt(model[x, y]), 0, (float)Math.Sqrt(maxDensity));
                    }
                    else
                    {
                        _map[x, y] = Color.Black;
                    }
                }
            }
            
            // MaxDensity is only updated after the whole map has been filled.
            _maxDensity = maxDensity;
        }
    }
}
