/*
 * Immutable record of one archived reading: a UTC timestamp, a parameter id, the raw value bytes
 * and a status code. The constructor rejects a null id, raw value or status with
 * ArgumentNullException and stores the timestamp as given.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.MxProtocolCommon.Archive
{
    internal class ArchiveEntry : IArchiveEntry
    {

        public ArchiveEntry(DateTime utcTime, string parameterId, 
            IEnumerable<byte> rawValue, string statusCode)
        {
            UtcTime = utcTime;
            ParameterId = parameterId ?? throw new ArgumentNullException(nameof(parameterId));
            RawValue = rawValue ?? throw new ArgumentNullException(nameof(rawValue));
            StatusCode = statusCode ?? throw new ArgumentNullException(nameof(statusCode));
        }

        public DateTime UtcTime { get;}
        public string ParameterId { get; }
        public IEnumerable<byte> RawValue { get; }
        public string StatusCode { get; }
    }
}
