/*
 * Runs the main window as the program builds it, through a non-public static CreateWorkspace
 * reached by reflection. It checks what a user would see: the Windows menu, the X-axis choice, the
 * toolbar preset box, the help path, the update check, the 3-D switch and the unhandled-error
 * dialog. Several tests start the workspace twice to check that a choice made in one run is
 * restored in the next, so Close must finish before the second Start. Later tests read the same
 * stored settings, so tests that change a choice set it back before closing.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Chanalyzer.Lite;
using Cohiba.Core.UI;
using Cohiba.Core.Workspace;
using Cohiba.Menus;
using Ralnovan.WiSpy;
using RalnoVan.Utils;
using Xunit;

namespace ChanalyzerLite.Tests
{
    /// <summary>
    /// The main window as Program builds it, with the stand-in device.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Prepares the process the way each run needs: the dialog watcher, resources, the
        /// sweep-file variable and the next update check pushed a day ahead. It then creates and
        /// shows the workspace and pumps messages once so the form finishes loading.
        /// </summary>
        private static IWorkspace Start()
        {
            Dialogs.Watch();
            ResourceService.Initialize();
            Environment.SetEnvironmentVariable(DeviceManager.SweepFileVariable, Recordings.Sample("sample-sweeps.txt"));
            Assembly program = typeof(MainForm).Assembly;
            // No update check against the vendor's site from a test.
            ApplicationSettingsBase settings = (ApplicationSettingsBase)program.GetType("Chanalyzer.Lite.Properties.Settings")
                .GetProperty("Default").GetValue(null, null);
            // The settings class is found by name, and its static Default instance is read through
            // reflection.
            settings["NextUpdateCheck"] = DateTime.Now.AddDays(1);

            MethodInfo createWorkspace = program.GetType("Chanalyzer.Lite.Program")
                .GetMethod("CreateWorkspace", BindingFlags.Static | BindingFlags.NonPublic);
            // CreateWorkspace takes a single argument, and null is passed for it.
            IWorkspace workspace = (IWorkspace)createWorkspace.Invoke(null, new object[] { null });
            workspace.Window.Form.Show();
            Application.DoEvents();
            return workspace;
        }

        /// <summary>
        /// Exit runs before the form is disposed; the choices checked by each second Start are kept
        /// across this close.
        /// </summary>
        private static void Close(IWorkspace workspace)
        {
            workspace.Exit();
            workspace.Window.Form.Dispose();
            Application.DoEvents();
        }

        private static ToolStripMenuItem MenuItem(MainForm form, string name)
        {
            return MenuItem(form.MainMenu.Items, name);
        }

        /// <summary>
        /// This is a depth-first search by Name through items and their drop-downs. Non-menu items
        /// such as separators are skipped, the first match wins, and null means no item has that
        /// name.
        /// </summary>
        private static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (null != menuItem)
                {
                    ToolStripMenuItem found = (menuItem.Name == name) ? menuItem : MenuItem(menuItem.DropDownItems, name);
                    if (null != found)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        [Fact]
        public void WindowsMenuTogglesTheToolsAndTheLayoutIsKept()
        {
            IWorkspace workspace = Start();
            MainForm form = (MainForm)workspace.Window;
            ToolStripMenuItem windows = MenuItem(form, "Tools");
            Assert.Equal("&Windows", windows.Text);
            List<string> names = new List<string>();
            // Each entry is a MenuCommand bound to a tool, and all three start checked with their
            // tools open.
            foreach (MenuCommand item in windows.DropDownItems)
            {
                names.Add(item.Text);
                Assert.True(item.Checked);
            }
            Assert.Equal(new string[] { "Networks", "Channels", "Markers" }, names.ToArray());

            MenuCommand networks = (MenuCommand)windows.DropDownItems[0];
            // Clicking closes the Networks tool and clears its check.
            networks.PerformClick();
            Assert.False(form.ToolIsOpen(networks.Tool));
            Assert.False(networks.Checked);
            Close(workspace);

            // The next run opens with the same tools closed.
            workspace = Start();
            form = (MainForm)workspace.Window;
            // After the restart, Networks is still closed and unchecked; clicking it again reopens
            // it.
            networks = (MenuCommand)MenuItem(form, "Tools").DropDownItems[0];
            Assert.False(networks.Checked);
            Assert.False(form.ToolIsOpen(networks.Tool));
            networks.PerformClick();
            Assert.True(form.ToolIsOpen(networks.Tool));
            Assert.True(networks.Checked);
            Close(workspace);
        }

        [Fact]
        public void XAxisChoiceIsKeptAcrossRuns()
        {
            IWorkspace workspace = Start();
            // Choosing Zigbee channels sets the workspace's display context, and the next run must
            // start with it and with the menu checks to match.
            MenuItem((MainForm)workspace.Window, "zigbeeChannelsToolStripMenuItem").PerformClick();
            Assert.Equal(DisplayContext.Zigbee, workspace.DisplayContext);
            Close(workspace);

            workspace = Start();
            MainForm form = (MainForm)workspace.Window;
            Assert.Equal(DisplayContext.Zigbee, workspace.DisplayContext);
            Assert.True(MenuItem(form, "zigbeeChannelsToolStripMenuItem").Checked);
            Assert.False(MenuItem(form, "wiFiChannelsToolStripMenuItem").Checked);
            // This sets the WiFi choice again so the stored choice does not stay Zigbee for later
            // runs.
            MenuItem(form, "wiFiChannelsToolStripMenuItem").PerformClick();
            Close(workspace);
        }

        [Fact]
        public void ToolbarPresetChoiceReconfiguresTheDevice()
        {
            IWorkspace workspace = Start();
            ToolStripComboBox presets = (ToolStripComboBox)workspace.Window.ToolBar.Items["presetBox"];
            // The box may still be empty right after Start, so the test waits until it has items
            // and a selection.
            Assert.True(Recordings.WaitFor(delegate { return presets.Items.Count > 0 && presets.SelectedIndex >= 0; }));
            Assert.Equal(workspace.ApplicationController.CurrentConfig.Name, presets.SelectedItem);

            // This takes the next preset, wrapping to the first: with four items and index 3
            // selected, the choice is 0.
            int choice = (presets.SelectedIndex + 1) % presets.Items.Count;
            presets.SelectedIndex = choice;
            // Setting SelectedIndex changes the controller's preset before the test waits for
            // anything.
            Assert.Equal(presets.Items[choice], workspace.ApplicationController.CurrentConfig.Name);
            // The device's new file reaches the toolbar again with the choice selected.
            Assert.True(Recordings.WaitFor(delegate { return presets.SelectedIndex == choice; }));
            Close(workspace);
        }

        [Fact]
        public void HelpIsSoughtBesideTheProgram()
        {
            IWorkspace workspace = Start();
            // The help provider is a private field of MainForm; its namespace must point into the
            // program's start-up folder.
            HelpProvider help = (HelpProvider)typeof(MainForm).GetField("helpProvider", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(workspace.Window);
            Assert.Equal(Application.StartupPath, Path.GetDirectoryName(help.HelpNamespace));
            Close(workspace);
        }

        [Fact]
        public void UpdateIsOfferedOnlyForANewerVersionNotIgnored()
        {
            // The program's own version, whatever process runs it.
            Version current = typeof(VersionInfo).Assembly.GetName().Version;
            string newer = new Version(current.Major + 1, 0, 0).ToString();
            string versionFile = Recordings.TempName(".txt");
            // A file URI lets the check read the version file straight from disk.
            string url = new Uri(versionFile).AbsoluteUri;

            // The first line holds the latest version and the second the download address.
            File.WriteAllLines(versionFile, new string[] { newer, "http://www.vendor.example/download" });
            // With nothing ignored, a newer version is offered, and its version and address are
            // kept on VersionInfo.
            Assert.True(VersionInfo.CheckForAvailableUpdate(url, ""));
            Assert.Equal(newer, VersionInfo.LatestVersion);
            Assert.Equal("http://www.vendor.example/download", VersionInfo.DownloadUrl);
            // Passing the newer version as the second argument stops the offer.
            Assert.False(VersionInfo.CheckForAvailableUpdate(url, newer));

            File.WriteAllLines(versionFile, new string[] { current.ToString(), "http://www.vendor.example/download" });
            // A latest version equal to the current one is not offered.
            Assert.False(VersionInfo.CheckForAvailableUpdate(url, ""));

            File.Delete(versionFile);
            // A missing version file gives false instead of throwing.
            Assert.False(VersionInfo.CheckForAvailableUpdate(url, ""));
        }

        [Fact]
        public void ThreeDimensionalViewCanBeSwitchedOffForTheNextRun()
        {
            IWorkspace workspace = Start();
            // With 3-D on there are two views; after it is switched off, the next run starts with
            // one.
            Assert.Equal(2, workspace.Views.Count);
            ToolStripMenuItem toggle = MenuItem((MainForm)workspace.Window, "disable3DToolStripMenuItem");
            Assert.Equal("Disable 3-D", toggle.Text);
            toggle.PerformClick();
            Assert.Equal("Enable 3-D", toggle.Text);
            Close(workspace);

            workspace = Start();
            Assert.Single(workspace.Views);
            // This switches 3-D back on so later runs start with both views.
            MenuItem((MainForm)workspace.Window, "disable3DToolStripMenuItem").PerformClick();
            Close(workspace);
        }

        [Fact]
        public void UnhandledErrorShowsTheDialogWithTheUsersChoices()
        {
            Dialogs.Watch();
            UnhandledExceptionDlg dialog = new UnhandledExceptionDlg();
            // The checkbox text is set here, and the timer below finds the checkbox by this exact
            // text.
            dialog.UserPrefText = "Disable 3-D";
            List<SendExceptionClickEventArgs> reports = new List<SendExceptionClickEventArgs>();
            List<SendExceptionClickEventArgs> sent = new List<SendExceptionClickEventArgs>();
            dialog.OnShowErrorReportClick += delegate(object sender, SendExceptionClickEventArgs e) { reports.Add(e); };
            dialog.OnSendExceptionClick += delegate(object sender, SendExceptionClickEventArgs e) { sent.Add(e); };

            // The timer ticks on this thread's message loop while the dialog is modal. It answers
            // the first modal form with the checkbox by ticking it, showing the report and then
            // declining to send, and it stops itself first so it acts only once.
            Timer answer = new Timer();
            answer.Interval = 50;
            answer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    CheckBox userPref = FindControl<CheckBox>(open, "Disable 3-D");
                    if (open.Modal && null != userPref)
                    {
                        answer.Stop();
                        userPref.Checked = true;
                        FindControl<Button>(open, "Show Report").PerformClick();
                        FindControl<Button>(open, "Don't Send").PerformClick();
                        break;
                    }
                }
            };
            answer.Start();
            // Shows the dialog and returns once it is closed.
            Application.OnThreadException(new InvalidOperationException("boom"));
            answer.Dispose();

            // The report click carries the exception, and the send event fires once, with details
            // not sent and the preference ticked.
            Assert.Equal("boom", reports[0].UnhandledException.Message);
            Assert.Single(sent);
            Assert.False(sent[0].SendExceptionDetails);
            Assert.True(sent[0].UserPrefChecked);
        }

        /// <summary>
        /// Searches only the parent's direct children for a control of type T with exactly this
        /// text, and returns null if none matches.
        /// </summary>
        private static T FindControl<T>(Control parent, string text) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T && control.Text == text)
                {
                    return (T)control;
                }
            }
            return null;
        }
    }
}
