/*
 * Collects the results of one scan by listening to a TWAIN session's events. Each transferred page
 * becomes a JPEG temp-file stream in Data, and a transfer error or a state drop out of
 * transferring or out of SourceEnabled sets ScanCompleted. GetResult blocks on that signal or on
 * cancellation and builds a ScanResult from the pages and error gathered. Handlers are attached in
 * the constructor and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using Solnetra.ScannerControl.Interface.Enums;
using Solnetra.ScannerControl.Interface.Models;
using Solnetra.ScannerControl.Twain.Exceptions;
using Solnetra.ScannerControl.Twain.Helpers;
using NTwain;
using NTwain.Data;

namespace Solnetra.ScannerControl.Twain
{
    internal class ScanningContext : IDisposable
    {
        private TwainSession _session;
        private readonly int _quality;
        
        internal ManualResetEventSlim ScanCompleted { get; private set; }
        internal List<Stream> Data { get; }
        internal ConditionCode? ErrorCode { get; set; }
        internal Exception Error { get; set; }
        internal State LastState { get; set; }

        public ScanningContext(TwainSession session, int quality)
        {
            _quality = quality;
            Data = new List<Stream>();
            ScanCompleted = new ManualResetEventSlim(false);

            _session = session;
            session.TransferError += TransferError;
            session.DataTransferred += DataTransferred;
            session.StateChanged += StateChanged;
        }

        private void TransferError(object sender, TransferErrorEventArgs e)
        {
            Error = e.Exception;
            ErrorCode = e.SourceStatus.ConditionCode;
            // An error ends the wait at once; pages already added to Data stay there.
            ScanCompleted.Set();
        }

        private void DataTransferred(object sender, DataTransferredEventArgs e)
        {
            // The native image is re-encoded as JPEG at the requested quality into a new temp
            // file, then reopened with DeleteOnClose so the file disappears when its stream is
            // closed. Dispose here does not close these streams; they pass to the ScanResult's
            // receiver.
            using (var imageStream = e.GetNativeImageStream())
            {
                var tempFilePath = Path.GetTempFileName();
                using (var image = Image.FromStream(imageStream))
                    ImageExport.ExportJpeg(image, tempFilePath, _quality);

                var stream = new FileStream(tempFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read,
                    4096, FileOptions.DeleteOnClose);
                Data.Add(stream);
            }
        }

        private void StateChanged(object sender, EventArgs e)
        {
            var session = (TwainSession)sender;
            var currentState = session.StateEx;

            // Example: a drop from TransferReady or Transferring down to SourceEnabled means the
            // transfers have ended; a drop from SourceEnabled to a lower state means the source
            // was disabled without reaching TransferReady. Either case ends the wait.
            if (LastState >= State.TransferReady && currentState < State.TransferReady)
                ScanCompleted.Set();
            else if (LastState == State.SourceEnabled && currentState < State.SourceEnabled)
                ScanCompleted.Set();

            LastState = currentState;
        }

        public ScanResult GetResult(CancellationToken token)
        {
            // Waits with no timeout. Cancellation is checked first, so when both handles are set
            // the result is Interrupted.
            WaitHandle.WaitAny(new [] {token.WaitHandle, ScanCompleted.WaitHandle});

            if (token.IsCancellationRequested)
                return new ScanResult
                {
                    Data = Data,
                    UnderlyingApi = TwainManager.UnderlyingApiName,
                    Error = ScannerManagerException.From(this),
                    Status = ScanResultStatus.Interrupted
                };

            // An error with pages already saved counts as Interrupted, so those pages are kept; an
            // error with none counts as Failure.
            return new ScanResult
            {
                Data = Data,
                UnderlyingApi = TwainManager.UnderlyingApiName,
                Error = ScannerManagerException.From(this),
                Status = Error == null
                    ? ScanResultStatus.Success
                    : Data.Count > 0
                        ? ScanResultStatus.Interrupted
                        : ScanResultStatus.Failure
            };
        }

        public void Dispose()
        {
            // Detaching the handlers matters because TwainManager reuses one session across scans,
            // and later events must not reach this disposed context.
            ScanCompleted?.Dispose();
            ScanCompleted = null;
            
            if (_session != null)
            {
                _session.TransferError -= TransferError;
                _session.DataTransferred -= DataTransferred;
                _session.StateChanged -= StateChanged;
                _session = null;
            }
        }
    }
}
