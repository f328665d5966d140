// Stand-in for the system mail program (MAPI): prints the composed mail to standard output.

using System;
using System.Collections.Generic;

namespace RalnoVan.Utils
{
    /// <summary>
    /// A mail composed for the user to send. ShowDialog hands it to the "mail program", which here
    /// prints it (recipients, subject, body) to standard output.
    /// </summary>
    public class MapiMailMessage
    {
        #region Constructors

        public MapiMailMessage(string subject, string body)
        {
            _subject = subject;
            _body = body;
        }

        #endregion

        #region Fields

        private string _subject;
        private string _body;
        private List<string> _recipients = new List<string>();

        #endregion

        #region Properties

        /// <summary>
        /// The addresses the mail goes to.
        /// </summary>
        public List<string> Recipients
        {
            get { return _recipients; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the mail to the user: printed to standard output at once, whether or not the
        /// caller asks to wait for the mail program (modal).
        /// </summary>
        public void ShowDialog(bool modal)
        {
            Console.Out.WriteLine("To: " + String.Join("; ", _recipients.ToArray()));
            Console.Out.WriteLine("Subject: " + _subject);
            Console.Out.WriteLine();
            Console.Out.WriteLine(_body);
            Console.Out.Flush();
        }

        #endregion
    }
}
