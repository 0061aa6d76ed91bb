// Stand-in for the NTwain library and a TWAIN scanner: the data types that the scanner part uses.
using System.Reflection;

namespace NTwain.Data
{
    public enum ReturnCode
    {
        Success,
        Failure
    }

    public enum DataGroups
    {
        Image = 2
    }

    public enum SourceEnableMode
    {
        NoUI,
        ShowUI
    }

    /// <summary>The TWAIN states, in order.</summary>
    public enum State
    {
        DsmUnloaded = 1,
        DsmLoaded = 2,
        DsmOpened = 3,
        SourceOpened = 4,
        SourceEnabled = 5,
        TransferReady = 6,
        Transferring = 7
    }

    /// <summary>Condition codes with the numbers that the TWAIN specification gives them.</summary>
    public enum ConditionCode
    {
        Bummer = 1,
        LowMemory = 2,
        NoDS = 3,
        MaxConnections = 4,
        OperationError = 5,
        BadCap = 6,
        BadProtocol = 9,
        BadValue = 10,
        BadDest = 12,
        CapUnsupported = 13,
        CapBadOperation = 14,
        CapSeqError = 15,
        Denied = 16,
        FileExists = 17,
        FileNotFound = 18,
        NotEmpty = 19,
        PaperJam = 20,
        PaperDoubleFeed = 21,
        FileWriteError = 22,
        CheckDeviceOnline = 23,
        Interlock = 24,
        DamagedCorner = 25,
        FocusError = 26,
        DocTooLight = 27,
        DocTooDark = 28,
        NoMedia = 29
    }

    public class TWStatus
    {
        public ConditionCode ConditionCode { get; internal set; }
    }

    public class TWIdentity
    {
        public static TWIdentity CreateFromAssembly(DataGroups supportedGroups, Assembly assembly)
        {
            return new TWIdentity();
        }
    }
}
