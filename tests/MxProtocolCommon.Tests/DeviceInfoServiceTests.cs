/*
 * Checks that the device info service reads the status file in the encoding its header names. It
 * splits main parameters, which get translated labels and formatted values, from additional ones,
 * which are keyed by hex id and may be renamed through a dictionary. A second test reads floats
 * that carry error codes in their high bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Jalmenex.MxProtocolCommon.DataConverters;
using Jalmenex.MxProtocolCommon.Services;
using Xunit;

namespace Jalmenex.MxProtocolCommon.Tests
{
    public class DeviceInfoServiceTests : DeviceTestBase
    {
        [Fact]
        public async Task ReadsTheStatusFileInTheEncodingItsHeaderNames()
        {
            // 0x312AF206 seconds after 2000-01-01 is 2026-02-20 10:20:54.
            _slave.Files[0x0001] = Encoding.GetEncoding(850).GetBytes(
                "<status encoding=\"ibm850\"/>\r\n" +
                "Device name;Café;0\r\n" +
                "Time;312AF206;1\r\n" +
                "Serial number\r\n" +
                "1A2B;00000102;0\r\n" +
                "0C;FF;1\r\n");
            IMxDeviceInfoService service = new DeviceInfoService(_connection);

            // No password, and a dictionary that renames additional ids by their hex text.
            var info = await service.ReadInformation(_master, null, new Dictionary<string, string> { { "1A2B", "Pressure" } });

            var main = info.MainParameters.ToArray();
            // Only two main parameters remain, because the Serial number line with no fields
            // yields none.
            Assert.Equal(2, main.Length);
            Assert.Equal(("имя устройства", "Café", "0"), (main[0].Name, main[0].Value, main[0].Quality));
            Assert.StartsWith("Время контроллера", main[1].Name);
            // The hex seconds become a DateTime, shown with the current culture's ToString.
            Assert.Equal(new DateTime(2026, 2, 20, 10, 20, 54).ToString(), main[1].Value);
            var additional = info.AdditionalParameters.ToArray();
            // An id missing from the dictionary keeps its hex text as its name.
            Assert.Equal(new[] { "Pressure", "0C" }, additional.Select(p => p.Name));
            // 00000102 gives its bytes in reverse order.
            Assert.Equal(new byte[] { 0x02, 0x01, 0x00, 0x00 }, additional[0].Value);

            // A header in XML declaration form is accepted too.
            _slave.Files[0x0001] = Encoding.GetEncoding(850).GetBytes(
                "<?xml version=\"1.0\" encoding=\"ibm850\"?>\r\nDevice name;Café;0\r\n");
            info = await service.ReadInformation(_master);
            Assert.Equal("Café", info.MainParameters.Single().Value);
        }

        [Fact]
        public async Task AnErrorCodeInAFloatRegisterGivesNaNWithAMessage()
        {
            // Low register first. The high words F600 and F100 carry codes 0xF6 (246, which is in
            // the dictionary) and 0xF1 (241, which is not), and 0x3FC00000 is 1.5.
            _slave.HoldingRegisters[0x0300] = 0x0000;
            _slave.HoldingRegisters[0x0301] = 0xF600;
            _slave.HoldingRegisters[0x0302] = 0x0000;
            _slave.HoldingRegisters[0x0303] = 0xF100;
            _slave.HoldingRegisters[0x0304] = 0x0000;
            _slave.HoldingRegisters[0x0305] = 0x3FC0;
            var converter = new FloatWithErrorCodeConverter(4, new Dictionary<int, string> { { 246, "Sensor failure" } });

            var known = await _connection.ReadParameter(_master, 0x0300, 2, converter);
            var unknown = await _connection.ReadParameter(_master, 0x0302, 2, converter);
            var number = await _connection.ReadParameter(_master, 0x0304, 2, converter);

            Assert.Equal((double.NaN, "Sensor failure"), (known.Value, known.ErrorMessage));
            // A code missing from the dictionary still gives NaN, with the message Err.
            Assert.Equal((double.NaN, "Err"), (unknown.Value, unknown.ErrorMessage));
            Assert.Equal((1.5, false), (number.Value, number.IsError));
        }
    }
}
