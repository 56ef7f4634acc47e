/*
 * Reads a little-endian seconds count from ProtocolConstants.ProtocolStartTime and drops the time
 * of day; ConvertBack writes whole seconds since that start, so any time part written is lost
 * again on reading.
 */
using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class DateConverter : BaseSimpleTypeConverter<DateTime>
    {
        public DateConverter(Int32 dataLength) : base(dataLength)
        {
        }
        
        public override DateTime Convert(Byte[] rawValue)
        {
            ulong seconds = ConvertUnsigned(rawValue);
            return ProtocolConstants.ProtocolStartTime.AddSeconds(seconds).Date;
        }

        public override Byte[] ConvertBack(DateTime value)
        {
            ulong seconds = (UInt64)value.Subtract(ProtocolConstants.ProtocolStartTime).TotalSeconds;
            return ConvertBackUnsigned(seconds);
        }
    }
}
