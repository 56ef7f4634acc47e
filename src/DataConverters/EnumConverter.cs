/*
 * Signed converter that accepts only values in the inclusive range from minValue to maxValue,
 * checked both after reading and before writing.
 */
using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class EnumConverter : SignedConverter
    {
        private readonly Int64 _minimumValue;
        private readonly Int64 _maximumValue;

        public EnumConverter(Int32 dataLength, Int64 minValue, Int64 maxValue) : base(dataLength)
        {
            _minimumValue = minValue;
            _maximumValue = maxValue;
        }

        public override Int64 Convert(Byte[] rawValue)
        {
            Int64 result = base.Convert(rawValue);

            // Out-of-range raw data throws ArgumentOutOfRangeException instead of returning; with
            // bounds 0 and 3, a decoded 4 fails.
            if (_minimumValue > result || result > _maximumValue)
                throw new ArgumentOutOfRangeException("result");

            return result;
        }

        public override Byte[] ConvertBack(Int64 value)
        {
            if (_minimumValue > value || value > _maximumValue)
                throw new ArgumentOutOfRangeException("value");

            return base.ConvertBack(value);
        }
    }
}
