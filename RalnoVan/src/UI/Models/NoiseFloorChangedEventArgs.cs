/*
 * Event payload with two integers, a noise floor and a data ceiling. Both are fixed in the
 * constructor and exposed only through getters.
 */
using System;

namespace RalnoVan.UI.Models
{
    public class NoiseFloorChangedEventArgs : EventArgs
    {
        private int _noiseFloor;
        private int _dataCeiling;

        public NoiseFloorChangedEventArgs(int noiseFloor, int dataCeiling)
        {
            this._noiseFloor = noiseFloor;
            this._dataCeiling = dataCeiling;
        }

        public int NoiseFloor
        {
            get { return _noiseFloor; }
        }

        public int DataCeiling
        {
            get { return _dataCeiling; }
        }
    } // end of NoiseFloorChangedEventArgs class
}
