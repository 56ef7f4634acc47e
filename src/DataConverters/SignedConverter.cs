/*
 * Exposes the base's sign-extending read and low-byte write as an Int64 converter for fields of
 * dataLength bytes; EnumConverter adds range checks on top.
 */
using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class SignedConverter : BaseSimpleTypeConverter<Int64> 
    {
        public SignedConverter(Int32 dataLength) : base(dataLength)
        {
        }

        public override Int64 Convert(Byte[] rawValue)
        {
            return ConvertSigned(rawValue);
        }

        public override Byte[] ConvertBack(Int64 value)
        {
            return ConvertBackSigned(value);
        }
    }
}
