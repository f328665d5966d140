/*
 * Exercises the parts behind the spectrum views. It covers ChannelFactory's range filter and
 * ApplicationModel's running statistics (noise floor, per-point maximum and density) as sweeps
 * enter at the head and leave at the tail. It also covers a model reset driven by DataPlayer,
 * TopoColorMap's density scaling and markers outside the recorded band. Most model tests build
 * sweeps by hand and call the model's window handlers directly, so the window moves only where a
 * test initializes it.
 */
using System;
using System.Drawing;
using Cohiba;
using Ralnovan.Core.IO;
using Ralnovan.Core.Utils;
using RalnoVan.UI;
using RalnoVan.UI.Models;
using RalnoVan.Utils;
using Xunit;

namespace ChanalyzerLite.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ChannelFactoryKeepsOnlyChannelsInsideTheRange()
        {
            BindingCollection<Channel> channels = new ChannelFactory(2400, 2450).BuildWifiCollection(new BindingCollection<Channel>(null));
            // Channel 6 spans 2426-2448 MHz; channel 7 (2431-2453) runs past the range.
            Assert.Equal(6, channels.Count);
            Assert.Equal(1, ((Channel)channels[0]).Name);
            Assert.Equal(6, ((Channel)channels[5]).Name);
            Assert.Equal(2426f, ((Channel)channels[5]).MinFreqMhz);

            // No Zigbee channel lies within 5150-5850 MHz, so the collection stays empty.
            Assert.Empty(new ChannelFactory(5150, 5850).BuildZigbeeCollection(new BindingCollection<Channel>(null)));
        }

        /// <summary>
        /// Builds a ten-point sweep at +second s in which every point is floor except peakPoint,
        /// which is peak.
        /// </summary>
        private static SweepData Sweep(int second, byte floor, int peakPoint, byte peak)
        {
            byte[] data = new byte[10];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = floor;
            }
            data[peakPoint] = peak;
            return new SweepData(Recordings.Start.AddSeconds(second), data);
        }

        [Fact]
        public void ModelFindsTheNoiseFloorAndForgetsSweepsLeavingTheTail()
        {
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            using (DataWriter writer = Recordings.Create(file, 10, 1))
            {
                DataWindow window = new DataWindow(file);
                StreamInfo info = new StreamInfo(window.Header);
                // The window is never initialized here, because the model is fed by calling its
                // handlers.
                ApplicationModel model = new ApplicationModel(info, window);
                int floorChanges = 0;
                model.NoiseFloorChanged += delegate { floorChanges++; };

                SweepData first = Sweep(0, 40, 3, 200);
                SweepData second = Sweep(1, 42, 3, 120);
                // These are two sweeps with floors 40 and 42 and, at point 3, peaks 200 and 120.
                model.OnHeadDataAdded(null, new DataWindowEventArgs(first));
                model.OnHeadDataAdded(null, new DataWindowEventArgs(second));

                // The floor is the most common level; the ceiling leaves room above the peak.
                Assert.Equal(1, floorChanges);
                Assert.Equal(40, model.NoiseFloor);
                Assert.True(model.DataCeiling > 200);
                Assert.Equal(200, model.Max[3]);
                // Point 3 was at 200 in one of the two sweeps, so its density there is 0.5.
                Assert.Equal(0.5f, model.GetDensityOfPoint(3, 200));

                // The first sweep leaves the tail: its peak and density go with it.
                model.OnTailDataRemoved(null, new DataWindowEventArgs(second, first));
                model.OnHeadDataAdded(null, new DataWindowEventArgs(Sweep(2, 42, 3, 120)));
                // Point 3 now held 120 in both remaining sweeps: the maximum falls to 120, the
                // density is 1 at 120 and 0 at 200.
                Assert.Equal(120, model.Max[3]);
                Assert.Equal(0f, model.GetDensityOfPoint(3, 200));
                Assert.Equal(1f, model.GetDensityOfPoint(3, 120));
                window.Dispose();
            }
            file.Close();
        }

        [Fact]
        public void ResetRebuildsTheWaterfallWithoutTheOldLines()
        {
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            using (DataWriter writer = Recordings.Create(file, 10, 4))
            {
                DataWindow window = new DataWindow(file);
                window.Initialize();
                window.Move(TimeSpan.FromSeconds(3));
                ApplicationModel model = new ApplicationModel(new StreamInfo(window.Header), window);
                // The model is the player's delegate, so starting the player replays the window
                // into the model.
                DataPlayer player = new DataPlayer(window, model);
                player.Start();
                int lines = model.CurrentLinesInSpectralModel;
                Assert.True(lines > 0);
                // A restart resets the model and feeds it the window again.
                player.Stop();
                player.Start();
                // Equal counts show that the reset dropped the first run's lines instead of adding
                // to them.
                Assert.Equal(lines, model.CurrentLinesInSpectralModel);
                player.Dispose();
                window.Dispose();
            }
            file.Close();
        }

        [Fact]
        public void DensityColoursSpanTheWholeScale()
        {
            // This is a 2 by 6 map with densities only in column 4. The largest, 0.25, maps to the
            // top of the scale, 0.09 maps to 0.6 of it, and a zero density is black.
            TopoColorMap map = new TopoColorMap(2, 6);
            float[,] densities = new float[2, 6];
            densities[0, 4] = 0.25f;
            densities[1, 4] = 0.09f;
            map.TranslateModel(densities, false, 0, 5);
            Assert.Equal(ColorCalculator.GetColorUsingAlgorithm(1f, 0f, 1f), map.Map[0, 4]);
            Assert.Equal(ColorCalculator.GetColorUsingAlgorithm(0.6f, 0f, 1f), map.Map[1, 4]);
            Assert.Equal(Color.Black, map.Map[1, 5]);
        }

        [Fact]
        public void MarkersOutsideTheBandAreSkippedOnBothSides()
        {
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            using (DataWriter writer = Recordings.Create(file, 10, 1))
            {
                DataWindow window = new DataWindow(file);
                ApplicationModel model = new ApplicationModel(new StreamInfo(window.Header), window);
                // The two markers lie outside the recorded band, one on each side. A sweep must
                // still give exactly one spectrum change and not fail on them.
                model.Markers = new MarkerCollection();
                model.Markers.ToggleMarkerVisibility(2390f);
                model.Markers.ToggleMarkerVisibility(2450f);
                int changes = 0;
                model.SpectrumModelChanged += delegate { changes++; };

                model.OnHeadDataAdded(null, new DataWindowEventArgs(Sweep(0, 40, 3, 200)));
                Assert.Equal(1, changes);
                window.Dispose();
            }
            file.Close();
        }
    }
}
