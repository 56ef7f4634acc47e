/*
 * Maps a four-byte field stored with the last octet first to an IPAddress and back, so [1, 0, 168,
 * 192] reads as 192.168.0.1.
 */
using System;
using System.Linq;
using System.Net;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class IpAddressConverter : BaseSimpleTypeConverter<IPAddress>
    {
        public IpAddressConverter() : base(4)
        {
        } 

        public override IPAddress Convert(Byte[] rawValue)
        {
            return new IPAddress(rawValue.Reverse().ToArray());
        }

        public override Byte[] ConvertBack(IPAddress value)
        {
            return value.GetAddressBytes().Reverse().ToArray();
        }
    }
}
