/*
 * Wraps a Direct3D sphere mesh as a scene node. The constructor builds the mesh once on the given
 * device and gives it a blue diffuse material. Draw renders subset 0, and Dispose releases the
 * mesh after the base node.
 */
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx
{
    public class Sphere : GraphicsNode
    {
        private GraphicsDevice  _device;
        private Mesh            _mesh;
        private float           _radius;

        public Sphere(GraphicsDevice device, float radius)
            : base(null)
        {
            _device = device;
            Material material = new Material();
            material.Diffuse = System.Drawing.Color.Blue;
            Material = material;
            _radius = radius;
            // Tessellated with 10 slices and 10 stacks on the device wrapper's underlying Direct3D
            // device.
            _mesh = Mesh.Sphere(_device.Device, _radius, 10, 10);
        }

        #region GraphicsNode

        public override void Draw()
        {
            _mesh.DrawSubset(0);
        }

        public override void Dispose()
        {
            base.Dispose();
            _mesh.Dispose();
        }

        #endregion GraphicsNode
    }

} // end of namespace Ralnovan.Core.Gfx
