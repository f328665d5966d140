/*
 * Writes small recordings through the Recordings helpers and reads them back. DataReader supplies
 * the header, the sweep count and an iterator that moves both ways. DataWindow supplies a
 * time-bounded view with head and tail events, and DataFile copies the bytes on disk. Each test
 * keeps its DataWriter open while reading, so the file is read while it can still grow, and the
 * DataFile is closed only after the writer is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ralnovan.Core.IO;
using Xunit;

namespace ChanalyzerLite.Tests
{
    public class DataFileTests
    {
        [Fact]
        public void RecordingReadsBackThroughDataReaderAndDataWindow()
        {
            // The file holds ten points per sweep and three sweeps, one second apart from
            // Recordings.Start, as the header and count checks confirm.
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            using (DataWriter writer = Recordings.Create(file, 10, 3))
            using (DataReader reader = new DataReader(file.CreateStream(false, true)))
            {
                Assert.Equal(10, reader.Header.Samples);
                // The frequency is in kHz, so this is a 2400 MHz start.
                Assert.Equal(2400000u, reader.Header.Frequency);
                Assert.Equal(-134000, reader.Header.AmpOffset);
                Assert.Equal(3, reader.SweepCount);

                IIterator<SweepData> iterator = reader.GetIterator();
                // Position 2 is the last of three sweeps, at +2 s, so MoveNext from there fails
                // while MovePrev steps back to 1.
                iterator.Position = 2;
                Assert.Equal(Recordings.Start.AddSeconds(2), iterator.Current.Timestamp);
                Assert.Equal(Recordings.Sweep(2, 10, 22).Data, iterator.Current.Data);
                Assert.False(iterator.MoveNext());
                Assert.True(iterator.MovePrev());
                Assert.Equal(1, iterator.Position);

                // A file still being written grows under the reader, also after its header is
                // written again.
                writer.WriteHeader();
                writer.WriteData(Recordings.Sweep(3, 10, 23));
                Assert.Equal(4, reader.SweepCount);
                // From position 1, two steps reach the appended sweep at position 3, which proves
                // the iterator sees the growth.
                Assert.True(iterator.MoveNext() && iterator.MoveNext());

                DataWindow window = new DataWindow(file);
                window.Initialize();
                // Moving 3 s forward and enumerating gives three sweeps in time order, the second
                // being the one at +1 s.
                window.Move(TimeSpan.FromSeconds(3));
                List<SweepData> seen = new List<SweepData>();
                window.Enumerate(delegate(SweepData sweep) { seen.Add(sweep); });
                Assert.Equal(3, seen.Count);
                Assert.Equal(Recordings.Sweep(1, 10, 21).Data, seen[1].Data);
                window.Dispose();

                // A copy over a longer file keeps none of its bytes; a missing file is not copied.
                string copy = Recordings.TempName(".wsr");
                // The target starts as 4096 zero bytes, so a copy that did not truncate would
                // leave it longer than the source.
                File.WriteAllBytes(copy, new byte[4096]);
                file.CopyTo(copy);
                Assert.Equal(new FileInfo(file.FullName).Length, new FileInfo(copy).Length);
                string missing = Recordings.TempName(".wsr");
                // Copying from a path that does not exist throws, and the source path must not be
                // created as a side effect.
                Assert.Throws<FileNotFoundException>(delegate { new DataFile(missing, FileType.Recording).CopyTo(copy); });
                Assert.False(File.Exists(missing));
                File.Delete(copy);
            }
            file.Close();
        }

        [Fact]
        public void EmptyFileCannotInitializeAWindow()
        {
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            using (DataWriter writer = Recordings.Create(file, 10, 0))
            {
                DataWindow window = new DataWindow(file);
                // The file has a header but no sweeps, so HasData is false and Initialize throws
                // ApplicationException.
                Assert.False(window.HasData);
                Assert.Throws<ApplicationException>(delegate { window.Initialize(); });
                window.Dispose();
            }
            file.Close();
        }

        [Fact]
        public void MovingForwardAddsAtTheHeadAndDropsTheTailPastTheTimeSpan()
        {
            DataFile file = new DataFile(Recordings.TempName(".wsr"), FileType.Device);
            // Six sweeps, at +0 s through +5 s.
            using (DataWriter writer = Recordings.Create(file, 10, 6))
            {
                DataWindow window = new DataWindow(file);
                List<DateTime> added = new List<DateTime>();
                List<DateTime> removed = new List<DateTime>();
                // Both handlers lock their lists, as do the waits that read them, because the
                // events are awaited rather than assumed to have run when Move returns.
                window.HeadDataAdded += delegate(object s, DataWindowEventArgs e) { lock (added) added.Add(e.CurrentSweep.Timestamp); };
                window.TailDataRemoved += delegate(object s, DataWindowEventArgs e) { lock (removed) removed.Add(e.RemovedSweep.Timestamp); };
                window.Initialize();
                // With a 2 s span, moving to +5 s adds all six sweeps at the head and drops +0, +1
                // and +2 s from the tail, leaving +3 to +5 s.
                window.TimeSpan = TimeSpan.FromSeconds(2);
                window.Move(TimeSpan.FromSeconds(5));

                Assert.True(Recordings.WaitFor(delegate { lock (added) return added.Count == 6; }));
                Assert.True(Recordings.WaitFor(delegate { lock (removed) return removed.Count == 3; }));
                // Events arrive in the order the window raised them.
                for (int i = 0; i < 6; i++)
                {
                    Assert.Equal(Recordings.Start.AddSeconds(i), added[i]);
                }
                Assert.Equal(Recordings.Start, removed[0]);
                Assert.Equal(Recordings.Start.AddSeconds(2), removed[2]);

                // Moving back steps the head off the newest sweep onto the one before it.
                DataWindowEventArgs headRemoved = null;
                // The handler is attached only now, so it sees only the backward move.
                window.HeadDataRemoved += delegate(object s, DataWindowEventArgs e) { headRemoved = e; };
                window.Move(TimeSpan.FromSeconds(-1));
                Assert.True(Recordings.WaitFor(delegate { return null != headRemoved; }));
                Assert.Equal(Recordings.Start.AddSeconds(5), headRemoved.RemovedSweep.Timestamp);
                Assert.Equal(Recordings.Start.AddSeconds(4), headRemoved.CurrentSweep.Timestamp);
                window.Dispose();
            }
            file.Close();
        }
    }
}
