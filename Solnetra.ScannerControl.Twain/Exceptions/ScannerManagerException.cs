/*
 * Wraps failures from the TWAIN scanner layer in one exception type that holds an optional
 * condition code and message, along with either an inner exception or its own text; From builds
 * one from a scan's error state.
 */
using System;
using Solnetra.Logging.JsonFormatters;
using Solnetra.ScannerControl.Twain.Helpers;
using NTwain.Data;

namespace Solnetra.ScannerControl.Twain.Exceptions
{
    public class ScannerManagerException : Exception
    {
        [SafeForSerialization]
        public int? ScanningCode { get; }
        
        [SafeForSerialization]
        public string ScanningMessage { get; }
        
        /// <summary>
        /// Used when another exception is caught, so the fixed message sends readers to the inner
        /// exception for details.
        /// </summary>
        public ScannerManagerException(Exception inner, int? errorCode = null, string errorMessage = null) :
            base("An exception has occured in the scanner manager. Check inner exception for more details.", inner)
        {
            ScanningCode = errorCode;
            ScanningMessage = errorMessage;
        }

        public ScannerManagerException(string message, int? errorCode = null, string errorMessage = null) :
            base(message)
        {
            ScanningCode = errorCode;
            ScanningMessage = errorMessage;
        }

        /// <summary>
        /// Built even when no error occurred. In that case the inner exception, code and message
        /// are all null.
        /// </summary>
        internal static ScannerManagerException From(ScanningContext context)
        {
            // Casting the nullable condition code to int? keeps a missing code null rather than
            // turning it into zero.
            return new ScannerManagerException(context.Error, 
                (int?) context.ErrorCode, 
                TwainErrorHelper.GetErrorMessage(context.ErrorCode));
        }
    }
}
