/*
 * Builds a 3D text mesh once, at construction, from a 20-unit sans serif font, and draws it as a
 * scene node with lighting switched off for the draw call. The node owns the mesh and releases it
 * in Dispose after disposing the base node.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx
{
	/// <summary>
	/// Summary description for Text.
	/// </summary>
	public class Text : GraphicsNode
	{
		private string _text;
		private GraphicsDevice _device;
		private Mesh _mesh;
		
		public Text(string text, GraphicsDevice device)
			: base(null)
		{
			_text = text;
			_device = device;
			InitializeText();
		}

		private void InitializeText()
		{
			Material mat = new Material();
			mat.Diffuse = Color.White;
			this.Material = mat;
			
			System.Drawing.Font font = new System.Drawing.Font("Microsoft Sans Serif", 20f, FontStyle.Regular, GraphicsUnit.World);
			
			_mesh = Mesh.TextFromFont(_device.Device, font, _text, 0.01f, 0.01f);
			font.Dispose();
		}

		public override void Dispose()
		{
			base.Dispose ();
			
			if(null != _mesh && !_mesh.Disposed)
			{
				_mesh.Dispose();
			} 
		}

		public override void Draw()
		{
			Device device = _device.Device;
			
			// Lighting is saved first so that nodes drawn after this one keep their earlier
			// setting.
			bool lighting = device.RenderState.Lighting;
			
			device.RenderState.Lighting = false;
			
			_mesh.DrawSubset(0);
			
			_device.RenderState.Lighting = lighting;
		}
	}
}
