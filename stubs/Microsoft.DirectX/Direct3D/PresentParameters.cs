// Stand-in for the DirectX managed library: how a device presents to its window.

using System;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// The presentation settings a device is created and reset with.
    /// </summary>
    public class PresentParameters : ICloneable
    {
        #region Private Fields

        private bool _windowed = false;
        private SwapEffect _swapEffect = SwapEffect.Flip;
        private bool _enableAutoDepthStencil = false;
        private DepthFormat _autoDepthStencilFormat = DepthFormat.D16;
        private int _backBufferWidth = 0;
        private int _backBufferHeight = 0;

        #endregion

        #region Public Properties

        public bool Windowed
        {
            get { return _windowed; }
            set { _windowed = value; }
        }

        public SwapEffect SwapEffect
        {
            get { return _swapEffect; }
            set { _swapEffect = value; }
        }

        public bool EnableAutoDepthStencil
        {
            get { return _enableAutoDepthStencil; }
            set { _enableAutoDepthStencil = value; }
        }

        public DepthFormat AutoDepthStencilFormat
        {
            get { return _autoDepthStencilFormat; }
            set { _autoDepthStencilFormat = value; }
        }

        /// <summary>
        /// 0 means the window's client width.
        /// </summary>
        public int BackBufferWidth
        {
            get { return _backBufferWidth; }
            set { _backBufferWidth = value; }
        }

        /// <summary>
        /// 0 means the window's client height.
        /// </summary>
        public int BackBufferHeight
        {
            get { return _backBufferHeight; }
            set { _backBufferHeight = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// A separate copy with the same settings.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
