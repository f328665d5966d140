using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx
{
    /// <summary>
    /// A perspective camera with the Y axis up: an eye position looking at a target, plus a
    /// rotation of the world about its origin that is applied before the view. Zoom and Pan move
    /// the eye; the aspect ratio follows the device's viewport.
    /// </summary>
    public class Camera
    {
        #region Private Fields

        private GraphicsDevice _device;
        private Vector3 _position;
        private Vector3 _target;
        private Vector3 _up = new Vector3(0.0f, 1.0f, 0.0f);
        private Quaternion _rotation = Quaternion.Identity;
        private float _fieldOfView;
        private float _nearPlane;
        private float _farPlane;
        /// <summary>
        /// The last aspect ratio of a viewport with a non-zero size; kept while the view is
        /// minimized.
        /// </summary>
        private float _aspectRatio = 4.0f / 3.0f;

        #endregion

        #region Constructors

        /// <summary>
        /// fieldOfView is the vertical viewing angle in radians; nearPlane and farPlane bound the
        /// depth that is drawn, as distances from the eye.
        /// </summary>
        public Camera(GraphicsDevice device, Vector3 position, Vector3 target, float fieldOfView, float nearPlane, float farPlane)
        {
            if (null == device)
                throw new ArgumentNullException("device");
            if (fieldOfView <= 0.0f || fieldOfView >= (float)Math.PI)
                throw new ArgumentOutOfRangeException("fieldOfView");
            if (nearPlane <= 0.0f || farPlane <= nearPlane)
                throw new ArgumentOutOfRangeException("farPlane");

            _device = device;
            _position = position;
            _target = target;
            _fieldOfView = fieldOfView;
            _nearPlane = nearPlane;
            _farPlane = farPlane;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The eye position (in the world as turned by Rotation).
        /// </summary>
        public Vector3 Position
        {
            get { return _position; }
        }

        /// <summary>
        /// The rotation of the world about its origin, applied before the view.
        /// </summary>
        public Quaternion Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        /// <summary>
        /// The view matrix: the world turned by Rotation, then seen from Position looking at the
        /// target (left-handed).
        /// </summary>
        public Matrix View
        {
            get
            {
                return Matrix.RotationQuaternion(_rotation) * Matrix.LookAtLH(_position, _target, _up);
            }
        }

        /// <summary>
        /// The left-handed perspective projection for the current viewport's aspect ratio.
        /// </summary>
        public Matrix ProjectionMatrix
        {
            get
            {
                Viewport viewport = _device.Device.Viewport;
                if (viewport.Width > 0 && viewport.Height > 0)
                {
                    _aspectRatio = (float)viewport.Width / (float)viewport.Height;
                }
                return Matrix.PerspectiveFovLH(_fieldOfView, _aspectRatio, _nearPlane, _farPlane);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Divides the distance from the eye to the target by factor: above 1 the eye moves
        /// nearer (zoom in), below 1 farther (zoom out), and 1 leaves it where it is.
        /// </summary>
        public void Zoom(float factor)
        {
            if (factor <= 0.0f)
                throw new ArgumentOutOfRangeException("factor");

            _position = _target + (_position - _target) * (1.0f / factor);
        }

        /// <summary>
        /// Moves the eye and the target together in the plane facing the eye, by dx to the left
        /// and dy down, so the scene moves dx to the right and dy up on the screen.
        /// </summary>
        public void Pan(float dx, float dy)
        {
            Vector3 forward = Vector3.Normalize(_target - _position);
            Vector3 right = Vector3.Normalize(Vector3.Cross(_up, forward));
            Vector3 up = Vector3.Cross(forward, right);

            Vector3 shift = right * (-dx) + up * (-dy);
            _position = _position + shift;
            _target = _target + shift;
        }

        #endregion
    }
}
