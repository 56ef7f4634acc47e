/*
 * Exposes the base's little-endian unsigned read and low-byte write as a UInt64 converter; values
 * wider than dataLength bytes lose their upper bytes on write.
 */
using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class UnsignedConverter : BaseSimpleTypeConverter<UInt64> 
    {
        public UnsignedConverter(Int32 dataLength) : base(dataLength)
        {
        }

        public override UInt64 Convert(Byte[] rawValue)
        {
            return ConvertUnsigned(rawValue);
        }

        public override Byte[] ConvertBack(UInt64 value)
        {
            return ConvertBackUnsigned(value);
        }
    }
}
