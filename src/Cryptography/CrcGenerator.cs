namespace Jalmenex.MxProtocolCommon.Cryptography
{
    /// <summary>
    /// Reflected CRC-32: the shorter overloads use polynomial 0xEDB88320 and seed 0xFFFFFFFF, and
    /// the result is inverted, so the ASCII bytes "123456789" give 0xCBF43926.
    /// </summary>
    public class CrcGenerator : ICrcGenerator
    {
        private const uint DefaultPolynomial = 0xEDB88320;
        private const uint DefaultSeed = 0xFFFFFFFF;

        public uint Compute(byte[] buffer)
        {
            return Compute(DefaultPolynomial, DefaultSeed, buffer);
        }

        public uint Compute(uint seed, byte[] buffer)
        {
            return Compute(DefaultPolynomial, seed, buffer);
        }

        public uint Compute(uint polynomial, uint seed, byte[] buffer)
        {
            var crc = seed;
            foreach (var b in buffer)
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ polynomial : crc >> 1;
            }

            return ~crc;
        }
    }
}
