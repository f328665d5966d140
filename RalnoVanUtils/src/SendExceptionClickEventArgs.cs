using System;

namespace RalnoVan.Utils
{
    /// <summary>
    /// Carries the unhandled exception, whether the user chose to send its details and the
    /// state of the dialog's preference checkbox.
    /// </summary>
    public class SendExceptionClickEventArgs : EventArgs
    {
        private bool _sendExceptionDetails;
        private Exception _unhandledException;
        private bool _userPrefChecked;

        public SendExceptionClickEventArgs(bool sendExceptionDetails, Exception unhandledException, bool userPrefChecked)
        {
            _sendExceptionDetails = sendExceptionDetails;
            _unhandledException = unhandledException;
            _userPrefChecked = userPrefChecked;
        }

        public bool SendExceptionDetails
        {
            get { return _sendExceptionDetails; }
        }

        public Exception UnhandledException
        {
            get { return _unhandledException; }
        }

        public bool UserPrefChecked
        {
            get { return _userPrefChecked; }
        }
    }
}
