using System;
using System.Drawing;

namespace RalnoVan.UI
{
    /// <summary>
    /// The colour ramp shared by the 3D surface, the density map and the colour scale beside them.
    /// </summary>
    public static class ColorCalculator
    {
        #region Private Fields

        /// <summary>
        /// The ramp's colours, evenly spaced from the minimum (first) to the maximum (last): navy,
        /// blue, cyan, green, yellow, red.
        /// </summary>
        private static readonly Color[] _ramp = new Color[]
        {
            Color.FromArgb(0, 0, 128),
            Color.FromArgb(0, 0, 255),
            Color.FromArgb(0, 255, 255),
            Color.FromArgb(0, 255, 0),
            Color.FromArgb(255, 255, 0),
            Color.FromArgb(255, 0, 0)
        };

        #endregion

        #region Public Methods

        /// <summary>
        /// The opaque colour of value on the ramp from min to max, blended between the two nearest
        /// ramp colours. Values at or below min give the first colour and values at or above max
        /// the last. If max is not above min, values above min give the last colour and the rest
        /// the first.
        /// </summary>
        public static Color GetColorUsingAlgorithm(float value, float min, float max)
        {
            float fraction;
            if (max > min)
            {
                fraction = (value - min) / (max - min);
            }
            else
            {
                fraction = (value > min) ? 1.0f : 0.0f;
            }

            // The negated test also sends NaN to the minimum.
            if (!(fraction > 0.0f))
            {
                return _ramp[0];
            }
            if (fraction >= 1.0f)
            {
                return _ramp[_ramp.Length - 1];
            }

            float position = fraction * (_ramp.Length - 1);
            int lower = (int)Math.Floor(position);
            float blend = position - lower;
            Color from = _ramp[lower];
            Color to = _ramp[lower + 1];

            return Color.FromArgb(
                Blend(from.R, to.R, blend),
                Blend(from.G, to.G, blend),
                Blend(from.B, to.B, blend));
        }

        #endregion

        #region Private Methods

        private static int Blend(int from, int to, float blend)
        {
            return (int)Math.Round(from + (to - from) * blend);
        }

        #endregion
    }
}
