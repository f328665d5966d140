/*
 * Keeps a bound collection of channels whose current, average and max amplitudes are refreshed
 * each time the application model completes a waterfall line. Assigning ApplicationModel fills the
 * collection from a channel factory for the model's frequency range and subscribes to its
 * waterfall events; a later assignment unsubscribes from the previous model first. Each update
 * averages the line's values over a band around each channel centre and then raises ModelChanged.
 * A waterfall reset is forwarded as ModelReset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using RalnoVan.Utils;
using Ralnovan.Core.Utils;
using Ralnovan.UI;

namespace RalnoVan.UI.Models
{
	public class ChannelModel
	{
		private ApplicationModel _model = null;

		private BindingCollection<Channel> _channelCollection;

		public event EventHandler ModelChanged;
		public event EventHandler ModelReset;
		public ChannelModel(Control parentControl)
		{
			_channelCollection = new BindingCollection<Channel>(parentControl);
		}

		public ApplicationModel ApplicationModel
		{
			get { return _model; }
			set
			{
				if (null != value)
				{
					if (null != _model)
					{
						// Unsubscribing from the old model first stops its events from still
						// reaching this object.
						Deinitialize();
					}
					_model = value;
					Initialize();
				}

				else if (null != _model)
				{
					Deinitialize();
				}
			}
		}

		/// <summary>
		/// Returns a thread-safe version of the collection.
		/// </summary>
		public BindingCollection<Channel> DataModel
		{
			get
			{
				Debug.Assert(null != _channelCollection);
				return _channelCollection;
			}
		}

		/// <summary>
		/// I think that this is needed because we were Cast'ing _channelCollection to a IList<Channel>,
		/// which throws an InvalidCastException.
		/// </summary>
		public IList<Channel> GraphItems
		{
			get
			{
				// Channels are copied under the collection's lock into a new list, so callers
				// iterate a snapshot.
				List<Channel> retVal = new List<Channel>();
				lock (_channelCollection)
				{
					foreach (Channel channel in _channelCollection)
					{
						retVal.Add(channel);
					}
				}
				return retVal;
			}
		}

		private void Initialize()
		{
			ChannelFactory factory = new ChannelFactory(_model.MinFrequencyMhz,
				_model.MaxFrequencyMhz);
			factory.BuildWifiCollection(_channelCollection);

			_model.WaterfallModelChanged +=
				new EventHandler<WaterfallModelChangedEventArgs>(WaterFallModelChanged);

			_model.WaterfallModelReset += new EventHandler(waterfallModelReset);
		}

		private void Deinitialize()
		{
			// Removing a newly created delegate works because delegates compare equal by target
			// and method.
			_model.WaterfallModelChanged -=
				new EventHandler<WaterfallModelChangedEventArgs>(WaterFallModelChanged);

			_model.WaterfallModelReset -= new EventHandler(waterfallModelReset);
		}

		private void waterfallModelReset(object sender, EventArgs e)
		{
			OnModelReset();
		}

		private void WaterFallModelChanged(object sender, WaterfallModelChangedEventArgs e)
		{

			DateTime time = e.Line.Timestamp;
			int sum;
			float avg;
			int max, first, last, points;
			int[] rssi = e.Line.Rssi;
			int[] max_buf = _model.Max;
			float[] asum = _model.Average;

			lock (_channelCollection)
			{
				for (int j = 0; j < _channelCollection.Count; j++)
				{
					Channel channel = (Channel)(_channelCollection[j]);
					// Each channel covers ±3 MHz around its centre, clamped to the sampled range.
					// With 2400–2500 MHz over 100 points, a 2437 MHz centre gives points 34 to 40,
					// so 7 points.
					first = FreqToPt(channel.CenterFreqMhz - 3);
					last = FreqToPt(channel.CenterFreqMhz + 3);
					points = last - first + 1;


					sum = 0;
					avg = 0f;
					max = 0;

					for (int i = first; i <= last; i++)
					{
						sum += rssi[i];
						avg += asum[i];
						if (max_buf[i] > max)
							max = max_buf[i];
					}

					// sum / points is integer division, so the current value is truncated before
					// conversion, while the average uses float division.
					channel.Current = _model.RssiToAmp(sum / points);
					channel.Average = _model.RssiToAmp(avg / points);
					channel.Max = _model.RssiToAmp(max);
					channel.Timestamp = time;

					try
					{
						_channelCollection[j] = channel;
					}
					catch (ArgumentOutOfRangeException) { } //this might happen while resetting the collection.
				}
				// Sorting is checked once, after all channels have been updated.
				_channelCollection.CheckSort();
			}

			OnModelChanged();
		}

		private void OnModelChanged()
		{
			if (null != ModelChanged)
			{
				ModelChanged(this, EventArgs.Empty);
			}
		}
		private void OnModelReset()
		{
			if (null != ModelReset)
			{
				ModelReset(this, EventArgs.Empty);
			}
		}
		private int FreqToPt(float freq)
		{
			// The frequency offset is divided by the MHz per point and truncated, then clamped to
			// 0..FrequencyPoints-1.
			int pt = (int)((freq - _model.MinFrequencyMhz) / ((_model.MaxFrequencyMhz - _model.MinFrequencyMhz) / _model.FrequencyPoints));

			if (pt < 0)
				pt = 0;
			if (pt >= _model.FrequencyPoints)
				pt = _model.FrequencyPoints - 1;

			return pt;
		}
		delegate void ModelChangeDelegate();
	}

}
