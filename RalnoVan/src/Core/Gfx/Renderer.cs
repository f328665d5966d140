/*
 * Draws the scene each frame under fixed directional lighting. Render first copies the camera's
 * view and projection into the device, then rebuilds the lights from the three directions held in
 * the class. Drawing is handed to the base class's recursive scene walk last, so every node is
 * drawn with those matrices and lights in place.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx
{
	public class Renderer : RendererBase
	{
		private Vector3[] _lightDirections = new Vector3[] 
		{ 
			new Vector3( 5f, -10f, -5f ),
			new Vector3( -5f, -10f, -5f ),
			new Vector3( 0f, -2f, 5f )
		};

		public Renderer(GraphicsDevice graphicsDevice, Camera camera, Scene scene)
			: base(graphicsDevice, camera, scene)
		{
		}

		protected void SetupLights()
		{
			int i;
			// Every device light is switched off first, so lights enabled by earlier code do not
			// add to the three set below.
			for (i = 0; i < Device.Lights.Count; i++)
			{
				this.Device.Lights[i].Enabled = false;
			}
			// Light slot i takes direction i, so the device must expose at least as many lights as
			// there are entries in _lightDirections.
			for (i = 0; i < _lightDirections.Length; i++)
			{
				this.Device.Lights[i].Type = LightType.Directional;
				this.Device.Lights[i].Direction = _lightDirections[i];
				this.Device.Lights[i].Diffuse = System.Drawing.Color.White;
				// Update commits the changed type, direction and colour to the device before the
				// light is enabled.
				this.Device.Lights[i].Update();
				this.Device.Lights[i].Enabled = true;
			}
			this.Device.RenderState.Lighting = true;
			this.Device.RenderState.Ambient = System.Drawing.Color.White;
		}

		protected void SetupMatrices()
		{
			this.Device.Transform.View = this.Camera.View;
			this.Device.Transform.Projection = this.Camera.ProjectionMatrix;
		}

		public override void Render()
		{
			// Matrices and lights must be set before DrawScene issues any draws.
			this.SetupMatrices();
			this.SetupLights();
			this.DrawScene();
		}
	}
}
