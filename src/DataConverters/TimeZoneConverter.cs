/*
 * Stores a time zone as a signed minute offset from UTC.
 */
using System;
using System.Linq;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class TimeZoneConverter : BaseSimpleTypeConverter<TimeZoneInfo>
    {
        public TimeZoneConverter(Int32 dataLength) : base(dataLength)
        {
        }

        public override TimeZoneInfo Convert(Byte[] rawValue)
        {
            Int64 minutes = ConvertSigned(rawValue);
            var tzs = TimeZoneInfo.GetSystemTimeZones();
            // Picks the first system zone whose base offset matches, so 180 minutes yields some
            // +03:00 zone and an unmatched offset yields UTC; daylight saving is not encoded
            // either way.
            var result = tzs.FirstOrDefault(tz => tz.BaseUtcOffset == TimeSpan.FromMinutes(minutes));
            
            return result ?? TimeZoneInfo.Utc;
        }

        public override Byte[] ConvertBack(TimeZoneInfo value)
        {
            var minutes = System.Convert.ToInt64(value.BaseUtcOffset.TotalMinutes);
            return ConvertBackSigned(minutes);
        }
    }
}
