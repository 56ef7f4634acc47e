/*
 * Read-only converter that renders raw bytes as hyphen-separated hex, so [0x0A, 0xFF] gives
 * "0A-FF"; ConvertBack and Update throw NotSupportedException.
 */
using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class StreamConverter : IModbusValueConverter<Object>
    {
        public Object Convert(Byte[] rawValue)
        {
            return BitConverter.ToString(rawValue);
        }

        public Byte[] ConvertBack(Object value)
        {
            throw new NotSupportedException();
        }

        public object Update(byte[] rawValue, object oldValue)
        {
            throw new NotSupportedException();
        }
    }
}
