using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ChanalyzerLite.Tests
{
    /// <summary>
    /// Closes the message boxes the program shows (such as its warning that oui.txt is not beside
    /// the test host's exe), and any other modal window left open for five seconds, so that no
    /// test waits on a window nobody answers.
    /// </summary>
    static class Dialogs
    {
        private static Timer _timer;
        private static Dictionary<Form, DateTime> _seen = new Dictionary<Form, DateTime>();

        public static void Watch()
        {
            if (null != _timer)
            {
                return;
            }
            _timer = new Timer();
            _timer.Interval = 200;
            _timer.Tick += delegate
            {
                foreach (Form open in new List<Form>(EnumerateOpenForms()))
                {
                    if (!open.Modal)
                    {
                        continue;
                    }
                    if (!_seen.ContainsKey(open))
                    {
                        _seen[open] = DateTime.Now;
                    }
                    if (open.GetType().Name.Contains("MessageBox") || DateTime.Now - _seen[open] > TimeSpan.FromSeconds(5))
                    {
                        open.Close();
                    }
                }
            };
            _timer.Start();
        }

        private static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }
    }
}
