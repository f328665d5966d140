/*
 * Connects an ApplicationModel's waterfall events to a SpectralView. Initialize subscribes three
 * handlers and sizes the view to the model's line capacity and time span. On each change the view
 * is reset first if its time span differs, then given the model's lines unless the change is a
 * rebuild. Noise-floor events are scaled down before reaching the view. Dispose removes only the
 * handlers Initialize added, so the two calls must be paired.
 */
using System;
using RalnoVan.UI.Models;
using RalnoVan.UI.Views;

using Cohiba.Core.Workspace;

namespace RalnoVan.UI.Presenters
{
    public class SpectralPresenter : IDisposable
    {
        private SpectralView _view;
        private ApplicationModel _model;

        public SpectralPresenter(SpectralView view, ApplicationModel model)
        {
            _view = view;
            _model = model;
        }

        public void Initialize()
        {
            _model.WaterfallModelChanged += new EventHandler<WaterfallModelChangedEventArgs>(ModelChanged);
            _model.NoiseFloorChanged += new EventHandler<NoiseFloorChangedEventArgs>(NoiseFloorChanged);
            _model.WaterfallModelReset += new EventHandler(SpectralModelReset);

            _view.Initialize();
            _view.ResetView(_model.MaxLinesInSpectralModel, _model.TimeSpan);
        }

        /// <summary>
        /// Returns -1 when the line index lies outside 0 to CurrentLinesInSpectralModel - 1 or when
        /// the model call throws; freq is passed on without a check.
        /// </summary>
        public float GetAmplitudeOfPoint(int line, int freq)
        {
            float result = -1.0f;
            try
            {
                if (line >= 0 && line < _model.CurrentLinesInSpectralModel)
                {
                    return _model.GetAmplitudeOfSpectralPoint(line, freq);
                }
            }
            catch (Exception)
            {
               
            }
            return result;
        }

        /// <summary>
        /// DateTime.MinValue marks an out-of-range line index.
        /// </summary>
        public DateTime GetTimeOfLine(int line)
        {
            if (line >= 0 && line < _model.CurrentLinesInSpectralModel)
            {
                return _model.GetTimeOfSpectralLine(line);
            }
            else
            {
                return DateTime.MinValue;
            }
        }

        private void ModelChanged(object sender, WaterfallModelChangedEventArgs args)
        {
            // The reset runs before the update, so UpdateView always works against the current
            // capacity and span.
            if (_view.TimeSpan != _model.TimeSpan)
            {
                _view.ResetView(_model.MaxLinesInSpectralModel, _model.TimeSpan);
            }

            if (args.Rebuild == false)
            {
                _view.UpdateView(_model.SpectralLines);
            }
        }

        private void NoiseFloorChanged(object sender, NoiseFloorChangedEventArgs args)
        {
            // Both values are scaled down and truncated; for example, noise floor 100 becomes 92
            // and ceiling 200 becomes 170.
            _view.NoiseFloor = (int)(args.NoiseFloor * 0.925f);
            _view.DataCeiling = (int)(args.DataCeiling * 0.85f);
        }

        /// <summary>
        /// Nothing in this class subscribes this handler, so the owner must attach it to a
        /// display-context source.
        /// </summary>
        public void DisplayContextChanged(object sender, DisplayContextChangedEventArgs args)
        {
            _view.DisplayContext = args.Context;
        }

        private void SpectralModelReset(object sender, EventArgs args)
        {
            // well, there really isn't a need to do anything here..
        }

        public void Dispose()
        {
            // Removing a newly created delegate works because delegates compare equal when they
            // wrap the same method on the same object.
            _model.WaterfallModelChanged -= new EventHandler<WaterfallModelChangedEventArgs>(ModelChanged);
            _model.NoiseFloorChanged -= new EventHandler<NoiseFloorChangedEventArgs>(NoiseFloorChanged);
            _model.WaterfallModelReset -= new EventHandler(SpectralModelReset);
        }
    }
}
