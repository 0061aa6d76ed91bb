/*
 * Opens a TWAIN session on construction and closes it on disposal, so a using block bounds how
 * long the session stays open.
 */
using System;
using Solnetra.ScannerControl.Twain.Exceptions;
using NTwain;
using NTwain.Data;

namespace Solnetra.ScannerControl.Twain
{
    internal class OpenedTwainSessionScope : IDisposable
    {
        private TwainSession _session;

        public OpenedTwainSessionScope(TwainSession session)
        {
            _session = session;
            
            // A Failure return throws, so the using body never runs without an open session.
            if (_session.Open() == ReturnCode.Failure)
                throw new ScannerManagerException("Failed to open scanning session with device.");
        }

        public void Dispose()
        {
            if (_session == null)
                return;
            
            // Closes only while the session is still open; clearing the field makes a repeated
            // Dispose do nothing.
            if(_session.IsDsmOpen) 
                _session.Close();
            
            _session = null;
        }
    }
}
