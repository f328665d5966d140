using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Chanalyzer.Lite
{
    /// <summary>
    /// Looks up the latest version in the version file (first line the version, second line its
    /// download URL) and offers it to the user.
    /// </summary>
    public static class VersionInfo
    {
        private static string _latestVersion = string.Empty;
        private static string _downloadUrl = string.Empty;

        public static string LatestVersion
        {
            get { return _latestVersion; }
        }

        public static string DownloadUrl
        {
            get { return _downloadUrl; }
        }

        /// <summary>
        /// How long "Remind me later" puts off the next check.
        /// </summary>
        public static TimeSpan TimeBetweenReminders
        {
            get { return TimeSpan.FromDays(7); }
        }

        /// <summary>
        /// True when the version file names a version newer than this one that the user has not
        /// chosen to ignore; false when not, or when the file can't be read.
        /// </summary>
        public static bool CheckForAvailableUpdate(string url, string ignoreVersion)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Timeout = 10000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    _latestVersion = reader.ReadLine().Trim();
                    _downloadUrl = reader.ReadLine().Trim();
                }
                return Normalize(_latestVersion) > Normalize(Application.ProductVersion)
                    && _latestVersion != ignoreVersion;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Missing parts count as 0, so "2.1" and "2.1.0.0" are the same version.
        /// </summary>
        private static Version Normalize(string version)
        {
            Version v = new Version(version);
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        /// <summary>
        /// Download gives OK, Remind me later Cancel and Ignore this version Ignore.
        /// </summary>
        public static DialogResult ShowUpdateDialog()
        {
            using (Form dialog = new Form())
            {
                dialog.Text = "Update Available";
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ClientSize = new System.Drawing.Size(420, 110);

                Label message = new Label();
                message.SetBounds(12, 12, 396, 40);
                message.Text = "Chanalyzer Lite " + _latestVersion + " is available. You have version "
                    + Application.ProductVersion + ".";
                dialog.Controls.Add(message);

                AddButton(dialog, "Download", DialogResult.OK, 12);
                AddButton(dialog, "Remind me later", DialogResult.Cancel, 148);
                AddButton(dialog, "Ignore this version", DialogResult.Ignore, 284);
                return dialog.ShowDialog();
            }
        }

        private static void AddButton(Form dialog, string text, DialogResult result, int left)
        {
            Button button = new Button();
            button.SetBounds(left, 70, 124, 26);
            button.Text = text;
            button.DialogResult = result;
            dialog.Controls.Add(button);
        }
    }
}
