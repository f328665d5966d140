/*
 * Runs an ApplicationController from start to end against a device whose sweeps come from a sample
 * file. It checks that Start registers the device and hands its recording to the IFileHandler, and
 * it checks the device, the window title and the offered presets. It then checks that choosing a
 * preset makes a new file and that the choice carries over to a new controller. The nested
 * FileHandler logs every file it is given, so a wait can count files as well as read the latest
 * one. Order matters: resources and the environment variable are set before Start, and the second
 * controller is made only after the first is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cohiba.Core;
using Cohiba.Core.Workspace;
using Ralnovan.Core.IO;
using Ralnovan.WiSpy;
using Xunit;

namespace ChanalyzerLite.Tests
{
    public class ApplicationControllerTests
    {
        /// <summary>
        /// Keeps every value set on it, null included, and reads back the last one, so a null set
        /// by the controller shows up as File == null.
        /// </summary>
        private class FileHandler : IFileHandler
        {
            public List<IFile> Files = new List<IFile>();

            public IFile File
            {
                // Both accessors lock the handler itself, the same object the wait delegates below
                // lock, so a count and the latest entry are read consistently.
                get { lock (this) return Files.Count > 0 ? Files[Files.Count - 1] : null; }
                set { lock (this) Files.Add(value); }
            }

            public void Dispose() { }
        }

        [Fact]
        public void StandInDeviceRegistersAndItsPresetsAndFileReachTheProgram()
        {
            RalnoVan.Utils.ResourceService.Initialize();
            // The device manager takes its sweeps from the file named in this variable, so it must
            // be set before Start.
            Environment.SetEnvironmentVariable(DeviceManager.SweepFileVariable, Recordings.Sample("sample-sweeps.txt"));
            DefaultWorkspace workspace = new DefaultWorkspace(new ToolLoader());
            FileHandler handler = new FileHandler();
            ApplicationController controller = new ApplicationController(workspace, null);
            controller.FileHandler = handler;
            try
            {
                controller.Start();

                // The device's file is named after the device's Guid, so the bare file name
                // identifies it.
                Device device = controller.DeviceManager.FindDevice(new Guid(Path.GetFileNameWithoutExtension(
                    WaitForFile(handler).FullName)));
                Assert.Equal(HardwareVersion.WiSpy_DBx, device.Version);
                Assert.Equal(device.Description + " - Chanalyzer Lite", workspace.Title);

                // Only presets inside the DBx's two bands are offered.
                List<string> names = new List<string>();
                foreach (PresetConfig config in controller.DeviceConfigs)
                {
                    names.Add(config.Name);
                }
                Assert.Contains("Full 2.4 GHz Band", names);
                Assert.Contains("UNII Low/Mid (ch. 36-64)", names);
                Assert.DoesNotContain("902-928 MHz Band", names);
                Assert.DoesNotContain("300-348 MHz Band", names);
                Assert.NotNull(controller.CurrentConfig);

                // A new preset makes a new device file with the new band.
                string choice = controller.CurrentConfig.Name == "Full 5 GHz Band" ? "Full 2.4 GHz Band" : "Full 5 GHz Band";
                int filesBefore = handler.Files.Count;
                controller.ConfigureHardware(controller.DeviceConfigs[choice]);
                // The test waits for at least two more entries with a non-null latest one, so the
                // file read next is one made after the change.
                Assert.True(Recordings.WaitFor(delegate { lock (handler) return handler.Files.Count >= filesBefore + 2 && handler.File != null; }));
                using (DataReader reader = new DataReader(handler.File.CreateStream(false, true)))
                {
                    // The header keeps the frequency in kHz, so a preset starting at 2400 MHz
                    // reads as 2400000.
                    Assert.Equal((uint)(controller.DeviceConfigs[choice].StartFrequencyMhz * 1000), reader.Header.Frequency);
                }
                controller.Dispose();
                // Disposing the controller sets a null file on the handler.
                Assert.True(Recordings.WaitFor(delegate { return handler.File == null; }));

                // The choice is kept for the model: the next controller starts with it.
                handler = new FileHandler();
                controller = new ApplicationController(new DefaultWorkspace(new ToolLoader()), null);
                controller.FileHandler = handler;
                controller.Start();
                // A fresh workspace and handler show that the choice is stored outside the first
                // controller.
                Assert.Equal(choice, controller.CurrentConfig.Name);
            }
            finally
            {
                // This disposes whichever controller the variable last held; on success the first
                // one was already disposed above.
                controller.Dispose();
            }
        }

        private static IFile WaitForFile(FileHandler handler)
        {
            Assert.True(Recordings.WaitFor(delegate { return handler.File != null; }));
            return handler.File;
        }
    }
}
