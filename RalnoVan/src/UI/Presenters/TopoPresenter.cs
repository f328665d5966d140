/*
 * Feeds spectrum updates from an ApplicationModel into a TopoView through a TopoColorMap. Each
 * SpectrumModelChanged event makes the color map translate the event's map, using the lookup
 * setting and the model's lowest and highest RSSI seen so far; the view then draws that map.
 * Noise-floor events go to both the map and the view. Initialize builds the map before
 * subscribing, so the handlers never see a null map until Dispose unsubscribes them and drops it.
 */
using System;
using RalnoVan.UI.Views;
using RalnoVan.UI.Models;

using Cohiba.Core.Workspace;

namespace RalnoVan.UI.Presenters
{
    public class TopoPresenter : IDisposable
    {
        TopoView _view = null;
        /// <summary>
        /// Read on each model change and passed to TranslateModel, so changing it affects only
        /// later updates.
        /// </summary>
        private bool _useLookup = true;
        ApplicationModel _model = null;

        TopoColorMap _colorMap = null;

        public TopoPresenter(TopoView view, ApplicationModel model)
        {
            _view = view;
            _model = model;
        }

        public bool UseLookup
        {
            get
            {
                return _useLookup;
            }
            set
            {
                _useLookup = value;
            }
        }

        public void Initialize()
        {
            _colorMap = new TopoColorMap(_model.FrequencyPoints, _model.AmplitudePoints);
            _model.SpectrumModelChanged += new EventHandler<SpectrumModelChangedEventArgs>(ModelChanged);
            _model.NoiseFloorChanged += new EventHandler<NoiseFloorChangedEventArgs>(NoiseFloorChanged);
            _view.Initialize();
        }

        public void DisplayContextChanged(object sender, DisplayContextChangedEventArgs e)
        {
            _view.DisplayContext = e.Context;
        }

        /// <summary>
        /// Forwards straight to the model with no range check on x or y.
        /// </summary>
        public float GetDensity(int x , int y)
        {
            return _model.GetDensityOfPoint(x, y);
        }

        private void ModelChanged(object sender, SpectrumModelChangedEventArgs e)
        {
            _colorMap.TranslateModel(e.Map, UseLookup, _model.MinRssiEver, _model.MaxRssiEver);
            _view.UpdateView(_colorMap);
        }

        private void NoiseFloorChanged(object sender, NoiseFloorChangedEventArgs e)
        {
            // The color map gets the floor too, so later translations use it; the view gets both
            // floor and ceiling unscaled.
            _colorMap.NoiseFloor = e.NoiseFloor;
            _view.NoiseFloor = e.NoiseFloor;
            _view.DataCeiling = e.DataCeiling;
        }

        public void Dispose()
        {
            _model.SpectrumModelChanged -= new EventHandler<SpectrumModelChangedEventArgs>(ModelChanged);
            _model.NoiseFloorChanged -= new EventHandler<NoiseFloorChangedEventArgs>(NoiseFloorChanged);
            _colorMap = null;
        }
    }
}
