// Stand-in for the NTwain library and a TWAIN scanner. The device: the folder named by the
// environment variable SCANNER_STANDIN_DIR holds one subfolder per scanner; the subfolder's name is
// the source's Name, the first line of its manufacturer.txt its Manufacturer, and its image files
// (png, jpg, bmp, tif), in file-name order, are the pages in the feeder. Everything runs
// synchronously inside the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NTwain.Data;

namespace NTwain
{
    public class TwainSession
    {
        /// <summary>
        /// The application identity is ignored here, whereas NTwain keeps it to identify the
        /// application to the data source manager.
        /// </summary>
        public TwainSession(TWIdentity appId)
        {
        }

        public State StateEx { get; private set; } = State.DsmLoaded;
        public bool IsDsmOpen => StateEx >= State.DsmOpened;

        public event EventHandler<TransferErrorEventArgs> TransferError;
        public event EventHandler<DataTransferredEventArgs> DataTransferred;
        public event EventHandler StateChanged;

        public ReturnCode Open()
        {
            ChangeState(State.DsmOpened);
            return ReturnCode.Success;
        }

        public ReturnCode Close()
        {
            ChangeState(State.DsmLoaded);
            return ReturnCode.Success;
        }

        public IEnumerable<DataSource> GetSources()
        {
            var root = Environment.GetEnvironmentVariable("SCANNER_STANDIN_DIR");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                return Enumerable.Empty<DataSource>();

            return Directory.GetDirectories(root)
                .OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => new DataSource(this, d));
        }

        internal void ChangeState(State state)
        {
            StateEx = state;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void Feed(IList<string> pages)
        {
            ChangeState(State.SourceEnabled);
            if (pages.Count == 0)
            {
                RaiseTransferError(new InvalidOperationException("The feeder is empty."), ConditionCode.NoMedia);
            }
            else
            {
                ChangeState(State.TransferReady);
                foreach (var page in pages)
                {
                    try
                    {
                        DataTransferred?.Invoke(this, new DataTransferredEventArgs(page));
                    }
                    catch (Exception e)
                    {
                        RaiseTransferError(e, ConditionCode.Bummer);
                        break;
                    }
                }
            }
            ChangeState(State.SourceOpened);
        }

        private void RaiseTransferError(Exception exception, ConditionCode code)
        {
            TransferError?.Invoke(this, new TransferErrorEventArgs(exception, new TWStatus { ConditionCode = code }));
        }
    }

    public class DataSource
    {
        private static readonly string[] PageExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".tif", ".tiff" };
        private readonly TwainSession _session;
        private readonly string _folder;

        internal DataSource(TwainSession session, string folder)
        {
            _session = session;
            _folder = folder;
            Name = Path.GetFileName(folder);
            var manufacturerFile = Path.Combine(folder, "manufacturer.txt");
            Manufacturer = File.Exists(manufacturerFile) ? File.ReadLines(manufacturerFile).FirstOrDefault() : null;
        }

        public string Name { get; }
        public string Manufacturer { get; }
        public bool IsOpen { get; private set; }

        public ReturnCode Open()
        {
            IsOpen = true;
            _session.ChangeState(State.SourceOpened);
            return ReturnCode.Success;
        }

        public ReturnCode Close()
        {
            IsOpen = false;
            _session.ChangeState(State.DsmOpened);
            return ReturnCode.Success;
        }

        /// <summary>
        /// Mode, modal and windowHandle are ignored, so no driver dialog appears. In NTwain, ShowUI
        /// displays the source's own interface.
        /// </summary>
        public ReturnCode Enable(SourceEnableMode mode, bool modal, IntPtr windowHandle)
        {
            if (!IsOpen)
                return ReturnCode.Failure;

            var pages = Directory.GetFiles(_folder)
                .Where(f => PageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .ToList();
            _session.Feed(pages);
            return ReturnCode.Success;
        }
    }

    public class TransferErrorEventArgs : EventArgs
    {
        internal TransferErrorEventArgs(Exception exception, TWStatus sourceStatus)
        {
            Exception = exception;
            SourceStatus = sourceStatus;
        }

        public Exception Exception { get; }
        public TWStatus SourceStatus { get; }
    }

    public class DataTransferredEventArgs : EventArgs
    {
        private readonly string _file;

        internal DataTransferredEventArgs(string file)
        {
            _file = file;
        }

        public Stream GetNativeImageStream()
        {
            return File.OpenRead(_file);
        }
    }
}
