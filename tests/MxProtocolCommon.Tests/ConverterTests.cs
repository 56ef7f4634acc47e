/*
 * Checks converters that turn fixed-length little-endian byte blocks into typed values with
 * Convert and back with ConvertBack. Each test traces concrete bytes: sign extension, range
 * checks, fixed point, truncated floats, code-page strings, seconds since 2000, reversed IP bytes,
 * hex streams and time zones given in minutes.
 */
using System;
using System.Globalization;
using System.Net;
using Jalmenex.MxProtocolCommon.DataConverters;
using Jalmenex.MxProtocolCommon.ValueTypes;
using Xunit;

namespace Jalmenex.MxProtocolCommon.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void IntegersAreLittleEndianAndSignExtendFromTheirLength()
        {
            // Only the first two bytes count. FE FF is -2, and the trailing 12 is ignored.
            Assert.Equal(-2L, new SignedConverter(2).Convert(new byte[] { 0xFE, 0xFF, 0x12 }));
            // The top bit of 7F is clear, so the value stays positive.
            Assert.Equal(0x7FFEL, new SignedConverter(2).Convert(new byte[] { 0xFE, 0x7F }));
            // Written back at length 3, -2 is sign-extended to FE FF FF.
            Assert.Equal(new byte[] { 0xFE, 0xFF, 0xFF }, new SignedConverter(3).ConvertBack(-2));
            Assert.Equal(0x1234UL, new UnsignedConverter(2).Convert(new byte[] { 0x34, 0x12 }));
            // ConvertBack keeps only the low bytes that fit the length, so the AB of 0xAB1234 is
            // lost.
            Assert.Equal(new byte[] { 0x34, 0x12 }, new UnsignedConverter(2).ConvertBack(0xAB1234));
        }

        [Fact]
        public void EnumRejectsValuesOutsideItsRangeBothWays()
        {
            // Length one byte with the accepted range 0 to 3.
            var converter = new EnumConverter(1, 0, 3);

            Assert.Equal(3L, converter.Convert(new byte[] { 3 }));
            Assert.Throws<ArgumentOutOfRangeException>(() => converter.Convert(new byte[] { 4 }));
            Assert.Throws<ArgumentOutOfRangeException>(() => converter.Convert(new byte[] { 0xFF }));
            Assert.Throws<ArgumentOutOfRangeException>(() => converter.ConvertBack(-1));
        }

        [Fact]
        public void FixPointUpdateKeepsThePreviousPointPosition()
        {
            var converter = new FixPointConverter(2, 2);

            // 0x FF9C is -100, read with the converter's point position of 2.
            var read = converter.Convert(new byte[] { 0x9C, 0xFF });
            // Update takes the new bytes (0x0010 = 16) but keeps the position 3 from the previous
            // value.
            var updated = converter.Update(new byte[] { 0x10, 0x00 }, new FixPoint(1, 3));

            Assert.Equal((-100L, 2), (read.Value, read.PointPosition));
            Assert.Equal((16L, 3), (updated.Value, updated.PointPosition));
            Assert.Equal(new byte[] { 0x9C, 0xFF }, converter.ConvertBack(read));
        }

        /// <summary>
        /// 1.5 is 0x3FC00000 as a float and 0x3FF8000000000000 as a double. Shorter lengths keep
        /// only the high bytes of the float.
        /// </summary>
        [Theory]
        [InlineData(2, new byte[] { 0xC0, 0x3F })]
        [InlineData(3, new byte[] { 0x00, 0xC0, 0x3F })]
        [InlineData(4, new byte[] { 0x00, 0x00, 0xC0, 0x3F })]
        [InlineData(8, new byte[] { 0, 0, 0, 0, 0, 0, 0xF8, 0x3F })]
        public void FloatsKeepTheHighBytesOfTheirLength(int length, byte[] raw)
        {
            var converter = new FloatConverter(length);

            Assert.Equal(1.5, converter.Convert(raw));
            Assert.Equal(raw, converter.ConvertBack(1.5));
        }

        [Fact]
        public void FloatOfAnotherLengthIsRejected()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new FloatConverter(5).Convert(new byte[5]));
        }

        [Fact]
        public void StringsArePaddedAndStrippedInTheCulturesCodePage()
        {
            // The culture is saved and restored in finally, so later tests are not left in ru-RU
            // or de-DE.
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
                var converter = new StringConverter(6);

                // Under ru-RU, Д and а are C4 and E0 in code page 1251, padded with zeros to six
                // bytes.
                Assert.Equal(new byte[] { 0xC4, 0xE0, 0, 0, 0, 0 }, converter.ConvertBack("Да"));
                // A string longer than the length is not cut: seven characters give seven bytes.
                Assert.Equal(7, converter.ConvertBack("Слишком").Length);
                // The tab byte 0x09 is dropped, the line feed is kept and the trailing zero is
                // stripped.
                Assert.Equal("Да\nA", converter.Convert(new byte[] { 0xC4, 0x09, 0xE0, 0x0A, 0x41, 0 }));

                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                // Under de-DE the byte 0x81 reads as ü, so the byte table follows the current
                // culture.
                Assert.Equal("ü", new StringConverter(1).Convert(new byte[] { 0x81 }));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DatesAndTimesCountSecondsFrom2000()
        {
            // The 900 ms are lost, since only whole seconds are stored.
            var raw = new DateTimeConverter(4).ConvertBack(new DateTime(2026, 12, 14, 10, 20, 30, 900));

            Assert.Equal(new DateTime(2026, 12, 14, 10, 20, 30), new DateTimeConverter(4).Convert(raw));
            // DateConverter reads the same bytes and keeps only the date part.
            Assert.Equal(new DateTime(2026, 12, 14), new DateConverter(4).Convert(raw));
            // 90.7 seconds comes back as 90, because TimeConverter also drops fractions.
            Assert.Equal(TimeSpan.FromSeconds(90), new TimeConverter(2).Convert(new TimeConverter(2).ConvertBack(TimeSpan.FromSeconds(90.7))));
        }

        [Fact]
        public void IpAddressBytesAreReversed()
        {
            var converter = new IpAddressConverter();

            // Stored bytes are the address octets in reverse, 1 0 168 192.
            Assert.Equal(IPAddress.Parse("192.168.0.1"), converter.Convert(new byte[] { 1, 0, 168, 192 }));
            Assert.Equal(new byte[] { 1, 0, 168, 192 }, converter.ConvertBack(IPAddress.Parse("192.168.0.1")));
        }

        [Fact]
        public void StreamIsReadOnlyHexText()
        {
            var converter = new StreamConverter();

            // Output is hex pairs joined by dashes, and the text cannot be converted back.
            Assert.Equal("01-AB", converter.Convert(new byte[] { 0x01, 0xAB }));
            Assert.Throws<NotSupportedException>(() => converter.ConvertBack("01-AB"));
        }

        [Fact]
        public void TimeZoneIsFoundByItsOffsetInMinutes()
        {
            var converter = new TimeZoneConverter(2);
            var plusThree = TimeZoneInfo.CreateCustomTimeZone("Plus three", TimeSpan.FromHours(3), "Plus three", "Plus three");

            // +3 hours is 180 minutes, 0x00B4, stored low byte first.
            Assert.Equal(new byte[] { 0xB4, 0x00 }, converter.ConvertBack(plusThree));
            // FED4 is -300 minutes as a signed 16-bit value, so the offset is -5 hours.
            Assert.Equal(TimeSpan.FromMinutes(-300), converter.Convert(new byte[] { 0xD4, 0xFE }).BaseUtcOffset);
            // An offset of 7 minutes comes back as TimeZoneInfo.Utc, not as a custom zone.
            Assert.Equal(TimeZoneInfo.Utc, converter.Convert(new byte[] { 7, 0 }));
        }
    }
}
