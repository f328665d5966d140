/*
 * Wraps a Direct3D device that renders into a Windows Forms control. Construction picks the first
 * adapter whose hardware caps report hardware transform and lighting, then creates a windowed
 * device with a 16-bit automatic depth buffer; if no adapter qualifies, it throws instead. A frame
 * is drawn by calling Clear, Begin, drawing, End and then Present. Device-lost notifications from
 * Direct3D are passed on through the DeviceLost event. Dispose unhooks the control's resize
 * handler and releases the device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Console = System.Console;

namespace Ralnovan.Core.Gfx
{
	public class GraphicsDevice : IDisposable
	{
		private PresentParameters _presentParameters = null;

		private Control _control = null;

		private Device _device = null;

		public event EventHandler DeviceLost;

		private bool _hardwareAcceleration = true;

		public RenderStateManager RenderState
		{
			get
			{
				return _device.RenderState;
			}
		}

		public Device Device
		{
			get
			{
				return _device;
			}
		}

		public bool HardwareAcceleration
		{
			get
			{
				return _hardwareAcceleration;
			}
		}

		public GraphicsDevice(Control control)
		{
			_control = control;
			InitializeDevice();
		}

		private void InitializeDevice()
		{
			_presentParameters = new PresentParameters();
			_presentParameters.Windowed = true;
			_presentParameters.SwapEffect = SwapEffect.Flip;
			_presentParameters.EnableAutoDepthStencil = true;
			_presentParameters.AutoDepthStencilFormat = DepthFormat.D16;

			// detect hardware transform and lighting
			bool okToUseDevice = false;
			int adapter = 0;
			foreach (AdapterInformation ai in Manager.Adapters)
			{
	  				// The !okToUseDevice test keeps the first qualifying adapter: if adapters 0
	  				// and 1 both qualify, adapter stays 0.
	  				if (!okToUseDevice && Manager.GetDeviceCaps(ai.Adapter, DeviceType.Hardware).DeviceCaps.SupportsHardwareTransformAndLight)
	  				{
	   					okToUseDevice = true;
	   					adapter = ai.Adapter;
	  				}
			}

			if (okToUseDevice)
			{				
				// create device
				_device = new Device(
					adapter, 
					DeviceType.Hardware,
					_control,
					CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
					_presentParameters);


				// Turns on depth testing so the automatic depth buffer configured above is
				// actually used.
				_device.RenderState.ZBufferEnable = true;

				// register for messages we may need to respond to
				_device.DeviceLost += new EventHandler(DeviceLostHandler);
				_device.DeviceReset += new EventHandler(DeviceResetHandler);
				_device.DeviceResizing += new CancelEventHandler(DeviceResizingHandler);

				_control.Resize += new EventHandler(Control_Resize);
				
			}
			else
			{
				throw new ApplicationException("The 3D view is not supported by your computer's graphics hardware");
			}
		}

		private void Control_Resize(object sender, EventArgs e)
		{
			Console.WriteLine("Control resized");
		}

		private void DeviceResizingHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
		{
			Console.WriteLine("Device resizing");
		}

		private void DeviceResetHandler(object sender, EventArgs e)
		{
			Console.WriteLine("Device reset");
		}

		/// <summary>
		/// Passes the notification on with this wrapper as sender and empty arguments; it does
		/// nothing when no one has subscribed.
		/// </summary>
		private void DeviceLostHandler(object sender, EventArgs e)
		{
			if (DeviceLost != null)
			{
				DeviceLost(this, EventArgs.Empty);
			}
		}

		private void ResetDevice()
		{
			//create a deep copy
			_presentParameters = (PresentParameters)_presentParameters.Clone();

			// A zero-sized client area, as when the window is minimized, leaves the previous back
			// buffer size in place rather than requesting a zero-sized buffer.
			if ((_control.ClientSize.Width > 0) && (_control.ClientSize.Height > 0))
			{
				_presentParameters.BackBufferWidth = _control.ClientSize.Width;
				_presentParameters.BackBufferHeight = _control.ClientSize.Height;
			}

			_device.Reset(_presentParameters);
		}

		public void SetTransform(TransformType transformType, Matrix transform)
		{
			_device.SetTransform(transformType, transform);
		}

		public LightsCollection Lights
		{
			get
			{
				return _device.Lights;
			}
		}

		public Transforms Transform
		{
			get
			{
				return _device.Transform;
			}
		}

		public void SetViewport(int x, int y, int width, int height)
		{

			Viewport viewport = new Viewport();
			viewport.X = x;
			viewport.Y = y;
			viewport.Width = width;
			viewport.Height = height;
			// MinZ 0 and MaxZ 1 map the whole depth range onto the viewport.
			viewport.MinZ = 0.0f;
			viewport.MaxZ = 1.0f;
			_device.Viewport = viewport;
		}



		public void Begin()
		{
			_device.BeginScene();
		}

		public void End()
		{
			_device.EndScene();
		}

		public void Present()
		{
			_device.Present();
		}

		public void Clear(Color clearColor)
		{
			// Clears the depth buffer to 1.0, the farthest depth, so any drawn pixel passes the
			// first depth test; stencil is cleared to 0.
			_device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, clearColor, 1.0f, 0);
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (null != _device)
			{
				// Removing a freshly built delegate works because delegates compare equal by
				// target and method.
				_control.Resize -= new EventHandler(Control_Resize);
				_device.Dispose();
			}
		}

		#endregion
	}
}
