using System;
using Microsoft.DirectX;

namespace Ralnovan.Core.Gfx
{
    /// <summary>
    /// Summary description for IRenderer.
    /// </summary>	

    public interface IRenderer : IDisposable
    {
        /// <summary>
        /// Determines if this <see cref="IRenderer"/> instance should render
        /// in wireframe mode.
        /// </summary>

        bool WireFrame
        {
            set;
            get;
        }

        /// <summary>
        /// Renders the scene.
        /// </summary>

        void Render();

        /// <summary>
        /// Pans the view horizontally and vertically.
        /// </summary>
        /// <param name="dx">Panning distance in the horizontal
        /// direction (x component of parallel plane).
        /// </param>
        /// <param name="dy">Panning distance in the vertical
        /// direction (y component of parallel plane).
        /// </param>

        void Pan(float dx, float dy);

        /// <summary>
        /// Zooms in to the scene at a given rate.
        /// </summary>
        /// <param name="zoom">Quotient zoom factor, where
        /// 1.1f is 10% zoom in, and .9f is 10% zoom out.
        /// </param>

        void Zoom(float zoom);

        /// <summary>
        /// Rotates the view of the scene.
        /// </summary>
        /// <param name="rotation">The rotation to apply. This is used
        /// directly on the scene to produce the rotation.
        /// </param>

        void Rotate(Quaternion rotation);

        /// <summary>
        /// Rotates the view of the scene.
        /// </summary>
        /// <param name="mouseMove">Mouse move data, where the x element
        /// of the vector represents the mouse move delta in the x
        /// direction, and the y element of the vector denotes the y
        /// mouse move delta.<p/></param>

        void Rotate(Vector2 mouseMove);
    }
}
