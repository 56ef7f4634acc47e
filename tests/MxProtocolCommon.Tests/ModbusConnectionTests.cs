/*
 * Checks that ModbusConnection packs parameter bytes into 16-bit holding registers, first byte
 * low, and reads them back raw or through a converter. It also checks that files round-trip with
 * or without a password, that a wrong password or a missing crypter fails, and that CrcGenerator
 * yields the standard CRC-32.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Jalmenex.MxProtocolCommon.Connections;
using Jalmenex.MxProtocolCommon.Cryptography;
using Jalmenex.MxProtocolCommon.DataConverters;
using Xunit;

namespace Jalmenex.MxProtocolCommon.Tests
{
    public class ModbusConnectionTests : DeviceTestBase
    {
        [Fact]
        public async Task WritesAndReadsTypedAndRawParameters()
        {
            // -2 in four bytes is FE FF FF FF, which fills two registers as FFFE and FFFF.
            await _connection.WriteParameter(-2L, _master, 0x0100, new SignedConverter(4));

            Assert.Equal(new ushort[] { 0xFFFE, 0xFFFF }, _slave.HoldingRegisters.Skip(0x0100).Take(2));
            Assert.Equal(-2L, await _connection.ReadParameter(_master, 0x0100, 2, new SignedConverter(4)));

            // An odd byte count gets a zero high byte, so 78 fills the register 0x0078.
            await _connection.WriteParameter(new byte[] { 0x34, 0x12, 0x78 }, _master, 0x0200);

            Assert.Equal(new ushort[] { 0x1234, 0x0078 }, _slave.HoldingRegisters.Skip(0x0200).Take(2));
            // Reading two registers always gives four bytes, including that padding zero.
            Assert.Equal(new byte[] { 0x34, 0x12, 0x78, 0x00 }, await _connection.ReadParameter(_master, 0x0200, 2));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("пароль")]
        public async Task WritesAFileAndReadsItBack(string password)
        {
            var file = Encoding.ASCII.GetBytes("a file of thirty-one characters");
            var progress = new System.Collections.Generic.List<int>();

            await _connection.WriteFile(file, _master, 0x0090, password, default, progress.Add);

            Assert.Equal(100, progress.Last());
            // Only a null password stores the file as given. An empty string still encrypts it.
            Assert.Equal(password == null, _slave.Files[0x0090].SequenceEqual(file));
            Assert.Equal(file, await _connection.ReadFile(_master, 0x0090, password));
        }

        [Fact]
        public async Task AWrongPasswordOrAMissingCrypterFails()
        {
            await _connection.WriteFile(new byte[] { 1, 2, 3 }, _master, 0x0090, "right");

            // Decrypting with a different password throws CryptographicException.
            await Assert.ThrowsAsync<CryptographicException>(() => _connection.ReadFile(_master, 0x0090, "wrong"));

            var withoutCrypter = new ModbusConnection(1, null);
            // The write encrypts before it starts, so it throws at once.
            Action write = () => withoutCrypter.WriteFile(new byte[] { 1 }, _master, 0x0090, "right");
            Assert.Throws<InvalidOperationException>(write);
            await Assert.ThrowsAsync<InvalidOperationException>(() => withoutCrypter.ReadFile(_master, 0x0090, "right"));
        }

        [Fact]
        public void CrcIsTheReflectedCrc32()
        {
            var data = Encoding.ASCII.GetBytes("123456789");
            var crc = new CrcGenerator();

            // 0xCBF43926 is the CRC-32 check value for 123456789 with reflected polynomial
            // 0xEDB88320 and start 0xFFFFFFFF. The overload without arguments gives the same
            // result.
            Assert.Equal(0xCBF43926u, crc.Compute(0xEDB88320, 0xFFFFFFFF, data));
            Assert.Equal(0xCBF43926u, crc.Compute(data));
        }
    }
}
