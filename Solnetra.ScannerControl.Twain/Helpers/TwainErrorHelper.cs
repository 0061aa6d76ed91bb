/*
 * Maps TWAIN condition codes to readable descriptions of what each code means. GetErrorMessage is
 * the lookup entry point: it accepts a code that may be absent and yields null both for a missing
 * code and for one with no entry, so callers need to handle only one empty case. The table is
 * fixed at type load and only read afterwards.
 */
using System.Collections.Generic;
using NTwain.Data;

namespace Solnetra.ScannerControl.Twain.Helpers
{
    /// <summary>
    /// Static, so the table is built once and shared by every caller.
    /// </summary>
    internal static class TwainErrorHelper
    {
        /// <summary>
        /// Keyed by NTwain's ConditionCode. Only the codes listed here have text; codes such as
        /// Success have no entry, so GetErrorMessage returns null for them rather than a message.
        /// Several entries carry the same generic text for image-transfer conditions, because the
        /// meaning is the code itself.
        /// </summary>
        public static readonly Dictionary<ConditionCode, string> TwainErrorDictionary = new Dictionary<ConditionCode, string>
        {
            {ConditionCode.BadCap, "Intended for use with DAT_CAPABILITY. Returned by pre-1.7 data sources to indicate that the capability is not supported, that the value was bad, or that the desired value could not be set at this time."},
            {ConditionCode.BadDest, "May be returned by any operation (save for the DAT_PARENT operations). The TW_IDENTITY for the destination (the data source) does not match any items opened by MSG_OPENDS."},
            {ConditionCode.BadProtocol, "May be returned by any operation. The requested DG_* / DAT_* /MSG_* is not supported by the data source."},
            {ConditionCode.BadValue, "May be returned by any operation. The capability or operation has rejected the requested setting."},
            {ConditionCode.Bummer, "May be returned by any operation. The data source is in a critical state."},
            {ConditionCode.CapBadOperation, "The capability does not support the requested operation."},
            {ConditionCode.CapSeqError, "Intended for use with DAT_CAPABILITY. The capability being MSG_SET or MSG_RESET cannot be modified due to a setting for a related capability. For instance, this may be returned by ICAP_CITTKFACTOR if ICAP_COMPRESSION is set to any value other than TWCP_GROUP32D."},
            {ConditionCode.CapUnsupported, "Intended for use with DAT_CAPABILITY. The capability is not supported."},
            {ConditionCode.CheckDeviceOnline, "May be returned for any operation in state 4 or higher, except ones that reduce state (DAT_PENDINGXFERS / MSG_ENDXER, DAT_PENDINGXFERS / MSG_RESET, DAT_USERINTERFACE /MSG_DISABLEDS, DAT_IDENTITY / MSG_CLOSEDS, DAT_PARENT / MSG_CLOSEDSM)."},
            {ConditionCode.DamagedCorner, "Intended for use with the DAT_IMAGE*XFER operations."},
            {ConditionCode.Denied, "Intended for DAT_IMAGEFILEXFER and DAT_FILESYSTEM, the specified file or directory cannot be modified or deleted."},
            {ConditionCode.DocTooDark, "Intended for use with the DAT_IMAGE*XFER operations."},
            {ConditionCode.DocTooLight, "Intended for use with the DAT_IMAGE*XFER operations."},
            {ConditionCode.FileExists, "Intended for DAT_FILESYSTEM. The specified file or directory already exists."},
            {ConditionCode.FileNotFound, "Intended for DAT_IMAGEFILEXFER and DAT_FILESYSTEM. The specified file or directory cannot be found."},
            {ConditionCode.FileWriteError, "Intended for DAT_IMAGEFILEXFER and DAT_FILESYSTEM, the specified file or directory could not be written, usually indicating a disk full condition, though it may also indicate a file or directory that the user has no permission to write."},
            {ConditionCode.FocusError, "Intended for use with the DAT_IMAGE*XFER operations."},
            {ConditionCode.Interlock, "Intended for use with the DAT_IMAGE*XFER operations."},
            {ConditionCode.LowMemory, "May be returned for any operation except ones that reduce state (DAT_PENDINGXFERS / MSG_ENDXER, DAT_PENDINGXFERS / MSG_RESET, DAT_USERINTERFACE / MSG_DISABLEDS, DAT_IDENTITY / MSG_CLOSEDS, DAT_PARENT / MSG_CLOSEDSM)."},
            {ConditionCode.MaxConnections, "Intended for use with DAT_IDENTITY / MSG_OPENDS. The data source cannot support any more connections to this device."},
            {ConditionCode.NoDS, "Intended for use with DAT_IDENTITY / MSG_OPENDS. The device is not online."},
            {ConditionCode.NoMedia, "Intended for use with the DAT_IMAGE*XFER operations."},
            {ConditionCode.OperationError, "The operation failed, but the user has already been informed by the data source."},
            {ConditionCode.NotEmpty, "Intended for use with DAT_FILESYSTEM. Directory is in use, and cannot be deleted."},
            {ConditionCode.PaperDoubleFeed, "Intended for use with the DAT_IMAGE*XFER operations."},
            {ConditionCode.PaperJam, "Intended for use with the DAT_IMAGE*XFER operations."}
        };
        
        /// <summary>
        /// Example: BadCap returns the capability-not-supported text, while Success or a null code
        /// both return null.
        /// </summary>
        public static string GetErrorMessage(ConditionCode? code)
        {
            // A null code means no source status was reported, so there is nothing to look up.
            if (code == null)
                return null;
            
            // TryGetValue turns an unlisted code into null instead of throwing
            // KeyNotFoundException.
            return TwainErrorDictionary.TryGetValue(code.Value, out var message) ? message : null;
        }
    }
}
