using System;
using System.IO;
using System.Threading;
using Ralnovan.Core.IO;

namespace ChanalyzerLite.Tests
{
    /// <summary>
    /// Writes recordings the way the device's data handler does: a DataHeader, then sweeps
    /// through DataWriter.
    /// </summary>
    static class Recordings
    {
        public static readonly DateTime Start = new DateTime(2026, 1, 2, 3, 4, 5);

        public static SweepData Sweep(int second, int samples, byte level)
        {
            byte[] data = new byte[samples];
            for (int i = 0; i < samples; i++)
            {
                data[i] = (byte)(level + i % 3);
            }
            return new SweepData(Start.AddSeconds(second), data);
        }

        /// <summary>
        /// A device-style file (read/write, shared) with a header and the given number of sweeps
        /// one second apart; the writer stays open so the test can append more.
        /// </summary>
        public static DataWriter Create(DataFile file, ushort samples, int sweeps)
        {
            DataWriter writer = new DataWriter(file.CreateStream(false));
            DataHeader header = writer.Header;
            header.HardwareVersion = (ushort)Ralnovan.WiSpy.HardwareVersion.WiSpy_DBx;
            header.Frequency = 2400000;
            header.Resolution = 950000;
            header.Samples = samples;
            header.AmpOffset = -134000;
            header.AmpResolution = 500;
            header.MaxRssi = 255;
            writer.WriteHeader();
            for (int i = 0; i < sweeps; i++)
            {
                writer.WriteData(Sweep(i, samples, (byte)(20 + i)));
            }
            return writer;
        }

        /// <summary>
        /// A sample file of stubs/, copied beside the tests.
        /// </summary>
        public static string Sample(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <summary>
        /// A sweep over 2400-2495 MHz (100 points) with a signal raised over Wi-Fi channel 6.
        /// </summary>
        public static SweepData Channel6Sweep(int second)
        {
            byte[] data = new byte[100];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)((i >= 28 && i <= 50) ? 140 + i % 5 : 30 + i % 3);
            }
            return new SweepData(Start.AddSeconds(second), data);
        }

        public static string TempName(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ext);
        }

        /// <summary>
        /// Waits up to ten seconds for a condition that another thread, or a message posted to
        /// this one, brings about.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
