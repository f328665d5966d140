using System;
using Microsoft.DirectX;
using RalnoVan.Utils;
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using Ralnovan.UI.Properties;

namespace Ralnovan.Core.Gfx
{
    /// <summary>
    /// Builds the camera, scene and renderer of the 3D view.
    /// </summary>
    public class GraphicsBuilder : Singleton<GraphicsBuilder>
    {
        #region Private Fields

        /// <summary>
        /// Vertical viewing angle of the camera: 45 degrees.
        /// </summary>
        private const float FieldOfView = (float)(Math.PI / 4.0);

        /// <summary>
        /// Angle of the camera above the horizontal plane: 30 degrees.
        /// </summary>
        private const double Elevation = Math.PI / 6.0;

        #endregion

        #region Public Methods

        /// <summary>
        /// A camera in front of and above the spectrogram's grid (from the viewer's side, -Z),
        /// looking at its centre from far enough to show all of it with its labels. The grid's size
        /// is worked out as SpectrogramModel lays it out: info.SamplesWidth columns,
        /// Settings.Number3DRows rows, heights up to 65% of the column count.
        /// </summary>
        public Camera CreateCamera(GraphicsDevice device, StreamInfo info)
        {
            if (null == info)
                throw new ArgumentNullException("info");

            float columns = Math.Max(info.SamplesWidth, 2);
            float rows = Math.Max(Settings.Default.Number3DRows, 2);

            // Same spacings as SpectrogramModel.CreateGrid: rows / 250 along Z, columns / 250
            // along X.
            float deltaZ = rows / 250.0f;
            float width = (columns - 1) * columns / 250.0f;
            float depth = (rows - 1) * deltaZ;
            float height = 0.65f * columns;

            // The labels stand up to about 20 row spacings beyond the grid's left, front and
            // bottom edges.
            float labelMargin = 20.0f * deltaZ;
            width += 2.0f * labelMargin;
            depth += 2.0f * labelMargin;
            height += 2.0f * labelMargin;

            // The grid is centred on the origin, with heights from 0 up.
            Vector3 target = new Vector3(0.0f, height / 2.0f - labelMargin, 0.0f);
            float radius = (float)Math.Sqrt(width * width + height * height + depth * depth) / 2.0f;

            // Far enough for the radius of a sphere around everything, standing at the target, to
            // fill half the viewing height.
            float distance = radius / (float)Math.Tan(FieldOfView / 2.0f);
            Vector3 direction = new Vector3(0.0f, (float)Math.Sin(Elevation), -(float)Math.Cos(Elevation));
            Vector3 position = target + direction * distance;

            // The depth range leaves room to zoom in close and out to twenty times the distance.
            return new Camera(device, position, target, FieldOfView, distance / 100.0f, distance * 20.0f);
        }

        /// <summary>
        /// A SpectrogramScene showing the sweeps of dataWindow.
        /// </summary>
        public Scene CreateSpectrogram(GraphicsDevice device, DataWindow dataWindow, StreamInfo info)
        {
            return new SpectrogramScene(device, dataWindow, info);
        }

        /// <summary>
        /// A Renderer drawing scene on device as seen by camera.
        /// </summary>
        public IRenderer CreateRenderer(GraphicsDevice device, Camera camera, Scene scene)
        {
            return new Renderer(device, camera, scene);
        }

        #endregion
    }
}
