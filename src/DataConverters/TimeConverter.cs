/*
 * Treats the field as an unsigned little-endian seconds count for a TimeSpan; ConvertBack drops
 * fractions, so 90.7 seconds is written as 90 and bytes [0x5A, 0x00] read back as 90 seconds.
 */
using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class TimeConverter : BaseSimpleTypeConverter<TimeSpan>
    {
        public TimeConverter(Int32 dataLength) : base(dataLength)
        {
        }

        public override TimeSpan Convert(Byte[] rawValue)
        {
            ulong seconds = ConvertUnsigned(rawValue);

            return TimeSpan.FromSeconds(seconds);
        }

        public override Byte[] ConvertBack(TimeSpan value)
        {
            var seconds = (UInt64)value.TotalSeconds;
            return ConvertBackUnsigned(seconds);
        }
    }
}
