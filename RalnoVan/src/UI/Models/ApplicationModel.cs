/*
 * Turns incoming sweeps, one amplitude index per frequency point, into the statistics the UI
 * plots. These are a per-point density histogram and its normalized copy, running current, max and
 * average traces, and waterfall lines that each hold the per-point maximum over a fixed time
 * slice. Sweeps arrive through OnHeadDataAdded or EnumerateDataHandler and are added under a lock,
 * while OnTailDataRemoved subtracts sweeps that have aged out of the window. After each change the
 * model renormalizes, recomputes the noise floor and ceiling at intervals, and raises events for
 * listeners.
 */
using System;
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using System.Diagnostics;
using Ralnovan.UI.Properties;
using Cohiba;

namespace RalnoVan.UI.Models
{
	public class ApplicationModel : Ralnovan.Core.IO.IPlayerDelegate, IDisposable
	{
		public event EventHandler<NoiseFloorChangedEventArgs> NoiseFloorChanged;
		public event EventHandler<SpectrumModelChangedEventArgs> SpectrumModelChanged;
		public event EventHandler<WaterfallModelChangedEventArgs> WaterfallModelChanged;
		public event EventHandler WaterfallModelReset;

		/// <summary>
		/// Upper limit on waterfall lines; UpdateTimeSpan divides the window length by this to get
		/// each line's duration.
		/// </summary>
		private static readonly int maxLinesInSpectralModel = 400;
		private static readonly TimeSpan _minSpectralLineSize = TimeSpan.FromSeconds(.5); //half a second
		private int _numLinesInSpectralModel = 100; // number of elements in the spectral model
		private DateTime _headSpectralStartTime = DateTime.MinValue;

		private StreamInfo _info = null;
		private DataWindow _window = null;
		/// <summary>
		/// Counts, for frequency point x, how many stored sweeps had amplitude index y. AddSweep
		/// increments it and RemoveSweep decrements it.
		/// </summary>
		private int[,] _rawDensityMap = null;
		/// <summary>
		/// Each cell is the raw count divided by the number of stored sweeps, a fraction from 0 to
		/// 1.
		/// </summary>
		internal float[,] normalizedDensityMap = null;
		private float[] _average = null;
		private int[] _aggregated = null;
		private int[] _max = null;
		private int[] _current = null;
		/// <summary>
		/// Per-point maximum for the waterfall line still being filled. It is replaced with a fresh
		/// zeroed array once one or more lines are emitted.
		/// </summary>
		private int[] _spectralHeadMax = null;

		private int _noiseFloor = 0;
		private int _dataCeiling = 265;
		/// <summary>
		/// _minRssi starts above _maxRssi, so the first sweep's values replace both. Together they
		/// bound the rows that NormalizeTopoModel and TrimFloorAndCeiling scan.
		/// </summary>
		private int _minRssi = 265;
		private int _maxRssi = 0;
		private TimeSpan _spectralLineTimeSpan;

		private int _width = 0;
		private int _height = 0;
		private object _lockObject = new object();
		private Cohiba.MarkerCollection _markers = null;
		private bool _inReset = false;

		/// <summary>
		/// Counts normalizations; the floor and ceiling are recomputed on every fifth one.
		/// </summary>
		private int _updateNoiseFloorCounter = 0;
		private SweepCollection _sweeps = null;
		private SpectralLineCollection _spectralLines = null;
		private DateTime _firstTime = DateTime.MinValue;
		public ApplicationModel(StreamInfo info, DataWindow window)
		{
			_info = info;
			_window = window;

			_width = _info.SamplesWidth;
			_height = _info.SamplesHeight;
			_rawDensityMap = new int[_width, _height];
			normalizedDensityMap = new float[_width, _height];
			_aggregated = new int[_width];
			_max = new int[_width];
			_current = new int[_width];
			_average = new float[_width];
			_spectralHeadMax = new int[_width];

			_sweeps = new SweepCollection();
			_spectralLines = new SpectralLineCollection();

			// Line duration and line count must be set before the first sweep reaches
			// IncrementSpectralModel.
			UpdateTimeSpan();
		}

		public Cohiba.MarkerCollection Markers
		{
			get { return _markers; }
			set { _markers = value; }
		}

		public int NoiseFloor
		{
			get { return _noiseFloor; }
		}

		public int DataCeiling
		{
			get { return _dataCeiling; }
		}
		
		public float MinFrequencyMhz
		{
			get { return _info.MinFrequencyMhz; }
		}

		public float MaxFrequencyMhz
		{
			get { return _info.MaxFrequencyMhz; }
		}

		public int FrequencyPoints
		{
			get { return _width; }
		}

