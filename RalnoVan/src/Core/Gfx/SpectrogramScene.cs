/*
 * Builds a scene holding one spectrogram model fed from the given data window, with its row count
 * taken from the saved settings. The model is exposed so callers can reach it after construction.
 */
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using Ralnovan.UI.Properties;

namespace Ralnovan.Core.Gfx
{
	public class SpectrogramScene : Scene
	{
		DataWindow _dataWindow;
		GraphicsDevice _device;
		SpectrogramModel _model;

		public SpectrogramModel Model
		{
			get { return _model; }
		}

		public SpectrogramScene(GraphicsDevice device, DataWindow dataWindow, StreamInfo info)
		{
			_dataWindow = dataWindow;
			_device = device;

			_model = new SpectrogramModel(dataWindow, device, Settings.Default.Number3DRows, info);
			this.Add(_model);
		}
	}
}
