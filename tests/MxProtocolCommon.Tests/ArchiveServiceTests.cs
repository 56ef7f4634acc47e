/*
 * Checks that the archive service reads every record of the archive files listed by the index, in
 * file order, and turns each record into an entry. Records are built by Record in the device
 * layout, and the slave and connection come from DeviceTestBase. Failure cases cover an empty
 * field and a decryption fault.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Jalmenex.MxProtocolCommon.Archive;
using Jalmenex.MxProtocolCommon.Cryptography;
using Jalmenex.MxProtocolCommon.Services;
using Xunit;

namespace Jalmenex.MxProtocolCommon.Tests
{
    public class ArchiveServiceTests : DeviceTestBase
    {
        private static readonly DateTime Time = new DateTime(2026, 12, 14, 8, 30, 0);

        /// <summary>
        /// One archive record: the time in seconds since 2000, one byte, then the fields.
        /// </summary>
        private static byte[] Record(DateTime time, string fields)
        {
            // Seconds since 2000 cut to a uint, so fractions of a second are dropped.
            var seconds = (uint) (time - new DateTime(2000, 1, 1)).TotalSeconds;
            return BitConverter.GetBytes(seconds).Concat(new byte[] { 0 })
                .Concat(Encoding.ASCII.GetBytes(fields + "\n\r")).ToArray();
        }

        private IMxArchiveService Service => new ArchiveServiceVersion4(_connection, new ArchiveVladParserVersion1());

        [Fact]
        public async Task ReadsTheEntriesOfEveryArchiveFileTheDeviceHolds()
        {
            // A twelve-byte index. Entries come from file 0x1000, then 0x1002, in that order.
            _slave.Files[0x4000] = new byte[12];
            _slave.Files[0x1000] = Record(Time, "1A;3412;0").Concat(Record(Time.AddMinutes(1), "1B;01;2")).ToArray();
            _slave.Files[0x1002] = Record(Time.AddMinutes(2), "FF;AABBCCDD;1");

            var entries = (await Service.ReadArchive(_master)).ToArray();

            // The id field is hex shown as decimal: 1A is 26, 1B is 27, FF is 255.
            Assert.Equal(new[] { "26", "27", "255" }, entries.Select(e => e.ParameterId));
            Assert.Equal(new[] { Time, Time.AddMinutes(1), Time.AddMinutes(2) }, entries.Select(e => e.UtcTime));
            // Hex value text is read in reverse byte order: 3412 gives 12 34 and AABBCCDD gives DD
            // CC BB AA.
            Assert.Equal(new byte[] { 0x12, 0x34 }, entries[0].RawValue);
            Assert.Equal(new byte[] { 0xDD, 0xCC, 0xBB, 0xAA }, entries[2].RawValue);
            Assert.Equal(new[] { "0", "2", "1" }, entries.Select(e => e.StatusCode));

            // An empty index yields no entries instead of an error.
            _slave.Files.Clear();
            _slave.Files[0x4000] = new byte[0];
            Assert.Empty(await Service.ReadArchive(_master));
        }

        [Fact]
        public async Task AnEmptyFieldOrAFaultOtherThanTheDevicesAnswerFailsTheRead()
        {
            _slave.Files[0x4000] = new byte[4];
            // The value field between the semicolons is empty, which fails with ArgumentException.
            _slave.Files[0x1000] = Record(Time, "1A;;0");

            await Assert.ThrowsAsync<ArgumentException>(() => Service.ReadArchive(_master));

            // Only the index is encrypted with the password. File 0x1000 keeps the plain record,
            // and the fault arrives wrapped in an AggregateException whose inner exception is a
            // CryptographicException.
            _slave.Files[0x4000] = new MxDesCrypter().Encrypt(new byte[8], "secret");
            var fault = await Assert.ThrowsAsync<AggregateException>(() => Service.ReadArchive(_master, "secret"));
            Assert.IsType<CryptographicException>(fault.InnerException);
        }
    }
}
