/*
 * Holds the device, camera and scene that concrete renderers share. Rotate, Zoom and Pan only
 * change the camera. Subclasses implement Render and call DrawScene, which sets culling and fill
 * mode from WireFrame and then walks the node tree depth first. Dispose disposes the scene.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx
{
	public abstract class RendererBase : IRenderer, IDisposable
	{
		private Scene _scene;
		private Camera _camera;
		private GraphicsDevice _device;
		private bool _wireFrame = false;

		public bool WireFrame { get { return _wireFrame; } set { _wireFrame = value; } }
		public Scene Scene { get { return _scene; } }
		public Camera Camera { get { return _camera; } }
		public GraphicsDevice Device { get { return _device; } }

		public RendererBase(GraphicsDevice device, Camera camera, Scene scene)
		{
			_device = device;
			_scene = scene;
			_camera = camera;
		}

		public void Rotate(Quaternion rotation)
		{
			// The new rotation is multiplied onto the existing one, so repeated calls accumulate.
			this._camera.Rotation = this._camera.Rotation * rotation;
		}

		public void Rotate(Vector2 mouseMove)
		{
			// Horizontal mouse movement spins about the world Y axis at 1/350 radian per unit, so
			// a move of 35 gives 0.1 radian. Vertical movement tilts about the axis perpendicular
			// to the camera position and the fixed vector (0, 500, 250), scaled by 1/500.
			this.Rotate(Quaternion.RotationAxis(new Vector3(0, 1, 0), mouseMove.X / 350)
				* Quaternion.RotationAxis(Vector3.Cross(this._camera.Position,
				new Vector3(0, 500, 250)), mouseMove.Y / 500));
		}

		public void Zoom(float factor)
		{
			_camera.Zoom(factor);
		}

		public void Pan(float dx, float dy)
		{
			_camera.Pan(dx, dy);
		}

		public abstract void Render();

		protected void DrawScene()
		{
			_device.RenderState.CullMode = Cull.CounterClockwise;

			if (this.WireFrame)
				_device.RenderState.FillMode = FillMode.WireFrame;
			else
				_device.RenderState.FillMode = FillMode.Solid;

			this._device.Device.RenderState.Lighting = true;
			this.DrawNode(this._scene);
		}

		protected void DrawNode(GraphicsNode node)
		{
			// A disabled node skips its whole subtree, children included.
			if (node.Enabled)
			{
				// Each node's Transform is used as the complete world matrix. It is not multiplied
				// with its parent's, and it is set together with the node's material just before
				// that node draws.
				_device.SetTransform(TransformType.World, node.Transform);
				this._device.Device.Material = node.Material;
				node.Draw();

				foreach (GraphicsNode child in node.Nodes)
				{
					this.DrawNode(child);
				}
			}
		}

		public void Dispose()
		{
			_scene.Dispose();
		}
	}

}
