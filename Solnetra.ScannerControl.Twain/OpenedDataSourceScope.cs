/*
 * Opens a TWAIN data source on construction and closes it on disposal, so a using block bounds how
 * long the scanner stays open.
 */
using System;
using Solnetra.ScannerControl.Twain.Exceptions;
using NTwain;
using NTwain.Data;

namespace Solnetra.ScannerControl.Twain
{
    internal class OpenedDataSourceScope : IDisposable
    {
        private DataSource _dataSource;

        public OpenedDataSourceScope(DataSource dataSource)
        {
            _dataSource = dataSource;
            
            // A Failure return throws, so a using body never runs against an unopened source.
            if (dataSource.Open() == ReturnCode.Failure)
                throw new ScannerManagerException("Cannot establish communication with selected scanner source.");
        }

        public void Dispose()
        {
            if (_dataSource == null)
                return;
            
            // Closes only a source that is still open, and clearing the field makes a repeated
            // Dispose do nothing.
            if(_dataSource.IsOpen) 
                _dataSource.Close();
            
            _dataSource = null;
        }
    }
}