		public int AmplitudePoints
		{
			get { return _height; }
		}

		public float[] Average
		{
			get { return _average; }
		}

		public int[] Max
		{
			get { return _max; }
		}

		public int[] Current
		{
			get { return _current; }
		}

		public int MinRssiEver
		{
			get { return _minRssi; }
		}

		public int MaxRssiEver
		{
			get { return _maxRssi; }
		}

		public int MaxLinesInSpectralModel
		{
			get { return _numLinesInSpectralModel; }
		}

		public int CurrentLinesInSpectralModel
		{
			get { return _spectralLines.Count; }
		}

		public SpectralLineCollection SpectralLines
		{
			get { return _spectralLines; }
		}

		public TimeSpan TimeSpan
		{
			get { return _window.TimeSpan; }
		}

		public DateTime MinTime
		{
			get { return DateTime.Now - _window.TimeSpan; }
		}

		public void BeginResetModel()
		{
			lock (_lockObject)
			{
				// While this is set, OnHeadDataAdded drops incoming sweeps, until EndResetModel
				// clears it.
				_inReset = true;
				// MinValue makes the next sweep start a new line timeline.
				_headSpectralStartTime = DateTime.MinValue;
				_aggregated = new int[_width];
				_max = new int[_width];
				_current = new int[_width];
				_average = new float[_width];
				_spectralHeadMax = new int[_width];
				_rawDensityMap = new int[_width, _height];

				_sweeps.Clear();
				_spectralLines.Clear();

				OnWaterfallModelReset();
			}
		}

		public void EndResetModel()
		{
			// The rebuilt data is renormalized and published before live head data is accepted
			// again.
			NormalizeTopoModel();

			OnSpectrumModelChanged();

			_inReset = false;
		}

		/// <summary>
		/// Example: a 60 s window gives 60/400 = 0.15 s, which is under the 0.5 s minimum. Lines
		/// therefore become 0.5 s long and the count becomes ceil(60/0.5) = 120. A 600 s window
		/// gives 1.5 s lines and the full 400.
		/// </summary>
		public void UpdateTimeSpan()
		{
			// spectral line update
			_spectralLineTimeSpan = TimeSpan.FromTicks(TimeSpan.Ticks / maxLinesInSpectralModel);
			if (_spectralLineTimeSpan < _minSpectralLineSize)
			{
				_spectralLineTimeSpan = _minSpectralLineSize;
				// A partial last line counts as a line.
				_numLinesInSpectralModel = (int)Math.Ceiling((double)TimeSpan.Ticks / _spectralLineTimeSpan.Ticks);
			}
			else
			{
				_numLinesInSpectralModel = maxLinesInSpectralModel;
			}

			// Existing lines were cut with the old duration, so they are discarded.
			_spectralLines.Clear();
			_spectralLines.MaxLines = _numLinesInSpectralModel;
		}

		public void OnHeadDataAdded(Object sender, DataWindowEventArgs args)
		{
			if (!_inReset)
			{
				int numLines = 0;
				// Every per-point array is sized to _width, so a sweep of any other length is
				// rejected.
				if (args.CurrentSweep.Count != _width)
				{
					throw new ArgumentOutOfRangeException("Invalid number of sweep samples.");
				}

				// Statistics change under the lock; markers, normalization and events follow after
				// the lock is released.
				lock (_lockObject)
				{
					_sweeps.AddSweepToHead(args.CurrentSweep);
					numLines = IncrementSpectralModel(args.CurrentSweep);
					AddSweep(args.CurrentSweep, true);
				}

				UpdateMarkers();
				NormalizeTopoModel();
				OnSpectrumModelChanged();
				// The waterfall event fires only when at least one line was completed, and it
				// carries only the head line even if several were added.
				if (numLines > 0)
				{
					OnWaterfallModelChanged(_spectralLines.Head, false);
				}
			}
		}

		public void OnHeadDataRemoved(Object sender, DataWindowEventArgs args)
		{
			//sweeps are never removed from the head, so there's no need to update anything here
			throw new Exception("OnHeadDataRemoved not implemented in Chanalyzer Lite");
		}

		public void OnTailDataAdded(Object sender, DataWindowEventArgs args)
		{
			//This should never happen in the Chanalyzer inline.
			throw new Exception("OnHeadDataRemoved not implemented in Chanalyzer Lite");
		}

		public void OnTailDataRemoved(Object sender, DataWindowEventArgs args)
		{
			if (args.RemovedSweep.Count != _info.SamplesWidth)
			{
				throw new ArgumentOutOfRangeException("Invalid number of sweep samples.");
			}

			//remove all data from the topo that is older than the provided sweep
			while (_sweeps.Tail.Timestamp < args.CurrentSweep.Timestamp)
			{
				lock (_lockObject)
				{
					Debug.Assert(_sweeps.Count >= 0);
					SweepData sweep = _sweeps.RemoveSweepFromTail();
					RemoveSweep(sweep);
				}
			}
			NormalizeTopoModel();

		}

