using System;

namespace Ralnovan.Core.Gfx
{
    /// <summary>
    /// Hands the device to draw with to the handlers of a RenderView's Render and DeviceLost
    /// events.
    /// </summary>
    public class RenderEventArgs : EventArgs
    {
        #region Private Fields

        private GraphicsDevice _graphicsDevice;

        #endregion

        #region Constructors

        public RenderEventArgs(GraphicsDevice graphicsDevice)
        {
            _graphicsDevice = graphicsDevice;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The device of the view that raised the event.
        /// </summary>
        public GraphicsDevice GraphicsDevice
        {
            get { return _graphicsDevice; }
        }

        #endregion
    }
}
