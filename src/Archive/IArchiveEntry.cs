/*
 * Describes one archive record: parameter id, raw value bytes, status code and UTC time.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.MxProtocolCommon.Archive
{
    public interface IArchiveEntry
    {
        string ParameterId { get; }
        IEnumerable<byte> RawValue { get; }
        string StatusCode { get; }
        DateTime UtcTime { get; }
    }
}
