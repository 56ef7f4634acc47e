/*
 * Converts between a little-endian count of seconds since ProtocolConstants.ProtocolStartTime and
 * a DateTime; ConvertBack drops fractional seconds, so 10.9 seconds after the start is written as
 * 10.
 */
using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class DateTimeConverter : BaseSimpleTypeConverter<DateTime>
    {
        public DateTimeConverter(Int32 dataLength) : base(dataLength)
        {
        }

        public override DateTime Convert(Byte[] rawValue)
        {
            UInt64 seconds = ConvertUnsigned(rawValue);

            return ProtocolConstants.ProtocolStartTime.AddSeconds(seconds);
        }

        public override Byte[] ConvertBack(DateTime value)
        {
            var seconds = (UInt64) value.Subtract(ProtocolConstants.ProtocolStartTime).TotalSeconds;
            return ConvertBackUnsigned(seconds);
        }
    }
}
