// Stand-in for the radio hardware: the sweeps the stand-in device "measures", read from a text file.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// The lines of a sweep file, handed out in turn and in a loop. Each line is one sweep of RSSI
    /// steps separated by spaces or commas; it is resampled to the point count asked for.
    /// </summary>
    internal class SweepFile
    {
        #region Constants

        private const int MaxRssiStep = 254;

        #endregion

        #region Private Fields

        private List<int[]> _lines;
        private int _next = 0;
        private object _lock = new object();

        #endregion

        #region Constructors

        private SweepFile(List<int[]> lines)
        {
            _lines = lines;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the file; null when it can't be read or holds no sweep. Tokens that are not whole
        /// numbers are skipped.
        /// </summary>
        public static SweepFile Load(string path)
        {
            string[] text;
            try
            {
                text = File.ReadAllLines(path);
            }
            catch (Exception)
            {
                return null;
            }

            List<int[]> lines = new List<int[]>();
            char[] separators = new char[] { ' ', ',', '\t' };
            foreach (string line in text)
            {
                List<int> values = new List<int>();
                foreach (string token in line.Split(separators, StringSplitOptions.RemoveEmptyEntries))
                {
                    int value;
                    if (int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    {
                        values.Add(value);
                    }
                }
                if (values.Count > 0)
                {
                    lines.Add(values.ToArray());
                }
            }
            return lines.Count > 0 ? new SweepFile(lines) : null;
        }

        /// <summary>
        /// The next line, linearly resampled to the given number of points and clamped to 0–254.
        /// </summary>
        public byte[] NextSweep(int points)
        {
            int[] line;
            lock (_lock)
            {
                line = _lines[_next];
                _next = (_next + 1) % _lines.Count;
            }

            byte[] sweep = new byte[points];
            for (int ii = 0; ii < points; ii++)
            {
                double position = points > 1 ? ii * (line.Length - 1) / (double)(points - 1) : 0;
                int low = (int)position;
                int high = Math.Min(low + 1, line.Length - 1);
                double value = line[low] + (line[high] - line[low]) * (position - low);
                sweep[ii] = (byte)Math.Max(0, Math.Min(MaxRssiStep, (int)Math.Round(value)));
            }
            return sweep;
        }

        #endregion
    }
}
