// Stand-in for the DirectX managed library: a device's lights.

using System;
using System.Drawing;

namespace Microsoft.DirectX.Direct3D
{
    /// <summary>
    /// The device's eight lights, all off at first.
    /// </summary>
    public sealed class LightsCollection
    {
        private Light[] _lights;

        internal LightsCollection()
        {
            _lights = new Light[8];
            for (int i = 0; i < _lights.Length; i++)
            {
                _lights[i] = new Light();
            }
        }

        public int Count
        {
            get { return _lights.Length; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1.
        /// </summary>
        public Light this[int index]
        {
            get
            {
                if (index < 0 || index >= _lights.Length)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return _lights[index];
            }
        }
    }

    /// <summary>
    /// One light: its settings are kept; Update hands them to the device.
    /// </summary>
    public sealed class Light
    {
        #region Private Fields

        private LightType _type = LightType.Directional;
        private Vector3 _direction = new Vector3(0.0f, 0.0f, 1.0f);
        private Color _diffuse = Color.White;
        private bool _enabled = false;

        #endregion

        internal Light()
        {
        }

        #region Public Properties

        public LightType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public Vector3 Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public Color Diffuse
        {
            get { return _diffuse; }
            set { _diffuse = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        #endregion

        #region Public Methods

        public void Update()
        {
        }

        #endregion
    }
}