		/// <summary>
		/// Adds a sweep like OnHeadDataAdded but without the _inReset check, markers, normalization
		/// or spectrum event, and flags the waterfall event as rebuilding.
		/// </summary>
		public void EnumerateDataHandler(SweepData sweep)
		{
			int numLines = 0;

			lock (_lockObject)
			{
				_sweeps.AddSweepToHead(sweep);

				numLines = IncrementSpectralModel(sweep);

				AddSweep(sweep, true);
			}

			if (numLines > 0)
			{
				OnWaterfallModelChanged(_spectralLines.Head, true);
			}
		}

		public float GetDensityOfPoint(int x, int y)
		{
			// An out-of-range request asserts in debug builds and returns 0 otherwise.
			Debug.Assert(x < _info.SamplesWidth && y < _height);
			if (x < _info.SamplesWidth && y < _height)
				return normalizedDensityMap[x, y];
			return 0;
		}

		public float GetAmplitudeOfSpectralPoint(int line, int freq)
		{
			return RssiToAmp(_spectralLines[line].Rssi[freq]);
		}

		public DateTime GetTimeOfSpectralLine(int line)
		{
			return _spectralLines[line].Timestamp;
		}

		private void AddSweep(SweepData sweep, bool head)
		{
			for (int x = 0; x < sweep.Count; x++)
			{
				// The amplitude index is used directly as a row of the density map, so it must be
				// below _height.
				int value = sweep[x];

				// raw density and aggregate data
				_rawDensityMap[x, value]++;
				_aggregated[x] += value;

				// Max ever observed
				if (value > _max[x])
				{
					_max[x] = value;

					// Max ever observed
					if (value > _maxRssi)
						_maxRssi = value;
				}

				// Minimum in any observed sweep
				if (value < _minRssi)
					_minRssi = value;

				// average data
				_average[x] = (float)(_aggregated[x]) / _sweeps.Count;

				if (head)
					_current[x] = value;
			}
		}

		private void RemoveSweep(SweepData sweep)
		{
			for (int x = 0; x < sweep.Count; x++)
			{
				int value = sweep[x];
				Debug.Assert(_rawDensityMap[x, value] > 0);
				// raw density data
				_rawDensityMap[x, value]--;

				// aggregate data
				_aggregated[x] -= value;

				// max ever observed
				if (value == _max[x])
					_max[x] = getMaxAt(x);
			}
		}

		/// <summary>
		/// Example with 0.5 s lines, head start at 10.0 s and a sweep at 11.2 s. 11.2 &gt; 10.5
		/// emits a line stamped 10.0, and 11.2 &gt; 11.0 emits one stamped 10.5. The loop then
		/// stops, the method returns 2, and the sweep's values seed the fresh buffer for the line
		/// starting at 11.0.
		/// </summary>
		private int IncrementSpectralModel(SweepData sweep)
		{
			int linesAdded = 0;

			if (_firstTime == DateTime.MinValue)
			{
				_firstTime = sweep.Timestamp;
			}

			if (_headSpectralStartTime == DateTime.MinValue)
			{
				_headSpectralStartTime = sweep.Timestamp;
			}

			while (sweep.Timestamp > _headSpectralStartTime + _spectralLineTimeSpan)
			{
				SpectralLine line = new SpectralLine(_spectralHeadMax, _headSpectralStartTime);
				_spectralLines.AddLineToHead(line);
				_headSpectralStartTime += _spectralLineTimeSpan;
				linesAdded++;
			}

			// reset the accumulate max buffer
			if (linesAdded > 0)
				_spectralHeadMax = new int[_info.SamplesWidth];

			// add the current max values
			for (int i = 0; i < sweep.Count; i++)
			{
				if (_spectralHeadMax[i] < sweep[i])
					_spectralHeadMax[i] = sweep[i];
			}
			return linesAdded;
		}

		private int getMaxAt(int x)
		{
			// Scans from the top row down and returns the highest row with a nonzero count, or 0
			// when the column is empty.
			for (int y = _height - 1; y >= 0; y--)
			{
				if (_rawDensityMap[x, y] > 0)
					return y;
			}

			return 0;
		}

		public float RssiToAmp(float rssi)
		{
			// Linear map from index to amplitude: index 0 gives MinAmplitude and index _height
			// gives MaxAmplitude. For example, with -110 to -10 and height 200, index 100 gives
			// 100*100/200 - 110 = -60.
			return (rssi * (_info.MaxAmplitude - _info.MinAmplitude) / _height) + _info.MinAmplitude;
		}

