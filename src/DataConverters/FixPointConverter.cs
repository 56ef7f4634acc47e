/*
 * Reads a sign-extended integer and pairs it with a decimal point position; only the integer is
 * written back, so the position comes from the converter or from the previous value.
 */
using Jalmenex.MxProtocolCommon.ValueTypes;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class FixPointConverter : BaseSimpleTypeConverter<FixPoint>
    {
        private readonly int _pointPosition;

        public FixPointConverter(int pointPosition, int dataLength) : base(dataLength)
        {
            _pointPosition = pointPosition;
        }

        public override FixPoint Convert(byte[] rawValue)
        {
            var value = ConvertSigned(rawValue);

            return new FixPoint(value, _pointPosition);
        }

        public override byte[] ConvertBack(FixPoint value)
        {
            return ConvertBackSigned(value.Value);
        }

        public override FixPoint Update(byte[] rawValue, FixPoint oldValue)
        {
            var value = ConvertSigned(rawValue);

            // Keeps the old value's point position rather than the one this converter was built
            // with.
            return new FixPoint(value, oldValue.PointPosition);
        }
    }
}
