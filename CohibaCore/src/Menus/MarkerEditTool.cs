using System;
using System.Drawing;
using System.Windows.Forms;
using Ralnovan.Core.Utils;
using Cohiba.Core.UI;

namespace Cohiba.Menus
{
    /// <summary>
    /// Edits the markers of a spectrum view: the inspector follows the pointer, a click sets or
    /// removes a marker at the pointer's frequency, and pressing on a marker and dragging moves
    /// it. Views that are no <see cref="ISpectrumView"/>, or that have no data yet, are left
    /// alone.
    /// </summary>
    public class MarkerEditTool : EditTool
    {
        #region Private Fields

        /// <summary>
        /// Distance in pixels between the pointer and the nearest corner of the inspector.
        /// </summary>
        private const int InspectorOffset = 16;

        private Marker _dragged = null;
        private Point _pressedAt;
        /// <summary>
        /// Set once the pointer has left the drag box around the press, so a small jitter during a
        /// click does not move the marker.
        /// </summary>
        private bool _dragging = false;
        /// <summary>
        /// Set when a drag ends, so the click that ends it does not also toggle a marker.
        /// </summary>
        private bool _skipClick = false;

        #endregion

        #region Mouse Handlers

        public override void OnMouseDown(Control view, MouseEventArgs e)
        {
            _skipClick = false;
            ISpectrumView spectrum = GetReadyView(view);
            if (null == spectrum || e.Button != MouseButtons.Left)
            {
                return;
            }
            Marker marker = spectrum.Markers.FindByFrequency(spectrum.GetFreqAtX(e.X));
            if (null != marker)
            {
                _dragged = marker;
                _pressedAt = e.Location;
                _dragging = false;
                marker.IsInMotion = true;
            }
        }

        public override void OnMouseMove(Control view, MouseEventArgs e)
        {
            ISpectrumView spectrum = GetReadyView(view);
            if (null == spectrum)
            {
                return;
            }
            if (null != _dragged)
            {
                if (!_dragging)
                {
                    Size dragSize = SystemInformation.DragSize;
                    Rectangle dragBox = new Rectangle(_pressedAt.X - dragSize.Width / 2,
                        _pressedAt.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
                    _dragging = !dragBox.Contains(e.Location);
                }
                if (_dragging)
                {
                    float frequency = spectrum.GetFreqAtX(e.X);
                    if (IsInRange(spectrum.Info, frequency))
                    {
                        _dragged.Frequency = frequency;
                    }
                }
            }
            ShowInspector(view, spectrum, e);
        }

        /// <summary>
        /// Views raise the click before the release, so a drag is still under way here.
        /// </summary>
        public override void OnMouseClick(Control view, MouseEventArgs e)
        {
            if (_dragging || _skipClick)
            {
                _skipClick = false;
                return;
            }
            ISpectrumView spectrum = GetReadyView(view);
            if (null == spectrum || e.Button != MouseButtons.Left)
            {
                return;
            }
            float frequency = spectrum.GetFreqAtX(e.X);
            if (IsInRange(spectrum.Info, frequency))
            {
                spectrum.Markers.ToggleMarkerVisibility(frequency);
            }
        }

        public override void OnMouseUp(Control view, MouseEventArgs e)
        {
            if (null == _dragged)
            {
                return;
            }
            _skipClick = _dragging;
            _dragged = null;
            _dragging = false;
            ISpectrumView spectrum = view as ISpectrumView;
            if (null != spectrum && null != spectrum.Markers)
            {
                spectrum.Markers.StopAllMotion();
            }
        }

        public override void OnMouseLeave(Control view, EventArgs e)
        {
            ISpectrumView spectrum = view as ISpectrumView;
            if (null != spectrum)
            {
                spectrum.HideInspector();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The view as a spectrum view that has data and markers, or null.
        /// </summary>
        private static ISpectrumView GetReadyView(Control view)
        {
            ISpectrumView spectrum = view as ISpectrumView;
            if (null == spectrum || null == spectrum.Info || null == spectrum.Markers)
            {
                return null;
            }
            return spectrum;
        }

        /// <summary>
        /// Whether the frequency lies on the graph; the upper bound is excluded, as when markers
        /// are drawn.
        /// </summary>
        private static bool IsInRange(StreamInfo info, float frequency)
        {
            return frequency >= info.MinFrequencyMhz && frequency < info.MaxFrequencyMhz;
        }

        /// <summary>
        /// Shows the inspector beside the pointer, on the side where it fits in the view.
        /// </summary>
        private static void ShowInspector(Control view, ISpectrumView spectrum, MouseEventArgs e)
        {
            Size size = spectrum.InspectorSize;
            int tipX = e.X + InspectorOffset;
            int tipY = e.Y + InspectorOffset;
            if (tipX + size.Width > view.ClientSize.Width)
            {
                tipX = e.X - InspectorOffset - size.Width;
            }
            if (tipY + size.Height > view.ClientSize.Height)
            {
                tipY = e.Y - InspectorOffset - size.Height;
            }
            spectrum.DisplayInspector(e.X, e.Y, Math.Max(0, tipX), Math.Max(0, tipY));
        }

        #endregion
    }
}