		private void NormalizeTopoModel()
		{
			// Only rows between the observed minimum and maximum are rewritten; rows outside keep
			// their previous values.
			for (int y = _minRssi; y <= _maxRssi; y++)
			{
				for (int x = 0; x < _width; x++)
				{
					if (_rawDensityMap[x, y] > 0)
						normalizedDensityMap[x, y] = (float)_rawDensityMap[x, y] / _sweeps.Count;
					else
						normalizedDensityMap[x, y] = 0f;
				}
			}

			// The counter starts at 0, so the first normalization trims at once.
			if (_updateNoiseFloorCounter % 5 == 0)
				TrimFloorAndCeiling();

			_updateNoiseFloorCounter++;
		}

		private void UpdateMarkers()
		{
			if (null != _markers)
			{
				lock (_markers)
				{
					for (int i = 0; i < _markers.Count; i++)
					{
						Marker marker = _markers[i];
						int frequencyPoint = _info.MhzToFreqPt(marker.Frequency);
						// Markers whose frequency falls outside the sampled range are left
						// unchanged.
						if (frequencyPoint >= 0 && frequencyPoint < _width)
						{
							marker.Current = _info.RssiToAmp(_current[frequencyPoint]);
							marker.Average = _info.RssiToAmp(_average[frequencyPoint]);
							marker.Max = _info.RssiToAmp(_max[frequencyPoint]);

							try
							{
								// Index exceptions on write-back are ignored, leaving that marker
								// with its earlier values.
								_markers[i] = marker;
							}
							catch (ArgumentOutOfRangeException)
							{
							}
							catch (IndexOutOfRangeException)
							{
							}
						}

					}
				}
			}
		}

		private void OnSpectrumModelChanged()
		{
			if (null != SpectrumModelChanged)
			{
				SpectrumModelChanged(this,
					new SpectrumModelChangedEventArgs(_current, _max, _average,
					normalizedDensityMap));
			}
		}

		private void OnNoiseFloorChanged()
		{
			if (null != NoiseFloorChanged)
			{
				NoiseFloorChanged(this,
					new NoiseFloorChangedEventArgs(_noiseFloor, _dataCeiling));
			}
		}

		private void OnWaterfallModelChanged(SpectralLine line, bool rebuilding)
		{
			if (null != WaterfallModelChanged)
			{
				WaterfallModelChanged(this,
					new WaterfallModelChangedEventArgs(line, rebuilding));
			}
		}

		private void OnWaterfallModelReset()
		{
			if (null != WaterfallModelReset)
				WaterfallModelReset(this, new EventArgs());
		}

		/// <summary>
		/// The floor is the row with the largest summed density, and the data end is the highest
		/// nonzero row. Example: floor 40, end 60, ceiling 265. End becomes max(60, 70) = 70, and
		/// (265-70)/(70-40) = 6.5 exceeds 0.35, so the ceiling becomes 70 + 6 = 76. Later, an end
		/// of 70 against 76 gives 6/30 = 0.2 and keeps 76.
		/// </summary>
		private void TrimFloorAndCeiling()
		{
			float[] countAtY = new float[_height];
			float maxCount = 0;
			int end = 0;
			int start = 0;

			for (int y = _minRssi; y <= _maxRssi; y++)
			{
				for (int x = 0; x < _width; x++)
					countAtY[y] += normalizedDensityMap[x, y];

				if (countAtY[y] > maxCount)
				{
					maxCount = countAtY[y];
					start = y;
				}
				if (countAtY[y] > 0)
					end = y;
			}

			//So that we don't show 0 just because nobody has seen a signal recently, we'll extend the graph as if someone had seen a signal.
			//Note that this change only happens if the noise floor changes.
			_maxRssi = end;

			end = Math.Max(end, start + 30);
			if (end > _dataCeiling || (((float)(_dataCeiling - end)) / ((float)(end - start)) > .35f))
			{
				end += (int)((end - start) * .2f);//leave some room after the end of the data.
				if (end >= _height)
					end = _height - 1;
			}
			else
			{
				end = _dataCeiling;//don't shrink the ceiling (the amp range for the graph) to fast.
			}

			// The event fires only when the floor or the ceiling actually moved.
			if (start != _noiseFloor || end != _dataCeiling)
			{
				_noiseFloor = start;
				_dataCeiling = end;
				OnNoiseFloorChanged();
			}
		}
		#region IDisposable Members

		public void Dispose()
		{
			_sweeps = null;
			_spectralLines = null;
		}

		#endregion
	}
}
