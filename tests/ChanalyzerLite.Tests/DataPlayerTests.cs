/*
 * Checks that a started DataPlayer first replays its window to the delegate between a begin and an
 * end reset call. It then checks that sweeps appended to the file afterwards reach the delegate as
 * head additions. RecordingDelegate logs call names and sweep times under its own lock, because
 * the appended sweeps are awaited rather than delivered before WriteData returns.
 */
using System;
using System.Collections.Generic;
using Ralnovan.Core.IO;
using Xunit;

namespace ChanalyzerLite.Tests
{
    public class DataPlayerTests
    {
        /// <summary>
        /// Only head additions, enumeration and the reset pair are recorded; the other callbacks do
        /// nothing.
        /// </summary>
        private class RecordingDelegate : IPlayerDelegate
        {
            public List<string> Calls = new List<string>();
            public List<DateTime> Sweeps = new List<DateTime>();

            public void OnHeadDataAdded(object sender, DataWindowEventArgs args)
            {
                lock (this) Sweeps.Add(args.CurrentSweep.Timestamp);
            }
            public void OnHeadDataRemoved(object sender, DataWindowEventArgs args) { }
            public void OnTailDataAdded(object sender, DataWindowEventArgs args) { }
            public void OnTailDataRemoved(object sender, DataWindowEventArgs args) { }
            public void EnumerateDataHandler(SweepData sweepData)
            {
                lock (this) { Calls.Add("enumerate"); Sweeps.Add(sweepData.Timestamp); }
            }
            public void BeginResetModel() { lock (this) Calls.Add("begin"); }
            public void EndResetModel() { lock (this) Calls.Add("end"); }
            public void UpdateTimeSpan() { }
        }

        [Fact]
        public void PlayerFeedsTheDelegateTheSweepsAppendedToAGrowingFile()
        {
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            using (DataWriter writer = Recordings.Create(file, 10, 3))
            {
                DataWindow window = new DataWindow(file);
                window.Initialize();
                // After this move the window holds two sweeps, which Start enumerates.
                window.Move(TimeSpan.FromSeconds(2));
                RecordingDelegate recorder = new RecordingDelegate();
                DataPlayer dataPlayer = new DataPlayer(window, recorder);

                dataPlayer.Start();
                Assert.Equal(PlayerState.Playing, dataPlayer.State);
                // The whole replay is logged before Start returns: the reset pair wraps exactly
                // two enumerations.
                Assert.Equal(new[] { "begin", "enumerate", "enumerate", "end" }, recorder.Calls.ToArray());

                // Sweeps numbered 3 and 4 fall at +3 s and +4 s, which makes four recorded times:
                // two enumerated and two added at the head.
                writer.WriteData(Recordings.Sweep(3, 10, 40));
                writer.WriteData(Recordings.Sweep(4, 10, 41));
                Assert.True(Recordings.WaitFor(delegate { lock (recorder) return recorder.Sweeps.Count == 4; }));
                Assert.Equal(Recordings.Start.AddSeconds(4), recorder.Sweeps[3]);

                dataPlayer.Stop();
                Assert.Equal(PlayerState.Stopped, dataPlayer.State);
                dataPlayer.Dispose();
                window.Dispose();
            }
            file.Close();
        }
    }
}
