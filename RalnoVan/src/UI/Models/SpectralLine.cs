/*
 * Pairs one set of signal-strength readings with the time they were taken. The array is stored and
 * returned as given, so callers share it.
 */
using System;
namespace RalnoVan.UI.Models
{
    public class SpectralLine
    {
        private int[] _rssi;
        private DateTime _time;

        public SpectralLine(int[] rssi, DateTime time)
        {
            _rssi = rssi;
            _time = time;
        }

        public int[] Rssi
        {
            get { return _rssi; }
        }

        public DateTime Timestamp
        {
            get { return _time; }
        }
    }
}
