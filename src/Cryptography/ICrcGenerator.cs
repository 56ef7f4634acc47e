/*
 * Computes a 32-bit CRC of a buffer, optionally with a seed and polynomial.
 */
namespace Jalmenex.MxProtocolCommon.Cryptography
{
    public interface ICrcGenerator
    {
        uint Compute(byte[] buffer);

        uint Compute(uint seed, byte[] buffer);

        uint Compute(uint polynomial, uint seed, byte[] buffer);
    }
}
