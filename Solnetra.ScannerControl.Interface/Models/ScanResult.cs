/*
 * Outcome of a scan: a sequence of output streams, text naming the underlying API, an Exception,
 * and a ScanResultStatus.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Solnetra.ScannerControl.Interface.Enums;

namespace Solnetra.ScannerControl.Interface.Models
{
    public class ScanResult
    {
        public IEnumerable<Stream> Data { get; set; }
        public string UnderlyingApi { get; set; }
        public Exception Error { get; set; }
        public ScanResultStatus Status { get; set; }
    }
}
