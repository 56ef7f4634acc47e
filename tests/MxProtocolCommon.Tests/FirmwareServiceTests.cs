/*
 * Checks that the firmware service writes the image to file 0x0090 through the shared connection.
 * It raises the transport timeouts and reports progress, and with a password it stores ciphertext
 * that ReadFile decrypts with the same password.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmenex.MxProtocolCommon.Services;
using Xunit;

namespace Jalmenex.MxProtocolCommon.Tests
{
    public class FirmwareServiceTests : DeviceTestBase
    {
        /// <summary>
        /// 500 bytes, with values wrapping past 255.
        /// </summary>
        private readonly byte[] _firmware = Enumerable.Range(0, 500).Select(i => (byte) i).ToArray();

        [Fact]
        public async Task WritesTheFirmwareFileWithLongTimeoutsAndProgress()
        {
            IMxFirmwareService service = new FirmwareServiceVersion4(_connection);
            var progress = new List<int>();

            // No password, so the file is stored as given.
            await service.WriteFirmware(_master, _firmware, null, default, progress.Add);

            // Both timeouts stay at 20000 after the write returns.
            Assert.Equal((20000, 20000), (_master.Transport.ReadTimeout, _master.Transport.WriteTimeout));
            Assert.Equal(_firmware, _slave.Files[0x0090]);
            // For 500 bytes progress is reported three times, ending at 100.
            Assert.Equal(new[] { 48, 97, 100 }, progress);
        }

        [Fact]
        public async Task WritesTheFirmwareEncryptedWithThePassword()
        {
            IMxFirmwareService service = new FirmwareServiceVersion4(_connection);

            await service.WriteFirmware(_master, _firmware, "secret");

            // With a password the stored bytes differ from the firmware over its 500-byte length.
            Assert.NotEqual(_firmware, _slave.Files[0x0090].Take(500));
            Assert.Equal(_firmware, await _connection.ReadFile(_master, 0x0090, "secret"));
        }
    }
}
