/*
 * Fills a Modbus slave with a status file, one archive file and clock registers, then drives it
 * through a master with the library's services. A single ModbusConnection holding an MxDesCrypter
 * is shared by the info, archive, clock and firmware services, and each call goes through the
 * master to the slave's files and holding registers. Steps run in order and share the slave, so
 * the clock read after SetTime sees the registers that SetTime just wrote. The firmware step
 * writes with a password and reads the file back with it, and the output compares the result with
 * the original bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Jalmenex.MxProtocolCommon.Archive;
using Jalmenex.MxProtocolCommon.Connections;
using Jalmenex.MxProtocolCommon.Cryptography;
using Jalmenex.MxProtocolCommon.Services;
using Modbus.Device;

namespace Jalmenex.MxProtocolCommon.Example
{
    /// <summary>
    /// Reads and writes an MX device through the library. The device is the stand-in in memory from
    /// stubs/Modbus, filled here with a status file, an archive and a clock.
    /// </summary>
    public static class Program
    {
        public static async Task Main()
        {
            var slave = new ModbusSlave();
            // Each status line is name;value;quality after an encoding header. The Time value
            // 312AF206 is hex seconds since 2000, and the 1A2B line is an additional parameter
            // whose hex value prints reversed as 02-01-00-00.
            slave.Files[ProtocolConstants.StatusFileAddress] = Encoding.UTF8.GetBytes(
                "<status encoding=\"utf-8\"/>\r\n" +
                "Device name;MX-100 Котельная;0\r\n" +
                "Software version;4.2;0\r\n" +
                "Serial number;000123;0\r\n" +
                "Time;312AF206;0\r\n" +
                "1A2B;00000102;0\r\n");
            // A four-byte index, the same size the archive tests pair with a single archive file.
            slave.Files[ProtocolConstants.ArchiveIndexFileAddress] = new byte[4];
            // The record is the seconds 0x312AF206 in four little-endian bytes, a zero byte, then
            // id;value;status ending in \n\r. Entry 1A prints as parameter 26 with value 12-34.
            slave.Files[ProtocolConstants.ArchiveStartAddress] = new byte[] { 0x06, 0xF2, 0x2A, 0x31, 0 }
                .Concat(Encoding.ASCII.GetBytes("1A;3412;0\n\r")).ToArray();
            // The same 0x312AF206 seconds, low register first.
            slave.HoldingRegisters[0x0010] = 0xF206;
            slave.HoldingRegisters[0x0011] = 0x312A;
            // Zone offset in minutes, so 60 makes the clock print UTC+1, one hour ahead of the
            // stored UTC seconds.
            slave.HoldingRegisters[0x0030] = 60;

            var master = new ModbusMaster(slave);
            // The crypter is needed for every password file operation; without it they throw
            // InvalidOperationException.
            var connection = new ModbusConnection(1, new MxDesCrypter());

            Console.WriteLine("Device information:");
            var info = await new DeviceInfoService(connection).ReadInformation(master);
            foreach (var parameter in info.MainParameters)
                Console.WriteLine($"  {parameter.Name.Replace("\n", " / ")}: {parameter.Value} ({parameter.Quality})");
            foreach (var parameter in info.AdditionalParameters)
                Console.WriteLine($"  {parameter.Name}: {BitConverter.ToString(parameter.Value.ToArray())} ({parameter.Quality})");

            Console.WriteLine("Archive:");
            IMxArchiveService archive = new ArchiveServiceVersion4(connection, new ArchiveVladParserVersion1());
            foreach (var entry in await archive.ReadArchive(master))
                Console.WriteLine($"  {entry.UtcTime:u} parameter {entry.ParameterId}: {BitConverter.ToString(entry.RawValue.ToArray())} ({entry.StatusCode})");

            // The clock is read and written at the same registers here; the zone is at 0x0030.
            IMxTimeService clock = new TimeServiceContainer30(connection, 0x0010, 0x0010, 0x0030, 0x0040, 4, 4, 2);
            void PrintClock(string label, IMxTime time) =>
                Console.WriteLine($"{label}: {time.DateTime:yyyy-MM-dd HH:mm:ss} (UTC{time.TimeZoneOffset.BaseUtcOffset.TotalHours:+0;-0})");
            // GetTime reads the UTC seconds and the zone register and returns local time in that
            // zone.
            PrintClock("Clock", await clock.GetTime(master));
            var zone = TimeZoneInfo.CreateCustomTimeZone("UTC+3", TimeSpan.FromHours(3), "UTC+3", "UTC+3");
            // SetTime writes the UTC seconds three seconds ahead, the zone in minutes (180) and
            // the trigger register. Because the write and read addresses match here, the next read
            // shows 12:00:03 at UTC+3.
            await clock.SetTime(master, new MxTime(new DateTime(2026, 12, 14, 12, 0, 0), zone));
            PrintClock("Clock after setting 2026-12-14 12:00:00 UTC+3", await clock.GetTime(master));

            // 600 bytes whose values wrap from 255 back to 0.
            var firmware = Enumerable.Range(0, 600).Select(i => (byte) i).ToArray();
            Console.Write("Firmware:");
            await new FirmwareServiceVersion4(connection).WriteFirmware(master, firmware, "secret",
                progressReporter: percent => Console.Write($" {percent}%"));
            // ReadFile decrypts with the same password, so equality shows the encrypted write
            // round-trips.
            var readBack = await connection.ReadFile(master, ProtocolConstants.FirmwareFileAddress, "secret");
            Console.WriteLine();
            // The stored file is the encrypted form, so its length is what the device holds, not
            // the firmware length.
            Console.WriteLine($"  {slave.Files[ProtocolConstants.FirmwareFileAddress].Length} encrypted bytes on the device; " +
                $"read back with the password: {(readBack.SequenceEqual(firmware) ? "the same firmware" : "different")}");
        }
    }
}
